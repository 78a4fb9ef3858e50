/*
 * Owns a fixed table of 128 Camera objects and moves their settings to and from the shared
 * CameraSetting.Instance store, one array slot per camera index. Save copies every camera's
 * properties into those arrays and then persists the store. Load and LoadImageMode first reload
 * the store and then copy values back, and Load substitutes defaults for a missing title, host,
 * port, password or audio port. Passwords go through EncryptString on the way out and
 * DecryptString on the way in, both DES with key and IV derived from SecretCode by
 * ResizeBytesArray. The copying runs under a lock on the manager instance.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Soap;
using TALVATO.VASW50.NetworkRecorder;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement {
    public partial class CameraManager : IDisposable {
        /// <summary>
        /// Key text for the password column; changing it stops passwords saved under the previous
        /// value from decrypting to the same text.
        /// </summary>
        const string SecretCode = "CHANGE_ME";
        /// <summary>
        /// Size of the camera table and of every per-camera array indexed in Save and Load.
        /// </summary>
        public const int MaxCameraCount = 128;
        public const int IPD_MAX_CAMERA_COUNT = MaxCameraCount;
        /// <summary>
        /// Index in this array is the camera number passed to the Camera constructor and the slot
        /// used in the settings arrays.
        /// </summary>
        private Camera[] m_apCamera = new Camera[MaxCameraCount];
        /// <summary>
        /// Fills every slot, so the table has no null entries after construction.
        /// </summary>
        public CameraManager() {
            for ( int i = 0; i < MaxCameraCount; i++ ) {
                m_apCamera[i] = new Camera(i);
            }
        }

        /// <summary>
        /// Disposes whichever Camera objects currently sit in the table, including any stored
        /// through the indexer.
        /// </summary>
        public void Dispose() {
            foreach (Camera cam in m_apCamera) {
                cam.Dispose();
            }
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// No range check beyond the array's own IndexOutOfRangeException; the setter replaces the
        /// slot without disposing the camera it displaces.
        /// </summary>
        public Camera this[int index]
        {
            get
            {
                return m_apCamera[index];
            }
            set
            {
                m_apCamera[index] = value;
            }
        }
        /// <summary>
        /// Returns false instead of throwing; an exception from any property copy, from encryption
        /// or from CameraSetting.Save is swallowed, and slots copied before it keep their new
        /// values in the in-memory store.
        /// </summary>
        public bool Save() {
            // Holds the manager lock for the whole copy and the persist, so Load and LoadImageMode
            // cannot interleave with it on this instance.
            lock (this) {
                bool retval = true;
                try {
                    for ( int i = 0; i < MaxCameraCount; i++ ) {
                        String strPassword;
                        // Each setting overwrites the slot with the same index, so after the loop
                        // the store mirrors the whole table.
                        CameraSetting.Instance.Enabled[i] = m_apCamera[i].Enabled;
                        CameraSetting.Instance.Title[i] = m_apCamera[i].Title;
                        CameraSetting.Instance.Host[i] = m_apCamera[i].Host;
                        CameraSetting.Instance.Port[i] = m_apCamera[i].Port;
                        CameraSetting.Instance.Proxy[i] = m_apCamera[i].ProxyEnabled;
                        CameraSetting.Instance.UseSsl[i] = m_apCamera[i].UseSSL;
                        // A null password leaves the slot's previous stored value in place; an
                        // empty string is encrypted and stored.
                        if (m_apCamera[i].Password != null) {
                            strPassword = EncryptString(m_apCamera[i].Password, SecretCode);
                            CameraSetting.Instance.Password[i] = strPassword;
                        }
                        CameraSetting.Instance.pLiveRate[i] = m_apCamera[i].Rate;
                        CameraSetting.Instance.pQuality[i] = m_apCamera[i].Quality;
                        CameraSetting.Instance.LiveResolution[i] = m_apCamera[i].LiveResolution;
                        CameraSetting.Instance.ImageMode[i] = m_apCamera[i].ImageMode;
                        CameraSetting.Instance.AudioSupported[i] = m_apCamera[i].AudioSupported;
                        CameraSetting.Instance.AudioPort[i] = m_apCamera[i].AudioPort;
                        CameraSetting.Instance.EnableAudioLiveRec[i] = m_apCamera[i].EnableAudioLiveRec;
                        CameraSetting.Instance.EnableAudio[i] = m_apCamera[i].EnableAudio;
                        CameraSetting.Instance.CameraModel[i] = m_apCamera[i].CameraModel;
                        CameraSetting.Instance.CameraModelCodec[i] = m_apCamera[i].CameraModelCodec;
                        CameraSetting.Instance.CameraJpegFooterStatus[i] = m_apCamera[i].CameraJpegFooterStatus;
                        CameraSetting.Instance.PC2CameraAudioHz[i] = m_apCamera[i].PC2CameraAudioHz;
                        CameraSetting.Instance.PC2CameraAudioBitNum[i] = m_apCamera[i].PC2CameraAudioBitNum;
                        CameraSetting.Instance.pLiveRateH264[i] = m_apCamera[i].RateH264;
                        CameraSetting.Instance.pQualityH264[i] = m_apCamera[i].QualityH264;
                        CameraSetting.Instance.LiveResolutionH264[i] = m_apCamera[i].LiveResolutionH264;
                        CameraSetting.Instance.ProtocolH264[i] = m_apCamera[i].ProtocolH264;
                        CameraSetting.Instance.UniPortH264[i] = m_apCamera[i].UniPortH264;
                        CameraSetting.Instance.MultiSetH264[i] = m_apCamera[i].MultiSetH264;
                        CameraSetting.Instance.MultiAddressH264[i] = m_apCamera[i].MultiAddressH264;
                        CameraSetting.Instance.MultiPortH264[i] = m_apCamera[i].MultiPortH264;
                        CameraSetting.Instance.DFFCSet[i] = m_apCamera[i].DFFCSet;
                        CameraSetting.Instance.CameraLiveMode[i] = m_apCamera[i].CameraLiveMode;
                        CameraSetting.Instance.CameraAudioInputSet[i] = m_apCamera[i].CameraAudioInput;
                        CameraSetting.Instance.CameraAudioOutputSet[i] = m_apCamera[i].CameraAudioOutputSet;
                        CameraSetting.Instance.CameraAudioMicSenseSet[i] = m_apCamera[i].AudioMicSense;
                        CameraSetting.Instance.CameraAudioFilterSet[i] = m_apCamera[i].AudioFilter;
                        CameraSetting.Instance.CameraAudioOutputLevelSet[i] = m_apCamera[i].CameraAudioOutputLevel;
                        CameraSetting.Instance.CameraAudioMutePanTiltSet[i] = m_apCamera[i].AudioMutePanTilt;
                        CameraSetting.Instance.CameraAudioMuteZoomSet[i] = m_apCamera[i].AudioMuteZoom;
                        CameraSetting.Instance.PC2CameraAudioCodecMode[i] = m_apCamera[i].PC2CameraAudioCodecMode;
                        CameraSetting.Instance.Definition[i] = m_apCamera[i].Definition;
                        CameraSetting.Instance.DispModeSw[i] = m_apCamera[i].DispModeSw;
                        CameraSetting.Instance.MainBodySw[i] = m_apCamera[i].MainBodySw;
                        CameraSetting.Instance.RtpProtocolType[i] = m_apCamera[i].RtpSetH264;
                        CameraSetting.Instance.RtspAddUri[i] = m_apCamera[i].RtspSetUri;
                        CameraSetting.Instance.RtspPort[i] = m_apCamera[i].RtspSetPort;
                        CameraSetting.Instance.ResolutionType[i] = m_apCamera[i].ResolutionType;
                        CameraSetting.Instance.ModelAudioProtocol[i] = m_apCamera[i].AudioProtocol;
                        CameraSetting.Instance.JpegFooterSize[i] = m_apCamera[i].JpegFooterSize;
                        CameraSetting.Instance.StreamDefault[i] = m_apCamera[i].StreamDefault;
                    }
                    // Persists only after all 128 cameras have been copied.
                    CameraSetting.Instance.Save();
                }
                catch (Exception) {
                    retval = false;
                }
                return retval;
            }
        }

        /// <summary>
        /// Returns false without touching any camera when the store fails to load; otherwise
        /// returns true. Exceptions from DecryptString are not caught here and leave the cameras
        /// partly updated.
        /// </summary>
        public bool Load() {
            bool retval = true;
            // Reloading the store happens outside the lock; only the copy into cameras is
            // serialised.
            if ( !CameraSetting.Instance.Load() ) {
                retval = false;
                return retval;
            }
            lock ( this )
            {
                for ( int i = 0; i < MaxCameraCount; i++ )
                {
                    // Null strings from the store become empty strings so cameras never receive
                    // null titles or hosts.
                    if ( CameraSetting.Instance.Title[i] == null ) {
                        m_apCamera[i].Title = "";
                    }
                    else {
                        m_apCamera[i].Title = CameraSetting.Instance.Title[i];
                    }
                    
                    if ( CameraSetting.Instance.Host[i] == null ) {
                        m_apCamera[i].Host = "";
                    }
                    else {
                        m_apCamera[i].Host = CameraSetting.Instance.Host[i];
                    }

                    // A stored port of 0 means unset and falls back to 80.
                    if (CameraSetting.Instance.Port[i] == 0) {
                        m_apCamera[i].Port = 80;
                    }
                    else {
                        m_apCamera[i].Port = CameraSetting.Instance.Port[i];
                    }

                    m_apCamera[i].ProxyEnabled = CameraSetting.Instance.Proxy[i];
                    m_apCamera[i].UseSSL = CameraSetting.Instance.UseSsl[i];

                    if ( CameraSetting.Instance.Password[i] == null ) {
                        m_apCamera[i].Password = "";
                    }
                    else {
                        // Expects Base64 DES text written by Save; malformed text makes
                        // DecryptString throw, which ends the loop midway.
                        m_apCamera[i].Password = DecryptString( CameraSetting.Instance.Password[i], SecretCode );
                    }
                    m_apCamera[i].Rate = CameraSetting.Instance.pLiveRate[i];
                    m_apCamera[i].Quality = CameraSetting.Instance.pQuality[i];
                    m_apCamera[i].LiveResolution = CameraSetting.Instance.LiveResolution[i];
                    m_apCamera[i].ImageMode = CameraSetting.Instance.ImageMode[i];
                    // A stored audio port of 0 means unset and falls back to 34341.
                    if (CameraSetting.Instance.AudioPort[i] == 0) {
                        m_apCamera[i].AudioPort = 34341;
                    }
                    else {
                        m_apCamera[i].AudioPort = CameraSetting.Instance.AudioPort[i];
                    }
                    m_apCamera[i].AudioSupported = CameraSetting.Instance.AudioSupported[i];
                    m_apCamera[i].EnableAudioLiveRec = CameraSetting.Instance.EnableAudioLiveRec[i];
                    m_apCamera[i].EnableAudio = CameraSetting.Instance.EnableAudio[i];
                    m_apCamera[i].CameraModel = CameraSetting.Instance.CameraModel[i];
                    m_apCamera[i].CameraModelCodec = CameraSetting.Instance.CameraModelCodec[i];
                    m_apCamera[i].CameraJpegFooterStatus = CameraSetting.Instance.CameraJpegFooterStatus[i];
                    m_apCamera[i].PC2CameraAudioHz = CameraSetting.Instance.PC2CameraAudioHz[i];
                    m_apCamera[i].PC2CameraAudioBitNum = CameraSetting.Instance.PC2CameraAudioBitNum[i];
                    m_apCamera[i].RateH264 = CameraSetting.Instance.pLiveRateH264[i];
                    m_apCamera[i].QualityH264 = CameraSetting.Instance.pQualityH264[i];
                    m_apCamera[i].LiveResolutionH264 = CameraSetting.Instance.LiveResolutionH264[i];
                    m_apCamera[i].ProtocolH264 = CameraSetting.Instance.ProtocolH264[i];
                    m_apCamera[i].UniPortH264 = CameraSetting.Instance.UniPortH264[i];
                    m_apCamera[i].MultiSetH264 = CameraSetting.Instance.MultiSetH264[i];
                    m_apCamera[i].MultiAddressH264 = CameraSetting.Instance.MultiAddressH264[i];
                    m_apCamera[i].MultiPortH264 = CameraSetting.Instance.MultiPortH264[i];
                    m_apCamera[i].DFFCSet = CameraSetting.Instance.DFFCSet[i];
                    m_apCamera[i].CameraLiveMode = CameraSetting.Instance.CameraLiveMode[i];
                    m_apCamera[i].CameraAudioInput = CameraSetting.Instance.CameraAudioInputSet[i];
                    m_apCamera[i].CameraAudioOutputSet = CameraSetting.Instance.CameraAudioOutputSet[i];
                    m_apCamera[i].AudioMicSense = CameraSetting.Instance.CameraAudioMicSenseSet[i];
                    m_apCamera[i].AudioFilter = CameraSetting.Instance.CameraAudioFilterSet[i];
                    m_apCamera[i].CameraAudioOutputLevel = CameraSetting.Instance.CameraAudioOutputLevelSet[i];
                    m_apCamera[i].AudioMutePanTilt = CameraSetting.Instance.CameraAudioMutePanTiltSet[i];
                    m_apCamera[i].AudioMuteZoom = CameraSetting.Instance.CameraAudioMuteZoomSet[i];
                    m_apCamera[i].PC2CameraAudioCodecMode = CameraSetting.Instance.PC2CameraAudioCodecMode[i];
                    m_apCamera[i].Definition = CameraSetting.Instance.Definition[i];
                    m_apCamera[i].DispModeSw = CameraSetting.Instance.DispModeSw[i];
                    m_apCamera[i].MainBodySw = CameraSetting.Instance.MainBodySw[i];
                    m_apCamera[i].Enabled = CameraSetting.Instance.Enabled[i];
                    m_apCamera[i].RtpSetH264 = CameraSetting.Instance.RtpProtocolType[i];
                    m_apCamera[i].RtspSetUri = CameraSetting.Instance.RtspAddUri[i];
                    m_apCamera[i].RtspSetPort = CameraSetting.Instance.RtspPort[i];
                    m_apCamera[i].ResolutionType = CameraSetting.Instance.ResolutionType[i];
                    m_apCamera[i].AudioProtocol = CameraSetting.Instance.ModelAudioProtocol[i];
                    m_apCamera[i].JpegFooterSize = CameraSetting.Instance.JpegFooterSize[i];
                    m_apCamera[i].StreamDefault = CameraSetting.Instance.StreamDefault[i];
                } 
            }
            return retval;
        }

        /// <summary>
        /// Reloads the store and refreshes only ImageMode for every camera, leaving all other
        /// camera properties as they are; returns false if the store fails to load.
        /// </summary>
        public bool LoadImageMode() {
            bool retval = true;
            if ( !CameraSetting.Instance.Load() )
            {
                retval = false;
                return retval;
            }
            lock ( this ) {
                for ( int i = 0; i < MaxCameraCount; i++ ) {
                    m_apCamera[i].ImageMode = CameraSetting.Instance.ImageMode[i];
                }
            }
            return retval;
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of str with DES using the default CBC mode and PKCS7 padding,
        /// and returns the ciphertext as Base64; DecryptString reverses it only with the same key
        /// text.
        /// </summary>
        public static string EncryptString(string str, string key)
        {
            byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(str);
            DESCryptoServiceProvider desCrypto =new DESCryptoServiceProvider();
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            // Key and IV both come from the same key bytes, each resized to the provider's 8-byte
            // length, so they are identical.
            desCrypto.Key = ResizeBytesArray(keyBytes, desCrypto.Key.Length);
            desCrypto.IV = ResizeBytesArray(keyBytes, desCrypto.IV.Length);
            MemoryStream ms = new MemoryStream();
            ICryptoTransform encryptor = desCrypto.CreateEncryptor();
            CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
            cs.Write(toEncryptArray, 0, toEncryptArray.Length);
            // Writes the padded final block, so the memory stream holds the full ciphertext before
            // ToArray reads it.
            cs.FlushFinalBlock();
            byte[] resultArray = ms.ToArray();
            cs.Close();
            ms.Close();
            // PKCS7 pads to whole 8-byte blocks: a 5-byte password gives 8 cipher bytes (12 Base64
            // characters), and an 8-byte one gives 16 (24 characters).
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Reverses EncryptString: Base64 decode, DES decrypt with the same derived key and IV,
        /// then UTF-8 decode.
        /// </summary>
        public static string DecryptString(string str, string key)
        {
            DESCryptoServiceProvider desCrypto = new DESCryptoServiceProvider();
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            desCrypto.Key = ResizeBytesArray(keyBytes, desCrypto.Key.Length);
            desCrypto.IV = ResizeBytesArray(keyBytes, desCrypto.IV.Length);
            // Throws FormatException for text that is not valid Base64.
            byte[] toDecryptArray = Convert.FromBase64String(str);
            MemoryStream ms = new MemoryStream(toDecryptArray);
            ICryptoTransform decryptor = desCrypto.CreateDecryptor();
            CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cs, System.Text.Encoding.UTF8);
            // Padding is checked as the stream ends; a different key usually fails there with a
            // CryptographicException or yields different text.
            string ret = sr.ReadToEnd();
            sr.Close();
            cs.Close();
            ms.Close();
            return ret;
        }

        /// <summary>
        /// 鍵を指定の長さにする（短ければ0で埋め、長ければ先頭から折り返してXORする）
        /// </summary>
        public static byte[] ResizeBytesArray(byte[] bytes, int newSize)
        {
            // For a 10-byte key resized to 8, slot 0 becomes byte 0 XOR byte 8, slot 1 byte 1 XOR
            // byte 9, and slots 2 to 7 keep bytes 2 to 7.
            byte[] newBytes = new byte[newSize];
            for (int i = 0; i < bytes.Length; i++) {
                newBytes[i % newSize] ^= bytes[i];
            }
            return newBytes;
        }
    }
}
