/*
 * Plays one camera's recorded frames on a background thread, pacing them by the gap between their
 * record times divided by the play speed and sending each through ImageUpdated. Every start,
 * resume or skip first calls Pause, which bumps a generation counter and joins the old thread.
 * Each thread keeps the generation it started with and quits once the counter differs. The reader
 * and the last shown time survive a pause, so resume and skips continue from there.
 */
using System;
using System.Threading;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;

namespace TALVATO.VASW50.NetworkRecorder.PlayerManagement
{
	/// <summary>
	/// 1 ビューポート分の再生器。VideoStorage.CreateReader で読んだ記録画像を
	/// 記録時刻の間隔 (再生速度で割った間隔) で ImageUpdated に流す。
	/// 一時停止中もリーダーと再生位置は保持し、コマ送り・アラームスキップはそこから動く。
	/// </summary>
	public class Player : IDisposable
	{
		// 1 コマの最大待ち時間 (記録の切れ目で止まらないように)
		private const int MaxWait = 1000;
		// Half_Sec (0.5 秒コマ送り再生) の間隔
		private const int HalfSecWait = 500;

		private int m_nID;
		private CameraManager m_pCameraManager;

		private readonly object m_pLock = new object();
		private StorageReader m_pReader;
		private int m_nCameraID = -1;
		/// <summary>
		/// Updated only when a video frame is actually sent, so after a pause it names the last
		/// frame the viewer saw.
		/// </summary>
		private DateTime m_dtPlaybackTime = DateTime.MinValue;
		// m_dtPlaybackTime のコマを表示済み (データ終端から戻る時に同じコマを飛ばす)
		private bool m_bShown;
		private bool m_bReverse;
		private PlaySpeed m_nPlaySpeed = PlaySpeed.x1;

		private Thread m_pThread;
		private volatile bool m_bPlaying;
		/// <summary>
		/// Incremented under the lock by every Pause and Run; a playing thread compares it with its
		/// own value to learn it has been superseded.
		/// </summary>
		private int m_nGeneration;
		/// <summary>
		/// Wakes a thread sleeping between frames, either to stop on Pause or to re-time after a
		/// speed change.
		/// </summary>
		private AutoResetEvent m_pWake = new AutoResetEvent(false);

		// ImageUpdated ハンドラ (VideoSelector が購読する)
		public event ImageUpdateEventHandler ImageUpdated;

		public Player(int id, VideoStorage storage, CameraManager cameramanager)
		{
			m_nID = id;
			m_pCameraManager = cameramanager;
		}

		#region プロパティ
		/// <summary>再生スレッドが動いていない (一時停止・停止・データ終端で自動停止) とき真。</summary>
		public bool IsStopped
		{
			get { return !m_bPlaying; }
		}

		/// <summary>再生速度。再生中に変えると次のコマから効く。</summary>
		public PlaySpeed PlaySpeed
		{
			get { return m_nPlaySpeed; }
			set { m_nPlaySpeed = value; m_pWake.Set(); }
		}

		/// <summary>再生中のカメラ番号 (0 始まり)。未再生は -1。</summary>
		public int CameraID
		{
			get { return m_nCameraID; }
		}

		/// <summary>最後に送ったコマの記録時刻 (UTC)。</summary>
		public DateTime PlaybackTime
		{
			get { return m_dtPlaybackTime; }
		}
		#endregion

		#region 再生操作
		/// <summary>カメラ cameraId の記録を startUtc 以降から順方向に再生する。</summary>
		public void Play(int cameraId, DateTime startUtc)
		{
			Start(cameraId, startUtc, false);
		}

		/// <summary>カメラ cameraId の記録を startUtc 以前から逆方向に再生する。</summary>
		public void ReversePlay(int cameraId, DateTime startUtc)
		{
			Start(cameraId, startUtc, true);
		}

		/// <summary>現在位置から順方向に再生を再開する。</summary>
		public void Play()
		{
			Resume(false);
		}

		/// <summary>現在位置から逆方向に再生を再開する。</summary>
		public void ReversePlay()
		{
			Resume(true);
		}

		/// <summary>一時停止。位置は保持する。</summary>
		public void Pause()
		{
			Thread thread;
			lock (m_pLock)
			{
				m_bPlaying = false;
				m_nGeneration++;
				thread = m_pThread;
				m_pThread = null;
			}
			m_pWake.Set();
			// 再生スレッド自身 (ImageUpdated のハンドラ内) からの呼び出しでは待たない
			if (thread != null && thread != Thread.CurrentThread)
			{
				// The join is bounded at twice the maximum frame wait, because the wake event
				// already breaks any sleep.
				thread.Join(MaxWait * 2);
			}
		}

		/// <summary>再生を終了し、リーダーを閉じる。</summary>
		public void Stop()
		{
			Pause();
			lock (m_pLock)
			{
				CloseReader();
			}
		}

		/// <summary>早送り: 現在位置から 10 倍速で順方向に再生する。</summary>
		public void FastForward()
		{
			m_nPlaySpeed = PlaySpeed.x10;
			Resume(false);
		}

		/// <summary>巻き戻し: 現在位置から 10 倍速で逆方向に再生する。</summary>
		public void Rewind()
		{
			m_nPlaySpeed = PlaySpeed.x10;
			Resume(true);
		}

		/// <summary>一時停止して 1 コマ進める。</summary>
		public void FrameSkipNext(int cameraId)
		{
			Skip(cameraId, false, false);
		}

		/// <summary>一時停止して 1 コマ戻す。</summary>
		public void FrameSkipPrevious(int cameraId)
		{
			Skip(cameraId, true, false);
		}

		/// <summary>一時停止して次のアラーム録画の先頭 (アラーム番号 1) へ移る。</summary>
		public void AlarmSkipNext(int cameraId)
		{
			Skip(cameraId, false, true);
		}

		/// <summary>一時停止して前のアラーム録画の先頭 (アラーム番号 1) へ移る。</summary>
		public void AlarmSkipPrevious(int cameraId)
		{
			Skip(cameraId, true, true);
		}
		#endregion

		#region 内部処理
		private void Start(int cameraId, DateTime startUtc, bool reverse)
		{
			Pause();
			lock (m_pLock)
			{
				CloseReader();
				m_nCameraID = cameraId;
				m_dtPlaybackTime = startUtc;
				m_bShown = false;
				// m_bShown is cleared so that the frame at exactly startUtc is shown rather than
				// skipped as a duplicate.
				m_pReader = VideoStorage.CreateReader(cameraId, startUtc);
			}
			Run(reverse);
		}

		private void Resume(bool reverse)
		{
			Pause();
			lock (m_pLock)
			{
				if (m_nCameraID < 0)
				{
					return;
				}
				// After Stop the reader is gone, so a new one opens at the last shown time.
				// Because m_bShown stays set, Read then skips the frame already shown.
				if (m_pReader == null)
				{
					m_pReader = VideoStorage.CreateReader(m_nCameraID, m_dtPlaybackTime);
				}
			}
			Run(reverse);
		}

		private void Run(bool reverse)
		{
			lock (m_pLock)
			{
				m_bReverse = reverse;
				m_bPlaying = true;
				int generation = ++m_nGeneration;
				// The generation is copied into the closure so this thread ends once a later Pause
				// or Run changes the counter.
				m_pThread = new Thread(delegate() { PlayThread(generation); });
				m_pThread.Name = "Player" + m_nID;
				m_pThread.IsBackground = true;
				m_pThread.Start();
			}
		}

		private void Skip(int cameraId, bool reverse, bool alarm)
		{
			Pause();
			CameraImage image = null;
			CameraImageInfo info;
			lock (m_pLock)
			{
				if (cameraId != m_nCameraID || m_pReader == null)
				{
					CloseReader();
					m_nCameraID = cameraId;
					m_pReader = VideoStorage.CreateReader(cameraId, m_dtPlaybackTime);
				}
				m_bReverse = reverse;
				do
				{
					info = Read(reverse);
				}
				while (info != null && (info.isAudio || (alarm && info.AlarmNo != CameraImageInfo.AlarmStartNo)));
				if (info != null)
				{
					m_dtPlaybackTime = info.RecordTimeUtc;
					m_bShown = true;
					image = m_pReader.GetImage();
				}
			}
			if (image != null)
			{
				Raise(image);
			}
		}

		private void PlayThread(int generation)
		{
			// This is local to each thread, so the first frame after any start or resume is sent
			// without waiting.
			DateTime prev = DateTime.MinValue;
			while (true)
			{
				CameraImage image = null;
				CameraImageInfo info;
				lock (m_pLock)
				{
					if (generation != m_nGeneration || m_pReader == null)
					{
						return;
					}
					info = Read(m_bReverse);
					if (info == null)
					{
						// データ終端: 自動停止 (位置とリーダーは保持)
						m_bPlaying = false;
						m_pThread = null;
						return;
					}
					// 音声は等速の順方向再生の時だけ送る
					if (!info.isAudio || (!m_bReverse && m_nPlaySpeed == PlaySpeed.x1))
					{
						image = m_pReader.GetImage();
					}
				}
				if (image == null)
				{
					// Audio dropped during reverse play or at speeds other than x1 yields no image
					// and is simply passed over.
					continue;
				}
				if (!info.isAudio)
				{
					int wait = WaitTime(prev, info.RecordTimeUtc);
					prev = info.RecordTimeUtc;
					if (wait > 0)
					{
						m_pWake.WaitOne(wait, false);
					}
					if (generation != m_nGeneration)
					{
						// 一時停止で出さなかったコマの手前にリーダーを戻す (コマ送り・再開はこのコマから)
						lock (m_pLock)
						{
							if (m_pReader != null)
							{
								// Reverse reading steps forward and forward reading steps back, so
								// the frame that was not shown is the next one read.
								if (m_bReverse) m_pReader.Next(); else m_pReader.Previous();
							}
						}
						return;
					}
					m_dtPlaybackTime = info.RecordTimeUtc;
					m_bShown = true;
				}
				Raise(image);
			}
		}

		// 次のコマ。データ終端を越えた後に戻ると表示済みのコマがもう一度返るので、それは飛ばす。
		private CameraImageInfo Read(bool reverse)
		{
			CameraImageInfo info = reverse ? m_pReader.Previous() : m_pReader.Next();
			// A frame with the same time as the one already shown is skipped once; audio never
			// counts as a duplicate.
			if (info != null && m_bShown && !info.isAudio && info.RecordTimeUtc == m_dtPlaybackTime)
			{
				info = reverse ? m_pReader.Previous() : m_pReader.Next();
			}
			return info;
		}

		// 前のコマからの待ち時間 (ミリ秒)
		private int WaitTime(DateTime prev, DateTime next)
		{
			if (m_nPlaySpeed == PlaySpeed.x05s)
			{
				return HalfSecWait;
			}
			if (prev == DateTime.MinValue)
			{
				return 0;
			}
			// The gap is taken as an absolute value so reverse play waits the same way. For
			// example, frames 3000 ms apart at a speed value of 2 give 1500, which is capped to
			// 1000.
			double ms = Math.Abs((next - prev).TotalMilliseconds) / PlaySpeedValue.GetValue(m_nPlaySpeed);
			return (int)Math.Min(ms, MaxWait);
		}

		private void Raise(CameraImage image)
		{
			Camera camera = m_pCameraManager[m_nCameraID];
			using (ImageUpdateEventArgs e = new ImageUpdateEventArgs(camera, image.CameraImageInfo, DateTime.UtcNow, image.ByteImage, image.ByteAudio))
			{
				if (ImageUpdated != null)
				{
					try
					{
						// Handler exceptions are logged so the playing thread keeps going. The
						// args and the CameraImage they wrap are disposed once the handlers
						// return.
						ImageUpdated(camera, e);
					}
					catch (Exception ex)
					{
						LogOut.WriteLine(ex.ToString());
					}
				}
			}
		}

		private void CloseReader()
		{
			if (m_pReader != null)
			{
				m_pReader.Dispose();
				m_pReader = null;
			}
		}
		#endregion

		/// <summary>再生を止めてリーダーを閉じる。</summary>
		public void Dispose()
		{
			Stop();
			GC.SuppressFinalize(this);
		}
	}
}
