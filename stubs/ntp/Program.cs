// Stand-in NTP server (not part of the program): answers SNTP requests (RFC 4330) on a UDP port of
// 127.0.0.1 with this machine's time, shifted by --offset seconds, so the Clock dialog has a server.
//
// Usage: mono stubs/ntp/bin/NtpStub.exe --port P [--offset SECONDS]
using System;
using System.Net;
using System.Net.Sockets;

namespace NtpStub
{
	static class Program
	{
		static readonly DateTime NtpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		static int Main(string[] args)
		{
			int port = 0;
			double offset = 0;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				else if (args[i] == "--offset") offset = double.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture);
			}
			if (port <= 0)
			{
				Console.Error.WriteLine("usage: NtpStub.exe --port P [--offset SECONDS]");
				return 2;
			}
			using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port)))
			{
				Console.WriteLine("NTP stand-in listening on 127.0.0.1:{0}, offset {1} s", port, offset);
				while (true)
				{
					IPEndPoint client = null;
					byte[] request = udp.Receive(ref client);
					DateTime received = DateTime.UtcNow.AddSeconds(offset);
					if (request.Length < 48 || (request[0] & 0x07) != 3)
						continue;					// only client requests (mode 3)
					byte[] reply = new byte[48];
					reply[0] = (byte)((request[0] & 0x38) | 4);	// LI 0, the client's version, mode 4 (server)
					reply[1] = 1;					// stratum 1
					reply[2] = request[2];				// poll
					reply[3] = 0xEC;				// precision about 2^-20 s
					reply[12] = (byte)'L'; reply[13] = (byte)'O'; reply[14] = (byte)'C'; reply[15] = (byte)'L';
					Write(reply, 16, received);			// reference time
					Array.Copy(request, 40, reply, 24, 8);		// originate = the client's transmit time
					Write(reply, 32, received);			// receive time
					Write(reply, 40, DateTime.UtcNow.AddSeconds(offset));	// transmit time
					udp.Send(reply, reply.Length, client);
				}
			}
		}

		static void Write(byte[] buffer, int at, DateTime time)
		{
			long ticks = (time - NtpEpoch).Ticks;
			ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
			ulong fraction = ((ulong)(ticks % TimeSpan.TicksPerSecond) << 32) / TimeSpan.TicksPerSecond;
			for (int i = 3; i >= 0; i--)
			{
				buffer[at + i] = (byte)seconds;
				buffer[at + 4 + i] = (byte)fraction;
				seconds >>= 8;
				fraction >>= 8;
			}
		}
	}
}
