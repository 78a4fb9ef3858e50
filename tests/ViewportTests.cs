/*
 * Checks the viewport grid on a plain form against a shared EngineFixture that connects and
 * disconnects cameras. One test waits for a live frame of camera 30 to become the viewport
 * picture; the other stores three 64x48 frames for camera 31, plays them back while that camera
 * also streams live, then returns to live. Both look up the camera's slot in the layout's id
 * table, switch to its page in single view, and keep pumping the UI thread while waiting for
 * pictures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.UI.Viewport;
using App = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// The viewport grid on a shown form: live frames of a stand-in camera reach the slot's picture, and
	/// playback switches the slot to the player's frames and back.
	/// </summary>
	public class ViewportTests : IClassFixture<EngineFixture>
	{
		private readonly EngineFixture m_pFx;

		public ViewportTests(EngineFixture fx)
		{
			m_pFx = fx;
		}

		// Pumps the UI thread (the viewport draws through BeginInvoke) until the condition holds.
		private static Form ShowGrid(ViewportGrid grid)
		{
			// Docks the grid in a new 640x480 form and shows it so the viewports get real sizes;
			// the caller closes and disposes the form.
			Form form = new Form();
			form.ClientSize = new Size(640, 480);
			grid.Dock = DockStyle.Fill;
			form.Controls.Add(grid);
			form.Show();
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void LiveFrameOfTheStandInCameraReachesTheViewportPicture()
		{
			const int cam = 30;
			// The slot is looked up in the layout's camera id table, so the test follows the
			// configured layout.
			int slot = Array.IndexOf(App.LayoutManager.AnLayoutId, cam);
			m_pFx.Connect(cam, 1);
			ViewportGrid grid = new ViewportGrid();
			Form form = ShowGrid(grid);
			try
			{
				grid.DisplayMode = DisplayMode.One;
				// Pages to the slot so its viewport is the one shown in One mode.
				App.LayoutManager.Page = App.LayoutManager.SeekPageByLayout(slot);
				grid.SetLayout();
				Viewport viewport = grid[slot];
				Assert.Equal(cam, viewport.CameraID);
				Assert.True(viewport.Visible);

				List<PlaybackTimeUpdateEventArgs> updates = new List<PlaybackTimeUpdateEventArgs>();
				viewport.PlaybackTimeUpdated += delegate(Viewport v, PlaybackTimeUpdateEventArgs e) { updates.Add(e); };
				// PumpUntil then waits up to 20 seconds for both a picture and a time update.
				grid.VisibleViewportMergeImage();

				Assert.True(Support.PumpUntil(() => viewport.Image != null && updates.Count > 0, 20000), "no live picture in the slot");
				using (Image shown = viewport.Image)
				{
					// Only the size is compared with the camera's latest JPEG, not the pixels.
					byte[] last = App.CameraManager[cam].ByteImage;
					using (Image camera = Image.FromStream(new MemoryStream(last)))
					{
						Assert.Equal(camera.Size, shown.Size);
					}
				}
				Assert.Equal(VideoSelectorState.Live, updates[0].ViewState);
				Assert.Equal(VideoSelectorState.Live, viewport.State);
			}
			finally
			{
				m_pFx.Disconnect(cam);
				form.Close();
				form.Dispose();
			}
		}

		[Fact]
		public void PlaybackShowsTheStoredFramesAndReturnsToLive()
		{
			const int cam = 31;
			int slot = Array.IndexOf(App.LayoutManager.AnLayoutId, cam);
			// Start is one second back so the three frames stored next fall after it; they are 30
			// ms apart, and their red levels 50, 100 and 150 make each frame different.
			DateTime start = DateTime.UtcNow.AddSeconds(-1);
			for (int n = 1; n <= 3; n++)
			{
				CameraImageInfo info = new CameraImageInfo(ImageType.Jpeg, 0, 0, 0, 4, DateTime.Now, 0, (byte)n);
				App.VideoStorage.Store(new CameraImage(cam, info, Jpeg(n), null));
				Thread.Sleep(30);
			}
			// The camera streams live meanwhile: its frames must not replace the played ones.
			m_pFx.Connect(cam, 2);
			ViewportGrid grid = new ViewportGrid();
			Form form = ShowGrid(grid);
			try
			{
				grid.DisplayMode = DisplayMode.One;
				App.LayoutManager.Page = App.LayoutManager.SeekPageByLayout(slot);
				grid.SetLayout();
				Viewport viewport = grid[slot];
				int modeChanges = 0;
				// Entering playback and returning to live each count once, giving the 2 checked
				// below.
				grid.CameraLiveModeChanged += delegate { modeChanges++; };
				List<PlaybackTimeUpdateEventArgs> updates = new List<PlaybackTimeUpdateEventArgs>();
				viewport.PlaybackTimeUpdated += delegate(Viewport v, PlaybackTimeUpdateEventArgs e) { updates.Add(e); };

				viewport.StartPlayback(start);
				Assert.Equal(VideoSelectorState.Play, viewport.State);
				Assert.Equal(VideoSelectorState.Play, App.LayoutManager.GetVideoSelector(slot).State);
				Assert.True(Support.PumpUntil(() => updates.Exists(u => u.ViewState == VideoSelectorState.Play), 10000), "no played frame shown");
				PlaybackTimeUpdateEventArgs played = updates.Find(u => u.ViewState == VideoSelectorState.Play);
				Assert.True(played.RecordTime >= start && played.RecordTime <= DateTime.UtcNow);
				// Pumps a full second with no exit condition so live frames have time to arrive;
				// the 64x48 size then shows the played frame is still displayed.
				Support.PumpUntil(() => false, 1000);
				using (Image shown = viewport.Image)
				{
					Assert.Equal(new Size(64, 48), shown.Size);
				}

				viewport.ReturnToLiveView();
				Assert.Equal(VideoSelectorState.Live, viewport.State);
				// Returning to live must also stop the slot's player.
				Assert.True(App.PlayerManager[slot].IsStopped);
				Assert.Equal(2, modeChanges);
			}
			finally
			{
				// Returns every viewport to live even when the test fails in playback.
				grid.ReturnToLiveAllViewport();
				m_pFx.Disconnect(cam);
				form.Close();
				form.Dispose();
			}
		}

		private static byte[] Jpeg(int n)
		{
			using (Bitmap bmp = new Bitmap(64, 48))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.FromArgb((n * 50) % 256, 80, 120));
				}
				using (MemoryStream ms = new MemoryStream())
				{
					bmp.Save(ms, ImageFormat.Jpeg);
					return ms.ToArray();
				}
			}
		}
	}
}
