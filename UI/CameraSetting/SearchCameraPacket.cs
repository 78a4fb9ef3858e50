/*
 * Holds a 512-byte search packet as one buffer, with typed accessors for its header bytes and a
 * separate 496-byte data array. Header setters write straight into the buffer. Data is copied into
 * the buffer only when Packet is read, and copied out of it when Packet is assigned.
 */
using System;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
	/// <summary>
	/// カメラ検索の UDP パケット（512 バイト）。フィールドの並びは SearchPacket 構造体の順:
	/// Command(2, ビッグエンディアン) MACAddress(6) Seq(1) Version(1) PacketNo(1) TotalPacketCnt(1)
	/// Dummy(4) Data(496)。
	/// </summary>
	public class SearchCameraPacket
	{
		public const int PacketSize = 512;
		private const int OffsetCommand = 0;
		private const int OffsetMAC = 2;
		private const int OffsetSeq = 8;
		private const int OffsetVersion = 9;
		private const int OffsetPacketNo = 10;
		private const int OffsetTotalPacketCnt = 11;
		/// <summary>
		/// No accessor reads or writes bytes 12 to 15.
		/// </summary>
		private const int OffsetData = 16;

		private byte[] m_Packet = new byte[PacketSize];
		private byte[] m_Data = new byte[PacketSize - OffsetData];

		public ushort Command
		{
			// Stored big-endian, so 0x1234 becomes bytes 0x12 then 0x34.
			get { return (ushort)((m_Packet[OffsetCommand] << 8) | m_Packet[OffsetCommand + 1]); }
			set
			{
				m_Packet[OffsetCommand] = (byte)(value >> 8);
				m_Packet[OffsetCommand + 1] = (byte)value;
			}
		}

		/// <summary>
		/// "xx-xx-xx-xx-xx-xx" 形式（区切り文字は 1 文字なら何でもよい）。null は 00-00-00-00-00-00。
		/// </summary>
		public string MACAddress
		{
			get
			{
				return string.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}",
					m_Packet[OffsetMAC], m_Packet[OffsetMAC + 1], m_Packet[OffsetMAC + 2],
					m_Packet[OffsetMAC + 3], m_Packet[OffsetMAC + 4], m_Packet[OffsetMAC + 5]);
			}
			set
			{
				for (int i = 0; i < 6; i++)
				{
					m_Packet[OffsetMAC + i] = 0;
					// Byte i is read from the text at position i*3, so byte 5 needs at least 17
					// characters. Shorter text leaves the remaining bytes zero, and non-hex text
					// makes byte.Parse throw.
					if (value != null && value.Length >= i * 3 + 2)
					{
						m_Packet[OffsetMAC + i] = byte.Parse(value.Substring(i * 3, 2), System.Globalization.NumberStyles.HexNumber);
					}
				}
			}
		}

		public int Seq
		{
			get { return m_Packet[OffsetSeq]; }
			// Only the low byte is kept, so 300 is stored as 44; the same applies to Version,
			// PacketNo and TotalPacketCnt.
			set { m_Packet[OffsetSeq] = (byte)value; }
		}

		public int Version
		{
			get { return m_Packet[OffsetVersion]; }
			set { m_Packet[OffsetVersion] = (byte)value; }
		}

		public int PacketNo
		{
			get { return m_Packet[OffsetPacketNo]; }
			set { m_Packet[OffsetPacketNo] = (byte)value; }
		}

		public int TotalPacketCnt
		{
			get { return m_Packet[OffsetTotalPacketCnt]; }
			set { m_Packet[OffsetTotalPacketCnt] = (byte)value; }
		}

		/// <summary>
		/// データ部。書き換えは Packet を読むときに反映される。
		/// </summary>
		public byte[] Data
		{
			get { return m_Data; }
		}

		public byte[] Packet
		{
			get
			{
				// Copies Data in on each read and returns the internal buffer itself, so later
				// setter calls change what the caller holds.
				Array.Copy(m_Data, 0, m_Packet, OffsetData, m_Data.Length);
				return m_Packet;
			}
			set
			{
				// Clearing first leaves the tail zero when the input is short; input longer than
				// 512 bytes is cut off.
				Array.Clear(m_Packet, 0, PacketSize);
				Array.Copy(value, m_Packet, Math.Min(value.Length, PacketSize));
				Array.Copy(m_Packet, OffsetData, m_Data, 0, m_Data.Length);
			}
		}
	}
}
