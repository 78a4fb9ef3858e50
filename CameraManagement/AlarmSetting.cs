using System;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// カメラ警告設定オブジェクト
	/// </summary>
	[Serializable]
	public class AlarmSetting
	{
		/// <summary>
		/// Not set in the constructor, so alarm recording is off by default.
		/// </summary>
		bool					m_bEnabled;	// 警告記録の有無
		AlarmArea				m_nAlarmArea;						// 警告エリアサイズ

		//NOT PC time when track no operation (continue recording)
		AlarmDurationNotPC		m_nAlarmDurationNotPC;		// 警告記録時間(NOT PC)

		//PC time when track no operation (continue recording)
		AlarmDurationPC			m_nAlarmDurationPC;		// 警告記録時間(PC)
		
		//PC record fps (record without track operation) NTSC
		RatePC_NTSC				m_nRatePC_NTSC;		// 警告記録画像フレーム数(PC) NTSC
		
		//PC record fps (record without track operation) PAL
		RatePC_PAL				m_nRatePC_PAL;		// 警告記録画像フレーム数(PC) PAL
		
		//NOT PC record fps (continue recording) NTSC
		RateNotPC_NTSC			m_nRateNotPC_NTSC;		// 警告記録画像フレーム数(NOT PC) NTSC

		//NOT PC record fps (continue recording) PAL
		RateNotPC_PAL			m_nRateNotPC_PAL;		// 警告記録画像フレーム数(NOT PC) PAL

		Quality					m_nQuality;			// 警告記録画質
		RecordResolutionNTSC	m_nResolutionNTSC;								// 警告記録画像サイズ
		RecordResolutionPAL		m_nResolutionPAL;								// 警告記録画像サイズ

		/// <summary>
		/// 構築処理
		/// </summary>
		public AlarmSetting()
		{
			// These defaults apply to every level, because the derived constructors chain to this
			// one before copying.
			m_nAlarmArea = AlarmArea.Max;
			m_nAlarmDurationNotPC = AlarmDurationNotPC.NotPC_Default;
			m_nAlarmDurationPC = AlarmDurationPC.PC_Default;
			// The PC rates default lower than the NOT PC rates, which default to the full NTSC or
			// PAL frame rate.
			m_nRatePC_NTSC = RatePC_NTSC.NTSC_3fps;
			m_nRatePC_PAL  = RatePC_PAL.PAL_3fps;
			m_nRateNotPC_NTSC = RateNotPC_NTSC.NTSC_30fps;
			m_nRateNotPC_PAL = RateNotPC_PAL.PAL_25fps;
			m_nQuality = CameraManagement.Quality.Enhanced;
			m_nResolutionNTSC = RecordResolutionNTSC.Resolution_720x240;
			m_nResolutionPAL = RecordResolutionPAL.Resolution_720x286;;
		}

		/// <summary>
		/// 警告記録の有無
		/// </summary>
		public bool Enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; }
		}

		/// <summary>
		/// 警告エリアサイズ
		/// </summary>
		public AlarmArea AlarmArea
		{
			get { return m_nAlarmArea; }
			set { m_nAlarmArea = value; }
		}

		/// <summary>
		/// 警告時間(NOT PC time)
		/// </summary>
		public AlarmDurationNotPC AlarmDurationNotPC
		{
			get { return m_nAlarmDurationNotPC; }
			set { m_nAlarmDurationNotPC = value; }
		}

		/// <summary>
		/// 警告時間(PC time)
		/// </summary>
		public AlarmDurationPC AlarmDurationPC
		{
			get { return m_nAlarmDurationPC; }
			set { m_nAlarmDurationPC = value; }
		}

		/// <summary>
		/// 警告記録画像フレーム数(PC record fps)NTSC
		/// </summary>
		public RatePC_NTSC RatePC_NTSC
		{
			get { return m_nRatePC_NTSC; }
			set { m_nRatePC_NTSC = value; }
		}

		/// <summary>
		/// 警告記録画像フレーム数(PC record fps)PAL
		/// </summary>
		public RatePC_PAL RatePC_PAL
		{
			get { return m_nRatePC_PAL; }
			set { m_nRatePC_PAL = value; }
		}

		/// <summary>
		/// 警告記録画像フレーム数(NOT PC record fps)NTSC
		/// </summary>
	 	public RateNotPC_NTSC RateNotPC_NTSC
		{
			get { return m_nRateNotPC_NTSC; }
			set { m_nRateNotPC_NTSC = value; }
		}

		/// <summary>
		/// 警告記録画像フレーム数(NOT PC record fps)PAL
		/// </summary>
		public RateNotPC_PAL RateNotPC_PAL
		{
			get { return m_nRateNotPC_PAL; }
			set { m_nRateNotPC_PAL = value; }
		}

		/// <summary>
		/// 警告記録画質
		/// </summary>
		public Quality Quality
		{
			get { return m_nQuality; }
			set { m_nQuality = value; }
		}

		/// <summary>
		/// 警告記録画像サイズ
		/// </summary>
		public RecordResolutionNTSC ResolutionNTSC
		{
			get { return m_nResolutionNTSC; }
			set { m_nResolutionNTSC = value; }
		}

		public RecordResolutionPAL ResolutionPAL
		{
			get { return m_nResolutionPAL; }
			set { m_nResolutionPAL = value; }
		}

		/// <summary>
		/// アラーム記録に音声記録あり
		/// VE-1 でのみ使用します
		/// VASR2.0はALARM.aszを使っているのでこのメンバを持っていません。
		/// </summary>
		public virtual bool EnableAudioAlarmRec
		{
			// In the base class the getter always returns false and the setter discards the value.
			// Writing it has an effect only on AlarmSetting2 or later.
			get {return false;}
			set {}
		}

		// プリアラーム
		public virtual int PreAlarm
		{
			// Always 0 here, and writes are ignored. Only AlarmSetting3 stores a value.
			get {return 0;}
			set {}
		}

		/// <summary>
		/// Same as PreAlarm: a fixed 0 and an ignored setter until AlarmSetting3.
		/// </summary>
		public virtual int ContentEx
		{
			get {return 0;}
			set {}
		}

	}

	/// <summary>
	/// The fields of each level are serialized. Renaming or retyping a field changes what older
	/// saved settings map onto.
	/// </summary>
	[Serializable]
	public class AlarmSetting2 : AlarmSetting
	{
		/// <summary>
		/// Starts false so a new or converted object records no audio unless set.
		/// </summary>
		bool m_bEnableAudioAlarmRec = false;
		/// <summary>
		/// デフォルト構築
		/// </summary>
		public AlarmSetting2():base()
		{
		}

		/// <summary>
		/// AlarmSettingからのコンバート構築
		/// </summary>
		/// <param name="alarmSetting">コンバート元のオブジェクト</param>
		public AlarmSetting2(AlarmSetting alarmSetting)
		{
			// The copy goes through the properties. Any future stored field added to AlarmSetting
			// must also be copied here and in both AlarmSetting3 constructors.
			this.Enabled = alarmSetting.Enabled;
			this.AlarmArea = alarmSetting.AlarmArea;
			this.AlarmDurationNotPC = alarmSetting.AlarmDurationNotPC;
			this.AlarmDurationPC = alarmSetting.AlarmDurationPC;
			this.RatePC_NTSC = alarmSetting.RatePC_NTSC;
			this.RatePC_PAL = alarmSetting.RatePC_PAL;
			this.RateNotPC_NTSC = alarmSetting.RateNotPC_NTSC;
			this.RateNotPC_PAL = alarmSetting.RateNotPC_PAL;
			this.Quality = alarmSetting.Quality;
			this.ResolutionNTSC = alarmSetting.ResolutionNTSC;
			this.ResolutionPAL = alarmSetting.ResolutionPAL;
		}

		/// <summary>
		/// アラーム記録に音声記録あり
		/// </summary>
		public override bool EnableAudioAlarmRec
		{
			get{return m_bEnableAudioAlarmRec;}
			set{m_bEnableAudioAlarmRec = value;}
		}
	}

	[Serializable]
	public class AlarmSetting3 : AlarmSetting2
	{
		// プリアラームセットは AlarmSetting2クラスにはないので保持しておく
 		int m_nPreAlarm = 0;
		/// <summary>
		/// Holds an int with no range check. Any value passes through unchanged.
		/// </summary>
		int m_nContentEx = 0;

		/// <summary>
		/// デフォルト構築
		/// </summary>
		public AlarmSetting3():base()
		{
		}

		/// <summary>
		/// AlarmSettingからのコンバート構築
		/// </summary>
		/// <param name="alarmSetting">コンバート元のオブジェクト</param>
		public AlarmSetting3(AlarmSetting alarmSetting)
		{
			// The implicit base() call has already set the base defaults, so any value not copied
			// here keeps its default. PreAlarm and ContentEx always start at 0 after conversion.
			this.Enabled = alarmSetting.Enabled;
			this.AlarmArea = alarmSetting.AlarmArea;
			this.AlarmDurationNotPC = alarmSetting.AlarmDurationNotPC;
			this.AlarmDurationPC = alarmSetting.AlarmDurationPC;
			this.RatePC_NTSC = alarmSetting.RatePC_NTSC;
			this.RatePC_PAL = alarmSetting.RatePC_PAL;
			this.RateNotPC_NTSC = alarmSetting.RateNotPC_NTSC;
			this.RateNotPC_PAL = alarmSetting.RateNotPC_PAL;
			this.Quality = alarmSetting.Quality;
			this.ResolutionNTSC = alarmSetting.ResolutionNTSC;
			this.ResolutionPAL = alarmSetting.ResolutionPAL;
			// A plain AlarmSetting has no stored audio flag, so it is set false rather than read
			// from the source.
			this.EnableAudioAlarmRec = false;
		}

		/// <summary>
		/// AlarmSetting2からのコンバート構築
		/// </summary>
		/// <param name="alarmSetting">コンバート元のオブジェクト</param>
		public AlarmSetting3(AlarmSetting2 alarmSetting)
		{
			// Overload resolution picks this constructor only when the argument's static type is
			// AlarmSetting2 or AlarmSetting3. An AlarmSetting2 held in an AlarmSetting variable
			// goes to the other constructor, and its audio flag is dropped.
			this.Enabled = alarmSetting.Enabled;
			this.AlarmArea = alarmSetting.AlarmArea;
			this.AlarmDurationNotPC = alarmSetting.AlarmDurationNotPC;
			this.AlarmDurationPC = alarmSetting.AlarmDurationPC;
			this.RatePC_NTSC = alarmSetting.RatePC_NTSC;
			this.RatePC_PAL = alarmSetting.RatePC_PAL;
			this.RateNotPC_NTSC = alarmSetting.RateNotPC_NTSC;
			this.RateNotPC_PAL = alarmSetting.RateNotPC_PAL;
			this.Quality = alarmSetting.Quality;
			this.ResolutionNTSC = alarmSetting.ResolutionNTSC;
			this.ResolutionPAL = alarmSetting.ResolutionPAL;
			this.ResolutionPAL = alarmSetting.ResolutionPAL;
			// Only the audio flag is read from an AlarmSetting2 member. PreAlarm and ContentEx are
			// not copied and stay 0 even if the source is an AlarmSetting3.
			this.EnableAudioAlarmRec = alarmSetting.EnableAudioAlarmRec;

		}

		// ｐリアラーム
		public override int PreAlarm
		{
			get {return m_nPreAlarm;}
			set {m_nPreAlarm = value;}
		}
		public override int ContentEx
		{
			get {return m_nContentEx;}
			set {m_nContentEx = value;}
		}
	}
}
