/*
 * Holds the per-frame metadata stored with each camera image or audio block and converts it to and
 * from a fixed byte layout. WriteTo emits one byte per field: eight header bytes (the standard
 * sits in the low two bits of a shared flags byte and the image flags in the next five), then a
 * two-byte millisecond count, then three six-byte date-times stored with a 1900 year offset.
 * ReadFrom reads the same layout through a BinaryReader and rebuilds an instance with the
 * eleven-argument constructor. On reading, the written store time becomes RecordTimeUtc, and
 * ImageTime gets a millisecond part computed from the frame number and rate. The boolean
 * properties decode the type, the top bit of the rate and the flag bits.
 */
using System;
using System.IO;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
    public class CameraImageInfo
    {
        /// <summary>
        /// Byte count per stored record; ReadFrom and WriteTo do not consult it and process their
        /// fields byte by byte.
        /// </summary>
        public const int SizeOnStorage = 32;
        /// <summary>
        /// Bounds of the alarm number spread over three bytes (24 bits); AlarmEndNo is also what
        /// the AlarmNo getter returns when both lower bytes are 0xFF and the extension bit is
        /// clear.
        /// </summary>
        public const int AlarmStartNo = 0x00000001;
        public const int AlarmEndNo = 0x00FFFFFF;
        /// <summary>
        /// Written by WriteTo as a single byte, so only enum values up to 255 survive a round trip.
        /// </summary>
        ImageType m_nImageType = 0;
        byte m_chAlarmNoHighest = 0;
        byte m_chAlarmNoHigh = 0;
        byte m_chAlarmNoLow = 0;
        /// <summary>
        /// Shared storage: for audio records the same byte is exposed as AudioInfo.
        /// </summary>
        byte m_chQualityAndResolution = 0;
        byte m_chRate = 0;
        /// <summary>
        /// Low two bits give the standard: 0 NTSC, 1 PAL, 2 and 3 audio, matching the cases in
        /// ReadFrom and the isXxx properties.
        /// </summary>
        byte m_chFlags = 0;
        byte m_nFrameNumber = 0;
        /// <summary>
        /// Bit 0 marks HD, bit 1 says AlarmNoHighest holds a valid upper alarm byte, and bits 2 to
        /// 4 form CameraMode; WriteTo keeps only these five bits.
        /// </summary>
        byte m_chImageFlags = 0;
        /// <summary>
        /// Stays DateTime.MinValue for the constructors that take no recordutc argument.
        /// </summary>
        DateTime m_dtRecordTimeUtc;
        DateTime m_dtImageTime;

        /// <summary>
        /// Takes QualityAndResolution before Rate, while the overloads with a recordutc argument
        /// take Rate first, so moving positional arguments between overloads silently swaps the two
        /// bytes; AlarmNoHighest, frame number and image flags stay zero.
        /// </summary>
        public CameraImageInfo(ImageType type, byte AlarmNoHigh, byte AlarmNoLow, byte QualityAndResolution, 
                               byte Rate, DateTime datetime, byte flags)
        {
             
            m_nImageType = type;
            m_chAlarmNoHigh = AlarmNoHigh;
            m_chAlarmNoLow = AlarmNoLow;
            m_chQualityAndResolution = QualityAndResolution;
            m_chRate = Rate;
            m_dtImageTime = datetime;
            m_chFlags = flags;
        }
        /// <summary>
        /// Same as the previous overload plus the frame number.
        /// </summary>
        public CameraImageInfo(ImageType type, byte AlarmNoHigh, byte AlarmNoLow, byte QualityAndResolution, 
                               byte Rate, DateTime datetime, byte flags, byte framenumber)
        {
            m_nImageType = type;
            m_chAlarmNoHigh = AlarmNoHigh;
            m_chAlarmNoLow = AlarmNoLow;
            m_chQualityAndResolution = QualityAndResolution;
            m_chRate = Rate;
            m_dtImageTime = datetime;
            m_chFlags = flags;
            m_nFrameNumber = framenumber;
        }

        /// <summary>
        /// Rate comes before QualityAndResolution in this overload and the next; the record time
        /// and image time are set separately.
        /// </summary>
        public CameraImageInfo(ImageType type, byte AlarmNoHigh, byte AlarmNoLow, byte Rate, byte QualityAndResolution,
                               DateTime recordutc, DateTime imagetime, byte flags)
        {
            m_nImageType = type;
            m_chAlarmNoHigh = AlarmNoHigh;
            m_chAlarmNoLow = AlarmNoLow;
            m_chRate = Rate;
            m_chQualityAndResolution = QualityAndResolution;
            m_dtRecordTimeUtc = recordutc;
            m_dtImageTime = imagetime;
            m_chFlags = flags;
        }
        public CameraImageInfo(ImageType type, byte AlarmNoHigh, byte AlarmNoLow, byte Rate, byte QualityAndResolution,
                               DateTime recordutc, DateTime imagetime, byte flags, byte framenumber)
        {
            m_nImageType = type;
            m_chAlarmNoHigh = AlarmNoHigh;
            m_chAlarmNoLow = AlarmNoLow;
            m_chRate = Rate;
            m_chQualityAndResolution = QualityAndResolution;
            m_dtRecordTimeUtc = recordutc;
            m_dtImageTime = imagetime;
            m_chFlags = flags;
            m_nFrameNumber = framenumber;
        }

        /// <summary>
        /// Full field set without a record time; argument order follows the first two overloads
        /// (QualityAndResolution, then Rate).
        /// </summary>
        public CameraImageInfo(ImageType type, byte AlarmNoHighest, byte AlarmNoHigh, byte AlarmNoLow, 
                               byte QualityAndResolution, byte Rate, DateTime datetime, byte flags, byte framenumber, 
                               byte imageflags)
        {
            m_nImageType = type;
            m_chAlarmNoHighest = AlarmNoHighest;
            m_chAlarmNoHigh = AlarmNoHigh;
            m_chAlarmNoLow = AlarmNoLow;
            m_chQualityAndResolution = QualityAndResolution;
            m_chRate = Rate;
            m_dtImageTime = datetime;
            m_chFlags = flags;
            m_nFrameNumber = framenumber;
            m_chImageFlags = imageflags;
        }

        /// <summary>
        /// Overload used by ReadFrom; the first DateTime becomes RecordTimeUtc and the second
        /// ImageTime.
        /// </summary>
        public CameraImageInfo(ImageType type, byte AlarmNoHighest, byte AlarmNoHigh, byte AlarmNoLow, byte Rate, 
                               byte QualityAndResolution, DateTime recordutc, DateTime imagetime, byte flags,
                               byte framenumber, byte imageflags)
        {
            m_nImageType = type;
            m_chAlarmNoHighest = AlarmNoHighest;
            m_chAlarmNoHigh = AlarmNoHigh;
            m_chAlarmNoLow = AlarmNoLow;
            m_chRate = Rate;
            m_chQualityAndResolution = QualityAndResolution;
            m_dtRecordTimeUtc = recordutc;
            m_dtImageTime = imagetime;
            m_chFlags = flags;
            m_nFrameNumber = framenumber;
            m_chImageFlags = imageflags;
        }

        /// <summary>
        /// storetime is written in its own fields with milliseconds, then again as ToLocalTime,
        /// then the image time without milliseconds; the field order must match ReadFrom exactly.
        /// </summary>
        public void WriteTo(Stream stream, DateTime storetime)
        {
            // ToLocalTime treats Utc and Unspecified kinds as UTC and leaves a Local value
            // unchanged.
            DateTime ltime = storetime.ToLocalTime();
            stream.WriteByte((byte)m_nImageType);
            stream.WriteByte(m_chRate);
            stream.WriteByte(m_chQualityAndResolution);
            stream.WriteByte(m_chAlarmNoHigh);
            stream.WriteByte(m_chAlarmNoLow);
            // Packs the standard into bits 0 and 1 and image flags into bits 2 to 6; for example
            // flags 1 and image flags 0x06 give 1 | 0x18 = 0x19, which ReadFrom splits back into 1
            // and 6.
            stream.WriteByte((byte)((m_chFlags & 0x03) | ((m_chImageFlags << 2) & 0x7c)));
            stream.WriteByte(m_nFrameNumber);
            // The upper alarm byte sits at the end of the header, after the frame number.
            stream.WriteByte(m_chAlarmNoHighest);

            // Milliseconds as two big-endian bytes: 999 becomes 3 and 231 (3 * 256 + 231 = 999).
            stream.WriteByte((byte)(storetime.Millisecond / 0x100));
            stream.WriteByte((byte)(storetime.Millisecond));
            // Year minus 1900 in one byte, so 2024 is stored as 124; the cast wraps for years past
            // 2155.
            stream.WriteByte((byte)(storetime.Year - 1900));
            stream.WriteByte((byte)storetime.Month);
            stream.WriteByte((byte)storetime.Day);
            stream.WriteByte((byte)storetime.Hour);
            stream.WriteByte((byte)storetime.Minute);
            stream.WriteByte((byte)storetime.Second);
            // Local-time copy of storetime; ReadFrom skips these six bytes.
            stream.WriteByte((byte)(ltime.Year - 1900));
            stream.WriteByte((byte)ltime.Month);
            stream.WriteByte((byte)ltime.Day);
            stream.WriteByte((byte)ltime.Hour);
            stream.WriteByte((byte)ltime.Minute);
            stream.WriteByte((byte)ltime.Second);
            // Image time without milliseconds; ReadFrom rebuilds them from the frame number.
            stream.WriteByte((byte)(m_dtImageTime.Year - 1900));
            stream.WriteByte((byte)m_dtImageTime.Month);
            stream.WriteByte((byte)m_dtImageTime.Day);
            stream.WriteByte((byte)m_dtImageTime.Hour);
            stream.WriteByte((byte)m_dtImageTime.Minute);
            stream.WriteByte((byte)m_dtImageTime.Second);
        }

        /// <summary>
        /// Consumes the bytes WriteTo produced. BinaryReader throws EndOfStreamException on short
        /// input, and the DateTime constructors throw ArgumentOutOfRangeException on impossible
        /// fields such as month 0.
        /// </summary>
        public static CameraImageInfo ReadFrom(BinaryReader br)
        {

            ImageType type = (ImageType)br.ReadByte();
            byte Rate = br.ReadByte();
            byte twQuality = br.ReadByte();
            byte alHigh = br.ReadByte();
            byte alLow = br.ReadByte();
            byte twFlags = br.ReadByte();
            // Undoes the packing from WriteTo: bits 2 to 6 become the image flags, and only the
            // two standard bits remain in twFlags.
            byte imageflags = (byte)((twFlags >> 2) & 0x1f);
            twFlags &= 0x03;
            byte twFrameNo = br.ReadByte();
            byte alHighest = br.ReadByte();

            int ms = br.ReadByte();
            int ls = br.ReadByte();
            int imgmls = ms * 0x100 + ls;
            int iyear = br.ReadByte();
            int imon = br.ReadByte();
            int iday = br.ReadByte();
            int ihour = br.ReadByte();
            int imin = br.ReadByte();
            int isec = br.ReadByte();
            iyear += 1900;
            // This first block is the store time and becomes RecordTimeUtc.
            DateTime imgTime = new DateTime(iyear, imon, iday, ihour, imin, isec, imgmls);
            // Skips the local-time copy.
            br.ReadBytes(6);
            iyear = br.ReadByte();
            imon = br.ReadByte();
            iday = br.ReadByte();
            ihour = br.ReadByte();
            imin = br.ReadByte();
            isec = br.ReadByte();
            iyear += 1900;

            int nmsec = 0;
            // Rate bit 7 clear selects the table-driven rate. Bit 7 set uses fixed 30 or 25 fps.
            if ((Rate & 0x80) != 0x80) // new rate
            {
                switch (twFlags)
                {
                    case 0:    // 30fps NTSC Video
                    case 1:    // 25fps PAL Video
                        double fps;
                        byte num;
                        fps = CameraManagement.RateValue.GetValue(twFlags, Rate);
                        // Rounded frame count per second; for example a 15 fps rate gives num 15,
                        // frame 20 becomes 5, and nmsec = 5 * (int)(1000 / 15) = 5 * 66 = 330.
                        num = (byte)(fps + 0.5);
                        twFrameNo = (byte)(twFrameNo % num);
                        nmsec = twFrameNo * (int)(1000.0 / fps);
                        break;
                    case 2:    // Audio
                    case 3:
                        nmsec = twFrameNo * 3;
                        break;
                    default:
                        nmsec = 0;
                        break;
                }

            }
            // NTSC Video
            else if (twFlags == 0)
            {
                // Fixed NTSC timing: frame 29 gives 29 * 33 = 957 ms.
                twFrameNo = (byte)(twFrameNo % 30);
                nmsec = twFrameNo * 33;
            }
            // PAL Video
            else if (twFlags == 1)
            {
                // Fixed PAL timing: frame 24 gives 24 * 40 = 960 ms.
                twFrameNo = (byte)(twFrameNo % 25);
                nmsec = twFrameNo * 40;
            }
            // Audio
            else if (twFlags == 2 || twFlags == 3)
            {
                // Audio frames count 3 ms each, so frame 200 gives 600 ms; there is no modulo
                // here.
                nmsec = twFrameNo * 3;
            }
            else // invalid values
            {
                nmsec = 0;
            }

            // Caps at 999 because the DateTime constructor accepts only 0 to 999 milliseconds.
            if (nmsec > 0x3e7) nmsec = 0x3e7;
            DateTime recTime = new DateTime(iyear, imon, iday, ihour, imin, isec, nmsec);

            // Arguments follow the Rate-before-QualityAndResolution overload. The store time goes
            // in as RecordTimeUtc and the rebuilt time as ImageTime. The frame number is the
            // reduced value.
            CameraImageInfo info = new CameraImageInfo(
                type, alHighest, alHigh, alLow, Rate, twQuality, imgTime, recTime, twFlags, twFrameNo, imageflags
            );

            return info;
        }

        public ImageType ImageType
        {
            get { return m_nImageType; }
        }

        public byte AlarmNoHighest
        {
            get { return m_chAlarmNoHighest; }
        }

        public byte AlarmNoHigh
        {
            get { return m_chAlarmNoHigh; }
        }

        public byte AlarmNoLow
        {
            get { return m_chAlarmNoLow; }
        }

        /// <summary>
        /// Assembles the 24-bit alarm number from the three alarm bytes.
        /// </summary>
        public int AlarmNo
        {
            get 
            {
                // nLow takes the middle byte (AlarmNoHigh) and nHigh the lowest byte (AlarmNoLow);
                // the return expression places them in those positions.
                int nLow = (int)m_chAlarmNoHigh;
                int nHigh = (int)m_chAlarmNoLow;
                int nUpper = 0;

                if ( ( m_chImageFlags & 0x02 ) == 0x02 )
                {
                    nUpper = m_chAlarmNoHighest;
                }
                else if ( nLow == 0xFF && nHigh == 0xFF )
                {
                    nUpper = 0xFF;
                }
                return nUpper * 0x10000 + nLow * 0x100 + nHigh;
            }
            set
            {
                // For example 0x012345 stores 0x01, 0x23 and 0x45 and sets image-flag bit 1;
                // 0xFFFF stores 0x00, 0xFF and 0xFF without the bit, which the getter reads as
                // 0xFFFFFF.
                m_chAlarmNoHighest = (byte) (value / 0x10000); // can save in the new area
                // The bit is only ever set here, never cleared; later values of 0xFFFF or less
                // read back correctly because the upper byte is then 0.
                if (value > 0xFFFF) m_chImageFlags |= 0x02;
                m_chAlarmNoHigh = (byte) (value / 0x100);
                m_chAlarmNoLow = (byte) (value);
            }
        }

        public byte QualityAndResolution
        {
            get { return m_chQualityAndResolution; }
        }
        /// <summary>
        /// Same byte as QualityAndResolution, read as audio information for audio records.
        /// </summary>
        public byte AudioInfo
        {
            get { return m_chQualityAndResolution; }
        }
        public byte Rate
        {
            get { return m_chRate; }
        }

        public DateTime RecordTimeUtc
        {
            get { return m_dtRecordTimeUtc; }
        }
        public DateTime RecordTimeLocal
        {
            // Kind matters: values built by ReadFrom are Unspecified and are converted as if UTC.
            get { return m_dtRecordTimeUtc.ToLocalTime(); }
        }

        public DateTime ImageTime
        {
            get { return m_dtImageTime; }
        }

        public bool isNormal
        {
            get
            {
                return m_nImageType == ImageType.Normal;
            }
        }

        public bool isAlarm
        {
            get 
            { 
                return m_nImageType == ImageType.PreAlarm || m_nImageType == ImageType.PostAlarm;
            }
        }

        public bool isBufferingAlarm
        {
            get
            {
                // Alarm images whose rate has bit 7 clear, the same bit ReadFrom uses to choose
                // table-driven timing.
                return isAlarm && (Rate & 0x80) == 0 ? true : false; 
            }
        }

        public bool isNTSC
        {
            get
            {
                return m_chFlags == 0;
            }
        }

        public bool isPAL
        {
            get
            {
                return m_chFlags == 1;
            }
        }

        public bool isVideo
        {
            get
            {
                // True for any flag value other than 2 and 3, including values above 3 set through
                // a constructor.
                return m_chFlags != 2 && m_chFlags != 3;
            }
        }

        public bool isAudio
        {
            get
            {
                return m_chFlags == 2 || m_chFlags == 3;
            }
        }
        public bool isCameraAudio
        {
            get
            {
                return m_chFlags == 2;
            }
        }
        public bool isCaptureAudio
        {
            get
            {
                return m_chFlags == 3;
            }
        }
        public int FrameNo
        {
            get
            {
                // After ReadFrom, video frame numbers are already reduced modulo the frames per
                // second.
                return m_nFrameNumber;
            }
        }
        public bool isHD
        {
            get
            {
                return ( m_chImageFlags & 0x01 ) == 0x01;
            }
        }
        public byte CameraMode
        {
            get
            {
                // Bits 2 to 4 of the image flags, so a value from 0 to 7.
                return (byte) ( ( m_chImageFlags >> 2 ) & 0x07 );
            }
        }
    }
}
