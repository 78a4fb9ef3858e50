/*
 * Watches free space on the volume holding the recording folder, classifies it as Normal, Warning,
 * Error or Stop, and deletes old recordings to free space. Setting Drive records the folder, reads
 * the volume's total size and runs a first check. After that, each tick of a 30‑second Windows
 * Forms timer starts a background thread that repeats the check and deletes recordings older than
 * DeleteDay. When free space, less a reserve, reaches zero and stop‑on‑full is off, a separate
 * thread deletes recordings from the oldest time forward until space returns. State changes are
 * raised through the static Watch event, and IsRecordable combines the flags, which are updated
 * under lock(this).
 */
using System;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using TALVATO.VASW50.NetworkRecorder;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;

namespace TALVATO.VASW50.NetworkRecorder.Recording
{
	/// <summary>
	/// HDDの容量を監視するクラスです。
	/// </summary>
	public class WatchDriveCapacity
	{
		/// <summary>
		/// リミット容量です (100MB)
		/// </summary>
		private const long CAPACITY_LIMIT = 104857600L;	// (100*1024*1024)

		private System.Windows.Forms.Timer timer1;		// 30秒インターバルでHDDの空き容量を調べる
		/// <summary>
		/// Converted to bytes and raised by 20% before it is subtracted from free space, so 100
		/// becomes 125,829,120 bytes held back.
		/// </summary>
		private int m_lockSpace;						// 要ロック容量（MB）：空き容量から残す、最低4タイル記録分の容量
		/// <summary>
		/// Total volume size in bytes, from getHardDiskCapacity; the warning and error percentages
		/// are taken of this value, so both thresholds are 0 until Drive has been set.
		/// </summary>
		private long maxSize;
		/// <summary>
		/// Last classified state; checkRemainderHardDisk compares it before and after a check to
		/// decide whether to raise Watch.
		/// </summary>
		private State m_state;
		private string m_drive;
		private Thread deleteThread;
		private string m_directory;
		private bool m_bCompulsionRecStop;				// 2007.07.09 情報録画設定
		/// <summary>
		/// Set when raw free space, before the reserve is subtracted, is at or below
		/// CAPACITY_LIMIT; it blocks recording even when m_bRecStop is off.
		/// </summary>
		private bool m_bCapacityLimit;					// 2007.09.11 削除容量不足状態
		private int m_nDeleteDay;						// 自動削除の保存日数 (0: しない)

		/// <summary>
		/// 警告を発動する H D D の空き容量の割合を取得／設定します。
		/// </summary>
		private int m_warningPercent = 10;
		/// <summary>
		/// 重大警告を発動する H D D の空き容量の割合を取得／設定します。
		/// </summary>
		private int m_errorPercent = 5;

		/// <summary>
		/// ドライブに空き容量があるかを表すフラグです。
		/// </summary>
		private bool m_bDriveCapacity = true;
		/// <summary>
		/// H D D 満了時の録画停止機能がＯＮかを表すフラグです。
		/// </summary>
		private bool m_bRecStop = true;
		/// <summary>
		/// 削除対象の日時情報（UTC）
		/// </summary>
		private DateTime deleteTimeUtc = DateTime.UtcNow;
		/// <summary>
		/// Built when the type is first used, so the timer exists but stays disabled until
		/// TimerEnabled is set.
		/// </summary>
		private static readonly WatchDriveCapacity _instance = new WatchDriveCapacity();

		/// <summary>
		/// HDD の状態変化を報知するイベントのデリゲートです。
		/// </summary>
		public delegate void WatchEventHandler(object sender, WatchEventArgs e);

		/// <summary>
		/// このクラスの唯一のインスタンス
		/// </summary>
		public static WatchDriveCapacity Instance
		{
			get { return _instance; }
		}
		/// <summary>
		/// 警告／重大警告のイベントが発生する機能のオン・オフを取得／設定します。
		/// </summary>
		public bool TimerEnabled
		{
			// No periodic check or age-based deletion runs while this is false.
			set { timer1.Enabled = value; }
			get { return timer1.Enabled; }
		}
		/// <summary>
		/// 警告／重大警告発生の監視時間の周期を取得／設定します。
		/// </summary>
		public int TimerInterval
		{
			set { timer1.Interval = value; }
			get { return timer1.Interval; }
		}
		/// <summary>
		/// 警告を発動する H D D の空き容量の割合を取得／設定します。
		/// </summary>
		public int WarningPercent
		{
			set { m_warningPercent = value; }
			get { return m_warningPercent; }
		}
		/// <summary>
		/// 重大警告を発動する H D D の空き容量の割合を取得／設定します。
		/// </summary>
		public int ErrorPercent
		{
			set { m_errorPercent = value; }
			get { return m_errorPercent; }
		}
		/// <summary>
		/// 要ロック容量（MB）：空き容量から残す、最低4タイル記録分の容量
		/// </summary>
		public int LockSpace
		{
			set { m_lockSpace = value; }
			get { return m_lockSpace; }
		}
		/// <summary>
		/// H D D のドライブ名（'E'など）を取得／設定します。
		/// </summary>
		public string Drive
		{
			// The whole value is kept as the folder, and getHardDiskCapacity later cuts m_drive to
			// its first character: "E:\Rec" leaves m_directory "E:\Rec" and m_drive "E".
			set
			{
				m_drive = value;
				m_directory = value;
				getHardDiskCapacity();
			}
			get { return m_drive; }
		}
		/// <summary>
		/// 録画が可能かをチェックします。
		/// </summary>
		public bool IsRecordable
		{
			get{
				// Recording is refused when the disk is full and stop-on-full is on, when a forced
				// stop is set, or when raw free space is at most 100 MB.
				if((!m_bDriveCapacity && m_bRecStop)
					|| m_bCompulsionRecStop || m_bCapacityLimit)
				{
					return false;
				}
				return true;
			}
		}
		/// <summary>
		/// H D D 満了時の録画停止機能がＯＮかを表すフラグです。
		/// </summary>
		public bool IsRecStop
		{
			set
			{
				m_bRecStop = value;
			}
		}
		// === 2007.07.09 情報録画設定 ====================================
		/// <summary>
		/// 強制的に録画停止するかを表すフラグです。
		/// </summary>
		public bool CompulsionRecStop
		{
			set
			{
				m_bCompulsionRecStop = value;
			}
		}
		// ==========================================================================
		/// <summary>
		/// この日数より古い録画を定期チェックで削除します（0 は自動削除しない）。
		/// </summary>
		public int DeleteDay
		{
			set { m_nDeleteDay = value; }
		}

		/// <summary>
		/// 外部から HDD の状態変化を報知してもらうためのイベントハンドラ。
		/// </summary>
		public static event WatchEventHandler Watch;

		/// <summary>
		/// HDD の状態変化を報知するメソッド。（オーバーライド可能）
		/// 外部へ報知する事になる。
		/// </summary>
		public virtual void OnWatch(WatchEventArgs we)
		{
			// Watch is static, so handlers run on whichever thread performs the check, usually the
			// background check thread, and inside its lock.
			if (Watch != null)
			{
				Watch(this, we);
			}
		}

		/// <summary>
		/// ターゲットディスクの空き容量（単位バイト）を取得します。
		/// </summary>
		private ulong TargetDiskFreeSpace
		{
			get{
				// The volume holding the storage folder; 0 when none is found.
				DriveInfo drive = TargetDrive;
				// AvailableFreeSpace is the space usable by the current account, which can be less
				// than the volume's total free space.
				return drive == null ? 0 : (ulong)drive.AvailableFreeSpace;
			}
		}

		/// <summary>
		/// ターゲットディスクの容量（単位バイト）を取得します。
		/// </summary>
		private ulong TargetDiskSize
		{
			get
			{
				DriveInfo drive = TargetDrive;
				return drive == null ? 0 : (ulong)drive.TotalSize;
			}
		}

		/// <summary>
		/// 格納先フォルダ（m_directory）を含むボリューム。
		/// </summary>
		private DriveInfo TargetDrive
		{
			get { return DriveOf(m_directory); }
		}

		/// <summary>
		/// path を含むボリューム。WMI の代わりに、最も長く一致するマウント先（ドライブのルート）を
		/// 選びます。見つからなければ null。
		/// </summary>
		public static DriveInfo DriveOf(string path)
		{
			// Backslashes are turned into the platform separator so Windows-style paths also match
			// mount roots elsewhere.
			string full = Path.GetFullPath(path).Replace('\\', Path.DirectorySeparatorChar);
			DriveInfo found = null;
			foreach (DriveInfo drive in DriveInfo.GetDrives())
			{
				// Each root is normalised to end in exactly one separator, so "C:\" and
				// "/mnt/data" compare alike.
				string root = drive.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
				// The longest matching root wins: for "/mnt/data/rec" with roots "/" and
				// "/mnt/data/", both match and "/mnt/data" is kept because its root is longer.
				if ((full + Path.DirectorySeparatorChar).StartsWith(root, StringComparison.OrdinalIgnoreCase)
					&& (found == null || root.Length > found.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar).Length + 1))
				{
					found = drive;
				}
			}
			return found;
		}

		/// <summary>
		/// コンストラクタです。（シングルトン実装のため外部からのインスタンス化を防止）
		/// </summary>
		private WatchDriveCapacity()
		{
			// A Windows Forms timer raises Tick through the message loop, so the work is passed to
			// a new thread to keep that loop free.
			timer1 = new System.Windows.Forms.Timer();
			timer1.Enabled = false;
			timer1.Interval = 30000;
			timer1.Tick += new System.EventHandler( timer1_Tick );
		}

		/// <summary>
		/// タイマイベントで H D D の空き容量を調べるメソッドを呼びます。
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// A new thread per tick; a slow check or deletion does not stop the next tick from
			// starting another.
			Thread thr = new Thread(new ThreadStart(this.CheckThread));
			thr.Name = "Check HD";
			thr.IsBackground = true;
			thr.Start();
		}
		/// <summary>
		/// 空き容量を調べ、保存日数を過ぎた録画を全カメラ分削除します。
		/// </summary>
		private void CheckThread()
		{
			checkRemainderHardDisk();
			try
			{
				// A value of 0 or less disables age-based deletion; 7 deletes everything recorded
				// before the moment seven days ago on each of the 128 channel indices.
				if (m_nDeleteDay > 0)
				{
					DateTime border = DateTime.UtcNow.AddDays(-m_nDeleteDay);
					VideoStorage vs = new VideoStorage();
					for (int i = 0; i < 16 * 8; ++i)
					{
						vs.Delete(i, border);
					}
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// HDDの状態を通知します。
		/// </summary>
		public void TellHDDState()
		{
			// Unlike the check, this raises the current state even when it has not changed.
			WatchEventArgs args = new WatchEventArgs();
			args.State = m_state;
			OnWatch(args);
		}
		/// <summary>
		/// ディスクの最大容量を取得します。
		/// </summary>
		private void getHardDiskCapacity()
		{
			lock (this)
			{
				if (m_drive == null || m_drive.Length == 0)
				{
					return;
				}

				if (m_drive.Length > 1)
				{
					// 引数の長さが1より大きい場合は最初の一文字を渡す
					m_drive = m_drive.Substring(0, 1);
				}
				try
				{
					// A failure here returns before the check, leaving the state Stop and maxSize
					// unchanged.
					maxSize = (long)this.TargetDiskSize;
				}
				catch (ManagementException)
				{
					m_state = State.Stop;
					return;
				}

			}
			checkRemainderHardDisk();
		}
		/// <summary>
		/// HDDの空き容量を調べます。
		/// </summary>
		private void checkRemainderHardDisk()
		{
			lock (this)
			{
				if (m_drive == null || m_drive.Length == 0)
				{
					return;
				}

				if (m_drive.Length > 1)
				{
					// 引数の長さが1より大きい場合は最初の一文字を渡す
					m_drive = m_drive.Substring(0, 1);
				}

				//値の変化調査用に紐付けておく
				State currentState = m_state;
				try
				{
					long freeSpace;
					// Monitor locks are reentrant, so taking lock(this) again on the same thread
					// does not block.
					lock (this)
					{
						// === 2007.09.11 削除容量不足確認 ====
						//ディスクの空き容量が容量不足状態になる容量以下になっていないか
						freeSpace = (long)this.TargetDiskFreeSpace;
						if (freeSpace <= CAPACITY_LIMIT)
						{
							m_bCapacityLimit = true;
						}
						else
						{
							m_bCapacityLimit = false;
						}
						//==============================================

						//=== mod_2007.02.07 警告/重大警告タイミング修正 ====
						//削除タイミングを考慮し最低4タイル記録分の容量を残すようにする
						long lockSpace = m_lockSpace * 1024L * 1024L;		// 要ロック容量（単位バイト）
						//20%オーバーしても書き込みが可能なようにマージンを増す
						lockSpace = (long)(lockSpace * 1.2);
						//要ロック容量を差し引く
						freeSpace -= lockSpace;
						// Example: a 500 GB disk with warning 10% and error 5% gives warningcomp
						// about 50 GB and errorcomp about 25 GB; 40 GB free after the reserve is
						// Warning, 10 GB is Error, 0 or less is Stop. The warning test runs first,
						// so with error off (errorcomp 0) and warning on, exactly 0 bytes after
						// the reserve counts as Warning.
						long maxDiskSize = maxSize;
						//(注)SystemStorage.xmlで、警告／重大警告とも"0"で保存された場合は、
						//Nullであることを通知する"-1"がm_warningPercentとm_errorPercent とに保存されてくる。
						long errorcomp;
						// Zero or negative values, including -1 read from saved settings, make
						// that threshold 0.
						if (m_errorPercent <= 0)
						{
							errorcomp = 0;
						}
						else
						{
							errorcomp = maxDiskSize * m_errorPercent / 100;
						}
						long warningcomp;
						if (m_warningPercent <= 0)
						{
							warningcomp = 0;
						}
						else
						{
							warningcomp = maxDiskSize * m_warningPercent / 100;
						}
						//============================================================

						//空き容量が警告レベルにあるかどうか
						if (freeSpace < warningcomp && freeSpace >= errorcomp)
						{
							m_state = State.Warning;
							m_bDriveCapacity = true;
						}
						//空き容量が0以下であるかどうか
						else if (freeSpace <= 0)
						{
							m_state = State.Stop;
							m_bDriveCapacity = false;
							//=== mod_2006.07.14 ディスクの空きが無くならないように修正 ===
							//ディスクの空きが0の場合、古いデータの削除を実行する
							if ((this.deleteThread == null || !this.deleteThread.IsAlive) && !m_bRecStop)		//削除スレッド未実行（中）ならば開始
							{
								// Only one deletion thread runs at a time, and none is started
								// while stop-on-full is on, because then recording simply stops.
								DeleteData();
							}
							//============================================================
						}
						//空き容量が重大警告レベルにあるかどうか
						else if (freeSpace < errorcomp)
						{
							m_state = State.Error;
							m_bDriveCapacity = true;
						}
						//空き容量が正常
						else
						{
							m_state = State.Normal;
							m_bDriveCapacity = true;
						}
					}
				}
				catch (ManagementException)
				{
					// The finally block still runs after these returns, so a change to Stop is
					// reported.
					m_state = State.Stop;
					return;
				}
				catch (Exception)
				{
					m_state = State.Stop;
					return;
				}
				finally
				{
					//値の変化をチェックし、値が変化していればイベントを送る
					if (currentState != m_state)
					{
						//外部へ状態を知らせる
						WatchEventArgs args = new WatchEventArgs();
						// Raised inside lock(this), so a handler that blocks on another thread
						// needing this lock would stall both.
						args.State = m_state;
						OnWatch(args);
					}
				}
			}
		}
		/// <summary>
		/// 古いデータの削除処理をスレッドで実行します。
		/// </summary>
		private void DeleteData()
		{
			deleteThread = new Thread(new ThreadStart(this.DeleteThread));
			deleteThread.Name = "Superscription Data Delete";
			deleteThread.IsBackground = true;
			deleteThread.Start();
		}

		/// <summary>
		/// 画像・インデックスファイルの削除処理です。
		/// </summary>
		private void DeleteThread()
		{
			// Runs on its own background thread; the next check sees deleteThread alive and starts
			// no other.
			TimeDelete();
		}

		/// <summary>
		/// 削除対象の日時を検索し、削除する
		/// </summary>
		private void TimeDelete()
		{
			try
			{
				DateTime currentUtc = DateTime.UtcNow;
				// Starting from now means any recording found will be older, and if none is found
				// the comparison below ends the deletion at once.
				deleteTimeUtc = currentUtc;	//削除対象の日時情報を初期化
				DeleteTimeSearch(Path.Combine(m_directory, "INDEX")); //HDDのINDEX情報から削除対象の日時情報を検索
				DeleteTimeSearch(Path.Combine(m_directory, "DATA")); //HDDのDATA情報から削除対象の日時情報を検索

				//削除日時取得と現在時刻が逆転していないかチェックする
				if (CompareDateTime(deleteTimeUtc, currentUtc) >= 0)
				{
					// No recording is at least a minute older than now, so there is nothing to
					// delete.
					return;
				}

				// Step in minutes by which the deletion time advances after each pass that did not
				// free enough space.
				int span = 5;
				VideoStorage vs = new VideoStorage();
				bool again = true;	// あと 1 回 checkHD() を実行するか否かです。

				do
				{
					// 削除対象日時より古いデータを全カメラ分削除します。
					Thread.Sleep(0);
					// The border is rounded up to the next whole minute and then moved 5 minutes
					// on: 10:03:27.400 becomes 10:04:00 and then 10:09:00, so each pass removes at
					// least that span.
					DateTime border = deleteTimeUtc;
					//不要な削除処理を防ぐ対策。1タイル分のシークがかかるように設定。
					border = border.AddMilliseconds(1000 - border.Millisecond);
					border = border.AddSeconds(60 - border.Second);
					border = border.AddMinutes(5);
					for (int i = 0; i < 16 * 8; ++i)
					{
						Thread.Sleep(0);
						vs.Delete(i, border);
					}

					if (checkHD())
					{
						// 空き容量が確保できているので終了します。
						again = false;
					}
					else
					{
						// 削除日時を進めます。
						currentUtc = DateTime.UtcNow;	//mod_2006.11.08データの削除に時間がかかり現在時刻が最新の時刻になった際に削除が進まず空き容量が0になる不具合を修正
						// The time advances by 5, 10, 20, 40 and then 60 minutes per pass, so a
						// large backlog is cleared in fewer passes.
						deleteTimeUtc = deleteTimeUtc.AddMinutes(span);
						if (span < 60)	// span < 60
						{
							span *= 2;
							if (span > 60)	// span > 60
							{
								span = 60;
							}
						}

						//削除日時取得と現在時刻が逆転していないかチェックする
						if (CompareDateTime(deleteTimeUtc, currentUtc) >= 0)
						{
							// Deletion stops once it catches up with the present, even if space is
							// still short.
							again = false;
						}
					}

				} while (again);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// 時刻情報に差分がある場合は正の値を返します。同時なら0、逆転なら負の値を返します。
		/// 秒単位は誤差を考慮し0秒で比較を行います。
		/// </summary>
		private int CompareDateTime(DateTime baseTime, DateTime compareTime)
		{
			//秒は切り捨てて比較する
			DateTime newerTime = new DateTime(baseTime.Year, baseTime.Month, baseTime.Day, baseTime.Hour, baseTime.Minute, 0, 0);
			// Seconds and milliseconds are dropped, so times within the same minute compare as
			// equal.
			DateTime olderTime = new DateTime(compareTime.Year, compareTime.Month, compareTime.Day, compareTime.Hour, compareTime.Minute, 0, 0);

			if (newerTime > olderTime)
			{
				return 1;	//時刻に差がある場合
			}
			else if (newerTime == olderTime)
			{
				return 0;	//同じ時刻の場合
			}
			else
			{
				return -1;	//時刻が逆転している場合
			}
		}

		/// <summary>
		/// ディスクの空き容量を調べます。空いていなければ false を返します。
		/// 削除実行の終了判定に使用します。
		/// </summary>
		private bool checkHD()
		{
			// Starts true, so a failure reading free space ends the deletion loop rather than
			// repeating it.
			bool ret = true;
			try
			{
				// === ここから削除容量判定 =====
				long freeSpace;
				lock (this)
				{
					// 空き容量を取得
					freeSpace = (long)this.TargetDiskFreeSpace;

					long lockSpace = m_lockSpace * 1024L * 1024L;		// 要ロック容量（単位バイト）
					//20%オーバーしても書き込みが可能なようにマージンを増す
					lockSpace = (long)(lockSpace * 1.2);
					//要ロック容量を差し引く
					freeSpace -= lockSpace;
					// The same reserve rule as checkRemainderHardDisk, without the percentage
					// thresholds.
					if (freeSpace <= 0)
					{
						ret = false;
					}
				}
				// == ここまで削除容量判定 ========
			}
			catch (ManagementException)
			{
			}
			catch (Exception)
			{
			}
			return ret;
		}

		/// <summary>
		/// INDEXファイル/DATAファイルから削除対象の日時を検索し、インスタンス変数に格納する
		/// </summary>
		private void DeleteTimeSearch(string sDir)
		{
			try
			{
				//DATA情報およびINDEX情報から削除対象の最古日時を求める
				for (int ch = 0; ch < 16 * 8; ++ch)	// 全てのカメラについて
				{
					Thread.Sleep(0);
					// The first record returned for each channel is taken as that channel's
					// oldest; channels with none are skipped.
					using (StorageReader reader = VideoStorage.CreateReader(ch, DateTime.MinValue))
					{
						CameraImageInfo cii = reader.Next();

						if (cii != null)
						{
							//インデックスファイルの最古の日時よりも、インスタンス変数が古い場合は交換する
							if (cii.RecordTimeUtc < deleteTimeUtc)
							{
								// After all channels, deleteTimeUtc holds the oldest record time
								// found, or stays at the start value.
								deleteTimeUtc = cii.RecordTimeUtc;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// INDEXファイルを開けないなどの例外発生
			}
		}

		/// <summary>
		/// 指定されたドライブの空き容量を調べます。
		/// </summary>
		/// <param name="drive">空き容量を探すドライブ</param>
		/// <returns>空き容量</returns>
		public static long GetFreeDriveSize(char drive)
		{
			long nCapacity = 0;

			// WMI object path for a logical disk such as E:, queried for its FreeSpace property.
			string sqlStr = "win32_LogicalDisk='" + drive.ToString() + ":'";
			using (ManagementObject disk = new ManagementObject(sqlStr))
			{
				try
				{
					//空き容量を取得
					nCapacity = (long)((ulong)disk.Properties["FreeSpace"].Value);
				}
				catch (ManagementException)
				{
				}
				catch (Exception)
				{
				}
			}

			return nCapacity;
		}

		/// <summary>
		/// 指定されたパスのディレクトリ容量を合計して返す
		/// </summary>
		/// <param name="path">対象パス</param>
		/// <returns>ディレクトリ容量</returns>
		public static long GetDirectorySize(string path)
		{
			// Sums file sizes recursively; an exception in a directory stops counting there and
			// returns what was added so far.
			long size = 0;

			try
			{
				//対象ディレクトリのインスタンスを生成
				DirectoryInfo dirInfo = new DirectoryInfo(path);

				//ファイルサイズを取得
				foreach (FileInfo fInfo in dirInfo.GetFiles())
				{
					Thread.Sleep(0);
					size += fInfo.Length;
				}

				//ディレクトリがあればサイズを取得する
				foreach (System.IO.DirectoryInfo dInfo in dirInfo.GetDirectories())
				{
					Thread.Sleep(0);
					// Subdirectories are summed by the same method, so the result covers the whole
					// tree below path.
					size += WatchDriveCapacity.GetDirectorySize(dInfo.FullName);
				}
			}
			catch (Exception)
			{
			}

			return size;
		}
	}
}
