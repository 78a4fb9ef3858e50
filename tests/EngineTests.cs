/*
 * These tests exercise the recorder's engine without its screens: live, alarm and timer recording,
 * playback, the disk watch and the saving and loading of settings. EngineFixture is shared by the
 * class. It moves the process into a new temp directory, where settings go under SettingFiles and
 * records under store, then loads ApplicationData and starts one CameraStub.exe process listening
 * on four free ports. Each test uses its own camera ids so records in the shared storage don't
 * mix, and undoes its setting changes in finally. Records are read back through
 * VideoStorage.CreateReader from the start of storage, with frame numbers as markers of order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.Recording;
using TALVATO.VASW50.NetworkRecorder.UserManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// One temp working directory (the program writes .\SettingFiles\ relative to it), the storage folder
	/// inside it, ApplicationData loaded as the start does, and one stand-in camera process on 127.0.0.1
	/// serving a port per camera used here.
	/// </summary>
	public class EngineFixture : IDisposable
	{
		public const string Password = "pw";
		public readonly string WorkDir;
		public readonly string Storage;
		public readonly string AlarmDir;
		/// <summary>
		/// One port per Connect index 0 to 3, all served by the single camera process.
		/// </summary>
		public readonly int[] Ports = new int[4];
		private readonly string m_sOldDir;
		private Process m_pStub;
		/// <summary>
		/// True only when this fixture created the Common Startup value, so Dispose deletes only a
		/// value it added itself.
		/// </summary>
		private bool m_bStartupValueSet;

		public EngineFixture()
		{
			m_sOldDir = Environment.CurrentDirectory;
			// A GUID in the name keeps every run's directory distinct, so no records from an
			// earlier run are read back.
			WorkDir = Path.Combine(Path.GetTempPath(), "enginetests-" + Guid.NewGuid().ToString("N"));
			Storage = Path.Combine(WorkDir, "store");
			AlarmDir = Path.Combine(WorkDir, "alarm");
			Directory.CreateDirectory(Storage);
			Directory.CreateDirectory(AlarmDir);
			// The working directory is changed for the whole process before any settings are saved
			// or loaded, since their paths are relative to it. Dispose restores it.
			Environment.CurrentDirectory = WorkDir;

			// OtherSettings.Load registers the startup shortcut under the folder the registry names
			// (README: Mono's registry holds it); give it one when the host has none.
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
			{
				if (key.GetValue("Common Startup") == null)
				{
					key.SetValue("Common Startup", WorkDir);
					m_bStartupValueSet = true;
				}
			}

			// SettingFiles must exist before Save. The storage path is saved before App.Load so
			// the loaded settings carry the temp folder; the settings test checks that Load gives
			// it back.
			Directory.CreateDirectory("SettingFiles");
			App.OtherSettings.DataStoragePath = Storage;
			App.OtherSettings.Save();
			App.Load();
			App.LoadCamera();

			string args = "";
			for (int i = 0; i < Ports.Length; i++)
			{
				// Each chosen port becomes a --port argument of the one camera process.
				Ports[i] = ClosedPort();
				args += " --port " + Ports[i];
			}
			string exe = FindUp(Path.Combine("stubs", "camera", "bin", "CameraStub.exe"));
			// The {port} placeholder gives each port its own alarm file. A test triggers an alarm
			// on a camera by writing alarm-<port> into AlarmDir.
			m_pStub = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"" + args + " --password " + Password
				+ " --alarm-file \"" + Path.Combine(AlarmDir, "alarm-{port}") + "\"") { UseShellExecute = false });
			// Gives the camera process time to start listening before any test connects.
			Thread.Sleep(1500);
		}

		/// <summary>Camera cameraId pointed at stand-in port Ports[n], enabled, JPEG live.</summary>
		public Camera Connect(int cameraId, int n)
		{
			// Address, password and JPEG mode are set before Enabled, which is switched on last.
			Camera camera = App.CameraManager[cameraId];
			camera.Host = "127.0.0.1";
			camera.Port = Ports[n];
			camera.Password = Password;
			camera.CameraLiveMode = CameraLiveMode.Jpeg;
			camera.Enabled = true;
			return camera;
		}

		public void Disconnect(int cameraId)
		{
			App.CameraManager[cameraId].Enabled = false;
		}

		public void Dispose()
		{
			// Every one of the 128 slots is disabled, so no camera is still polling when the
			// camera process is killed.
			for (int i = 0; i < 128; i++)
			{
				App.CameraManager[i].Enabled = false;
			}
			if (m_pStub != null && !m_pStub.HasExited)
			{
				m_pStub.Kill();
				m_pStub.WaitForExit(5000);
			}
			if (m_bStartupValueSet)
			{
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", true))
				{
					key.DeleteValue("Common Startup", false);
				}
			}
			Environment.CurrentDirectory = m_sOldDir;
			// A directory that can't be removed is left in the temp folder instead of failing the
			// run.
			try { Directory.Delete(WorkDir, true); } catch (IOException) { }
		}
	}

	public class EngineTests : IClassFixture<EngineFixture>
	{
		private readonly EngineFixture m_pFx;

		public EngineTests(EngineFixture fx)
		{
			m_pFx = fx;
		}

		// ---------------------------------------------------------------- helpers

		/// <summary>All records of a camera from the start of the storage, read through CreateReader.</summary>
		private static List<CameraImage> ReadAll(int cameraId)
		{
			// Starting at DateTime.MinValue reads from the first stored record. Next returns null
			// once no records remain, and GetImage returns the record Next moved to.
			List<CameraImage> list = new List<CameraImage>();
			using (StorageReader reader = VideoStorage.CreateReader(cameraId, DateTime.MinValue))
			{
				while (reader.Next() != null)
				{
					list.Add(reader.GetImage());
				}
			}
			return list;
		}

		private static bool WaitFor(Func<bool> condition, int ms)
		{
			// Polls every 100 ms until the deadline, then checks once more, so a condition that
			// turns true at the deadline still counts. Returns false instead of asserting.
			DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
			while (DateTime.UtcNow < end)
			{
				if (condition())
				{
					return true;
				}
				Thread.Sleep(100);
			}
			return condition();
		}

		private static byte[] MakeJpeg(int n)
		{
			// A 64 by 48 image filled with a colour taken from n. For n = 3 that is RGB (111, 17,
			// 40), since 3*91 = 273 and 273 % 256 = 17.
			using (Bitmap bmp = new Bitmap(64, 48))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.FromArgb((n * 37) % 256, (n * 91) % 256, 40));
				}
				using (MemoryStream ms = new MemoryStream())
				{
					bmp.Save(ms, ImageFormat.Jpeg);
					return ms.ToArray();
				}
			}
		}

		/// <summary>A frame as the camera publishes it: JPEG bytes, image time, alarm number.</summary>
		private static CameraImage Frame(int cameraId, ImageType type, int n, int alarmNo)
		{
			// The image time is a fixed base time plus n seconds. n is also the frame number that
			// Marker and Collector read, which is how the tests check order.
			CameraImageInfo info = new CameraImageInfo(type, 0, 0, 0, 4, new DateTime(2020, 1, 2, 3, 4, 5).AddSeconds(n), 0, (byte)n);
			info.AlarmNo = alarmNo;
			return new CameraImage(cameraId, info, MakeJpeg(n), null);
		}

		private static int Marker(CameraImage image)
		{
			return image.CameraImageInfo.FrameNo;
		}

		/// <summary>Collects what a player raises (frame numbers).</summary>
		private class Collector
		{
			/// <summary>
			/// Players raise ImageUpdated from their own threads, so every access goes through a
			/// lock. Snapshot returns a copy.
			/// </summary>
			public readonly List<int> Frames = new List<int>();
			public void OnImage(Camera sender, ImageUpdateEventArgs e)
			{
				lock (Frames)
				{
					Frames.Add(e.CameraImage.CameraImageInfo.FrameNo);
				}
			}
			public int[] Snapshot()
			{
				lock (Frames) { return Frames.ToArray(); }
			}
			public void Clear()
			{
				lock (Frames) { Frames.Clear(); }
			}
		}

		// ---------------------------------------------------------------- 1. live recording

		[Fact]
		public void LiveRecordingStoresCameraFramesThatReadBackWithTheirTimes()
		{
			const int cam = 10;
			// Every frame the camera published, by its image time.
			Dictionary<DateTime, byte[]> published = new Dictionary<DateTime, byte[]>();
			ImageUpdateEventHandler seen = delegate(Camera sender, ImageUpdateEventArgs e)
			{
				if (e.CameraImage.ByteImage != null)
				{
					lock (published)
					{
						// Keyed by image time, with a copy of the bytes taken at publication for
						// the later byte-for-byte comparison.
						published[e.CameraImage.CameraImageInfo.ImageTime] = (byte[])e.CameraImage.ByteImage.Clone();
					}
				}
			};
			Camera camera = m_pFx.Connect(cam, 0);
			camera.ImageUpdated += seen;
			try
			{
				App.LiveRecorderManager[cam].Start();
				Assert.True(WaitFor(() => ReadAll(cam).Count >= 3, 20000), "no frames stored");
				// Reading again 1.5 s after the stop must give the same count, which shows
				// recording really stopped.
				App.LiveRecorderManager[cam].Stop();
				Thread.Sleep(500);
				List<CameraImage> stored = ReadAll(cam);
				Thread.Sleep(1500);
				Assert.Equal(stored.Count, ReadAll(cam).Count);

				lock (published)
				{
					for (int i = 0; i < stored.Count; i++)
					{
						// Each stored frame must have been published with the same bytes, its time
						// must be strictly later than the previous one, and its data must decode
						// as an image.
						DateTime time = stored[i].CameraImageInfo.ImageTime;
						Assert.True(published.ContainsKey(time), "stored frame not published at " + time.ToString("HH:mm:ss.fff"));
						Assert.Equal(published[time], stored[i].ByteImage);
						Assert.True(i == 0 || stored[i - 1].CameraImageInfo.ImageTime < time);
						using (Image img = Image.FromStream(new MemoryStream(stored[i].ByteImage)))
						{
							Assert.True(img.Width > 0);
						}
					}
				}
				// INDEX and DATA minute files under the storage folder (CAM011 for camera 10).
				Assert.NotEmpty(Directory.GetFiles(Path.Combine(m_pFx.Storage, "INDEX", "CAM011"), "*", SearchOption.AllDirectories));
				Assert.NotEmpty(Directory.GetFiles(Path.Combine(m_pFx.Storage, "DATA", "CAM011"), "*", SearchOption.AllDirectories));
			}
			finally
			{
				App.LiveRecorderManager[cam].Stop();
				camera.ImageUpdated -= seen;
				m_pFx.Disconnect(cam);
			}
		}

		// ---------------------------------------------------------------- 2. alarm recording

		[Fact]
		public void AlarmOnTheCameraIsStoredAsANumberedAlarmRun()
		{
			const int cam = 11;
			int raised = 0;
			AlarmRecordingEventHandler onAlarm = delegate(object sender, AlarmRecordingEventArgs e)
			{
				if (e.id == cam) Interlocked.Increment(ref raised);
			};
			// Port index 1 is used, so the alarm file below belongs to this camera.
			Camera camera = m_pFx.Connect(cam, 1);
			AlarmSetting setting = camera.AlarmSetting;
			setting.Enabled = true;
			setting.AlarmArea = AlarmArea.Overall;
			setting.RatePC_NTSC = RatePC_NTSC._30;
			setting.RatePC_PAL = RatePC_PAL._25;
			App.AlarmRecorderManager[cam].AlarmRecording += onAlarm;
			try
			{
				// Waits for the camera to connect before the alarm file is written.
				Thread.Sleep(2000);
				File.WriteAllText(Path.Combine(m_pFx.AlarmDir, "alarm-" + m_pFx.Ports[1]), "alarm");
				Assert.True(WaitFor(() => ReadAll(cam).Count >= 3, 30000), "no alarm frames stored");
				Assert.True(raised > 0);

				List<CameraImage> stored = ReadAll(cam);
				Assert.Equal(ImageType.AlarmJpeg, stored[0].ImageType);
				Assert.Equal(1, stored[0].CameraImageInfo.AlarmNo);
				// Walks the first alarm run until the number starts again at 1. Numbers must rise
				// by one, for example 1, 2, 3.
				for (int i = 1; i < stored.Count && stored[i].CameraImageInfo.AlarmNo != 1; i++)
				{
					Assert.Equal(ImageType.AlarmJpeg, stored[i].ImageType);
					Assert.Equal(stored[i - 1].CameraImageInfo.AlarmNo + 1, stored[i].CameraImageInfo.AlarmNo);
				}
			}
			finally
			{
				App.AlarmRecorderManager[cam].AlarmRecording -= onAlarm;
				setting.Enabled = false;
				m_pFx.Disconnect(cam);
			}
		}

		// ---------------------------------------------------------------- 3. timer recording

		[Fact]
		public void TimerRecordsInsideASlotNothingOutsideAndAHolidayRunsAsSunday()
		{
			const int cam = 12;
			TimerRecorderSetting setting = App.TimerRecorderManager[cam].TimerRecorderSetting;
			DateTime now = DateTime.Now;
			// Minute of the day, for example 14:30 gives 870.
			int current = now.Hour * 60 + now.Minute;
			Camera camera = m_pFx.Connect(cam, 2);
			try
			{
				// Outside every slot: a slot two hours away on every day.
				SetSlot(setting, Week.EveryDay, (current + 120) % 1380, (current + 120) % 1380 + 30);
				Thread.Sleep(3000);
				Assert.Empty(ReadAll(cam));
				Assert.True(App.TimerRecorderManager.IsAllStopped);

				// The slot around now records.
				SetSlot(setting, Week.EveryDay, Math.Max(0, current - 2), Math.Min(1440, current + 3));
				Assert.True(WaitFor(() => ReadAll(cam).Count >= 2, 20000), "nothing recorded inside the slot");
				Assert.False(App.TimerRecorderManager.IsAllStopped);

				// A Sunday slot: with today listed as a holiday it records (README: a holiday is a Sunday).
				if (now.DayOfWeek != DayOfWeek.Sunday)
				{
					SetSlot(setting, Week.Sun, Math.Max(0, current - 2), Math.Min(1440, current + 3));
					// Today is not Sunday, so the Sunday-only slot must first stop recording. The
					// count is taken only after that.
					Assert.True(WaitFor(() => App.TimerRecorderManager.IsAllStopped, 5000));
					int before = ReadAll(cam).Count;
					HolidaySetting holiday = App.TimerRecorderManager.HolidaySetting;
					// Entry 0 of the holiday list is set to today. More than one new record then
					// shows the Sunday slot running.
					holiday.Month[0] = now.Month;
					holiday.Day[0] = now.Day;
					holiday.Enabled[0] = true;
					Assert.True(WaitFor(() => ReadAll(cam).Count > before + 1, 20000), "holiday did not record the Sunday slot");
					holiday.Enabled[0] = false;
				}
			}
			finally
			{
				// Unchecking slot 0 ends the timer recording even when an assertion failed.
				setting.SetChecked[0] = false;
				m_pFx.Disconnect(cam);
				WaitFor(() => App.TimerRecorderManager.IsAllStopped, 5000);
			}
		}

		private static void SetSlot(TimerRecorderSetting setting, Week day, int start, int end)
		{
			// Minutes of the day are split into hour and minute of slot 0. For example, 125
			// becomes 2 and 5.
			setting.StartHour[0] = start / 60;
			setting.StartMinute[0] = start % 60;
			setting.EndHour[0] = end / 60;
			setting.EndMinute[0] = end % 60;
			setting.Day[0] = day;
			setting.SetChecked[0] = true;
		}

		// ---------------------------------------------------------------- 4. playback

		/// <summary>Frames 1..8 of camera 20 stored through VideoStorage: 3 live, an alarm run 4-5, 2 live, an alarm run 8.</summary>
		private static int[] StorePlaybackFrames(int cam)
		{
			// Indexed by n from 1 to 8, with entry 0 unused. Frames 4 and 5 form alarm run 1-2,
			// and frame 8 starts a new run with number 1.
			int[] alarmNo = { 0, 0, 0, 0, 1, 2, 0, 0, 1 };
			for (int n = 1; n <= 8; n++)
			{
				App.VideoStorage.Store(Frame(cam, alarmNo[n] > 0 ? ImageType.AlarmJpeg : ImageType.Jpeg, n, alarmNo[n]));
				Thread.Sleep(30);
			}
			return new int[] { 1, 2, 3, 4, 5, 6, 7, 8 };
		}

		[Fact]
		public void PlayerPlaysForwardBackwardAndAtAChangedSpeed()
		{
			const int cam = 20, slot = 3;
			// Taken one second before the frames are stored, so playing from it covers all eight.
			DateTime start = DateTime.UtcNow.AddSeconds(-1);
			StorePlaybackFrames(cam);
			Player player = App.PlayerManager[slot];
			Collector c = new Collector();
			player.ImageUpdated += c.OnImage;
			try
			{
				player.Play(cam, start);
				// Play runs to the last frame and then stops by itself.
				Assert.True(WaitFor(() => player.IsStopped, 10000));
				Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, c.Snapshot());

				c.Clear();
				player.ReversePlay(cam, DateTime.UtcNow);
				Assert.True(WaitFor(() => player.IsStopped, 10000));
				Assert.Equal(new[] { 8, 7, 6, 5, 4, 3, 2, 1 }, c.Snapshot());

				// Half_Sec shows one frame every 0.5 s: the first three take at least a second.
				c.Clear();
				player.PlaySpeed = PlaySpeed.Half_Sec;
				Stopwatch sw = Stopwatch.StartNew();
				player.Play(cam, start);
				Assert.True(WaitFor(() => c.Snapshot().Length >= 3, 10000));
				// At one frame every half second, the first three frames need at least a second.
				Assert.True(sw.ElapsedMilliseconds >= 1000, "Half_Sec played too fast: " + sw.ElapsedMilliseconds);
				player.Pause();
				// After Pause nothing more arrives for a second. FrameSkipNext then adds the frame
				// after the last one shown; if the last was 3, it adds 4.
				Assert.True(player.IsStopped);
				int[] shown = c.Snapshot();
				Assert.Equal(new[] { 1, 2, 3 }, new[] { shown[0], shown[1], shown[2] });
				Thread.Sleep(1000);
				Assert.Equal(shown.Length, c.Snapshot().Length);
				// Frame skip after Pause shows the very next frame.
				player.FrameSkipNext(cam);
				Assert.Equal(shown[shown.Length - 1] + 1, c.Snapshot()[shown.Length]);
			}
			finally
			{
				// The player slot comes from the shared PlayerManager, so speed, playback and the
				// handler are reset for later tests.
				player.PlaySpeed = PlaySpeed.Normal;
				player.Stop();
				player.ImageUpdated -= c.OnImage;
			}
		}

		[Fact]
		public void FrameAndAlarmSkipsStepThroughTheStoredFrames()
		{
			const int cam = 21, slot = 4;
			DateTime start = DateTime.UtcNow.AddSeconds(-1);
			StorePlaybackFrames(cam);
			Player player = App.PlayerManager[slot];
			Collector c = new Collector();
			player.ImageUpdated += c.OnImage;
			try
			{
				player.Play(cam, start);
				Assert.True(WaitFor(() => player.IsStopped, 10000));
				// Playing to the end leaves the position on frame 8, where the skips below start.
				Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, c.Snapshot());
				c.Clear();

				player.FrameSkipPrevious(cam);      // 7
				player.FrameSkipPrevious(cam);      // 6
				player.FrameSkipNext(cam);          // 7
				player.AlarmSkipPrevious(cam);      // the run before 7 starts at 4
				player.AlarmSkipNext(cam);          // the next run starts at 8
				player.FrameSkipPrevious(cam);      // 7
				player.AlarmSkipNext(cam);          // 8 again
				Assert.Equal(new[] { 7, 6, 7, 4, 8, 7, 8 }, c.Snapshot());
				Assert.True(player.IsStopped);
			}
			finally
			{
				player.Stop();
				player.ImageUpdated -= c.OnImage;
			}
		}

		[Fact]
		public void AlarmSkipStopsAtTheFirstImageOfACameraBufferedAlarm()
		{
			const int cam = 22, slot = 5;
			// Port index 3 with the EightMB alarm area.
			Camera camera = m_pFx.Connect(cam, 3);
			camera.AlarmSetting.Enabled = true;
			camera.AlarmSetting.AlarmArea = AlarmArea.EightMB;
			Player player = App.PlayerManager[slot];
			try
			{
				Thread.Sleep(2000);
				File.WriteAllText(Path.Combine(m_pFx.AlarmDir, "alarm-" + m_pFx.Ports[3]), "alarm");
				Assert.True(WaitFor(() => ReadAll(cam).Count >= 3, 30000), "no buffered alarm stored");
				// Skipping from before the alarm must land exactly on the record time of the first
				// stored image.
				player.AlarmSkipNext(cam);          // from the start of the storage, before the alarm
				Assert.Equal(ReadAll(cam)[0].CameraImageInfo.RecordTimeUtc, player.PlaybackTime);
			}
			finally
			{
				player.Stop();
				camera.AlarmSetting.Enabled = false;
				m_pFx.Disconnect(cam);
			}
		}

		// ---------------------------------------------------------------- 5. disk watch

		/// <summary>One INDEX/DATA minute of camera cam stored at utc, in the storage format of StoragePair.Store.</summary>
		private void WriteMinute(int cam, DateTime utc, params int[] frames)
		{
			// Minute folders are yyyyMMdd/HH/mm. For example, 13:05 UTC is stored under
			// <day>/13/05.
			string minute = utc.ToString("yyyyMMdd") + "/" + utc.ToString("HH") + "/" + utc.ToString("mm");
			// Folder numbers are one above the camera id. For example, camera 30 gives CAM031.
			string name = string.Format("CAM{0:D3}", cam + 1);
			string data = Path.Combine(m_pFx.Storage, "DATA", name, minute);
			string index = Path.Combine(m_pFx.Storage, "INDEX", name, minute);
			Directory.CreateDirectory(Path.GetDirectoryName(data));
			Directory.CreateDirectory(Path.GetDirectoryName(index));
			using (FileStream ds = File.Create(data))
			using (FileStream fs = File.Create(index))
			{
				// DATA holds the JPEGs back to back. For each frame INDEX holds the byte length
				// (BitConverter, in the machine's byte order) and then the frame info with a
				// record time of utc plus i seconds.
				for (int i = 0; i < frames.Length; i++)
				{
					CameraImage image = Frame(cam, ImageType.Jpeg, frames[i], 0);
					ds.Write(image.ByteImage, 0, image.ByteImage.Length);
					byte[] len = BitConverter.GetBytes(image.ByteImage.Length);
					fs.Write(len, 0, len.Length);
					image.CameraImageInfo.WriteTo(fs, utc.AddSeconds(i));
				}
			}
		}

		// Reserve in MB (1 PB): more than the free space of any volume.
		private const int ReserveLargerThanAnyDisk = 1 << 30;

		[Fact]
		public void DiskWatchReportsStopAndOverwriteDeletesTheOldestMinutesFirst()
		{
			const int cam = 30;
			DateTime now = DateTime.UtcNow;
			// Two minutes written three and two days back hold frames 1 and 2, and a current store
			// adds frame 3.
			DateTime oldest = now.AddDays(-3), older = now.AddDays(-2);
			WriteMinute(cam, oldest, 1);
			WriteMinute(cam, older, 2);
			App.VideoStorage.Store(Frame(cam, ImageType.Jpeg, 3, 0));

			WatchDriveCapacity watch = WatchDriveCapacity.Instance;
			List<State> states = new List<State>();
			// Records each state raised. Dropping LockSpace to 0 makes the first deletion pass
			// enough.
			WatchDriveCapacity.WatchEventHandler onWatch = delegate(object sender, WatchEventArgs e)
			{
				lock (states) { states.Add(e.State); }
				// Space was made: the deletion run stops after its first pass.
				watch.LockSpace = 0;
			};
			WatchDriveCapacity.Watch += onWatch;
			try
			{
				watch.IsRecStop = false;                         // overwrite mode
				watch.LockSpace = ReserveLargerThanAnyDisk;
				watch.Drive = m_pFx.Storage;
				// The assertion right after the Drive assignment shows the check and its Stop
				// event run within that assignment.
				lock (states) { Assert.Equal(new[] { State.Stop }, states.ToArray()); }

				// Only the oldest minute may go. A second later frames 2 and 3 must still be
				// there.
				Assert.True(WaitFor(() => ReadAll(cam).Count == 2, 20000), "oldest minute not deleted");
				Thread.Sleep(1000);
				int[] left = ReadAll(cam).ConvertAll(Marker).ToArray();
				Assert.Equal(new[] { 2, 3 }, left);
			}
			finally
			{
				// Restores the watch's defaults: no handler, no reserve, and stop mode set last.
				WatchDriveCapacity.Watch -= onWatch;
				watch.LockSpace = 0;
				watch.Drive = m_pFx.Storage;
				watch.IsRecStop = true;
			}
		}

		[Fact]
		public void InStopModeAFullDiskMakesRecordingImpossibleAndDeletesNothing()
		{
			const int cam = 31;
			WriteMinute(cam, DateTime.UtcNow.AddDays(-3), 1);
			WatchDriveCapacity watch = WatchDriveCapacity.Instance;
			try
			{
				watch.IsRecStop = true;
				watch.LockSpace = ReserveLargerThanAnyDisk;
				watch.Drive = m_pFx.Storage;
				// In stop mode the full disk blocks recording, and a second later the old minute
				// is still the only record.
				Assert.False(watch.IsRecordable);
				Thread.Sleep(1000);
				Assert.Single(ReadAll(cam));
			}
			finally
			{
				watch.LockSpace = 0;
				watch.Drive = m_pFx.Storage;
			}
			// With the reserve back to 0 and the drive checked again, recording is possible again.
			Assert.True(watch.IsRecordable);
		}

		/// <summary>Deleting the past from a frame reached by a step forward keeps that frame and the later ones, each with its own data.</summary>
		[Fact]
		public void DeletePastAfterAStepForwardKeepsTheCurrentFrameWithItsData()
		{
			const int cam = 32;
			// Yesterday's midnight minute holds frames 1 to 4 at 0 to 3 seconds. A reader opened
			// at 2 seconds therefore returns frame 3 first.
			DateTime minute = DateTime.UtcNow.Date.AddDays(-1);
			WriteMinute(cam, minute, 1, 2, 3, 4);
			using (StorageReader reader = VideoStorage.CreateReader(cam, minute.AddSeconds(2)))
			{
				Assert.Equal(3, reader.Next().FrameNo);
				reader.DeletePast();
			}
			List<CameraImage> left = ReadAll(cam);
			Assert.Equal(new[] { 3, 4 }, left.ConvertAll(Marker).ToArray());
			// The bytes kept must be frame 3's own JPEG, so the kept index entries still point at
			// their own data.
			Assert.Equal(Frame(cam, ImageType.Jpeg, 3, 0).ByteImage, left[0].ByteImage);
		}

		// ---------------------------------------------------------------- 6. settings

		[Fact]
		public void UsersSaveAndLoadBackWithTheAdministratorInSlotZero()
		{
			UserManager users = App.UserManager;
			Assert.Equal("admin", users[0].Name);
			User op = new User("op1", "secret1");
			op.APUserAuthority.LiveView[5] = true;
			op.APUserAuthority.Talk[6] = true;
			op.APUserAuthority.MainMenuSetup = false;
			Assert.True(users.Add(op));
			try
			{
				Assert.True(users.Save());
				// The saved file must not contain the password as plain text, yet a new
				// UserManager loads it back.
				Assert.DoesNotContain("secret1", File.ReadAllText(Path.Combine("SettingFiles", "UserSetting.config")));

				UserManager loaded = new UserManager();
				Assert.True(loaded.Load());
				User back = null;
				// Searches the first ten slots for the added user, since Add chooses the slot.
				for (int i = 0; i < 10; i++)
				{
					if (loaded[i] != null && loaded[i].Name == "op1") back = loaded[i];
				}
				Assert.NotNull(back);
				Assert.Equal("secret1", back.Password);
				Assert.True(back.APUserAuthority.LiveView[5]);
				Assert.True(back.APUserAuthority.Talk[6]);
				Assert.False(back.APUserAuthority.LiveView[4]);
				Assert.Equal("admin", loaded[0].Password);
				Assert.True(loaded[0].APUserAuthority.MainMenuSetup);
			}
			finally
			{
				// Removing the user and saving again leaves the settings file as the other tests
				// expect.
				users.Remove(op);
				users.Save();
			}
		}

		[Fact]
		public void AlarmAndTimerSettingsSaveAndLoadBack()
		{
			const int cam = 40;
			AlarmSetting alarm = App.CameraManager[cam].AlarmSetting;
			alarm.Enabled = true;
			alarm.RatePC_NTSC = RatePC_NTSC._30;
			Assert.True(App.AlarmRecorderManager.Save());
			// Changes in memory after the save, so the checks below show that Load restored the
			// saved values.
			alarm.Enabled = false;
			Assert.True(App.AlarmRecorderManager.Load());
			Assert.True(App.CameraManager[cam].AlarmSetting.Enabled);
			Assert.Equal(RatePC_NTSC._30, App.CameraManager[cam].AlarmSetting.RatePC_NTSC);
			App.CameraManager[cam].AlarmSetting.Enabled = false;
			App.AlarmRecorderManager.Save();

			TimerRecorderSetting timer = App.TimerRecorderManager[cam].TimerRecorderSetting;
			// 61 and 125 minutes become 1:01 and 2:05. The slot is then unchecked, so the saved
			// schedule records nothing.
			SetSlot(timer, Week.Sun, 61, 125);
			timer.SetChecked[0] = false;
			timer.Over24Checked = true;
			App.TimerRecorderManager.HolidaySetting.Month[3] = 12;
			App.TimerRecorderManager.HolidaySetting.Day[3] = 24;
			App.TimerRecorderManager.HolidaySetting.Enabled[3] = true;
			Assert.True(App.TimerRecorderManager.Save());
			timer.Over24Checked = false;
			Assert.True(App.TimerRecorderManager.Load());
			TimerRecorderSetting back = App.TimerRecorderManager[cam].TimerRecorderSetting;
			Assert.True(back.Over24Checked);
			Assert.Equal(Week.Sun, back.Day[0]);
			Assert.Equal(new[] { 1, 1, 2, 5 }, new[] { back.StartHour[0], back.StartMinute[0], back.EndHour[0], back.EndMinute[0] });
			Assert.Equal(24, App.TimerRecorderManager.HolidaySetting.Day[3]);
			Assert.True(App.TimerRecorderManager.HolidaySetting.Enabled[3]);
			back.Over24Checked = false;
			App.TimerRecorderManager.HolidaySetting.Enabled[3] = false;
			App.TimerRecorderManager.Save();
		}

		[Fact]
		public void LayoutAndOtherSettingsSaveAndLoadBackUnderMono()
		{
			LayoutManager layout = App.LayoutManager;
			// The identity layout with slots 0 and 5 swapped. Resetting to identity before Load
			// shows the swap came back from the file.
			int[] swapped = new int[128];
			for (int i = 0; i < 128; i++) swapped[i] = i;
			swapped[0] = 5;
			swapped[5] = 0;
			layout.SetLayout(swapped);
			layout.SetCameraLiveMode(2, CameraLiveMode.H264Unicast);
			Assert.True(layout.Save());
			int[] identity = new int[128];
			for (int i = 0; i < 128; i++) identity[i] = i;
			layout.SetLayout(identity);
			Assert.True(layout.Load());
			Assert.Equal(5, layout.AnLayoutId[0]);
			Assert.Equal(0, layout.AnLayoutId[5]);
			Assert.Equal(CameraLiveMode.H264Unicast, layout.GetCameraLiveMode(2));
			layout.SetCameraLiveMode(2, CameraLiveMode.Jpeg);
			layout.SetLayout(identity);
			layout.Save();

			App.OtherSettings.DataStorageCapacity = 1234;
			App.OtherSettings.BuzzerAlarmEnabled = true;
			Assert.True(App.OtherSettings.Save());
			App.OtherSettings.DataStorageCapacity = 1;
			App.OtherSettings.BuzzerAlarmEnabled = false;
			Assert.True(App.OtherSettings.Load());
			Assert.Equal(1234, App.OtherSettings.DataStorageCapacity);
			Assert.True(App.OtherSettings.BuzzerAlarmEnabled);
			Assert.Equal(m_pFx.Storage, App.OtherSettings.DataStoragePath);
		}

		[Fact]
		public void LayoutPagesCountOnlyPagesHoldingAnEnabledCamera()
		{
			LayoutManager layout = App.LayoutManager;
			// Only slots 0, 20 and 127 are enabled, so every display mode should count three
			// pages.
			for (int i = 0; i < 128; i++) App.CameraManager[i].Enabled = false;
			App.CameraManager[0].Enabled = true;
			App.CameraManager[20].Enabled = true;
			App.CameraManager[127].Enabled = true;
			try
			{
				layout.DisplayMode = DisplayMode.One;
				Assert.Equal(3, layout.MaxPageCount);
				layout.DisplayMode = DisplayMode.Sixteen;
				Assert.Equal(3, layout.MaxPageCount);        // pages 0, 1 and 7
				layout.DisplayMode = DisplayMode.NiNe;
				Assert.Equal(3, layout.MaxPageCount);        // 3x3 pages run to 15: slot 127 is on page 15
				// Page 2 is the third page that holds an enabled camera, the one with slot 127, so
				// Page counts only those pages.
				layout.Page = 2;
				Assert.Contains(127, layout.GetLayout());
			}
			finally
			{
				for (int i = 0; i < 128; i++) App.CameraManager[i].Enabled = false;
				layout.DisplayMode = DisplayMode.One;
			}
		}
	}
}
