/*
 * Carries the state of one socket read: the socket, a fixed-size byte buffer and a StringBuilder
 * for collecting text.
 */
using System.Text;
using System.Net.Sockets;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    /// <summary>
    /// データソケットの状態だよ
    /// </summary>
    internal class StateObject
    {
        /// <summary>
        /// ソケットだよ
        /// </summary>
        public Socket workSocket = null;

        private int bufferSize = 0;

        /// <summary>
        /// バッファーだよ
        /// </summary>
        public byte[] buffer = null;

        /// <summary>
        /// 文字列を入れておくよ
        /// </summary>
        public StringBuilder sb = new StringBuilder();

        /// <summary>
        /// バッファーサイズだよ
        /// </summary>
        public int BufferSize { get { return bufferSize; } }

        /// <summary>
        /// The buffer is allocated once here, and BufferSize always reports this size.
        /// </summary>
        public StateObject(int size)
        {
            bufferSize = size;
            buffer = new byte[size];
        }
    }

}
