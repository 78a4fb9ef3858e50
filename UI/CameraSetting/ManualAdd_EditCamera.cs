/*
 * Declares a search packet whose fields are separate byte arrays, plus delegate signatures for a
 * found camera's MAC and IP, search completion, cancellation and an edit result.
 */
using System;
using System.Net;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
    struct SearchPacket
    {
        public byte[] Command;
        public byte[] MACAddress;
        public byte[] Seq;
        public byte[] Version;
        public byte[] PacketNo;
        public byte[] TotalPacketCnt;
        public byte[] Dummy;
        public byte[] Data;
    }


    internal delegate void DiscoveryCamera(string mac, IPAddress ip);

    internal delegate void SearchCompletion();

    internal delegate void CancelNotify();

    internal delegate void EditResultDelegate(string strMacAddress, string strIpAddress);


}
