/*
 * Builds and sends outgoing audio to the camera over one of two transports, and also wraps the
 * same audio as a local received-audio packet. SendSound sends over a socket and HttpSendSound
 * sends over an HTTP connection. Each first builds a big-endian header plus payload, converting
 * 16-bit samples to A-law when the PC-to-camera codec is G711. Each then either sends the packet
 * or resets the link when too long has passed since the last send. It then repackages the raw
 * input under a receive-style header and hands it to InvokeImageUpdated with no image. The file
 * also holds response-code and audio-setting checks, the credential hash, H.264 pause-image
 * helpers and the enums used by the camera command code.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Drawing;
using System.Text;
using System.Runtime.CompilerServices;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    /// <summary>
    /// カメラクラス
    /// </summary>
    public partial class Camera : IDisposable
    {
        /// <summary>
        /// 音声送受信状態
        /// </summary>
        private enum AudioState
        {
            /// <summary>
            /// The states are numbered in order so that a single comparison such as "&lt;
            /// SendDemandDone" treats every later state as ready to send audio.
            /// </summary>
            DisConnect = 0,

            PrePareSend = 1,

            SendDemandDone = 2,

            PrePareAttestation = 3,

            AttestationDone = 4,

            PrePareReceive = 5,

            SendAndReceiveDemandDone = 6,

            /// <summary>
            /// Alias with the same value 0 as DisConnect, so both names compare equal.
            /// </summary>
            Unconnected = DisConnect,
        }

        /// <summary>
        /// カメラを再起動させるのに使用するMutex
        /// </summary>
        static System.Threading.Mutex m_pRetryLock = new Mutex();

        /// <summary>
        /// 画像の更新イベント
        /// </summary>
        public event ImageUpdateEventHandler ImageUpdated
        {
            // Synchronized on an instance accessor locks on this instance, the same monitor that
            // H264ImageClear takes with lock (this), so subscribing and clearing the pause image
            // never run at once.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate combination builds a new invocation list, so a handler added twice is
                // called twice.
                m_ImageUpdateHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_ImageUpdateHandler -= value;
            }
        }

        /// <summary>
        /// ボード判定イベント
        /// </summary>
        public event BoardJudgeEventHandler BoardJudge
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_BoardJudgeHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_BoardJudgeHandler -= value;
            }
        }

        /// <summary>
        /// アラーム設定変更イベント
        /// </summary>
        public event AlarmSettingUpdateEventHandler AlarmSettingUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_AlarmSettingUpdateHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_AlarmSettingUpdateHandler -= value;
            }
        }

        /// <summary>
        /// 音声を送る
        /// </summary>
        private void SendSound(byte[] audioBytes)
        {
            // Input shorter than AudioDataSize is ignored silently: nothing is sent and no local
            // event is raised.
            if (audioBytes.Length < Camera.AudioDataSize)
            {
                return;
            }

            // 音声状態
            if (m_pAudioState < AudioState.SendDemandDone)
            {
                // Audio is dropped until the state is SendDemandDone or later. Because the enum
                // values are ordered, this includes PrePareAttestation, AttestationDone,
                // PrePareReceive and SendAndReceiveDemandDone.
                return;
            }
            // Outgoing packet: six 2-byte fields (payload type, PT flag, sequence, timestamp, two
            // zero bytes, data size), making a 12-byte header followed by the payload.
            using (System.IO.MemoryStream msSend = new System.IO.MemoryStream())
            {
                // ペイロードタイプ (PC⇒カメラ)
                short nPayloadType = 0;
                // G711でｌｉｎｅｒをｗａｖにする際、Payloadデータは少なくなるので
                if (m_pPC2CameraAudioCodecMode == AudioCodecMode.G711)
                {
                    // The payload-type value depends only on the PC-to-camera codec mode; G711 and
                    // the other mode each have their own fixed value.
                    nPayloadType = 2962;
                }
                else
                {
                    nPayloadType = 5912;
                }

                // データを送信用バッファに設定
                byte[] bytBuffer = null;

                // HostToNetworkOrder on a short swaps it to big-endian, and BitConverter.GetBytes
                // then yields exactly two bytes in wire order.
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder(nPayloadType));
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // PT指定有無情報(PC⇒カメラ)
                bytBuffer = 
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)12543));
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // ｼｰｹﾝｽ番号 (PC⇒カメラ)
                bytBuffer = 
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)0));
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // タイムスタンプ (PC⇒カメラ)
                bytBuffer = 
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)0));
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // 順序保障
                bytBuffer = new byte[2];
                // Two zero bytes fill the ordering field.
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // G711時、wav形式にする
                if (m_pPC2CameraAudioCodecMode == AudioCodecMode.G711)
                {
                    // データ部のサイズ(PC⇒カメラ)
                    bytBuffer =
                        BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)HttpAudioDataSize));
                    // In G711 mode the size field is HttpAudioDataSize rather than AudioDataSize,
                    // because each 16-bit input sample becomes one A-law byte and the payload is
                    // half the input length.
                    msSend.Write(bytBuffer, 0, bytBuffer.Length);

                    // データ部(PC⇒カメラ)
                    short n16 = 0;
                    byte n8 = 0;
                    // Steps two bytes at a time, reading each pair as a 16-bit sample in machine
                    // byte order. For example, a 2000-byte input gives 1000 encoded bytes.
                    for (int i = 0; i < audioBytes.Length; i += 2)
                    {
                        n16 = System.BitConverter.ToInt16(audioBytes, i);
                        n8 = G711codec.linear2alaw(n16);
                        msSend.WriteByte(n8);
                    }
                }
                else
                {
                    // データ部のサイズ(PC⇒カメラ)
                    bytBuffer =
                        BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)AudioDataSize));
                    msSend.Write(bytBuffer, 0, bytBuffer.Length);

                    // データ部(PC⇒カメラ)
                    msSend.Write(audioBytes, 0, audioBytes.Length);
                }
                // The finished send packet is built before the timing check, so it is discarded if
                // that check takes the attestation path.
                byte[] bytAudioSend = msSend.ToArray();

                // アテステーションへ
                if ((DateTime.UtcNow - m_pOldAudioSendTimeUtc).TotalMilliseconds > WaitTimeTcdd)
                {
                    // If more than WaitTimeTcdd milliseconds have passed since the last send, this
                    // frame is dropped and attestation is started instead. The early return also
                    // skips the local received-audio event below.
                    SendAttestationData();
                    return;
                }

                if (m_pClientSocket == null || m_pClientSocket.Connected == false)
                {
                    // With no socket, or a socket that is not connected, nothing is sent and the
                    // local event is skipped too.
                    return;
                }

                // 送信
                m_pOldAudioSendTimeUtc = DateTime.UtcNow;
                // The send time is recorded before sending, so the next call measures its gap from
                // this moment.
                SendData(bytAudioSend);
            }

            // Second stage: the same input is wrapped in the camera-to-PC receive header and
            // raised through InvokeImageUpdated, so listeners see the outgoing audio as an audio
            // packet.
            using (System.IO.MemoryStream msRecv = new System.IO.MemoryStream())
            {
                DateTime dtNow = DateTime.UtcNow;
                byte bytAudioInfo = 0;
                short nAudioBufferTime = 0;
                // The choice follows the camera-to-PC codec mode, but the rate always comes from
                // the PC-to-camera settings. In G711 mode the bit depth is fixed at 16 bits.
                if (m_pCamera2PCAudioCodecMode == AudioCodecMode.G711)
                {
                    bytAudioInfo = AudioInfoValue.ToIndexByte(
                        m_pPC2CameraAudioHz, AudioBitNum.Bit16);

                    nAudioBufferTime = AudioInfoValue.ToBufferTime(
                        AudioDataSize, m_pPC2CameraAudioHz, AudioBitNum.Bit16);
                }
                else
                {
                    bytAudioInfo = AudioInfoValue.ToIndexByte(
                        m_pPC2CameraAudioHz, m_pPC2CameraAudioBitNum);

                    nAudioBufferTime = AudioInfoValue.ToBufferTime(
                        AudioDataSize, m_pPC2CameraAudioHz, m_pPC2CameraAudioBitNum);
                }

                // The last argument is the current millisecond divided by the buffer time. For
                // example, with a buffer time of 100 at millisecond 750, the value is 7.
                CameraImageInfo info = new CameraImageInfo(
                    m_pNowReceiveType,
                    (byte)0,
                    (byte)0,
                    bytAudioInfo,
                    (byte)0,
                    dtNow,
                    3,
                    (byte)(dtNow.Millisecond / nAudioBufferTime));

                // Receive header order: length, two zero shorts, buffer time, six one-byte date
                // fields, millisecond, sequence and data size, with all shorts big-endian.
                short nLength = DemandReceiveHeaderSize;
                byte[] bytBuffer = null;
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder(nLength));
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);
                // unused data
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(0)));
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);
                // unused data
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(0)));
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);

                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(nAudioBufferTime)));
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);
                // The year is stored as a single byte holding the offset from 1900.
                msRecv.WriteByte((byte)(dtNow.Year - 1900));                    // 年
                msRecv.WriteByte((byte)(dtNow.Month));                          // 月
                msRecv.WriteByte((byte)(dtNow.Day));                            // 日
                msRecv.WriteByte((byte)(dtNow.Hour));                           // 時
                msRecv.WriteByte((byte)(dtNow.Minute));                         // 分
                msRecv.WriteByte((byte)(dtNow.Second));                         // 秒
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(dtNow.Millisecond)));// ミリ秒
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);

                // unchecked lets the short cast wrap instead of throwing in a checked build.
                unchecked
                {
                    // カメラシーケンスNO
                    bytBuffer =
                        BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(m_nCaptureSequence++)));

                    // The value is post-incremented, so when the field equals MaxSequenceNo that
                    // value is written and the field then resets to 0. Sent sequence numbers
                    // therefore run from 0 to MaxSequenceNo, and the counter is shared with
                    // HttpSendSound.
                    if (m_nCaptureSequence > Camera.MaxSequenceNo)
                    {
                        m_nCaptureSequence = 0;
                    }
                    msRecv.Write(bytBuffer, 0, bytBuffer.Length);

                    // DATA SIZE
                    bytBuffer =
                        BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(Camera.AudioDataSize)));
                    msRecv.Write(bytBuffer, 0, bytBuffer.Length);
                }

                // The raw linear input is appended here even in G711 mode, matching the
                // AudioDataSize written in the size field.
                msRecv.Write(audioBytes, 0, audioBytes.Length);
                byte[] bytAudioRecv = msRecv.ToArray();

                // dtNow is already UTC, so ToUniversalTime returns the same instant. The image
                // argument is null because this packet carries only audio.
                InvokeImageUpdated(info, dtNow.ToUniversalTime(), null, bytAudioRecv);
            }
        }

        /// <summary>
        /// 音声を送る
        /// </summary>
        private void HttpSendSound(byte[] audioBytes)
        {
            // Same minimum-length rule as SendSound. This path does not check the audio state
            // before sending.
            if (audioBytes.Length < Camera.AudioDataSize)
            {
                return;
            }

            // HTTP packet layout: payload type, PT flag, sequence, format, six date bytes,
            // millisecond, EXT and size, giving a 20-byte header before the payload.
            using (System.IO.MemoryStream msSend = new System.IO.MemoryStream())
            {
                ///直接カメラ情報表示用
                DateTime dtNow;
                // ペイロードタイプ (PC⇒カメラ(音声入力HTTP直接送信カメラ情報表示用))
                short nPayloadType = 0;
                // This path uses one fixed payload type regardless of codec.
                nPayloadType = 20;

                // データを送信用バッファに設定
                byte[] bytBuffer = null;

                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder(nPayloadType));
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // PT指定有無情報(PC⇒カメラ)
                bytBuffer = 
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)0));
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // ｼｰｹﾝｽ番号 (PC⇒カメラ)
                bytBuffer = 
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)0));
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // 順序保障(PC⇒カメラ)
                short format = 0;                   // フォーマット
                // Both codec modes write format 0.
                if (m_pPC2CameraAudioCodecMode == AudioCodecMode.G711)
                {
                    format = (short)0;   //G711のとき
                }
                else
                {
                    format = (short)0;   //LPCMのとき
                }

                // The time is read once so that the date bytes and the millisecond field describe
                // the same instant.
                dtNow = DateTime.UtcNow;            // 現在時刻を取得

                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder(format));
                msSend.Write(bytBuffer, 0, bytBuffer.Length);
                msSend.WriteByte((byte)(dtNow.Year - 1900));                    // 年
                msSend.WriteByte((byte)(dtNow.Month));                          // 月
                msSend.WriteByte((byte)(dtNow.Day));                            // 日
                msSend.WriteByte((byte)(dtNow.Hour));                           // 時
                msSend.WriteByte((byte)(dtNow.Minute));                         // 分
                msSend.WriteByte((byte)(dtNow.Second));                         // 秒
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(dtNow.Millisecond)));// ミリ秒
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // データ部(PC⇒カメラ) EXT
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(0)));
                msSend.Write(bytBuffer, 0, bytBuffer.Length);

                // G711時、wav形式にする
                if (m_pPC2CameraAudioCodecMode == AudioCodecMode.G711)
                {
                    // データ部のサイズ(PC⇒カメラ)
                    bytBuffer =
                        BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)HttpAudioDataSize));
                    msSend.Write(bytBuffer, 0, bytBuffer.Length);

                    // データ部(PC⇒カメラ)
                    short n16 = 0;
                    byte n8 = 0;
                    // Same sample-to-A-law conversion as SendSound: two input bytes become one
                    // output byte.
                    for (int i = 0; i < audioBytes.Length; i += 2)
                    {
                        n16 = System.BitConverter.ToInt16(audioBytes, i);
                        n8 = G711codec.linear2alaw(n16);
                        msSend.WriteByte(n8);
                    }

                }
                else
                {
                    // データ部のサイズ(PC⇒カメラ)
                    bytBuffer =
                        BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)AudioDataSize));
                    msSend.Write(bytBuffer, 0, bytBuffer.Length);

                    // データ部(PC⇒カメラ)
                    msSend.Write(audioBytes, 0, audioBytes.Length);
                }
                byte[] bytAudioSend = msSend.ToArray();

                // 送信エラーから再接続へ
                if ((DateTime.UtcNow - m_pOldAudioSendTimeUtc).TotalMilliseconds > WaitTimeTcdd)
                {
                    // When the gap since the last send exceeds WaitTimeTcdd, the frame is dropped
                    // and the HTTP link is closed and reopened. The send time is not updated here,
                    // and the local event is skipped.
                    HTTPSendDisConnect();
                    HTTPSendConnect();
                    return;
                }

                if (m_httpSendCon == null)
                {
                    // Without an HTTP connection the frame is dropped and no local event is
                    // raised.
                    return;
                }

                // 送信
                m_pOldAudioSendTimeUtc = DateTime.UtcNow;
                // The timestamp is set before HttpSendData, as in SendSound.
                HttpSendData(bytAudioSend);
            }

            // Local packet using the same receive layout as SendSound, except that the date and
            // millisecond fields are all zero. The CameraImageInfo still carries the real time.
            using (System.IO.MemoryStream msRecv = new System.IO.MemoryStream())
            {
                DateTime dtNow = DateTime.UtcNow;
                byte bytAudioInfo = 0;
                short nAudioBufferTime = 0;
                if (m_pCamera2PCAudioCodecMode == AudioCodecMode.G711)
                {
                    bytAudioInfo = AudioInfoValue.ToIndexByte(
                        m_pPC2CameraAudioHz, AudioBitNum.Bit16);

                    nAudioBufferTime = AudioInfoValue.ToBufferTime(
                        AudioDataSize, m_pPC2CameraAudioHz, AudioBitNum.Bit16);
                }
                else
                {
                    bytAudioInfo = AudioInfoValue.ToIndexByte(
                        m_pPC2CameraAudioHz, m_pPC2CameraAudioBitNum);

                    nAudioBufferTime = AudioInfoValue.ToBufferTime(
                        AudioDataSize, m_pPC2CameraAudioHz, m_pPC2CameraAudioBitNum);
                }

                CameraImageInfo info = new CameraImageInfo(
                    m_pNowReceiveType,
                    (byte)0,
                    (byte)0,
                    bytAudioInfo,
                    (byte)0,
                    dtNow,
                    3,
                    (byte)(dtNow.Millisecond / nAudioBufferTime));

                short nLength = DemandReceiveHeaderSize;
                byte[] bytBuffer = null;
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder(nLength));
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);
                // unused data
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(0)));
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);
                // unused data
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(0)));
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);

                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(nAudioBufferTime)));
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);

                // Six zero bytes take the place of the year-to-second fields.
                msRecv.WriteByte((byte)(0));
                msRecv.WriteByte((byte)(0));
                msRecv.WriteByte((byte)(0));
                msRecv.WriteByte((byte)(0));
                msRecv.WriteByte((byte)(0));
                msRecv.WriteByte((byte)(0));
                // unused data
                bytBuffer =
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(0)));
                // The millisecond field is also zero on this path.
                msRecv.Write(bytBuffer, 0, bytBuffer.Length);

                unchecked
                {
                    // カメラシーケンスNO
                    bytBuffer =
                        BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(m_nCaptureSequence++)));

                    if (m_nCaptureSequence > Camera.MaxSequenceNo)
                    {
                        m_nCaptureSequence = 0;
                    }
                    msRecv.Write(bytBuffer, 0, bytBuffer.Length);

                    // DATA SIZE
                    bytBuffer =
                        BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(Camera.AudioDataSize)));
                    msRecv.Write(bytBuffer, 0, bytBuffer.Length);
                }

                msRecv.Write(audioBytes, 0, audioBytes.Length);
                byte[] bytAudioRecv = msRecv.ToArray();

                InvokeImageUpdated(info, dtNow.ToUniversalTime(), null, bytAudioRecv);
            }
        }

        /// <summary>
        /// 音声送信コールバック
        /// </summary>
        private void SendSoundCallback(IAsyncResult ar)
        {
            // Completion callback for an asynchronous socket send. AsyncState must be the Socket
            // that started the send, and any failure, including a wrong state type, is only
            // logged.
            try
            {
                // ソケット
                System.Net.Sockets.Socket pSocket = (System.Net.Sockets.Socket)ar.AsyncState;

                // セッション終了
                pSocket.EndSend(ar);
            }
            catch (Exception Ex)
            {
                LogOut.WriteLine(Ex.ToString());
            }
        }

        /// <summary>
        /// ErrorCodeがAppendixAにあるかをチェック
        /// </summary>
        /// <param name="errCode">error code</param>
        /// <returns>AppendixA true:AppendixA内に含まれる false:含まれない</returns>
        private bool CheckAppendixA(ushort errCode)
        {
            // Returns true only for 0x0000. Codes 0x8001 to 0x8008 and any code not listed fall
            // through with false.
            bool bResult = false;
            switch (errCode)
            {
                case 0x0000:
                    {
                        //------------------------------
                        //成功
                        //------------------------------
                        bResult = true;
                        break;
                    }
                case 0x8001:
                    {
                        //------------------------------
                        //Authentication認証エラー
                        //------------------------------
                        break;
                    }
                case 0x8002:
                    {
                        //------------------------------
                        //命令名解析エラー
                        //------------------------------
                        break;
                    }
                case 0x8003:
                    {
                        //------------------------------
                        //パラメータエラー
                        //------------------------------
                        break;
                    }
                case 0x8004:
                    {
                        //------------------------------
                        //カメラ状態エラー
                        //------------------------------
                        break;
                    }
                case 0x8005:
                    {
                        //------------------------------
                        //ハードウェア状態エラー
                        //------------------------------
                        break;
                    }
                case 0x8006:
                    {
                        //------------------------------
                        //パーミッションエラー
                        //------------------------------
                        break;
                    }
                case 0x8007:
                    {
                        //------------------------------
                        //内部エラー
                        //------------------------------
                        break;
                    }
                case 0x8008:
                    {
                        //------------------------------
                        //調整失敗エラー
                        //------------------------------
                        break;
                    }
            }
            return bResult;
        }

        /// <summary>
        /// PC⇔カメラ音声設定と、カメラ⇔PC音声設定に相違がないかチェック
        /// </summary>
        /// <param name="format">音声圧縮形式</param>
        /// <param name="sampling">サンプリング周波数</param>
        /// <param name="codec">ビットレート</param>
        private bool CheckAudioData(short format, short sampling, short codec)
        {
            // True only when format is 0, the sampling value equals the PC-to-camera rate and the
            // codec value equals the PC-to-camera codec mode, each compared after casting to
            // short.
            bool bRet = false;

            if (format == 0 &&
                sampling == (short)m_pPC2CameraAudioHz &&
                codec == (short)m_pPC2CameraAudioCodecMode)
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// ユーザーIDとパスワードのハッシュ値を取得
        /// </summary>
        byte[] GetUserAndPasswordHash(string userID, string pass)
        {
            // The user ID and password are joined with no separator before encoding as Shift_JIS,
            // so different pairs with the same concatenation produce the same hash. The SHA-1
            // result is 20 bytes.
            byte[] data = System.Text.Encoding.GetEncoding("Shift_JIS").GetBytes(userID + pass);
            // Hash値
            byte[] hash;

            // ハッシュ値を取得
            ComputeSHA1(data, out hash);
            return hash;
        }

        /// <summary>
        /// H264を受信中のBITMAP配列を取得
        /// </summary>
        private byte[] H264GetBMPImage()
        {
            // Returns null when no H.264 library handle exists, or when another call is already
            // fetching the image.
            if (m_pLib == IntPtr.Zero || m_pH264PauseImageing)
            {
                return null;
            }
            // The flag marks a fetch in progress, so an overlapping call returns null instead of
            // using the shared size field.
            m_pH264PauseImageing = true;

            // The buffer is sized to the configured maximum, and the library reports the real
            // image size through m_pH264PauseImageSize.
            uint nSize = m_pH264PauseMaxSize;
           
            byte[] bytBuf = new byte[nSize];

            // APIGetCurrentImage
            int nErrCode = H264Middle.APIGetCurrentImage(m_pLib, bytBuf, nSize, out m_pH264PauseImageSize);            
            // The busy flag is cleared before the error check, so a failed fetch does not block
            // later calls.
            m_pH264PauseImageing = false;
            if (nErrCode != 0)
            {
                LogOut.WriteLine("[CAM(" + m_nID + ") APIGetCurrentImage:" + nErrCode + "]H264GetBMPImage size == " + m_pH264PauseImageSize);
                // On failure the stored size is reset to 0 after it has been logged.
                m_pH264PauseImageSize = 0;
                return null;
            }

            // Only the first m_pH264PauseImageSize bytes are valid, so they are copied into an
            // exactly sized array.
            byte[] bytBmp = new byte[m_pH264PauseImageSize];
            System.Array.Copy(bytBuf, bytBmp, m_pH264PauseImageSize);

            return bytBmp;
        }

        /// <summary>
        /// H264を受信中のBITMAP配列を設定
        /// </summary>
        /// <returns>メモリを参照しているか</returns>
        private bool H264JpegSetImage()
        {
            // Returns false when a pause image exists but has an empty size, clearing both stored
            // images, or when an exception occurs. Returns true otherwise, including when no pause
            // image is set.
            try
            {
                if (m_pH264PauseImage != null)
                {
                    // Locks on the image object itself while its size is read.
                    lock (m_pH264PauseImage)
                    {
                        if (m_pH264PauseImage.Size.IsEmpty)
                        {
                            if (m_pH264PauseByteScfImage != null)
                            {
                                m_pH264PauseByteScfImage = null;
                            }
                            H264ImageClear();
                            return false;
                        }
                    }
                }
            }
            catch (Exception) 
            {
                // In the error path, clearing happens only when both the pause image and its byte
                // image are still set.
                if (m_pH264PauseImage != null
                    && m_pH264PauseByteScfImage != null)
                {
                    H264ImageClear();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// H264画像の参照をなくす
        /// </summary>
        private void H264ImageClear()
        {
            // Locks this instance, the same monitor used by the synchronized event accessors.
            lock (this)
            {
                try
                {
                    // 一時停止を解除
                    m_pH264PauseImage.Dispose();
                    // Any exception from Dispose, including the one raised when the field is
                    // already null, is swallowed, and the field is left unchanged in that case.
                    m_pH264PauseImage = null;
                }
                catch (Exception)
                {
                }
            }
        }

        #region 情報取得

        /// <summary>
        /// SHA1で暗号化
        /// </summary>
        void ComputeSHA1(byte[] data, out byte[] hash)
        {
            // SHA1CryptoServiceProviderオブジェクトを作成
            System.Security.Cryptography.SHA1 sha1 =
                new System.Security.Cryptography.SHA1CryptoServiceProvider();

            // ハッシュ値を計算する
            hash = sha1.ComputeHash(data);
        }

        #endregion 情報取得
        #region 操作

        /// <summary>
        /// 操作するのに使用
        /// </summary>
        private enum CameraCommand
        {
            /// <summary>ﾁﾙﾄｱｯﾌﾟ,0</summary>
            TiltUp = 0,
            /// <summary>左へﾊﾟﾝ,1</summary>
            PanLeft,
            /// <summary>正面に潜行,2</summary>
            CenterPosition,
            /// <summary>右へﾊﾟﾝ,3</summary>
            PanRight,
            /// <summary>ﾁﾙﾄﾀﾞｳﾝ,4</summary>
            TiltDown,
            /// <summary>自動動作,7</summary>
            AutoAction = 7,
            /// <summary>ﾌﾟﾘｾｯﾄ登録,8</summary>
            RegisterPreset,
            /// <summary>補助出力:ON,9</summary>
            AUX_ON,
            /// <summary>補助出力:OFF,10</summary>
            AUX_OFF,
            /// <summary>ﾌﾟﾘｾｯﾄ呼出,11</summary>
            ExecutePreset,
            /// <summary>静止画品質,14</summary>
            SetQuality = 14,
            /// <summary>静止画解像度,16</summary>
            SetResolution = 16,
            /// <summary>ｽﾞｰﾑｲﾝ(望遠側),18</summary>
            ZoomIn = 18,
            /// <summary>ｽﾞｰﾑｱｳﾄ(広角側),19</summary>
            ZoomOut,
            /// <summary>ﾊﾟﾝﾁﾙﾄ,20</summary>
            PanTiltXY,
            /// <summary>リモートアラーム,21</summary>
            RemoteAlarm = 21,
            /// <summary>再起動,35</summary>
            Reboot = 35,
            /// <summary>工場出荷時設定,36</summary>
            FactoryReset,
            /// <summary>斜め上左,41</summary>
            PanTiltUpperLeft = 41,
            /// <summary>斜め上右,42</summary>
            PanTiltUpperRight,
            /// <summary>斜め下左,43</summary>
            PanTiltLowerLeft,
            /// <summary>斜め下右,44</summary>
            PanTiltLowerRight,
            /// <summary>ＯＳＤ開始,45</summary>
            OSD_Open,
            /// <summary>ＯＳＤ設定,46</summary>
            OSD_Set,
            /// <summary>上下反転,47</summary>
            TiltFlip,
            /// <summary>水平反転,48</summary>
            PanFlip,
            /// <summary>フォーカス,49</summary>
            Focus,
            /// <summary>アイリス,50</summary>
            Iris,
            /// <summary>パンチルト連続指示,51</summary>
            PTZ_ContinueCommand,
            /// <summary>ダイレクトズーム,52</summary>
            ZoomDirect,
            /// <summary>リモートアラーム,53</summary>
            RemoteAlarmOnOff,
            /// <summary>パノラマショット,54</summary>
            Panorama_Shot,
        }

        /// <summary>
        /// パンチルト連続指示
        /// </summary>
        private enum PTZ_ContinueCommand
        {
            /// <summary>左上,1</summary>
            LeftUp = 1,
            /// <summary>上,2</summary>
            Up,
            /// <summary>右上,3</summary>
            RightUp,
            /// <summary>左,4</summary>
            Left,
            /// <summary>右,5</summary>
            Right,
            /// <summary>左下,6</summary>
            LeftDown,
            /// <summary>下,7</summary>
            Down,
            /// <summary>右下,8</summary>
            RightDown,
            /// <summary>ズーム(望遠),9</summary>
            ZoomTele,
            /// <summary>ズーム(広角),10</summary>
            ZoomWide,
            /// <summary>ズーム停止,11</summary>
            ZoomStop,
            /// <summary>パン・チルト停止,12</summary>
            PanTiltStop,
            /// <summary>
            /// The following names are aliases sharing the numeric values of the direction and zoom
            /// members above. For example, TiltUp and Up are both 2.
            /// </summary>
            TiltUp = Up,
            TiltDown = Down,
            PanLeft = Left,
            PanRight = Right,
            PanTiltUpperLeft = LeftUp,
            PanTiltUpperRight = RightUp,
            PanTiltLowerLeft = LeftDown,
            PanTiltLowerRight = RightDown,
            ZoomIn = ZoomTele,
            ZoomOut = ZoomWide,
            Zoom_Stop = ZoomStop,
            PanTilt_Stop = PanTiltStop
        }

        /// <summary>
        /// 画像の更新と音声が同じパケットで送られてくる構造体を
        /// 識別するために使用
        /// </summary>
        private enum RecvAudioPacketState
        {
            /// <summary>
            /// Value 0 means no packet.
            /// </summary>
            NonPacket = 0,
            ResponsePacket,
            /// <summary>
            /// Alias with the same value 0 as NonPacket.
            /// </summary>
            NotSendData = NonPacket,
        }

        /// <summary>
        /// 画像の更新と音声が同じパケットで送られてくる構造体を
        /// 識別するために使用
        /// </summary>
        private enum RecvAudioPacketSize
        {
            /// <summary>
            /// Byte sizes of the packet parts, used to tell apart data where image updates and
            /// audio arrive in the same packet.
            /// </summary>
            TcpType = 4,
            ResponseData = 42,
            AudioHeader = 16,
            AudioData = 2950,
        }
        #endregion 操作

        #region カメラ.操作
        #region 映像関係
        /// <summary>
        /// 映像関係の場合にのみ使用するロック
        /// </summary>
        static bool pantilt_executing = false;
        #endregion 
        #endregion カメラ.操作
    }
}
