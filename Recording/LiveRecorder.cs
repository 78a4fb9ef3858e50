/*
 * Stores ordinary live JPEG images from one camera's video composer while started, pacing them to
 * the camera's live rate. Start and Stop flip a volatile flag that the ImagePreprocess handler
 * reads. The handler itself calls Stop whenever the drive reports that it is not recordable, so
 * recording then stays off until Start is called again.
 */
using System;

using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;

namespace TALVATO.VASW50.NetworkRecorder.Recording
{
	public class LiveRecorder
	{
		private const int SafetyMargin = 10;
		private int m_nID;
		private CameraManager m_pCameraManager;
		private VideoStorage m_pStorage;
		private VideoComposer m_pComposer;
		private volatile bool m_bRecording;

		private DateTime m_dtStoredTime = DateTime.MinValue;
		/// <summary>
		/// Last rate seen; a change recomputes the interval and clears the stored time, so the
		/// first frame at a new rate is stored immediately.
		/// </summary>
		private LiveRate m_nRate = LiveRate.Rate00;
		private int m_nRateValue = 0;
		public LiveRecorder(int id, CameraManager cameramanager, VideoStorage storage)
		{
			m_nID = id;
			m_pCameraManager = cameramanager;
			m_pStorage = storage;
		}
		
		public VideoComposer VideoComposer
		{
			get { return m_pComposer; }
			set 
			{
				if (m_pComposer != null)
				{
					m_pComposer.ImagePreprocess -= new ImageUpdateEventHandler(m_pComposer_ImagePreprocess);
				}
				m_pComposer = value;
				m_pComposer.ImagePreprocess += new ImageUpdateEventHandler(m_pComposer_ImagePreprocess);
			}
		}
		
		public bool Recording
		{
			get { return m_bRecording; }
		}
		
		private void m_pComposer_ImagePreprocess(Camera sender, ImageUpdateEventArgs e)
		{
			if (!WatchDriveCapacity.Instance.IsRecordable)
			{
				Stop();
			}
			
			if (m_bRecording)
			{
				e.LiveRecordingEnabled = true;
				
				if (e.CameraImage.ImageType == ImageType.Jpeg && !e.Recorded)
				{
					try
					{
						// The image is marked as live-recorded even when the checks below return
						// without storing it.
						e.LiveRecorded = true;
						if (e.CameraImage.CameraImageInfo.isAudio && !sender.EnableAudioLiveRec)
						{
							return;
						}
						
						if (e.CameraLiveMode != CameraLiveMode.Live)
						{
							return;
						}
						if (!e.CameraImage.CameraImageInfo.isAudio)
						{
							LiveRate rate = sender.Rate;
							if (rate != m_nRate)
							{
								m_nRate = rate;
								m_nRateValue = LiveRateValue.GetValue(rate);
								m_nRateValue -= SafetyMargin;
								m_dtStoredTime = DateTime.MinValue;
							}
							// With Rate00, or with an image that has no bytes, pacing is skipped
							// and the image is stored on every call.
							if (rate != LiveRate.Rate00 && e.CameraImage.ByteImage != null)
							{
								// When the stored time is not before this trigger time, the image
								// is stored and the schedule then advances by a full interval from
								// the stored time, without re-anchoring on the trigger.
								if (m_dtStoredTime < e.TriggerTime)
								{
									DateTime triggerDateTime = m_dtStoredTime.AddMilliseconds(m_nRateValue);
									if (e.TriggerTime < triggerDateTime)
									{
										TimeSpan checkInterval = triggerDateTime - e.TriggerTime;
										if (checkInterval.TotalMilliseconds <= SafetyMargin)
										{
											e.RequestImageUpdate();
										}
										return;
									}
								}
								TimeSpan outOfTriggerNow = e.TriggerTime - m_dtStoredTime.AddMilliseconds(m_nRateValue + SafetyMargin);
								// A frame more than one interval late re-anchors the schedule at
								// its trigger time; otherwise the schedule advances by exactly the
								// rate value plus SafetyMargin, which keeps a fixed cadence.
								if (m_dtStoredTime == DateTime.MinValue || m_nRateValue < outOfTriggerNow.TotalMilliseconds)
								{
									m_dtStoredTime = e.TriggerTime;
								}
								else
								{
									m_dtStoredTime = m_dtStoredTime.AddMilliseconds(m_nRateValue + SafetyMargin);
								}
							}
						}
						m_pStorage.Store(e.CameraImage);
					}
					catch (Exception)
					{
					}
				}
			}
		}
		
		public void Start()
		{
			m_bRecording = true;
		}
		
		public void Stop()
		{
			m_bRecording = false;
		}
	}
}
