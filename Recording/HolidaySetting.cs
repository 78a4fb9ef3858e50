/*
 * Holds up to 20 month/day entries, each with its own enabled flag, and reports whether today's
 * local date matches any enabled entry, regardless of year. The arrays are returned by reference,
 * so callers edit the entries in place.
 */
using System;
using System.Xml.Serialization;

namespace TALVATO.VASW50.NetworkRecorder.Recording
{
	[Serializable()]
	public class HolidaySetting
	{
		
		public HolidaySetting()
		{
		}
		
		public const int ItemCount = 20;
		private int[] m_iMonth = new int[ItemCount];
		private int[] m_iDay = new int[ItemCount];
		private bool[] m_bEnabled = new bool[ItemCount];
		public int[] Month
		{
			get{ return m_iMonth; }
		}
		public int[] Day
		{
			get{ return m_iDay; }
		}
		public bool[] Enabled
		{
			get{ return m_bEnabled; }
		}
		public bool isHoliday
		{
			get
			{
				DateTime today = DateTime.Today;
				
				for(int i = 0; i < ItemCount; i++)
				{
					if(m_bEnabled[i])
					{
						if (today.Month == m_iMonth[i] && today.Day == m_iDay[i])
						{
							return true;
						}
					}
				}
				return false;
			}
		}
	}
}
