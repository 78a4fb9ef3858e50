/*
 * Decides per camera whether the current local time falls in a recording schedule, and switches
 * that camera's live recorder on or off frame by frame. TimerRecorderManager builds 128
 * TimerRecorder objects wired to the layout's composers. Each recorder hooks its composer's
 * preprocess event, checks its TimerRecorderSetting with the manager's holiday flag and the drive
 * capacity, then starts or stops recording. The settings are saved and loaded together with the
 * holiday setting as one SOAP-serialized array.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;

namespace TALVATO.VASW50.NetworkRecorder.Recording
{
	/// <summary>
	/// スケジュール撮像 (タイマー録画) の設定 1 カメラ分。8 枠の開始・終了時刻、曜日、有効/無効と
	/// 「24 時間」(終日録画)。時・分は -1 が未設定。
	/// </summary>
	[Serializable]
	public class TimerRecorderSetting
	{
		public const int SlotCount = 8;

		private bool m_bOver24Checked = false;
		/// <summary>
		/// Hours and minutes start at -1, which IsScheduled treats as an unset slot.
		/// </summary>
		private int[] m_anStartHour = NewSlots();
		private int[] m_anStartMinute = NewSlots();
		private int[] m_anEndHour = NewSlots();
		private int[] m_anEndMinute = NewSlots();
		private bool[] m_abSetChecked = new bool[SlotCount];
		private Week[] m_anDay = new Week[SlotCount];

		private static int[] NewSlots()
		{
			int[] slots = new int[SlotCount];
			for (int i = 0; i < SlotCount; i++)
			{
				slots[i] = -1;
			}
			return slots;
		}

		public bool Over24Checked
		{
			get { return m_bOver24Checked; }
			set { m_bOver24Checked = value; }
		}
		/// <summary>
		/// The arrays are returned by reference, so callers change the setting in place.
		/// </summary>
		public int[] StartHour { get { return m_anStartHour; } }
		public int[] StartMinute { get { return m_anStartMinute; } }
		public int[] EndHour { get { return m_anEndHour; } }
		public int[] EndMinute { get { return m_anEndMinute; } }
		public bool[] SetChecked { get { return m_abSetChecked; } }
		public Week[] Day { get { return m_anDay; } }

		/// <summary>
		/// 現地時刻 now が録画時間帯か。「24 時間」なら終日。それ以外は、有効な枠のうち曜日が毎日か
		/// その日の曜日 (祝日は日曜日として扱う) で、開始 &lt;= 現在 &lt; 終了 の枠があれば真。
		/// </summary>
		public bool IsScheduled(DateTime now, bool holiday)
		{
			if (m_bOver24Checked)
			{
				return true;
			}
			// A holiday counts as Sunday. Other days cast DayOfWeek's number straight to Week, so
			// the two enums must share their numbering.
			Week today = holiday || now.DayOfWeek == DayOfWeek.Sunday ? Week.Sun : (Week)(int)now.DayOfWeek;
			int current = now.Hour * 60 + now.Minute;
			for (int i = 0; i < SlotCount; i++)
			{
				if (!m_abSetChecked[i] || (m_anDay[i] != Week.EveryDay && m_anDay[i] != today))
				{
					continue;
				}
				if (m_anStartHour[i] < 0 || m_anStartMinute[i] < 0 || m_anEndHour[i] < 0 || m_anEndMinute[i] < 0)
				{
					continue;
				}
				// Times compare as minutes since midnight. A 9:00 to 17:30 slot covers 540 to
				// 1049, so 17:30 itself is outside, and a slot whose end is not after its start
				// matches no minute.
				if (m_anStartHour[i] * 60 + m_anStartMinute[i] <= current && current < m_anEndHour[i] * 60 + m_anEndMinute[i])
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// 1 カメラのタイマー録画。カメラのコンポーザの画像ごとにスケジュールを調べ、時間帯の間だけ
	/// ライブ録画と同じ方法 (同じレートで JPEG を保存) で記録する。
	/// </summary>
	public class TimerRecorder
	{
		private TimerRecorderManager m_pManager;
		private TimerRecorderSetting m_pSetting = new TimerRecorderSetting();
		private LiveRecorder m_pRecorder;

		public TimerRecorder(int id, CameraManager cameramanager, VideoStorage storage, TimerRecorderManager manager)
		{
			m_pManager = manager;
			m_pRecorder = new LiveRecorder(id, cameramanager, storage);
		}

		public VideoComposer VideoComposer
		{
			get { return m_pRecorder.VideoComposer; }
			set
			{
				// The schedule is checked before the recorder sees the same frame.
				if (m_pRecorder.VideoComposer != null)
				{
					// Unhooking the previous composer keeps the schedule check to one per frame
					// when the composer is replaced.
					m_pRecorder.VideoComposer.ImagePreprocess -= new ImageUpdateEventHandler(m_pComposer_ImagePreprocess);
				}
				value.ImagePreprocess += new ImageUpdateEventHandler(m_pComposer_ImagePreprocess);
				m_pRecorder.VideoComposer = value;
			}
		}

		public TimerRecorderSetting TimerRecorderSetting
		{
			get { return m_pSetting; }
			set { m_pSetting = value; }
		}

		public bool Recording
		{
			get { return m_pRecorder.Recording; }
		}

		private void m_pComposer_ImagePreprocess(Camera sender, ImageUpdateEventArgs e)
		{
			// This runs for every frame, so recording starts within one frame of a slot opening.
			// It stops once the slot closes or the drive is no longer recordable.
			if (m_pSetting.IsScheduled(DateTime.Now, m_pManager.HolidaySetting.isHoliday) && WatchDriveCapacity.Instance.IsRecordable)
			{
				m_pRecorder.Start();
			}
			else
			{
				m_pRecorder.Stop();
			}
		}
	}

	/// <summary>
	/// タイマー録画 (128 カメラ) と祝日設定を管理する。設定は .\SettingFiles\TimerSetting.config に
	/// AlarmRecorderManager と同じく SoapFormatter で保存する。
	/// </summary>
	public class TimerRecorderManager
	{
		private const string TimerSettingFileName = ".\\SettingFiles\\TimerSetting.config";
		private TimerRecorder[] m_apTimerRecorder = new TimerRecorder[128];
		private HolidaySetting m_pHolidaySetting = new HolidaySetting();

		public TimerRecorderManager(LayoutManager layout, CameraManager cameramanager, VideoStorage storage)
		{
			for (int i = 0; i < 128; i++)
			{
				// Each recorder holds this manager, so it reads the current holiday setting,
				// including one replaced by Load.
				m_apTimerRecorder[i] = new TimerRecorder(i, cameramanager, storage, this);
				m_apTimerRecorder[i].VideoComposer = layout.GetVideoComposer(i);
			}
		}

		public TimerRecorder this[int index]
		{
			get { return m_apTimerRecorder[index]; }
		}

		public HolidaySetting HolidaySetting
		{
			get { return m_pHolidaySetting; }
		}

		public bool IsAllStopped
		{
			get
			{
				// True only when none of the 128 recorders is recording.
				foreach (TimerRecorder recorder in m_apTimerRecorder)
				{
					if (recorder.Recording)
					{
						return false;
					}
				}
				return true;
			}
		}

		public bool Save()
		{
			try
			{
				lock (this)
				{
					TimerRecorderSetting[] settings = new TimerRecorderSetting[128];
					for (int i = 0; i < 128; i++)
					{
						settings[i] = m_apTimerRecorder[i].TimerRecorderSetting;
					}
					// FileMode.Create truncates an existing file; the relative path resolves
					// against the working directory.
					using (Stream stream = new FileStream(TimerSettingFileName, FileMode.Create))
					{
						// The holiday setting comes first and the camera settings second; Load
						// reads the array back by those positions.
						new SoapFormatter().Serialize(stream, new object[] { m_pHolidaySetting, settings });
					}
				}
			}
			catch (Exception)
			{
				// Any failure, including a missing SettingFiles folder, is reported only as false.
				return false;
			}
			return true;
		}

		/// <summary>
		/// 無いファイルは今の設定で作る。読めないファイルは今の設定で書き直す。
		/// </summary>
		public bool Load()
		{
			if (!File.Exists(TimerSettingFileName))
			{
				// A missing file is created from the current settings and reported as loaded,
				// whatever Save returns.
				Save();
				return true;
			}
			try
			{
				lock (this)
				{
					object[] content;
					using (Stream stream = new FileStream(TimerSettingFileName, FileMode.Open))
					{
						content = (object[])new SoapFormatter().Deserialize(stream);
					}
					TimerRecorderSetting[] settings = (TimerRecorderSetting[])content[1];
					m_pHolidaySetting = (HolidaySetting)content[0];
					for (int i = 0; i < 128; i++)
					{
						m_apTimerRecorder[i].TimerRecorderSetting = settings[i];
					}
				}
			}
			catch (Exception)
			{
				// A file that cannot be read or cast is overwritten with the settings currently
				// held.
				Save();
				return false;
			}
			return true;
		}
	}
}
