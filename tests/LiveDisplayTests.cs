/*
 * Two tests drive the live display and the search screen through the shared static state in
 * ApplicationData. The first sets a known division, then clicks the division button through one
 * full cycle. After each click it checks that the grid, the layout manager and the page text
 * agree. The second points video storage at a fresh temp folder and records two frames for the
 * first camera listed on the search control. It then fills the search form's start fields and runs
 * its private search handler by reflection, and checks which minutes report recorded data.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;
using AppData = TALVATO.VASW50.NetworkRecorder.ApplicationData.ApplicationData;
using static TALVATO.VASW50.NetworkRecorder.Tests.Support;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
    public class LiveDisplayTests
    {
        [Fact]
        public void DivisionButtonCyclesFourNineSixteenOneAndLayoutFollows()
        {
            using (LiveDisplay2 live = new LiveDisplay2())
            {
                // Starts the cycle from a known mode whatever earlier tests left; asking for Four
                // is expected to give the TwoByTwo layout mode.
                live.DoChangeDivision(DisplayMode.Four);
                Assert.Equal(DisplayMode.TwoByTwo, AppData.LayoutManager.DisplayMode);

                DisplayMode[] expected = { DisplayMode.ThreeByThree, DisplayMode.FourByFour, DisplayMode.One, DisplayMode.TwoByTwo };
                foreach (DisplayMode mode in expected)
                {
                    // The handler is called directly, with the menu's own division button as
                    // sender, so no real click or message loop is needed.
                    live.button_division_Click(live.CtrMenu.ButtonDivision, EventArgs.Empty);
                    Assert.Equal(mode, live.ViewportGrid.DisplayMode);
                    Assert.Equal(mode, AppData.LayoutManager.DisplayMode);
                    // the grid shows as many slots as the division has (3x3 pages hold 9 or 7)
                    int slots = AppData.LayoutManager.GetLayout().Length;
                    // Expected counts per mode: One gives 1, TwoByTwo gives 4, ThreeByThree gives
                    // 9 or 7, and FourByFour gives 16.
                    Assert.Contains(slots, mode == DisplayMode.One ? new[] { 1 } : mode == DisplayMode.TwoByTwo ? new[] { 4 } : mode == DisplayMode.ThreeByThree ? new[] { 9, 7 } : new[] { 16 });
                    Assert.False(string.IsNullOrEmpty(live.CtrMenu.TextPage.Text));
                }
            }
        }

        [Fact]
        public void SearchFindsTheRecordedMinutesOfTheVisibleCamera()
        {
            // StorageFolder is static and shared, so it is saved here and put back in the finally
            // block.
            string oldFolder = VideoStorage.StorageFolder;
            // The "N" format gives 32 hex digits with no hyphens, so each run gets its own empty
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "search-" + Guid.NewGuid().ToString("N"));
            VideoStorage.StorageFolder = folder;
            LiveDisplay2 live = new LiveDisplay2();
            try
            {
                // The first user is made current before the form reloads its items.
                AppData.UserManager.CurrentUser = AppData.UserManager[0];
                SearchDisplayForm form = SearchDisplayForm.Instance;
                form.ReloadItems();
                // Field reads the form's non-public control by its name.
                SearchDisplayControl control = (SearchDisplayControl)Field(form, "searchDisplayControl1");
                // Frames are stored for the camera of graph row 0, the same row SelectPoint uses
                // below.
                int cam = control.CameraGraph[0].CameraNo;

                // a normal and an alarm frame of that camera, recorded now
                DateTime now = DateTime.Now;
                AppData.VideoStorage.Store(Frame(cam, ImageType.Jpeg, now));
                AppData.VideoStorage.Store(Frame(cam, ImageType.AlarmJpeg, now));

                // search 30 minutes from the ten-minute mark before now
                DateTime start = now.AddMinutes(-(now.Minute % 10));
                form.StartYear = start.Year.ToString();
                form.StartMonth = start.Month.ToString();
                form.StartDay = start.Day.ToString();
                form.StartHour = start.Hour.ToString();
                form.StartMinute = start.Minute.ToString();
                ((System.Windows.Forms.ComboBox)Field(form, "cmbBox_Length")).SelectedIndex = 1;
                // The private click handler is run by reflection with a null sender.
                form.GetType().GetMethod("btn_Search_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

                Assert.True(control.SearchFlg);
                Assert.Equal(new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, 0), control.StartTime);
                Assert.Equal(control.StartTime.AddMinutes(30), control.EndTime);
                // a click on the recorded minute selects it for copy; both kinds were found there
                control.SelectPoint(0, now);
                // With each flag set alone, data is found, so both stored frames landed in that
                // minute.
                Assert.True(control.DataExistCheck(true, false));
                Assert.True(control.DataExistCheck(false, true));
                // nothing was recorded a quarter of an hour later
                control.SelectPoint(0, now.AddMinutes(15));
                // This minute is still inside the window: now is at most 9 minutes 59 seconds past
                // start, so now plus 15 is before start plus 30.
                Assert.False(control.DataExistCheck(true, true));
            }
            finally
            {
                // Disposed here rather than in a using block, so the folder is restored and
                // deleted only after the display is gone.
                live.Dispose();
                VideoStorage.StorageFolder = oldFolder;
                if (Directory.Exists(folder))
                {
                    // The recursive delete also removes the files that Store wrote.
                    Directory.Delete(folder, true);
                }
            }
        }

        private static CameraImage Frame(int cam, ImageType type, DateTime time)
        {
            CameraImageInfo info = new CameraImageInfo(type, 0, 0, 0, 4, time, 0, 1);
            // A blank 16x16 bitmap saved as JPEG gives real JPEG bytes for the image payload.
            using (Bitmap bmp = new Bitmap(16, 16))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Jpeg);
                return new CameraImage(cam, info, ms.ToArray(), null);
            }
        }
    }
}
