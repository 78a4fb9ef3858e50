/*
 * Records mono PCM from a DirectSound capture device and streams it to the camera selected in the
 * viewport grid as talk audio. StartCapture builds a circular buffer of 16 segments of 5900 bytes.
 * A notification at the end of each segment signals one shared AutoResetEvent. A background
 * WaitThread wakes on each signal, and RecordCapturedData reads every completed segment since
 * NextCaptureOffset. It sends the data only if the camera's audio settings and the user's talk
 * rights allow it. Dispose clears Capturing and signals the event so the thread can exit, and it
 * locks the buffer so a read in progress finishes before disposal.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.DirectX.DirectSound;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UI;

namespace TALVATO.VASW50.NetworkRecorder.UI.Main
{
	public class SoundCapture : IDisposable
	{
		private const int NumberRecordNotifications = 16;//録音データ送信分割数
		private WaveFormat InputFormat;//録音データ形式
		private TALVATO.VASW50.NetworkRecorder.UI.Viewport.ViewportGrid m_pViewPortGrid;
		private BufferPositionNotify[] PositionNotify = new BufferPositionNotify[NumberRecordNotifications + 1];
		private AutoResetEvent NotificationEvent = null;//録音データ送信分割イベント
		private CaptureBuffer applicationBuffer = null;//録音用コンペネント
		private Guid CaptureDeviceGuid = Guid.Empty;//録音デバイスガイド
		private Capture applicationDevice = null;//録音デバイス
		private string FileName = string.Empty;//保存先ファイル名
		private Notify applicationNotify = null;//録音データ送信分割支援コンペネント
		private Thread NotifyThread = null;//録音データ送信分割実行スレッド
		private string Path = string.Empty;//保存先フォルダPath
		private int CaptureBufferSize = 0;//録音データサイズ
		private int NextCaptureOffset = 0;//録音データの送信開始Offset
		private int SampleCount = 0;//送信サンプル数
		private int NotifySize = 0;//録音データ送信分割サイズ
		private bool Capturing = false;//録音中フラグ
		/// <summary>
		/// Starts true so that Dispose does nothing until a constructor has run and set it to
		/// false.
		/// </summary>
		private bool m_bDisposed = true;//C#.net推奨のDispose用フラグ
		private CameraManagement.AudioSamplingHz m_nAudioSampling = CameraManagement.AudioSamplingHz.F16K;//アプリケーション上のAudioサンプリング数
		private CameraManagement.AudioBitNum m_nAudioBitNum = CameraManagement.AudioBitNum.B16;//アプリケーション上のAudioBit数
		/// <summary>
		/// This overload fixes the format at 16 kHz and 16 bits; the second overload takes both
		/// values from the caller.
		/// </summary>
		public SoundCapture( TALVATO.VASW50.NetworkRecorder.UI.Viewport.ViewportGrid viewportGrid )
		{
			//最低設定値は「サンプリング：16KHz、ビット数16ビットで動作確認している。
			m_nAudioSampling = CameraManagement.AudioSamplingHz.F16K;//Audio送信設定サンプリングは16Kで
			m_nAudioBitNum = CameraManagement.AudioBitNum.B16;//Audio送信設定ビット数は16bitで
			m_pViewPortGrid = viewportGrid;
			m_bDisposed = false;
			CreateCaptureDevice();
		}

		public SoundCapture( TALVATO.VASW50.NetworkRecorder.UI.Viewport.ViewportGrid viewportGrid,
							 TALVATO.VASW50.NetworkRecorder.CameraManagement.AudioSamplingHz sampling,
							 TALVATO.VASW50.NetworkRecorder.CameraManagement.AudioBitNum bitnum )
		{
			m_nAudioSampling = sampling;//Audio送信設定サンプリング
			m_nAudioBitNum = bitnum;//Audio送信設定ビット数
			m_pViewPortGrid = viewportGrid;
			m_bDisposed = false;
			CreateCaptureDevice();
		}

		/// <summary>
		/// 録音デバイスと録音データ形式(モノラル PCM、設定のサンプリング数・ビット数)
		/// </summary>
		private void CreateCaptureDevice()
		{
			applicationDevice = new Capture(CaptureDeviceGuid);
			InputFormat = new WaveFormat();
			InputFormat.Channels = 1;
			InputFormat.SamplesPerSecond = CameraManagement.AudioInfoValue.GetValue(m_nAudioSampling);
			InputFormat.BitsPerSample = CameraManagement.AudioInfoValue.GetValue(m_nAudioBitNum);
			// For 16-bit mono, BlockAlign is 1*16/8 = 2 bytes, so AverageBytesPerSecond is the
			// sample rate times 2.
			InputFormat.BlockAlign = (short)(InputFormat.Channels * InputFormat.BitsPerSample / 8);
			InputFormat.AverageBytesPerSecond = InputFormat.SamplesPerSecond * InputFormat.BlockAlign;
		}

		~SoundCapture()
		{
			// The finalizer runs the same Dispose as callers do, so the m_bDisposed guard also
			// keeps a finalized object from being cleaned up twice.
			Dispose();
		}

		///////////////////////////////////////////////////////////////////////
		// C#.Netに推奨されたDispose方法を使用しました（CaptureBufferのDispose用）
		///////////////////////////////////////////////////////////////////////
		public void Dispose()
		{
			if( m_bDisposed )
				return;
			m_bDisposed = true;

			lock( this )//スレッドで同時呼び込みが入るとまずいっぽいので排他処理とします
			{
				// Clearing Capturing and then setting the event wakes WaitThread from its infinite
				// wait so its loop test sees false. Without the Set, the thread would stay
				// blocked.
				Capturing = false;
				if( NotificationEvent != null )
					NotificationEvent.Set();

				if( applicationBuffer != null )
				{
					// This is the same lock RecordCapturedData takes, so disposal waits for a read
					// or send that is still running.
					lock( applicationBuffer )
					{
						applicationBuffer.Dispose();
						applicationBuffer = null;
					}
				}

				if( applicationDevice != null )
				{
					lock( applicationDevice )
					{
						applicationDevice.Dispose();
						applicationDevice = null;
					}
				}
			}

			GC.SuppressFinalize( this );
		}

		public bool Disposed{
			get{ return m_bDisposed; }
		}

		public TALVATO.VASW50.NetworkRecorder.CameraManagement.AudioSamplingHz AudioSampling{
			get{ return m_nAudioSampling; }
		}

		public TALVATO.VASW50.NetworkRecorder.CameraManagement.AudioBitNum AudioBitNum{
			get{ return m_nAudioBitNum; }
		}

		////////////////////////////////////////////////////////////////////////////////////
		//	録音バッファーの作成確認
		////////////////////////////////////////////////////////////////////////////////////
		private void CreateCaptureBuffer()
		{
			CaptureBufferDescription BufferDescription = new CaptureBufferDescription();
			//データ転送専用コンペネントのDispose
			if (null != applicationNotify)
			{
				// Releasing the old notify object and buffer first lets StartCapture be called
				// again after StopCapture.
				applicationNotify.Dispose();
				applicationNotify = null;
			}

			//録音バッファコンペネントのDispose
			if (null != applicationBuffer)
			{
				applicationBuffer.Dispose();
				applicationBuffer = null;
			}
			if (InputFormat.Channels == 0)
			{
				return;
			}
			// Each segment holds 5900 bytes, the same chunk size that RecordCapturedData sends, so
			// the whole buffer is 94400 bytes. At 32000 bytes per second, one segment is about 184
			// ms.
			NotifySize = 5900;
			CaptureBufferSize = NotifySize * NumberRecordNotifications;

			BufferDescription.BufferBytes = CaptureBufferSize;
			//作成する録音データの録音データ形式
			InputFormat.FormatTag = WaveFormatTag.Pcm;
			BufferDescription.Format = InputFormat;

			//録音拠点コンペネントの生成
			applicationBuffer = new CaptureBuffer(BufferDescription, applicationDevice);
			// A new buffer starts capturing at offset 0, so the read cursor is reset to match.
			NextCaptureOffset = 0;
			InitNotifications();
		}

		////////////////////////////////////////////////////////////////////////////////////
		//	録音データ分割支援 初期化
		////////////////////////////////////////////////////////////////////////////////////
		private void InitNotifications()
		{
			if (null == applicationBuffer)
				throw new NullReferenceException();

			// The event and thread are created only once; later restarts reuse them. Capturing is
			// set before Start so the loop does not exit at once.
			if (NotifyThread == null)
			{
				NotificationEvent = new AutoResetEvent(false);
				NotifyThread = new Thread(new ThreadStart(this.WaitThread));
				Capturing = true;
				NotifyThread.IsBackground = true;
				NotifyThread.Name = "WaitThread(SoundCapture) " + m_nAudioSampling + " " + m_nAudioBitNum;
				NotifyThread.Start();
			}

			for (int i = 0; i < NumberRecordNotifications; i++)
			{
				// Each notification sits on the last byte of its segment: i=0 gives 5899, and i=15
				// gives 94399.
				PositionNotify[i].Offset = NotifySize * i + NotifySize - 1;
				PositionNotify[i].EventNotifyHandle = NotificationEvent.Handle;
			}

			applicationNotify = new Notify(applicationBuffer);
			applicationNotify.SetNotificationPositions(PositionNotify, NumberRecordNotifications);
		}

		////////////////////////////////////////////////////////////////////////////////////
		//	録音データ分割受け取り　Thread
		////////////////////////////////////////////////////////////////////////////////////
		private void WaitThread()
		{
			for( ; Capturing == true; )
			{
				// AutoResetEvent merges signals that arrive while the thread is busy. Nothing is
				// lost, because each call reads all whole segments available, not just one.
				NotificationEvent.WaitOne(-1, true);
				RecordCapturedData();
			}
		}

		////////////////////////////////////////////////////////////////////////////////////
		//	録音取り込みした分割データの送信
		////////////////////////////////////////////////////////////////////////////////////
		private void RecordCapturedData()
		{
			byte[] Avails = null;

			// The field is copied to a local so a concurrent Dispose that sets it to null cannot
			// break the lock. The field is then checked again inside the lock.
			CaptureBuffer lockedBuffer = applicationBuffer;
			if(lockedBuffer == null)
			{
				return;
			}
			lock( lockedBuffer )
			{
				if( applicationBuffer == null || applicationBuffer.Disposed )
					return;

				//送信済の録音データ位置の再認識
				int ReadPos, ReadyPos;
				// DirectSound returns the capture position first and the read position second.
				// Only data before ReadPos is safe to read.
				applicationBuffer.GetCurrentPosition(out ReadyPos, out ReadPos);

				// Lock some space in the Capture buffer and read it
				int nBytesLocked = ReadPos - NextCaptureOffset;
				// This handles wrap-around. If NextCaptureOffset is 88500 and ReadPos is 11900,
				// the difference is -76600 + 94400 = 17800. Trimming the 100-byte remainder leaves
				// 17700, which is three segments.
				if (nBytesLocked < 0) nBytesLocked += CaptureBufferSize;

				//分割サイズ未満は切り捨て
				nBytesLocked -= nBytesLocked % NotifySize;

				// When less than one whole segment is ready, the offset stays put and the partial
				// data is read on a later wake.
				if (nBytesLocked == 0)
					return;

				Avails = (byte[])applicationBuffer.Read(NextCaptureOffset, typeof(byte), LockFlag.None, nBytesLocked);

				//-----------------------------------------------------------
				// Audioが同一の場合のみ送信
				//-----------------------------------------------------------
				if( ( m_pViewPortGrid.Selection != null ) && 
					LiveDisplay2.Instance.Talk &&
					( ApplicationData.ApplicationData.CameraManager[m_pViewPortGrid.Selection.CameraID].PC2CameraAudioHz == m_nAudioSampling ) &&
					( ( ApplicationData.ApplicationData.CameraManager[m_pViewPortGrid.Selection.CameraID].PC2CameraAudioBitNum == m_nAudioBitNum ) ||
					  ( m_nAudioBitNum == CameraManagement.AudioBitNum.B16 && ApplicationData.ApplicationData.CameraManager[m_pViewPortGrid.Selection.CameraID].PC2CameraAudioCodecMode == CameraManagement.AudioCodecMode.G726 ) ) )
				{
					// 通話する権利のあるカメラか確認
					if( ApplicationData.ApplicationData.UserManager.CurrentUser.APUserAuthority.Talk[ m_pViewPortGrid.Selection.CameraID ] )
					{
						bool bTalk = false;
						int len = Avails.Length;
						// A single segment is sent as is. A multiple of 5900 is sent in 5900-byte
						// pieces until the data runs out, a send returns true, or the selection is
						// cleared.
						if (len == 5900)
						{
							//-----------------------------------------------------------
							// Talk Bufferサイズ分と一致するならそのまま送信
							//-----------------------------------------------------------
							bTalk = ApplicationData.ApplicationData.CameraManager[m_pViewPortGrid.Selection.CameraID].SendCaptureSound(Avails);
						}
						else if (Avails.Length % 5900 == 0)
						{
							//Talk Bufferサイズにデータを分割して送る
							System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
							try
							{
								memoryStream.Write(Avails, 0, Avails.Length);
								memoryStream.Position = 0;
								byte[] tempArray = new byte[5900];
								int Length = memoryStream.Read(tempArray, 0, tempArray.Length);
								while (Length != 0 && !bTalk && m_pViewPortGrid.Selection != null)
								{
									if( ( m_pViewPortGrid.Selection != null ) )
									{
										bTalk = ApplicationData.ApplicationData.CameraManager[m_pViewPortGrid.Selection.CameraID].SendCaptureSound(tempArray);
										Length = memoryStream.Read(tempArray, 0, tempArray.Length);
									}
								}
							}
							finally
							{
								if (memoryStream != null)
								{
									memoryStream.Dispose();
								}
							}

						}

						// A true result from SendCaptureSound switches talk off through the
						// control menu.
						if( bTalk )
						{
							LiveDisplay2.Instance.CtrMenu.TalkOff();
						}
					}
				}
				// These counters advance whether or not anything was sent, so audio that is not
				// sent is dropped rather than queued.
				SampleCount += Avails.Length;

				NextCaptureOffset += Avails.Length;
				// Continuing the example, 88500 + 17700 = 106200, and 106200 % 94400 = 11800.
				NextCaptureOffset %= CaptureBufferSize;
			}
		}

		////////////////////////////////////////////////////////////////////////////////////
		//	録音開始
		////////////////////////////////////////////////////////////////////////////////////
		public void StartCapture()
		{
			CreateCaptureBuffer();
			// Passing true makes the buffer capture in a loop, overwriting segments that
			// RecordCapturedData has already consumed.
			applicationBuffer.Start(true);
		}

		////////////////////////////////////////////////////////////////////////////////////
		//	録音停止
		////////////////////////////////////////////////////////////////////////////////////
		public void StopCapture()
		{
			applicationBuffer.Stop();
			// After stopping, any whole segments still waiting are read and sent. A tail shorter
			// than 5900 bytes is discarded.
			RecordCapturedData();
		}
	}
}
