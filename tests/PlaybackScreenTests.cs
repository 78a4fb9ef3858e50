/*
 * Tests the playback menu, the search window and its copy against frames written into a fresh
 * temporary storage folder. The constructor logs in only if the shared main form has no menu yet,
 * and it points VideoStorage.StorageFolder at the temp folder. It also moves cameras 0 and 1 into
 * layout slots 0 and 1 and enables them. Dispose disables both cameras, restores the layout and
 * folder, and deletes the temp folder. Each test stores frames through StoreFrames, which reads
 * back the record times, and then drives the forms' private handlers and controls by name through
 * reflection helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// The playback menu, the search window and its copy, run from the main window after the
	/// administrator logs in, on frames stored for cameras 0 and 1 in a temp storage folder.
	/// </summary>
	public class PlaybackScreenTests : IClassFixture<MainFixture>, IDisposable
	{
		private readonly MainFixture m_fx;
		/// <summary>
		/// Storage folder in force before the test, put back by Dispose.
		/// </summary>
		private readonly string m_sOldFolder;
		private readonly string m_sFolder;
		/// <summary>
		/// Copy of the layout ids taken before the constructor swaps entries in place, copied back
		/// element by element in Dispose.
		/// </summary>
		private readonly int[] m_anLayout;

		public PlaybackScreenTests(MainFixture fixture)
		{
			m_fx = fixture;
			// A null Menu is taken as not yet logged in, so only the first test of the class
			// fixture logs in and shows the form.
			if (m_fx.Form.Menu == null)
			{
				m_fx.Login("admin", "admin");
				m_fx.Form.Show();
			}
			m_sOldFolder = VideoStorage.StorageFolder;
			m_sFolder = Path.Combine(Path.GetTempPath(), "playback-" + Guid.NewGuid().ToString("N"));
			// The store sits in a subfolder so the copy test can put its target beside it, under
			// the one root that Dispose deletes.
			VideoStorage.StorageFolder = Path.Combine(m_sFolder, "store");
			// cameras 0 and 1 in slots 0 and 1, enabled on a closed local port: only their recordings
			m_anLayout = (int[])App.LayoutManager.AnLayoutId.Clone();
			for (int cam = 0; cam < 2; cam++)
			{
				int[] ids = App.LayoutManager.AnLayoutId;
				// Swaps camera cam into slot cam so every id stays present once; for ids {3,1,0},
				// cam 0 is found at index 2, so ids[2] becomes 3 and ids[0] becomes 0, giving
				// {0,1,3}.
				ids[Array.IndexOf(ids, cam)] = ids[cam];
				ids[cam] = cam;
				Camera camera = App.CameraManager[cam];
				camera.Host = "127.0.0.1";
				camera.Port = Support.ClosedPort();
				camera.Enabled = true;
			}
		}

		public void Dispose()
		{
			// Viewports left in playback by a failed test go back to live before the cameras are
			// disabled.
			Grid.ReturnToLiveAllViewport();
			App.CameraManager[0].Enabled = false;
			App.CameraManager[1].Enabled = false;
			Array.Copy(m_anLayout, App.LayoutManager.AnLayoutId, m_anLayout.Length);
			VideoStorage.StorageFolder = m_sOldFolder;
			// Only IOException is swallowed, so a file still held open does not fail teardown;
			// other exceptions still propagate.
			try { Directory.Delete(m_sFolder, true); } catch (IOException) { }
		}

		private static ViewportGrid Grid
		{
			get { return LiveDisplay2.Instance.ViewportGrid; }
		}

		[Fact]
		public void PlaybackMenuPlaysTheStoredFramesInOrderAndReturnsToLive()
		{
			// Six frames about 120 ms apart; stored[5] is the latest.
			DateTime[] stored = StoreFrames(0, 6);
			Viewport viewport = ShowCamera(0);
			MenuItem playback = m_fx.Field<MenuItem>("menu_Playback_Live");

			// the menu follows the selection and the user's playback right
			Select(null);
			// The popup handler recomputes Enabled, so it is called directly after each change of
			// selection or right.
			m_fx.Call("menu_Playback_Popup");
			Assert.False(playback.Enabled);
			Select(viewport);
			App.UserManager.CurrentUser.APUserAuthority.Playback[0] = false;
			m_fx.Call("menu_Playback_Popup");
			Assert.False(playback.Enabled);
			App.UserManager.CurrentUser.APUserAuthority.Playback[0] = true;
			m_fx.Call("menu_Playback_Popup");
			Assert.True(playback.Enabled);

			// the play/rec controller shows the played time
			PlayRecController.Instance.Show();
			List<DateTime> shown = new List<DateTime>();
			// Only updates in Play state are collected, so live-time updates do not mix into the
			// played sequence.
			PlaybackTimeUpdateEventHandler collect = delegate(Viewport v, PlaybackTimeUpdateEventArgs e)
			{
				if (e.ViewState == VideoSelectorState.Play) shown.Add(e.RecordTime);
			};
			viewport.PlaybackTimeUpdated += collect;
			try
			{
				m_fx.Call("menu_Speed1_2_Click");
				m_fx.Call("menu_Playback_Live_Click");
				Assert.True(Support.PumpUntil(() => shown.Contains(stored[5]), 10000), "the last stored frame was not shown");
				Assert.Equal(VideoSelectorState.Play, viewport.State);
				// Each shown time must be a stored one and strictly later than the one before, so
				// a repeated frame also fails.
				for (int i = 0; i < shown.Count; i++)
				{
					Assert.Contains(shown[i], stored);
					Assert.True(i == 0 || shown[i] > shown[i - 1], "frames out of order");
				}
				// Stored times are UTC and the controller label shows local time in this format.
				Assert.Contains(stored[5].ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss"), ControllerTime());

				// pause, then a frame back and a frame forward
				m_fx.Call("menu_Pause_Click");
				Assert.True(App.PlayerManager[viewport.ID].IsStopped);
				shown.Clear();
				m_fx.Call("menu_FrameSkip_Previous_Click");
				Assert.True(Support.PumpUntil(() => shown.Count > 0, 5000), "frame skip showed nothing");
				m_fx.Call("menu_FrameSkip_Next_Click");
				Assert.True(Support.PumpUntil(() => shown.Count > 1, 5000), "frame skip showed nothing");
				// After pausing on stored[5], the previous frame is stored[4] and the next is
				// stored[5] again; the exact array also rules out extra updates.
				Assert.Equal(new DateTime[] { stored[4], stored[5] }, shown.ToArray());

				// reverse play goes back to the first frame
				shown.Clear();
				m_fx.Call("menu_ReversePlay_Click");
				Assert.True(Support.PumpUntil(() => shown.Contains(stored[0]), 10000), "reverse play did not reach the first frame");
				// The last shown time is earlier than the first, which confirms the backward
				// direction.
				Assert.True(shown[shown.Count - 1] < shown[0]);

				m_fx.Call("menu_Live_Click");
				Assert.Equal(VideoSelectorState.Live, viewport.State);
				Assert.True(App.PlayerManager[viewport.ID].IsStopped);
			}
			finally
			{
				viewport.PlaybackTimeUpdated -= collect;
				PlayRecController.Instance.Hide();
			}
		}

		[Fact]
		public void SearchWindowShowsBothTimelinesZoomsAndPlaysFromAClick()
		{
			DateTime[] first = StoreFrames(0, 3);
			DateTime[] second = StoreFrames(1, 3);
			// Four-way division on page 0 puts slot 1, which the constructor gave to camera 1, at
			// Grid[1].
			LiveDisplay2.Instance.DoChangeDivision(DisplayMode.Four);
			App.LayoutManager.Page = 0;
			Grid.SetLayout();
			// the window is enabled for a selected viewport; the cursor follows the selected one
			Viewport viewport = Grid[1];
			Select(viewport);
			m_fx.Call("menu_SearchImage_Click");
			SearchDisplayForm form = SearchDisplayForm.Instance;
			try
			{
				Assert.True(form.Visible);
				Assert.Same(m_fx.Form, form.Owner);
				// the window takes the cameras of the grid when it is activated
				form.setCameraTitle();
				SearchDisplayControl control = (SearchDisplayControl)Field(form, "searchDisplayControl1");
				Assert.Equal(0, control.CameraGraph[0].CameraNo);
				Assert.Equal(1, control.CameraGraph[1].CameraNo);

				DateTime now = DateTime.Now;
				// Rounds down to a multiple of ten minutes, e.g. 14:37 becomes 14:30; SetStart
				// passes only year to minute, so the seconds are dropped.
				DateTime start = now.AddMinutes(-(now.Minute % 10));
				SetStart(form, start);
				Invoke(form, "btn_Search_Click", null, EventArgs.Empty);
				Assert.True(control.SearchFlg);
				for (int row = 0; row < 2; row++)
				{
					// Points one second before each camera's first frame in local time; the second
					// pass is the click on camera 1's timeline.
					control.SelectPoint(row, (row == 0 ? first : second)[0].ToLocalTime().AddSeconds(-1));
					Assert.True(control.DataExistCheck(true, false), "no recording on timeline " + row);
				}

				// the click on the second timeline played camera 1 in its viewport, and the cursor followed
				Assert.Equal(viewport.ID, control.CameraGraph[1].LayoutID);
				Assert.Equal(VideoSelectorState.Play, viewport.State);
				Assert.Equal(1, App.PlayerManager[viewport.ID].CameraID);
				Assert.True(Support.PumpUntil(() => control.CurrentPlayTime == second[2].ToLocalTime(), 10000), "the cursor did not follow playback");

				// a range of more than ten minutes is zoomed in on
				int title = (int)typeof(SearchDisplayControl).GetField("TITLE_WIDTH", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
				int width = control.ClientSize.Width - title;
				// Pressing at one fifth and releasing at four fifths of the time area selects its
				// middle three fifths as the copy range.
				Mouse(control, "OnMouseDown", title + width / 5);
				Mouse(control, "OnMouseUp", title + width * 4 / 5);
				Assert.True(control.RangeSetFlg);
				Invoke(form, "btn_Zoom_Click", null, EventArgs.Empty);
				// Zoom adopts the dragged copy range as the shown range, which must then span
				// under 30 minutes.
				Assert.Equal(control.CopyStartTime, control.StartTime);
				Assert.Equal(control.CopyEndTime, control.EndTime);
				Assert.True((control.EndTime - control.StartTime).TotalMinutes < 30);
			}
			finally
			{
				form.Hide();
				// Other tests expect the one-way division.
				LiveDisplay2.Instance.DoChangeDivision(DisplayMode.One);
			}
		}

		[Fact]
		public void CopyWritesTheRangeAsTimedJpegsBesideTheViewerFilesWithTheSound()
		{
			DateTime[] stored = StoreFrames(0, 3);
			ShowCamera(0);
			// a camera and a capture sound block of different lengths: they cannot be mixed, both are written
			App.VideoStorage.Store(new CameraImage(0, new CameraImageInfo(ImageType.Jpeg, 0, 0, 0, 0, DateTime.Now, 2, 0), null, new byte[20 + 640]));
			App.VideoStorage.Store(new CameraImage(0, new CameraImageInfo(ImageType.Jpeg, 0, 0, 0, 0, DateTime.Now, 3, 0), null, new byte[20 + 480]));
			SearchDisplayForm form = SearchDisplayForm.Instance;
			form.setCameraTitle();
			SearchDisplayControl control = (SearchDisplayControl)Field(form, "searchDisplayControl1");
			DateTime now = DateTime.Now;
			SetStart(form, now.AddMinutes(-(now.Minute % 10)));
			Invoke(form, "btn_Search_Click", null, EventArgs.Empty);
			control.SelectPoint(0, stored[0].ToLocalTime().AddSeconds(-1));
			Grid.ReturnToLiveAllViewport();

			string target = Path.Combine(m_sFolder, "copy");
			Directory.CreateDirectory(target);
			// the build puts the viewer placeholders beside the program; here the program is the test runner
			string viewer = Path.Combine(Application.StartupPath, "Viewer");
			// True only when this test creates the folder, so an existing Viewer folder is neither
			// overwritten nor deleted.
			bool placed = !Directory.Exists(viewer);
			if (placed)
			{
				Directory.CreateDirectory(viewer);
				foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Viewer")))
				{
					File.Copy(file, Path.Combine(viewer, Path.GetFileName(file)));
				}
			}
			try
			{
				Copy(form, target);
			}
			finally
			{
				if (placed)
				{
					Directory.Delete(viewer, true);
				}
			}

			// Only camera 0 had a range selected, so exactly one CAM001_ folder is expected.
			string[] folders = Directory.GetDirectories(target, "CAM001_*");
			Assert.Single(folders);
			foreach (string file in new string[] { "NRViewer.exe", "Viewer.ini", "IJL15.DLL" })
			{
				Assert.True(File.Exists(Path.Combine(folders[0], file)), file);
			}
			string[] jpegs = Directory.GetFiles(Path.Combine(folders[0], "IMAGE"), "*.jpg");
			// Sorting by name puts _0001 first and lines the files up with stored.
			Array.Sort(jpegs);
			Assert.Equal(3, jpegs.Length);
			Assert.EndsWith("_0001.jpg", jpegs[0]);
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(stored[i], Trailer(File.ReadAllBytes(jpegs[i])));
			}
			// the viewer page beside them counts the three images and lists their times
			string page = File.ReadAllText(jpegs[0].Substring(0, jpegs[0].Length - "_0001.jpg".Length) + ".htm");
			Assert.Contains("var MAXODR = \"3\"", page);
			// Counts the comma-separated entries between the first "new Array(" and the next ")".
			Assert.Equal(3, page.Split(new[] { "new Array(" }, StringSplitOptions.None)[1].Split(')')[0].Split(',').Length);
			string[] sound = Directory.GetFiles(folders[0], "SOUND.AD*");
			Assert.Single(sound);
			// each block with its 8-byte time header
			Assert.Equal(8 + 660 + 8 + 500, new FileInfo(sound[0]).Length);
		}

		// Copy as btn_Copy_Click does once the folder is chosen: the copy thread with its progress form.
		private static void Copy(SearchDisplayForm form, string target)
		{
			((FolderBrowserDialog)Field(form, "folderBrowserDialog1")).SelectedPath = target;
			// ShowDialog blocks the test thread until the form closes, so the copy thread must
			// close it; Join then waits at most 10 s.
			ProcessingForm processing = new ProcessingForm();
			processing.CancelEventSend += new ProcessingForm.CancelEventHandler(form.copyCancel);
			// Stored in the private field, where the copy thread reaches the dialog.
			typeof(SearchDisplayForm).GetField("processingForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, processing);
			Thread thread = new Thread(delegate() { Invoke(form, "CopyImageThread", new object[0]); });
			thread.Start();
			processing.ShowDialog(form);
			Assert.True(thread.Join(10000));
		}

		private static DateTime Trailer(byte[] jpeg)
		{
			// The last 8 bytes hold big-endian milliseconds (0x01, 0x2C gives 300), then the year
			// as an offset from 1900, month, day, hour, minute and second.
			int n = jpeg.Length - 8;
			int ms = (jpeg[n] << 8) | jpeg[n + 1];
			// The result has Kind Unspecified, and DateTime equality ignores Kind, so it matches
			// the UTC record times when the trailer carries the same fields.
			return new DateTime(1900 + jpeg[n + 2], jpeg[n + 3], jpeg[n + 4], jpeg[n + 5], jpeg[n + 6], jpeg[n + 7], ms);
		}

		// Stores n frames of the camera 120 ms apart and returns their record times (UTC) read back.
		private static DateTime[] StoreFrames(int cam, int n)
		{
			// One millisecond early, so a reader starting here includes the first frame.
			DateTime from = DateTime.UtcNow.AddMilliseconds(-1);
			for (int i = 0; i < n; i++)
			{
				CameraImageInfo info = new CameraImageInfo(ImageType.Jpeg, 0, 0, 0, 4, DateTime.Now, 0, (byte)i);
				App.VideoStorage.Store(new CameraImage(cam, info, Support.Jpeg(), null));
				Thread.Sleep(120);
			}
			List<DateTime> times = new List<DateTime>();
			using (StorageReader reader = VideoStorage.CreateReader(cam, from))
			{
				// Stops at the end of the stream or after n frames, whichever comes first.
				for (CameraImageInfo info = reader.Next(); info != null && times.Count < n; info = reader.Next())
				{
					times.Add(info.RecordTimeUtc);
				}
			}
			// Reading back fewer than n frames fails the test here, before any test assertion.
			Assert.Equal(n, times.Count);
			return times.ToArray();
		}

		// The single view on the camera's slot, selected.
		private static Viewport ShowCamera(int cam)
		{
			LiveDisplay2.Instance.DoChangeDivision(DisplayMode.One);
			int slot = Array.IndexOf(App.LayoutManager.AnLayoutId, cam);
			// SeekPageByLayout gives the page that holds the camera's slot, so Grid[slot] is on
			// screen.
			App.LayoutManager.Page = App.LayoutManager.SeekPageByLayout(slot);
			Grid.SetLayout();
			Viewport viewport = Grid[slot];
			Select(viewport);
			return viewport;
		}

		private static void Select(Viewport viewport)
		{
			// The private Select overload is matched by its exact Viewport parameter; the playback
			// test passes null to clear the selection.
			typeof(ViewportGrid).GetMethod("Select", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(Viewport) }, null).Invoke(Grid, new object[] { viewport });
		}

		private static void SetStart(SearchDisplayForm form, DateTime start)
		{
			form.StartYear = start.Year.ToString();
			form.StartMonth = start.Month.ToString();
			form.StartDay = start.Day.ToString();
			form.StartHour = start.Hour.ToString();
			form.StartMinute = start.Minute.ToString();
			((ComboBox)Field(form, "cmbBox_Length")).SelectedIndex = 1;
		}

		private static string ControllerTime()
		{
			// The condition is never true, so this only pumps messages for 300 ms to let the label
			// update land.
			Support.PumpUntil(() => false, 300);
			return ((Label)Field(PlayRecController.Instance, "lbl_Time")).Text;
		}

		private static void Mouse(Control control, string method, int x)
		{
			// Left button, one click, y fixed at 2, no wheel; only x varies.
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 2, 0) });
		}
	}
}
