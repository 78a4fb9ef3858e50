using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>Small helpers shared by the test files.</summary>
	internal static class Support
	{
		/// <summary>The control as it paints itself.</summary>
		internal static Bitmap Draw(Control control)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			return bitmap;
		}

		/// <summary>Pumps the UI thread's messages until the condition holds or the time is up.</summary>
		internal static bool PumpUntil(Func<bool> condition, int ms)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(ms);
			while (DateTime.UtcNow < end)
			{
				Application.DoEvents();
				if (condition())
				{
					return true;
				}
				Thread.Sleep(50);
			}
			Application.DoEvents();
			return condition();
		}

		/// <summary>Pumps the UI thread's messages for ms milliseconds.</summary>
		internal static void Pump(int ms)
		{
			for (DateTime end = DateTime.UtcNow.AddMilliseconds(ms); DateTime.UtcNow < end; Thread.Sleep(20))
			{
				Application.DoEvents();
			}
		}

		/// <summary>The instance field name of owner, private or not.</summary>
		internal static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		internal static object Field(object owner, string name)
		{
			return Field<object>(owner, name);
		}

		/// <summary>Calls the private instance method name of owner with args.</summary>
		internal static void Invoke(object owner, string name, params object[] args)
		{
			owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
		}

		/// <summary>The file at relative path above the test assembly or above the directory the runner was started in.</summary>
		internal static string FindUp(string relative)
		{
			foreach (string start in new string[] { AppDomain.CurrentDomain.BaseDirectory, Environment.GetEnvironmentVariable("PWD") ?? "." })
			{
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, relative);
					if (File.Exists(p))
					{
						return p;
					}
				}
			}
			throw new FileNotFoundException(relative);
		}

		/// <summary>A port of 127.0.0.1 on which nothing listens.</summary>
		internal static int ClosedPort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>
		/// A window manager on the test's X display while it lives (Xvfb has none, and without one a
		/// window is never minimized).
		/// </summary>
		internal static IDisposable WindowManager()
		{
			Process wm = Process.Start(new ProcessStartInfo("openbox") { UseShellExecute = false });
			Thread.Sleep(800);
			return new Stopper(wm);
		}

		private class Stopper : IDisposable
		{
			private readonly Process m_pProcess;
			public Stopper(Process process) { m_pProcess = process; }
			public void Dispose()
			{
				// (it has already ended when the display has a window manager of its own)
				if (!m_pProcess.HasExited)
				{
					m_pProcess.Kill();
				}
				m_pProcess.WaitForExit();
			}
		}

		/// <summary>A small real JPEG.</summary>
		internal static byte[] Jpeg()
		{
			using (Bitmap bmp = new Bitmap(32, 24))
			using (MemoryStream ms = new MemoryStream())
			{
				bmp.Save(ms, ImageFormat.Jpeg);
				return ms.ToArray();
			}
		}
	}
}
