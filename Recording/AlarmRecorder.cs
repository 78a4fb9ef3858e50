/*
 * Decides, for each image coming from one camera's video composer, whether that image belongs to
 * an alarm run. If so, it stores the image to the shared video storage, and in every case that
 * reaches the end it raises an alarm or no-alarm event. An AlarmRecorder subscribes to its
 * composer's ImagePreprocess event when VideoComposer is assigned. Each call reads the camera's
 * alarm setting through the CameraManager, updates the run flag and, while a run is active, stores
 * images either unpaced or paced by the configured rate. The run flag, the last stored time and
 * the alarm counter persist between calls, so each image is judged against what earlier images
 * left behind.
 */
using System;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml.Serialization;

namespace TALVATO.VASW50.NetworkRecorder.Recording
{
	/// <summary>
	/// Both event argument classes carry only the index given to the recorder, which is also its
	/// camera index in CameraManager.
	/// </summary>
	public delegate void AlarmRecordingEventHandler(object sender, AlarmRecordingEventArgs e);
	
	public class AlarmRecordingEventArgs : EventArgs
	{
		private int m_nID;
		public AlarmRecordingEventArgs(int id)
		{
			m_nID = id;
		}
		public int id
		{
			get { return m_nID; }
		}
	}
	public delegate void NoAlarmRecordingEventHandler(object sender, NoAlarmRecordingEventArgs e);
	
	public class NoAlarmRecordingEventArgs : EventArgs
	{
		private int m_nID;
		public NoAlarmRecordingEventArgs(int id)
		{
			m_nID = id;
		}
		public int id
		{
			get { return m_nID; }
		}
	}
	
	public class AlarmRecorder
	{
		/// <summary>
		/// Milliseconds taken off each pacing interval so that an image arriving slightly early
		/// still counts as due; it is also the window in which an early image leads to
		/// RequestImageUpdate.
		/// </summary>
		private const int SafetyMargin = 10;
		private int m_nID;
		private CameraManager m_pCameraManager;
		private VideoStorage m_pStorage;
		private VideoComposer m_pComposer;
		/// <summary>
		/// Trigger time that the next paced image is measured against; MinValue means nothing has
		/// been stored yet in paced mode.
		/// </summary>
		private DateTime m_dtStoredTime = DateTime.MinValue;
		private bool m_bRecording = false;
		/// <summary>
		/// Sequence number stamped into each image stored in Overall mode; it is reset to 1
		/// whenever a live alarm run begins.
		/// </summary>
		private int m_nAlarmNo = 1;
		private object m_pLockObject = new object();
		
		/// <summary>
		/// When set, forces AlarmDisplayed and the AlarmRecording event even when nothing is
		/// recorded.
		/// </summary>
		private bool m_bDetectAlarm = false;
		
		public AlarmRecorder(int id, CameraManager cameramanager, VideoStorage storage)
		{
			m_nID = id;
			m_pCameraManager = cameramanager;
			m_pStorage = storage;
		}
		
		public VideoComposer VideoComposer
		{
			get { return m_pComposer; }
			// Removing the handler from the previous composer keeps one recorder from receiving
			// images from two composers.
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
		
		/// <summary>
		/// Reads and writes go straight through to the camera's own setting, so the recorder keeps
		/// no copy and sees changes made elsewhere at once.
		/// </summary>
		public AlarmSetting AlarmSetting
		{
			get { return m_pCameraManager[m_nID].AlarmSetting; }
			set { m_pCameraManager[m_nID].AlarmSetting=value; }
		}
		public bool Recording
		{
			// A switched-off camera sends no more images, so its alarm run (which ends only on the
			// next live non-alarm image) ended with it.
			get { return m_bRecording && m_pCameraManager[m_nID].Enabled; }
		}
		
		public bool ClientAlarmDetect
		{
			get{ return m_bDetectAlarm; }
			set{ m_bDetectAlarm = value; }
		}
		public event AlarmRecordingEventHandler AlarmRecording;
		public event NoAlarmRecordingEventHandler NoAlarmRecording;
		
		private void m_pComposer_ImagePreprocess(Camera sender, ImageUpdateEventArgs e)
		{
			
			bool isRecording=false;
			
			
			if (AlarmSetting.Enabled)
			{
				e.AlarmRecordingEnabled = true;
				
				// Images already flagged as recorded skip all storing, but the event at the end of
				// the method still fires for them.
				if (!e.Recorded)
				{
					try
					{
						
						ImageType imageType = e.CameraImage.ImageType;
						// In live mode the image type drives the run: any alarm JPEG type starts
						// or continues it, and any other type ends it. Outside live mode the run
						// flag is left unchanged, and only its current value decides.
						if (e.CameraLiveMode ==  CameraLiveMode.Live)
						{
							
							
							if (imageType == ImageType.AlarmJpeg || imageType == ImageType.AlarmJpegList)
							{
								
								if (!m_bRecording)
								{
									m_bRecording = true;
									m_nAlarmNo = 1;
								}
								
								// In areas other than Overall, an image with AlarmNo 0 keeps the
								// run open but is not recorded.
								if (m_bRecording && 
									(AlarmSetting.AlarmArea == AlarmArea.Overall || 
									 e.CameraImage.CameraImageInfo.AlarmNo != 0) && 
									WatchDriveCapacity.Instance.IsRecordable) // さらに IsRecordable に依存
								{
									isRecording = true;
								}
							}
							else
							{
								
								m_bRecording = false;
								isRecording = false;
							}
						}
						else
						{
							if(m_bRecording && WatchDriveCapacity.Instance.IsRecordable)
							{
								isRecording = true;
							}
						}
						
						if (isRecording)
						{
							e.AlarmRecorded = true;
							e.RecordedAlarmArea = AlarmSetting.AlarmArea;

							// This return and the next one leave the method before the closing
							// event, so for such images neither AlarmRecording nor
							// NoAlarmRecording is raised and AlarmDisplayed is not set.
							if (e.CameraImage.CameraImageInfo.isAudio && !sender.EnableAudioAlarmRec)
							{
								return;
							}
							
							// Non-live images in a run are therefore only flagged as
							// alarm-recorded and are never stored here.
							if (e.CameraLiveMode != CameraLiveMode.Live)
							{
								return;
							}
							
							ImageMode mode = m_pCameraManager[m_nID].ImageMode;
							if (AlarmSetting.AlarmArea == AlarmArea.Overall)
							{
								if (!e.CameraImage.CameraImageInfo.isAudio)
								{
									// At the top rate every video frame is stored without pacing.
									if ((mode == ImageMode.NTSC && AlarmSetting.RatePC_NTSC == RatePC_NTSC._30) ||
										(mode == ImageMode.PAL && AlarmSetting.RatePC_PAL == RatePC_PAL._25))
									{
										// Holding the lock makes stamping the number and storing
										// one step, so concurrent calls cannot interleave numbers
										// with storage order.
										lock (m_pLockObject)
										{
											e.CameraImage.CameraImageInfo.AlarmNo = m_nAlarmNo++;
											m_pStorage.Store(e.CameraImage);
										}
									}
									else if (e.CameraImage.ByteImage != null)
									{
										// A stored time at or after this trigger time goes to the
										// else branch below, which stores at once and re-anchors
										// on this trigger time.
										if (m_dtStoredTime < e.TriggerTime)
										{
											int interval = mode == ImageMode.NTSC ?
												RatePC_NTSCValue.GetValue(AlarmSetting.RatePC_NTSC) :
												RatePC_PALValue.GetValue(AlarmSetting.RatePC_PAL);
											// Example: if GetValue returns 1000, an image is due
											// 990 ms after the last stored time.
											interval -= SafetyMargin;
											DateTime triggerDateTime = m_dtStoredTime.AddMilliseconds(interval);
											if (e.TriggerTime >= triggerDateTime)
											{
												lock (m_pLockObject)
												{
													e.CameraImage.CameraImageInfo.AlarmNo = m_nAlarmNo++;
													m_pStorage.Store(e.CameraImage);
												}
												// Continuing the example with a stored time of 0: a
												// trigger at 995 ms gives -5 ms, so the stored time
												// advances to exactly 1000 and the cadence stays
												// fixed. A trigger at 2500 ms gives 1500, which is
												// more than 990, so the schedule re-anchors at 2500
												// instead of catching up.
												TimeSpan outOfTriggerNow = e.TriggerTime - m_dtStoredTime.AddMilliseconds(interval + SafetyMargin);
												if (m_dtStoredTime == DateTime.MinValue || interval < outOfTriggerNow.TotalMilliseconds)
												{
													m_dtStoredTime = e.TriggerTime;
												}
												else
												{
													m_dtStoredTime = m_dtStoredTime.AddMilliseconds(interval + SafetyMargin);
												}
											}
											else
											{
												// An image arriving no more than SafetyMargin ms
												// before it is due is not stored, but it calls
												// RequestImageUpdate on the event args; earlier
												// images are simply dropped.
												TimeSpan checkInterval = triggerDateTime - e.TriggerTime;
												if (checkInterval.TotalMilliseconds <= SafetyMargin)
												{
													e.RequestImageUpdate();
												}
											}
										}
										else
										{
											lock (m_pLockObject)
											{
												e.CameraImage.CameraImageInfo.AlarmNo = m_nAlarmNo++;
												m_pStorage.Store(e.CameraImage);
											}
											m_dtStoredTime = e.TriggerTime;
										}
									}
								}
								else // for Audio record 
								{
									// Under Overall, audio is numbered and stored on every call,
									// without pacing.
									lock (m_pLockObject)
									{
										e.CameraImage.CameraImageInfo.AlarmNo = m_nAlarmNo++;
										m_pStorage.Store(e.CameraImage);
									}
								}
							}
							else
							{
								// Other areas store only alarm image types, without pacing or
								// renumbering, so each image keeps the AlarmNo it already carries.
								if (e.CameraImage.ImageType == ImageType.AlarmJpeg || 
									e.CameraImage.ImageType == ImageType.AlarmJpegList)
								{
									m_pStorage.Store(e.CameraImage);
								}
							}
						}
					}
						
					catch (Exception)
					{
					}
					
				}
			}
			else
			{
				// A disabled setting ends any run, so after re-enabling, a fresh live alarm image
				// is needed to start a new one.
				m_bRecording = false;
			}
			
			
			// One of the two events is raised for every image that reaches this point, not only
			// when the state changes.
			if(isRecording || m_bDetectAlarm)
			{
				e.AlarmDisplayed = true; 
				OnAlarmRecording(new AlarmRecordingEventArgs(m_nID));
			}
			else
			{
				e.AlarmDisplayed = false; 
				OnNoAlarmRecording(new NoAlarmRecordingEventArgs(m_nID));
			}
			
		}
		private void OnAlarmRecording(AlarmRecordingEventArgs e)
		{
			if (AlarmRecording != null)
			{
				AlarmRecording(this, e);
			}
		}
		//  アラームレコーディング中止
		private void OnNoAlarmRecording(NoAlarmRecordingEventArgs e)
		{
			if (NoAlarmRecording != null)
			{
				NoAlarmRecording(this, e);
			}
		}
	}
}
