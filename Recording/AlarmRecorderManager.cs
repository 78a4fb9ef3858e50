/*
 * Builds one AlarmRecorder for each camera index from 0 to 127, wires each to the composer of the
 * same index and forwards their alarm and no-alarm events. It also saves or loads all 128 alarm
 * settings as one SOAP-serialized array in a settings file. Save copies the current settings out
 * of the recorders before writing. Load reads the file into the array and then always pushes the
 * array back into the recorders. Both hold a lock on the manager while they touch the array and
 * the file.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml.Serialization;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;

namespace TALVATO.VASW50.NetworkRecorder.Recording
{
	public class AlarmRecorderManager
	{
		private const string AlarmSettingFileName = ".\\SettingFiles\\AlarmSetting.config";
		private CameraManager m_pCameraManager;
		/// <summary>
		/// Indexes in both arrays match camera indexes in CameraManager and composer indexes in
		/// LayoutManager.
		/// </summary>
		private AlarmRecorder[] m_apAlarmRecorder = new AlarmRecorder[128];
		private AlarmSetting[] m_apAlarmrSetting = new AlarmSetting3[128];
		
		public AlarmRecorderManager(CameraManager cameramanager,
			LayoutManager layout, VideoStorage storage)
		{
			m_pCameraManager = cameramanager;
			
			for(int i = 0; i < 128; i++)
			{
				m_apAlarmRecorder[i] = new AlarmRecorder(i, cameramanager, storage);
				m_apAlarmrSetting[i] = m_apAlarmRecorder[i].AlarmSetting;
				m_apAlarmRecorder[i].VideoComposer = layout.GetVideoComposer(i);
				// Events are re-raised with the original recorder as sender, so subscribers can
				// identify the camera from the sender or from e.id.
				m_apAlarmRecorder[i].AlarmRecording += 
					new AlarmRecordingEventHandler(AlarmRecorderManager_AlarmRecording);
				m_apAlarmRecorder[i].NoAlarmRecording += 
					new NoAlarmRecordingEventHandler(AlarmRecorderManager_NoAlarmRecording);
			}
		}
		
		public AlarmRecorder this[int index]
		{
			get{ return m_apAlarmRecorder[index]; }
			// A recorder assigned here is not wired to this manager's forwarding handlers.
			set{ m_apAlarmRecorder[index] = value; }
		}
		public bool IsAllStopped
		{
			get
			{
				// Recording reads false for a disabled camera, so a disabled camera never makes
				// this return false.
				foreach(AlarmRecorder recorder in m_apAlarmRecorder)
				{
					if(recorder.Recording)
					{
						return false;
					}
				}
				return true;
			}
		}
		private void AlarmRecorderManager_AlarmRecording(object sender, AlarmRecordingEventArgs e)
		{
			if (AlarmRecording != null)
			{
				AlarmRecording(sender, e);
			}
		}
		private void AlarmRecorderManager_NoAlarmRecording(object sender, NoAlarmRecordingEventArgs e)
		{
			if (NoAlarmRecording != null)
			{
				NoAlarmRecording(sender, e);
			}
		}
		
		private bool fileExistCheck()
		{
			if (File.Exists(AlarmSettingFileName))
			{
				return true;
			}
			else
			{
				// The empty file created here is followed in Load by Save, which fills it with the
				// current settings.
				FileStream fs = File.Create(AlarmSettingFileName);
				fs.Close();
				return false;
			}
		}
		private void doSerialize()
		{
			
			SoapFormatter soap = new SoapFormatter(); 
			
			using (Stream stream = new FileStream(AlarmSettingFileName, FileMode.Create))
			{
				
				soap.Serialize(stream, m_apAlarmrSetting); 
			} 
		}
		private void doDeserialize()
		{
			
			SoapFormatter soap = new SoapFormatter();
			using (Stream stream = new FileStream(AlarmSettingFileName, FileMode.Open))
			{
				// Formats are tried in turn: first AlarmSetting3[], then AlarmSetting2[], then
				// AlarmSetting[], each from a freshly opened stream. The older formats are
				// converted element by element into AlarmSetting3.
				m_apAlarmrSetting = soap.Deserialize(stream) as AlarmSetting3[];
			}
			
			if (m_apAlarmrSetting == null)
			{
				
				using (Stream stream = new FileStream(AlarmSettingFileName, FileMode.Open))
				{
					AlarmSetting2[] apAlarmSettings = soap.Deserialize(stream) as AlarmSetting2[];
					
					if (apAlarmSettings != null)
					{
						
						m_apAlarmrSetting = new AlarmSetting3[128];
						
						
						for (int i = 0, length = m_apAlarmrSetting.Length; i < length; i++)
						{
							m_apAlarmrSetting[i] = new AlarmSetting3(apAlarmSettings[i]);
						}
					}
				}
			}
			if (m_apAlarmrSetting == null)
			{
				using (Stream stream = new FileStream(AlarmSettingFileName, FileMode.Open))
				{
					
					m_apAlarmrSetting = new AlarmSetting3[128];

					
					AlarmSetting[] apAlarmSettings = (AlarmSetting[])soap.Deserialize(stream);
					
					for (int i = 0, length = m_apAlarmrSetting.Length; i < length; i++)
					{
						m_apAlarmrSetting[i] = new AlarmSetting3(apAlarmSettings[i]);
					}
				}
			}
		}
		
		public bool Save() 
		{
			
			bool bRet = true;
			try
			{
				lock(this)
				{
					
					// Refreshing from the recorders first means the file reflects the current
					// camera settings rather than whatever was last loaded.
					for (int i = 0; i < 128; i++)
					{
						m_apAlarmrSetting[i] = m_apAlarmRecorder[i].AlarmSetting;
					}
					
					doSerialize();
				}
			}
			catch (Exception)
			{
				bRet = false;
			}
			return bRet;
		}
		
		public bool Load() 
		{
			
			bool bRet = true;
			try
			{
				lock(this)
				{
					
					if (!fileExistCheck()) 
					{
						// This return still runs the finally block, which writes back the settings
						// that Save has just collected.
						Save();
						return bRet;
					}
					doDeserialize();
				}
			}
			catch (Exception)
			{
				bRet = false;
				// An unreadable file is overwritten with the recorders' current settings. Save
				// also puts those settings back into the array before the finally block assigns
				// them.
				Save(); 
			}
			finally
			{
				
				// This runs alike after success, after the early return and after a failure.
				for (int i = 0; i < 128; i++)
				{
					m_apAlarmRecorder[i].AlarmSetting = m_apAlarmrSetting[i];
				}
			}
			return bRet;
		}
		
		//  アラームレコーディング中
		public event AlarmRecordingEventHandler AlarmRecording;
		
		//  アラームレコーディング中止
		public event NoAlarmRecordingEventHandler NoAlarmRecording;
	}
}
