/*
 * Carries a single lock flag for an OperationLock state change; the flag is set at construction
 * and is read-only afterwards.
 */
using System;

namespace TALVATO.VASW50.NetworkRecorder.UI.CustomControlBase
{
	/// <summary>
	/// OperationLock の状態変化通知
	/// </summary>
	public class OperationLockedEventArgs : EventArgs
	{
		private bool lockedFlg;

		public OperationLockedEventArgs(bool lockedFlg)
		{
			this.lockedFlg = lockedFlg;
		}

		public bool LockedFlg{
			get{ return lockedFlg; }
		}
	}
}
