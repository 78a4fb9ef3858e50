/*
 * Tests the main window's login, language switch, per-user rights and log-off, and starts the
 * built program under mono as a separate process in two further tests. MainFixture builds one
 * Form_Main inside a fresh temporary folder that it makes the current directory, and puts the old
 * directory back on dispose. xUnit shares that one fixture across all MainTests facts, so each
 * MainTests constructor first brings the form back to the login screen. The Field and Call helpers
 * reach private fields and event handlers of the form by name through reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using TALVATO.VASW50.NetworkRecorder.UI.Main;
using TALVATO.VASW50.NetworkRecorder.UI.UserManagement;
using TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>
	/// One main window as Main creates it, in a temp working directory (the settings land in
	/// .\SettingFiles\ there; the first start puts the administrator admin/admin in slot 0).
	/// </summary>
	public class MainFixture : IDisposable
	{
		public readonly Form_Main Form;
		/// <summary>
		/// Current directory before the fixture switched it; Dispose restores it so later tests do
		/// not run inside the temporary folder.
		/// </summary>
		private readonly string m_sOldDir;

		/// <summary>
		/// The directory is switched before Form_Main is constructed, so whatever the form writes
		/// relative to the current directory goes into the new folder.
		/// </summary>
		public MainFixture()
		{
			m_sOldDir = Environment.CurrentDirectory;
			// The "N" format gives 32 hex digits with no dashes, so every fixture gets its own
			// empty folder such as maintests-<32 hex digits>.
			string dir = Path.Combine(Path.GetTempPath(), "maintests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			Form = new Form_Main();
		}

		/// <summary>
		/// Reads a non-public instance field of Form_Main by name and casts it to T; a misspelt
		/// name makes GetField return null and throws NullReferenceException, and a wrong T throws
		/// InvalidCastException.
		/// </summary>
		public T Field<T>(string name)
		{
			return (T)typeof(Form_Main).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
		}

		/// <summary>
		/// Invokes a non-public handler with the (sender, EventArgs.Empty) pair, so only
		/// two-parameter methods fit; an exception inside the handler arrives wrapped in
		/// TargetInvocationException.
		/// </summary>
		public void Call(string handler, object sender = null)
		{
			typeof(Form_Main).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { sender, EventArgs.Empty });
		}

		/// <summary>Types the user and password into the login screen and presses OK.</summary>
		public void Login(string user, string password)
		{
			UC_Login login = Field<UC_Login>("uC_Login1");
			login.UserID = user;
			login.Password = password;
			Call("button_OK_Click");
		}

		public void Dispose()
		{
			// The form is disposed before the directory is restored.
			Form.Dispose();
			Environment.CurrentDirectory = m_sOldDir;
		}
	}

	public class MainTests : IClassFixture<MainFixture>
	{
		private readonly MainFixture m_fixture;

		public MainTests(MainFixture fixture)
		{
			m_fixture = fixture;
			// The login control is absent only while a user is logged in; logging off restores it,
			// so every fact starts at the login screen whatever the previous fact left.
			if (!m_fixture.Form.Controls.Contains(m_fixture.Field<UC_Login>("uC_Login1")))
			{
				m_fixture.Call("menu_LogOff_Click");
			}
		}

		[Fact]
		public void WrongPasswordIsRefusedAndAdministratorLogsIn()
		{
			UC_Login login = m_fixture.Field<UC_Login>("uC_Login1");
			m_fixture.Login("admin", "wrong");
			Assert.True(m_fixture.Form.Controls.Contains(login));
			// A refused login leaves no main menu attached and puts a non-empty message on the
			// login control.
			Assert.Null(m_fixture.Form.Menu);
			Assert.NotEqual("", login.Message);

			m_fixture.Login("admin", "admin");
			Assert.False(m_fixture.Form.Controls.Contains(login));
			// A successful login replaces the login control by the live display at index 0 and
			// attaches mainMenu1.
			Assert.Same(m_fixture.Field<LiveDisplay2>("liveDisplay21"), m_fixture.Form.Controls[0]);
			Assert.Same(m_fixture.Field<MainMenu>("mainMenu1"), m_fixture.Form.Menu);
			Assert.Equal("admin", ApplicationData.ApplicationData.UserManager.CurrentUser.Name);
		}

		[Fact]
		public void LanguageButtonReLabelsTheMenus()
		{
			UC_Login login = m_fixture.Field<UC_Login>("uC_Login1");
			MenuItem file = m_fixture.Field<MenuItem>("menu_File");
			try
			{
				login.Radio_FR.Checked = true;
				m_fixture.Call("LangRadio_CheckedChanged", login.Radio_FR);
				Assert.Equal("&Fichier", file.Text);
			}
			finally
			{
				// Runs even when the French assertion fails, because the shared form must keep the
				// English texts such as "&File" for the other facts.
				login.Radio_US.Checked = true;
				m_fixture.Call("LangRadio_CheckedChanged", login.Radio_US);
			}
			Assert.Equal("&File", file.Text);
		}

		[Fact]
		public void LiveButtonsFollowTheRightsOfTheUserWhoLogsInNext()
		{
			// op1 is created with only a name and password, and the test expects the print,
			// open-camera and talk buttons to be disabled for that user while admin has all three
			// enabled.
			ApplicationData.ApplicationData.UserManager.Add(new TALVATO.VASW50.NetworkRecorder.UserManagement.User("op1", "abcd"));
			LiveDisplay2 live = m_fixture.Field<LiveDisplay2>("liveDisplay21");
			Func<bool>[] buttons = { () => live.CtrMenu.buttonPrint.Enabled, () => live.CtrMenu.btnOpenCam.Enabled, () => Support.Field<Control>(live.CtrMenu, "buttonTalk").Enabled };
			m_fixture.Login("admin", "admin");
			// A left press at (5,5) on viewport 0, delivered through its protected OnMouseDown,
			// comes before the button states are read.
			Support.Invoke(live.ViewportGrid[0], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			Assert.All(buttons, b => Assert.True(b()));

			// The same live display is reused after op1 logs in, so the same lambdas now read the
			// buttons as set for op1.
			m_fixture.Call("menu_LogOff_Click");
			m_fixture.Login("op1", "abcd");
			Assert.All(buttons, b => Assert.False(b()));
		}

		[Fact]
		public void LogOffReturnsToTheLoginScreen()
		{
			m_fixture.Login("admin", "admin");
			m_fixture.Call("menu_LogOff_Click");

			UC_Login login = m_fixture.Field<UC_Login>("uC_Login1");
			Assert.Same(login, m_fixture.Form.Controls[0]);
			Assert.Null(m_fixture.Form.Menu);
		}
	}

	/// <summary>
	/// Each fact starts its own process, so these tests need no shared fixture.
	/// </summary>
	public class MainStartTests
	{
		/// <summary>
		/// The program as README starts it (with "trace"): Main gets past the Win32 calls and the
		/// settings load, writes log.txt beside the program and keeps running.
		/// </summary>
		[Fact]
		public void ProgramStartsWithTraceAndKeepsRunning()
		{
			string exe = typeof(Form_Main).Assembly.Location;
			string dir = Path.Combine(Path.GetTempPath(), "mainstart-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// log.txt is expected in the program's folder, not the working directory; deleting it
			// first means that only this run can have written it.
			string log = Path.Combine(Path.GetDirectoryName(exe), "log.txt");
			File.Delete(log);
			Process program = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" trace") { UseShellExecute = false, WorkingDirectory = dir });
			try
			{
				string settings = Path.Combine(Path.Combine(dir, "SettingFiles"), "OtherSetting.config");
				// Polls up to 150 × 200 ms = 30 s for the settings file, then waits 3 s more, so
				// an exit shortly after the settings load shows up as HasExited.
				for (int i = 0; i < 150 && !File.Exists(settings); i++)
				{
					Thread.Sleep(200);
				}
				Thread.Sleep(3000);
				Assert.True(File.Exists(settings));
				Assert.True(File.Exists(log));
				Assert.False(program.HasExited);
			}
			finally
			{
				if (!program.HasExited)
				{
					program.Kill();
				}
				// Waits in both cases so the process has ended before the next test starts.
				program.WaitForExit();
			}
		}

		/// <summary>
		/// A second start while the program runs (same program folder) shows the program's
		/// already-running message before any main window (its folder gets no settings).
		/// </summary>
		[Fact]
		public void SecondStartShowsTheAlreadyRunningMessage()
		{
			string exe = typeof(Form_Main).Assembly.Location;
			string first = Path.Combine(Path.GetTempPath(), "mainstart-" + Guid.NewGuid().ToString("N"));
			// The second instance runs from a different working directory, so a SettingFiles
			// folder there would show that it got past the running-instance check.
			string second = first + "-2";
			Directory.CreateDirectory(first);
			Directory.CreateDirectory(second);
			Process running = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" trace") { UseShellExecute = false, WorkingDirectory = first });
			// Mono's call trace writes the text that MessageBox.Show is given.
			Process again = null;
			try
			{
				// The second start waits until the first instance has written its settings, i.e.
				// is past its own startup.
				for (int i = 0; i < 150 && !File.Exists(Path.Combine(first, "SettingFiles", "OtherSetting.config")); i++)
				{
					Thread.Sleep(200);
				}
				again = Process.Start(new ProcessStartInfo("mono", "--trace=M:System.Windows.Forms.MessageBox:Show \"" + exe + "\" trace") { UseShellExecute = false, WorkingDirectory = second, RedirectStandardOutput = true });
				// Reads standard output on a worker task until a line contains MessageBox:Show; at
				// end of stream it returns null, which makes Assert.Contains fail.
				System.Threading.Tasks.Task<string> shown = System.Threading.Tasks.Task.Run(() =>
				{
					string line;
					while ((line = again.StandardOutput.ReadLine()) != null && !line.Contains("MessageBox:Show"))
					{
					}
					return line;
				});
				Assert.True(shown.Wait(30000));
				// The expected text is the AlreadyRunning entry of the program's Lang resources,
				// so the check follows whichever text that entry holds.
				Assert.Contains(new System.Resources.ResourceManager("ProtoTypeMain.Lang", typeof(Form_Main).Assembly).GetString("AlreadyRunning"), shown.Result);
				Assert.False(Directory.Exists(Path.Combine(second, "SettingFiles")));
			}
			finally
			{
				// again is null if its start throws, hence the null check; each process that is
				// still running is killed and waited for.
				foreach (Process program in new Process[] { again, running })
				{
					if (program != null && !program.HasExited)
					{
						program.Kill();
						program.WaitForExit();
					}
				}
			}
		}
	}
}
