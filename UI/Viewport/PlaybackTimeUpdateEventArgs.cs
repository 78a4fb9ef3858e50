/*
 * Immutable event data giving the mode an image came from and two times for it: the local time
 * shown on screen and the recording time in UTC. All three values are set once in the constructor
 * and are exposed only through getters.
 */
using System;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport
{
	/// <summary>
	/// 表示中の画像の時刻
	/// </summary>
	public class PlaybackTimeUpdateEventArgs : EventArgs
	{
		private VideoSelectorState m_nViewState;
		private DateTime m_dtPlaybackTime;
		private DateTime m_dtRecordTime;

		/// <param name="viewState">ライブ表示か再生か</param>
		/// <param name="playbackTime">表示中の画像の時刻（ローカル時刻）</param>
		/// <param name="recordTime">録画時刻（UTC）</param>
		public PlaybackTimeUpdateEventArgs(VideoSelectorState viewState, DateTime playbackTime, DateTime recordTime)
		{
			m_nViewState = viewState;
			m_dtPlaybackTime = playbackTime;
			m_dtRecordTime = recordTime;
		}

		public VideoSelectorState ViewState
		{
			get { return m_nViewState; }
		}

		public DateTime PlaybackTime
		{
			get { return m_dtPlaybackTime; }
		}

		public DateTime RecordTime
		{
			get { return m_dtRecordTime; }
		}
	}
}
