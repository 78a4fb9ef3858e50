/*
 * Finds cameras on the local network over UDP and pushes new IP settings to them. The constructor
 * reads the PC's MAC address, subnet mask and gateway from the first usable network adapter.
 * Search or Send starts two thread-pool jobs: one sends rounds of packets to the camera port, and
 * RecvThread collects 512-byte replies on the PC port and passes each one to AnalysisThread.
 * AnalysisThread fills a MAC-keyed list of cameras and reports them through the form's callbacks.
 * A status value and a cancel flag, both guarded by one lock, order the calls and tell the
 * receiver when to stop.
 */
using System;
using System.Threading;
using TALVATO.VASW50.NetworkRecorder.ApplicationData;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using System.Management;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	public class SearchCameraCls
	{
		/// <summary>
		/// Command codes. START and RES are sent for search and setting, REQOK answers a camera's
		/// REQ, and AnalysisThread only acts on REQ and END.
		/// </summary>
		internal const ushort HBJ_CONNECT_START = 0x4031;
		internal const ushort HBJ_CONNECT_REQ = 0x0031;
		internal const ushort HBJ_CONNECT_REQOK = 0x8031;
		internal const ushort HBJ_CONNECT_RES = 0x1031;
		internal const ushort HBJ_CONNECT_END = 0x2031;

		/// <summary>
		/// Number of send rounds, and the seconds to wait after each round, for search and for
		/// setting.
		/// </summary>
		internal const ushort SEARCH_SEND_COUNT = 3;
		internal const ushort SEARCH_SEND_WAIT = 10;
		internal const ushort SET_SEND_COUNT = 3;
		internal const ushort SET_SEND_WAIT = 3;

		/// <summary>
		/// Packets go out to the camera port, and RecvThread binds the PC port to get replies.
		/// </summary>
		internal const ushort CAMERA_RECV_PORT = 10001;
		internal const ushort PC_RECV_PORT = 10000;

		/// <summary>
		/// Where the search and setting packets go: the limited broadcast address unless the
		/// program's configuration names another in appSettings key "CameraSearchAddress".
		/// </summary>
		public static IPAddress SearchAddress = IPAddress.Parse(
			System.Configuration.ConfigurationManager.AppSettings["CameraSearchAddress"] ?? IPAddress.Broadcast.ToString());

		/// <summary>
		/// Both locks are static, so every instance shares them, while the camera list and status
		/// belong to each instance.
		/// </summary>
		private static object m_lock_Status = new object();
		private static object m_lock_CameraList = new object();

		private string m_MyMACAddress;
		private DiscoveryCamera discoveryCamera;
		private SearchCompletion searchCompletion;

		/// <summary>
		/// A copy of each camera stored in m_sl. Setting becomes true only when the camera confirms
		/// a setting with an END reply.
		/// </summary>
		private struct CameraInfo
		{
			public string MacAd;
			public System.Net.IPAddress IPAd;
			public System.Net.IPAddress SubnetMask;
			public System.Net.IPAddress Gateway;
			public bool Setting;
		}
		private volatile bool m_CancelFlag = false;
		/// <summary>
		/// Sorted by MAC string and holding boxed CameraInfo values, so any change must read an
		/// entry, change the copy and store it back.
		/// </summary>
		private volatile System.Collections.SortedList m_sl = new System.Collections.SortedList();

		/// <summary>
		/// Search, Edit and Send start only from Nothing, and Clear accepts Nothing or Error. Once
		/// a send ends in Error, only Clear is allowed until the status returns to Nothing.
		/// </summary>
		public enum SearchStatus
		{
			Error = 0,
			Nothing,
			Searching,
			Reading,
			Sending,
		}
		private volatile SearchStatus m_searchStatus = SearchStatus.Nothing;
		/// <summary>
		/// Defaults that stay in use if the adapter query in the constructor fails or finds no
		/// adapter.
		/// </summary>
		private System.Net.IPAddress ipSubnet = System.Net.IPAddress.Parse("255.255.255.0");
		private System.Net.IPAddress ipGateway = System.Net.IPAddress.Parse("192.168.0.1");
		/// <summary>
		/// True when the adapter had no gateway, so ipGateway holds the PC's own IP and
		/// Set_SendThread replaces its last octet with 1.
		/// </summary>
		private bool bGateway = false;


		/// <summary>
		/// Queries WMI for IP-enabled adapters and takes the first whose first IP is not 0.0.0.0.
		/// Any exception is swallowed, so the MAC address can stay unset and the default mask and
		/// gateway stay in use.
		/// </summary>
		public SearchCameraCls(SearchCameraForm sendform)
		{
			lock (m_lock_CameraList)
			{
				m_sl.Clear();
			}
			discoveryCamera = new DiscoveryCamera(sendform.DiscoveryCamera);
			searchCompletion = new SearchCompletion(sendform.SearchCompletion);
			ManagementObjectSearcher searcher = null;
			ManagementObjectCollection nics = null;
			try
			{
                searcher = new ManagementObjectSearcher("Select Description,MacAddress,IPAddress,IPSubnet,DefaultIPGateway from Win32_NetworkAdapterConfiguration where IPEnabled=TRUE");
                nics = searcher.Get();
				foreach (ManagementObject adapter in nics)
				{
					try
					{
						string[] ipaddress = (string[])adapter["IPAddress"];
						// The regex takes the first dotted-quad address from each array entry,
						// which skips any non-IPv4 text there.
						if (adapter["IPAddress"] != null && ipaddress[0].CompareTo("0.0.0.0") != 0)
						{
							m_MyMACAddress = (string)adapter["MacAddress"];

							string[] subnet = (string[])adapter["IPSubnet"];
							string[] gw = (string[])adapter["DefaultIPGateway"];

							Regex rep1 = new Regex(@"\d+\.\d+\.\d+\.\d+");

							Match m = rep1.Match(subnet[0]);

							this.ipSubnet = IPAddress.Parse(m.Value);

							if (gw == null)
							{
								string[] ip = (string[])adapter["IPAddress"];

								Match m2 = rep1.Match(ip[0]);

								this.ipGateway = IPAddress.Parse(m2.Value);
								this.bGateway = true;
							}
							else
							{
								Match m3 = rep1.Match(gw[0]);

								this.ipGateway = IPAddress.Parse(m3.Value);
								this.bGateway = false;
							}

							// Stops after the first suitable adapter, so later adapters are never
							// read.
							break;
						}
					}
					finally
					{
	                    if (adapter != null)
	                    {
	                        adapter.Dispose();
	                    }
					}
				}
			}
			catch (Exception)
			{
			}
            finally
            {
                if (nics != null)
                {
                    nics.Dispose();
                }
                if (searcher != null)
                {
                    searcher.Dispose();
                }
            }
		}

		/// <summary>
		/// Refuses while a search or send is running, so worker threads never see the list emptied
		/// under them.
		/// </summary>
		public bool Clear()
		{
			SearchStatus stat;
			lock (m_lock_Status)
			{
				stat = m_searchStatus;
			}
			if (stat != SearchStatus.Nothing && stat != SearchStatus.Error)
			{
				return false;
			}
			lock (m_lock_CameraList)
			{
				m_sl.Clear();
			}
			return true;
		}

		/// <summary>
		/// Queues the receiver before the sender so replies to the first START packet can be
		/// caught. It returns false unless the status is Nothing.
		/// </summary>
		public bool Search()
		{
			SearchStatus stat;
			lock (m_lock_Status)
			{
				stat = m_searchStatus;
			}
            if (stat != SearchStatus.Nothing)
            {
				return false;
			}
			lock (m_lock_Status)
			{
				m_CancelFlag = false;
				m_searchStatus = SearchStatus.Searching;
			}
			System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(RecvThread), null);
			System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(Search_SendThread), null);
			return true;
		}

		/// <summary>
		/// Changes only the stored IP, for a MAC already found, and resets Setting so the next send
		/// must be confirmed again.
		/// </summary>
		public bool Edit(string mac,IPAddress ip)
		{
			SearchStatus stat;
			lock (m_lock_Status)
			{
				stat = m_searchStatus;
			}
			if (stat != SearchStatus.Nothing)
			{
				return false;
			}
			int ind;
			lock (m_lock_CameraList)
			{
				ind = m_sl.IndexOfKey(mac);
			}
			if (ind == -1)
			{
				return false;
			}
			lock (m_lock_CameraList)
			{
				CameraInfo c = (CameraInfo)(m_sl[mac]);
				c.IPAd = ip;
				c.Setting = false;
				// Writes the copy back because the list holds a boxed struct.
				m_sl[mac] = c;
			}
			return true;
		}

		public bool Send()
		{
			SearchStatus stat;
			lock (m_lock_Status)
			{
				stat = m_searchStatus;
			}
			if (stat != SearchStatus.Nothing)
			{
				return false;
			}
			lock (m_lock_Status)
			{
				m_CancelFlag = false;
				m_searchStatus = SearchStatus.Sending;
			}
			System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(RecvThread), null);
			System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(Set_SendThread), null);
			return true;
		}

		/// <summary>
		/// Runs Edit and then sends to that one camera only. It blocks the caller, checking once a
		/// second, until the send ends, and returns false on Error.
		/// </summary>
		public bool OneEditSend(string mac, System.Net.IPAddress ip)
		{
			if (this.Edit(mac, ip) == false)
				return false;

			lock (m_lock_Status)
			{
				m_CancelFlag = false;
				m_searchStatus = SearchStatus.Sending;
			}
			ThreadPool.QueueUserWorkItem(new WaitCallback(RecvThread), null);
			ThreadPool.QueueUserWorkItem(new WaitCallback(Set_SendThread), mac);

			bool flag = false;
			do
			{
				flag = false;
				Thread.Sleep(1000);
				lock(m_lock_Status)
				{
					if (m_searchStatus == SearchStatus.Sending)
						flag = true;
				}
			} while (flag);

			flag = true;
			lock (m_lock_Status)
			{
				if (m_searchStatus == SearchStatus.Error)
					flag = false;
			}

			return flag;
		}

		/// <summary>
		/// Only raises the flag. The sender and receiver loops see it within about one second and
		/// end on their own.
		/// </summary>
		public void Cancel()
		{
			lock (m_lock_Status)
			{
				m_CancelFlag = true;
			}
		}

		public SearchStatus Status
		{
			get
			{
				SearchStatus stat;
				lock (m_lock_Status)
				{
					stat = m_searchStatus;
				}
				return stat;
			}
		}


		/// <summary>
		/// Sends three START rounds, with the round number in Data[1], and waits about ten seconds
		/// after each round. A full search takes about half a minute unless it is cancelled.
		/// </summary>
		private void Search_SendThread(object obj)
		{
			byte i = 1;
			Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
			try
			{
				s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
				s.Connect(new IPEndPoint(SearchAddress, CAMERA_RECV_PORT));
				SearchCameraPacket packet = new SearchCameraPacket();
				packet.Command = HBJ_CONNECT_START;
				packet.MACAddress = m_MyMACAddress;
				packet.Seq = 1;
				packet.Version = 1;
				packet.PacketNo = 1;
				packet.TotalPacketCnt = 1;
				for (; i <= SEARCH_SEND_COUNT; ++i)
				{
					packet.Data[0] = 0;
					packet.Data[1] = i;
					s.Send(packet.Packet);
					DateTime stime = System.DateTime.UtcNow;
					TimeSpan ts = System.DateTime.UtcNow - stime;
					do
					{
						System.Threading.Thread.Sleep(1000);
						lock (m_lock_Status)
						{
							if (m_CancelFlag)
							{
								// Pushes the round counter past the limit so the outer loop ends
								// too.
								i = SEARCH_SEND_COUNT + (byte)1;
								break;
							}
						}
						ts = System.DateTime.UtcNow - stime;
					} while (ts.Seconds < SEARCH_SEND_WAIT);
				}
			}
			catch (SocketException)
			{
			}
			catch (Exception)
			{
			}
			s.Close();
			lock (m_lock_Status)
			{
				// Setting the cancel flag here is what stops RecvThread. The one-second sleep
				// before the completion callback gives it time to close its socket.
				m_CancelFlag = true;
				m_searchStatus = SearchStatus.Nothing;
			}
			System.Threading.Thread.Sleep(1000);
			searchCompletion();
		}


        /// <summary>
        /// Receives until the cancel flag is set. The Bind call is outside any try block, so a bind
        /// failure ends this job before it reaches its loop.
        /// </summary>
        private void RecvThread(object obj)
		{
			Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
			// The one-second timeout makes Receive return, so the cancel flag is checked even when
			// no packets arrive.
			s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1000);
			s.Bind(new IPEndPoint(IPAddress.Any, PC_RECV_PORT));
			while (true)
			{
				int size = 0;
				// A new buffer each pass lets the queued analysis job own its array.
				byte[] packet = new byte[512];
				try
				{
					size = s.Receive(packet);
				}
				catch (SocketException)
				{
				}
				catch (Exception)
				{
				}
				// Only full 512-byte datagrams are analysed, and anything else is dropped.
				if (size == 512)
				{
					System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(AnalysisThread), packet);
				}
				lock (m_lock_Status)
				{
					if (m_CancelFlag)
					{
						break;
					}
				}
			}
			s.Close();
		}

		/// <summary>
		/// A REQ packet adds a camera, answers it with REQOK and reports it to the form. An END
		/// packet from a known MAC marks that camera as set.
		/// </summary>
		private void AnalysisThread(Object state)
		{
			byte[] packet = (byte[])state;
			SearchCameraPacket p = new SearchCameraPacket();
			p.Packet = packet;
			if (p.Command == HBJ_CONNECT_REQ)
			{
				CameraInfo Cam = new CameraInfo();
				Cam.MacAd = p.MACAddress;
				// Data[0..3], [4..7] and [8..11] hold the IP, mask and gateway bytes in order.
				Cam.IPAd = System.Net.IPAddress.Parse(p.Data[0] + "." + p.Data[1] + "." + p.Data[2] + "." + p.Data[3]);
				Cam.SubnetMask = System.Net.IPAddress.Parse(p.Data[4] + "." + p.Data[5] + "." + p.Data[6] + "." + p.Data[7]);
				Cam.Gateway = System.Net.IPAddress.Parse(p.Data[8] + "." + p.Data[9] + "." + p.Data[10] + "." + p.Data[11]);
				Cam.Setting = false;
				if (Cam.IPAd.ToString() == "" ||
					Cam.SubnetMask.ToString() == "" ||
					Cam.Gateway.ToString() == "")
				{
					return;
				}
				try
				{
					lock (m_lock_CameraList)
					{
                        // At 128 cameras, the whole search is cancelled instead of growing the
                        // list.
                        if (m_sl.Count < 128)
                        {
                            // A MAC already listed makes Add throw ArgumentException. The catch
                            // then skips the REQOK reply and the second discovery callback.
                            m_sl.Add(Cam.MacAd, Cam);
                        }
                        else
                        {
                            Cancel();
                            return;
                        }
					}
					SendREQOK(p.MACAddress);
					discoveryCamera(p.MACAddress, Cam.IPAd);
				}
				catch (ArgumentException)
				{
				}
			}
			else if (p.Command == HBJ_CONNECT_END)
			{
				bool find = false;
				lock (m_lock_CameraList)
				{
					find = m_sl.ContainsKey(p.MACAddress);
				}
				if (find)
				{
					// The first four data bytes are read big-endian. For example, bytes 0,0,0,201
					// give 201, the only value that marks the camera as set.
					int val = (p.Data[0] << 24) + (p.Data[1] << 16) + (p.Data[2] << 8) + (p.Data[3]);
					if (val == 201)
					{
						lock (m_lock_CameraList)
						{
							CameraInfo Cam = (CameraInfo)m_sl[p.MACAddress];
							Cam.Setting = true;
							m_sl[p.MACAddress] = Cam;
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends REQOK with the camera's MAC as raw bytes in Data. Any failure is ignored.
		/// </summary>
		private void SendREQOK(string mac)
		{
			Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
			s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
			s.Connect(new IPEndPoint(SearchAddress, CAMERA_RECV_PORT));

			SearchCameraPacket packet = new SearchCameraPacket();

			try
			{
				packet.Command = HBJ_CONNECT_REQOK;
				packet.MACAddress = m_MyMACAddress;
				packet.Seq = 3;
				packet.Version = 1;
				packet.PacketNo = 1;
				packet.TotalPacketCnt = 1;
				int j = 0;
				// Reads two hex digits every three characters. For example, "00-1A-2B-3C-4D-5E"
				// (17 characters) gives Data[0..5] = 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E.
				for (int i = 0; i < mac.Length - 1; i += 3, ++j)
				{
					packet.Data[j] = byte.Parse(mac[i] + "" + mac[i + 1], System.Globalization.NumberStyles.HexNumber);
				}
				s.Send(packet.Packet);
			}
			catch (System.Exception)
			{
			}
			s.Close();
		}


        /// <summary>
        /// Sends three rounds of RES packets, one per camera in range, and waits about three
        /// seconds after each round. It then sets Error if any camera in range never confirmed.
        /// </summary>
        private void Set_SendThread(object obj)
		{
			System.Int32 j;
			byte k = 1;

            System.Int32 istart, iend;
            // A null argument means every listed camera, and a MAC string means only that camera's
            // index.
            if (obj == null)
            {
                istart = 0;
				lock (m_lock_CameraList)
				{
					iend = m_sl.Count;
				}
			}
			else
			{
                string mac = (string)obj;
                lock (m_lock_CameraList)
                {
                    istart = m_sl.IndexOfKey(mac);
                }
                iend = istart + 1;
			}

            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            s.Connect(new IPEndPoint(SearchAddress, CAMERA_RECV_PORT));

            SearchCameraPacket packet = new SearchCameraPacket();
            try
			{
				packet.Command = HBJ_CONNECT_RES;
				packet.MACAddress = m_MyMACAddress;
				packet.Seq = 5;
				packet.Version = 1;
				packet.PacketNo = 1;
				packet.TotalPacketCnt = 1;
				for (; k <= SET_SEND_COUNT; ++k)
                {
                    j = istart;

					do
					{
						CameraInfo Cam;
						lock (m_lock_CameraList)
						{
							Cam = (CameraInfo)m_sl.GetByIndex(j);
						}
						int w = 0;
						// Same MAC-to-bytes parsing as SendREQOK, which fills Data[0..5].
						for (System.Int32 l = 0; l < Cam.MacAd.Length - 1; l += 3, ++w)
						{
							packet.Data[w] = byte.Parse(Cam.MacAd[l] + "" + Cam.MacAd[l + 1], System.Globalization.NumberStyles.HexNumber);
						}
						//Address.
						Byte[] IPAd_bytes = Cam.IPAd.GetAddressBytes();
						Byte[] SubnetMask_bytes = ipSubnet.GetAddressBytes();
						Byte[] ipGateway_bytes = ipGateway.GetAddressBytes();
						packet.Data[6] = IPAd_bytes[0];
						packet.Data[7] = IPAd_bytes[1];
						packet.Data[8] = IPAd_bytes[2];
						packet.Data[9] = IPAd_bytes[3];
						packet.Data[10] = SubnetMask_bytes[0];
						packet.Data[11] = SubnetMask_bytes[1];
						packet.Data[12] = SubnetMask_bytes[2];
						packet.Data[13] = SubnetMask_bytes[3];
						packet.Data[14] = ipGateway_bytes[0];
						packet.Data[15] = ipGateway_bytes[1];
						packet.Data[16] = ipGateway_bytes[2];
						// The mask and gateway sent are the PC's own, not the values the camera
						// reported.
						if (!this.bGateway) packet.Data[17] = ipGateway_bytes[3];
						else packet.Data[17] = 1;
						s.Send(packet.Packet);

						j++;
					} while (j < iend);
					DateTime stime = System.DateTime.UtcNow;
					TimeSpan ts = System.DateTime.UtcNow - stime;
					do
					{
						System.Threading.Thread.Sleep(1000);
						lock (m_lock_Status)
						{
							if (m_CancelFlag)
							{
								k = SET_SEND_COUNT + (byte)1;
								break;
							}
						}
						ts = System.DateTime.UtcNow - stime;
					} while (ts.Seconds < SET_SEND_WAIT);
				}
			}
			catch (System.Exception)
			{
			}
			s.Close();
			// Stops RecvThread. The following one-second sleep leaves time for late END replies to
			// be handled before the check.
			lock (m_lock_Status)
			{
				m_CancelFlag = true;
			}
			System.Threading.Thread.Sleep(1000);
			bool err = false;
            for (j = istart; j < iend; ++j)
			{
				CameraInfo Cam;
				lock (m_lock_CameraList)
				{
					Cam = (CameraInfo)m_sl.GetByIndex(j);
				}
				// A single unconfirmed camera makes the whole send an Error.
				if (Cam.Setting == false)
				{
					err = true;
				}
			}
			lock (m_lock_Status)
			{
				if (err)
				{
					m_searchStatus = SearchStatus.Error;
				}
				else
				{
					m_searchStatus = SearchStatus.Nothing;
				}
			}
		}
	}
}
