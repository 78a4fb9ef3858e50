using System;

namespace TALVATO.VASW50.NetworkRecorder.UI.LiveDisplay
{
	/// <summary>
	/// ChangePlayTime のイベント。
	/// </summary>
	public class ChangePlayTimeEventArgs : EventArgs
	{
		/// <summary>
		/// Values are fixed when constructed and have no setters, so a handler cannot change them
		/// for the next handler.
		/// </summary>
		private DateTime m_dt;
		private int m_nNo;
		
		/// <summary>
		/// ChangePlayTime のイベント属性。
		/// </summary>
		/// <param name="dt"></param>
		public ChangePlayTimeEventArgs( DateTime dt, int no )
		{
			m_dt = dt;
			m_nNo = no;
		}

		/// <summary>
		/// 再生用のタイム時間。
		/// </summary>
		public DateTime TimeScaleValue
		{
			get{ return m_dt; }
		}
		
		/// <summary>
		/// カメラ NO
		/// </summary>
		public int CameraNo
		{
			get{ return m_nNo; }
		}
	}
}
