/*
 * Carries the time that a DynamicScale drag left at its centre line; the value is set at
 * construction and is read-only afterwards.
 */
using System;

namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
	/// <summary>
	/// DynamicScale をドラッグして離したときの目盛りの時刻
	/// </summary>
	public class DragAndDropScaleEventArgs : EventArgs
	{
		private DateTime timeScaleValue;

		public DragAndDropScaleEventArgs(DateTime timeScaleValue)
		{
			this.timeScaleValue = timeScaleValue;
		}

		public DateTime TimeScaleValue{
			get{ return timeScaleValue; }
		}
	}
}
