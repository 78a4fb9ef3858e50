/*
 * Drives recording from the screen classes (ViewportGrid, the DataStorage and DeleteData dialogs,
 * WatchDriveCapacity) against the shared EngineFixture, which connects stub cameras and owns a
 * work folder and a storage folder. Progress is measured with Count, which reads back every stored
 * frame of a camera, and WaitFor, which pumps Windows messages while polling a condition.
 * WriteMinute plants a frame directly into the DATA and INDEX trees, so that deletion can be
 * tested on recordings at chosen times. Because the fixture outlives each fact, every fact
 * restores the settings, the storage folder, the watcher and the recorders it touched in finally.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.Recording;
using TALVATO.VASW50.NetworkRecorder.UI.Main;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// Recording from the screen: Record all / Stop all, the Data storage and Delete data dialogs and the
	/// disk watch, on stand-in cameras and the fixture's storage folder.
	/// </summary>
	public class RecordingScreenTests : IClassFixture<EngineFixture>
	{
		private readonly EngineFixture m_pFx;

		public RecordingScreenTests(EngineFixture fx)
		{
			m_pFx = fx;
		}

		/// <summary>
		/// The reader starts at DateTime.MinValue, so Count walks Next until null over every frame
		/// of the camera in the current storage folder; its cost grows with the number of stored
		/// frames.
		/// </summary>
		private static int Count(int cameraId)
		{
			int n = 0;
			using (StorageReader reader = VideoStorage.CreateReader(cameraId, DateTime.MinValue))
			{
				while (reader.Next() != null)
				{
					n++;
				}
			}
			return n;
		}

		/// <summary>
		/// Polls every 100 ms while running DoEvents, so UI timers and marshalled calls on this
		/// thread can make progress; the condition is checked once more after the deadline, so a
		/// last-moment success still counts.
		/// </summary>
		private static bool WaitFor(Func<bool> condition, int ms)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
			while (!condition() && DateTime.UtcNow < end)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
			return condition();
		}

		/// <summary>One stored frame of camera cam in the minute of utc, in the storage format.</summary>
		private static void WriteMinute(string storage, int cam, DateTime utc)
		{
			// Each minute is a file under day/hour/minute folders; a frame at 13:05 UTC goes to
			// <yyyyMMdd>/13/05 under both DATA and INDEX.
			string minute = utc.ToString("yyyyMMdd") + "/" + utc.ToString("HH") + "/" + utc.ToString("mm");
			// Folder names are one-based with three digits: camera 50 becomes CAM051, which is why
			// the first fact looks into CAM051.
			string name = string.Format("CAM{0:D3}", cam + 1);
			string data = Path.Combine(storage, "DATA", name, minute);
			string index = Path.Combine(storage, "INDEX", name, minute);
			Directory.CreateDirectory(Path.GetDirectoryName(data));
			Directory.CreateDirectory(Path.GetDirectoryName(index));
			byte[] image = new byte[] { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 };
			File.WriteAllBytes(data, image);
			using (FileStream fs = File.Create(index))
			{
				// The index entry is the 4-byte data length (7 here, in the machine's byte order)
				// followed by the image info written for utc.
				fs.Write(BitConverter.GetBytes(image.Length), 0, 4);
				new CameraImageInfo(ImageType.Jpeg, 0, 0, 0, 4, utc, 0, 0).WriteTo(fs, utc);
			}
		}

		[Fact]
		public void RecordAllRecordsTheEnabledCamerasAndStopAllStopsThem()
		{
			const int cam = 50, off = 51;
			m_pFx.Connect(cam, 0);
			// The grid is created here and never shown; its record-all and stop-all calls are
			// checked through App.LiveRecorderManager.
			ViewportGrid grid = new ViewportGrid();
			try
			{
				grid.RecordAllViewport();
				Assert.True(App.LiveRecorderManager[cam].Recording);
				Assert.False(App.LiveRecorderManager[off].Recording);	// a camera not enabled is left alone
				// Up to 20 s for at least three stored frames from the recording camera.
				Assert.True(WaitFor(() => Count(cam) >= 3, 20000), "no minutes stored");
				Assert.NotEmpty(Directory.GetFiles(Path.Combine(m_pFx.Storage, "DATA", "CAM051"), "*", SearchOption.AllDirectories));

				grid.RecordStopAllViewport();
				Assert.False(App.LiveRecorderManager[cam].Recording);
				// 500 ms lets frames already on their way be stored; the count must then stay the
				// same over a further 1.5 s.
				Thread.Sleep(500);
				int stored = Count(cam);
				Thread.Sleep(1500);
				Assert.Equal(stored, Count(cam));
			}
			finally
			{
				grid.RecordStopAllViewport();
				grid.Dispose();
				m_pFx.Disconnect(cam);
			}
		}

		[Fact]
		public void DataStorageRefusesABadFolderAndOkMovesRecordingAndAutoDeletesOldDays()
		{
			const int cam = 52;
			string other = Path.Combine(m_pFx.WorkDir, "store2");
			// bad is a plain file, so a folder beneath it cannot be created.
			string bad = Path.Combine(m_pFx.WorkDir, "afile");
			File.WriteAllText(bad, "");
			try
			{
				using (DialogTests.MessageBoxes boxes = new DialogTests.MessageBoxes(DialogResult.OK))
				using (DataStorage dialog = new DataStorage())
				{
					dialog.Show();
					Field<TextBox>(dialog, "text_Path").Text = Path.Combine(bad, "store");
					Field<Button>(dialog, "btn_OK").PerformClick();
					// OK on the unusable path shows exactly one message box and leaves the storage
					// path at the fixture's folder.
					Assert.Single(boxes.Texts);
					Assert.Equal(m_pFx.Storage, App.OtherSettings.DataStoragePath);

					Field<TextBox>(dialog, "text_Path").Text = other;
					// Capacity 0, stop when full, auto-delete after 2 days; the second OK adds no
					// message box, so the count stays at one.
					Field<NumericUpDown>(dialog, "num_Capacity").Value = 0;
					Field<RadioButton>(dialog, "radio_RecStop").Checked = true;
					Field<CheckBox>(dialog, "chkBox_AutoDelete").Checked = true;
					Field<NumericUpDown>(dialog, "num_DeleteDay").Value = 2;
					Field<Button>(dialog, "btn_OK").PerformClick();
					Assert.Single(boxes.Texts);
				}
				Assert.Equal(other, App.OtherSettings.DataStoragePath);
				Assert.Equal(OtherSettings.FullyRecord.RecStop, App.OtherSettings.DataStorageFullyRecord);
				Assert.True(App.OtherSettings.DataStorageAutoDelete);
				Assert.Equal(2, App.OtherSettings.DataStorageDeleteDay);
				Assert.Equal(other, VideoStorage.StorageFolder);

				// The next recording lands in the new folder; the watcher's tick deletes what is older than 2 days.
				DateTime now = DateTime.UtcNow;
				// One planted frame 3 days old, past the 2-day limit, and one current frame stored
				// the normal way give a count of 2.
				WriteMinute(other, cam, now.AddDays(-3));
				App.VideoStorage.Store(new CameraImage(cam, new CameraImageInfo(ImageType.Jpeg, 0, 0, 0, 4, now, 0, 0), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }, null));
				Assert.Equal(2, Count(cam));
				// The watcher's timer handler is invoked directly instead of waiting for its
				// interval; the deletion is then awaited with WaitFor.
				typeof(WatchDriveCapacity).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(WatchDriveCapacity.Instance, new object[] { null, EventArgs.Empty });
				Assert.True(WaitFor(() => Count(cam) == 1, 20000), "old day not deleted");
				using (StorageReader reader = VideoStorage.CreateReader(cam, DateTime.MinValue))
				{
					// The frame left must be the current one, not the planted old one.
					Assert.True(reader.Next().RecordTimeUtc > now.AddMinutes(-1));
				}
			}
			finally
			{
				// Puts back the path, turns auto-delete off, saves the settings and points storage
				// and watcher at the fixture's folder again.
				App.OtherSettings.DataStoragePath = m_pFx.Storage;
				App.OtherSettings.DataStorageAutoDelete = false;
				App.OtherSettings.Save();
				VideoStorage.StorageFolder = m_pFx.Storage;
				WatchDriveCapacity.Instance.DeleteDay = 0;
				WatchDriveCapacity.Instance.Drive = m_pFx.Storage;
			}
		}

		[Fact]
		public void DeleteDataBeforeAMinuteRemovesOnlyTheOlderRecordingsWhileRecordingGoesOn()
		{
			// Camera 53 only receives planted frames; camera 54 is connected and keeps recording,
			// to show that the deletion does not stop it.
			const int cam = 53, rec = 54;
			m_pFx.Connect(rec, 1);
			App.LiveRecorderManager[rec].Start();
			try
			{
				Assert.True(WaitFor(() => Count(rec) >= 1, 20000), "not recording");
				// OK on "delete all" by mistake, answered No: nothing is deleted.
				using (DialogTests.MessageBoxes boxes = new DialogTests.MessageBoxes(DialogResult.No))
				using (DeleteData dialog = new DeleteData())
				{
					dialog.Show();
					Field<Button>(dialog, "btn_OK").PerformClick();
					Assert.Single(boxes.Texts);
				}
				Assert.True(Count(rec) > 0);

				using (DialogTests.MessageBoxes boxes = new DialogTests.MessageBoxes(DialogResult.Yes))
				using (DeleteData dialog = new DeleteData())
				{
					dialog.Show();
					Field<RadioButton>(dialog, "radio_SelectDateAndTime").Checked = true;
					DateTimePicker picker = Field<DateTimePicker>(dialog, "dateTimePicker1");
					// The user sets the shown minute 90 minutes back; recordings before that minute go.
					picker.Value = picker.Value.AddMinutes(-90);
					DateTime border = picker.Value;
					// The border is the picker's value cut to the whole minute and turned into
					// UTC, the same minute granularity as the storage paths.
					border = new DateTime(border.Year, border.Month, border.Day, border.Hour, border.Minute, 0).ToUniversalTime();
					// Frames 60 and 30 minutes before the border go; the one 500 ms after the
					// border lies inside the border minute and must stay, so the count ends at 1.
					WriteMinute(m_pFx.Storage, cam, border.AddMinutes(-60));
					WriteMinute(m_pFx.Storage, cam, border.AddMinutes(-30));
					WriteMinute(m_pFx.Storage, cam, border.AddMilliseconds(500));
					Field<Button>(dialog, "btn_OK").PerformClick();
					Assert.Single(boxes.Texts);
					Assert.Equal(1, Count(cam));
					using (StorageReader reader = VideoStorage.CreateReader(cam, DateTime.MinValue))
					{
						Assert.Equal(border.AddMilliseconds(500), reader.Next().RecordTimeUtc);
					}
				}
				Assert.True(App.LiveRecorderManager[rec].Recording);
				int stored = Count(rec);
				// Recording must still be on and still storing new frames within 10 s.
				Assert.True(WaitFor(() => Count(rec) > stored, 10000), "recording stopped");
			}
			finally
			{
				App.LiveRecorderManager[rec].Stop();
				m_pFx.Disconnect(rec);
			}
		}

		[Fact]
		public void AFullDiskInStopModeStopsTheRecorderAndTellsTheBuzzer()
		{
			const int cam = 55;
			WatchDriveCapacity watch = WatchDriveCapacity.Instance;
			// DiskFullFlag of BuzzerManager is read by reflection to see what the watcher reported
			// to the buzzer.
			FieldInfo diskFull = typeof(BuzzerManager).GetField("DiskFullFlag", BindingFlags.Instance | BindingFlags.NonPublic);
			m_pFx.Connect(cam, 2);
			App.LiveRecorderManager[cam].Start();
			try
			{
				Assert.True(WaitFor(() => Count(cam) >= 1, 20000), "not recording");
				watch.IsRecStop = true;
				watch.LockSpace = 1 << 30;		// 1 PB reserve: more than the free space of any volume
				// Assigning Drive runs the capacity check at once: the flag is asserted right
				// after the assignment, with no waiting.
				watch.Drive = m_pFx.Storage;
				Assert.True((bool)diskFull.GetValue(App.BuzzerManager));
				Assert.True(WaitFor(() => !App.LiveRecorderManager[cam].Recording, 10000), "recorder not stopped");

				// A zero reserve and a fresh Drive assignment clear the flag again.
				watch.LockSpace = 0;
				watch.Drive = m_pFx.Storage;
				Assert.False((bool)diskFull.GetValue(App.BuzzerManager));
			}
			finally
			{
				// Repeated here so that a failed assertion does not leave the watcher reporting a
				// full disk to later facts.
				watch.LockSpace = 0;
				watch.Drive = m_pFx.Storage;
				App.LiveRecorderManager[cam].Stop();
				m_pFx.Disconnect(cam);
			}
		}
	}
}
