using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace TALVATO.VASW50.NetworkRecorder.Tests
{
	/// <summary>Small helpers shared by the test files.</summary>
	internal static class Support
	{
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

		/// <summary>A port of 127.0.0.1 on which nothing listens.</summary>
		internal static int ClosedPort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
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
