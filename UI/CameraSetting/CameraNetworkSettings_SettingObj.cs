/// <summary>
/// Plain data holders for the camera setting screens. ErrorDisplay pairs a checked flag with a
/// connection status. Three structs hold copies of check box states, combo box selections and
/// camera mode values. Four enums list integer values that rise from LineMin 0 to LineMax 989.
/// </summary>
public struct ErrorDisplay {
	public bool m_bChecked;
	public TALVATO.VASW50.NetworkRecorder.CameraManagement.ConnectionStatus m_Connectsts;
}

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting {
	/// <summary>
	/// Groups image mode, definition and display switch with the control values. Selected indexes
	/// are stored as int, while two selections are stored as object, so they hold whatever item the
	/// list contained.
	/// </summary>
	public struct CameraSettingBufferH264{
		public TALVATO.VASW50.NetworkRecorder.CameraManagement.ImageMode			m_imagemode;

		public TALVATO.VASW50.NetworkRecorder.CameraManagement.Definition	        m_Definition;
		public TALVATO.VASW50.NetworkRecorder.CameraManagement.DisplayModeSw		m_DispModeSw;

		public bool m_bCheckBox_EnableAudioH264_Checked;
		public bool m_bCheckBox_DFFC_checked;
		public int m_nComboBox6_SelectedIndex;
		public object m_nComboBox5_SelectedItem;
		public int m_nComboBox4_SelectedIndex;
		public object m_nComboBox2_SelectedItem;
		public bool m_bCheckBox_Multicast_Checked;
	}

	/// <summary>
	/// Keeps its own copies of combo boxes 2, 4, 5 and 6, so its values are separate from those in
	/// CameraSettingBufferH264.
	/// </summary>
	public struct AudioSettingBuffer {
		public TALVATO.VASW50.NetworkRecorder.CameraManagement.ImageMode m_imagemode;

		public int m_nComboBox3_SelectedIndex;
		public bool m_bCheckBox_AudioOutput_Checked;
		public int m_nComboBox6_SelectedIndex;
		public object m_nComboBox5_SelectedItem;
		public int m_nComboBox4_SelectedIndex;
		public object m_nComboBox2_SelectedItem;
		public object m_nComboBox1_SelectedItem;
        /// <summary>
        /// These two flags sit beside the selected items of combo boxes 1 and 2 but carry no index
        /// of their own.
        /// </summary>
        public bool bComboBox2;
        public bool bComboBox1;
	}

    public struct CameraSettingBufferJpeg {
        public CameraManagement.CameraModel             m_cameramodel;
        public CameraManagement.CameraModelCodec        m_CameraModelCodec;
        public CameraManagement.Definition              m_Definition;
        public CameraManagement.DisplayModeSw           m_DispModeSw;
        public bool                                     m_bCheckBox_Audio_Checked;
        public int                                      m_nComboBox3_SelectedIndex;
        public object                                   m_nComboBox2_SelectedItem;
        public object                                   m_nComboBox1_SelectedItem;
        public bool                                     m_bCheckBox_LiveRecAudio_Checked;
    };

	/// <summary>
	/// In every enum here the values rise strictly from LineMin to LineMax. This one and FrameH264
	/// have nine Line entries, and FrameJpeg and FrameNew have seven.
	/// </summary>
	public enum FrameAudio : int {
		LineMin = 0,
		Line01 = 76,
		Line02 = 280,
		Line03 = 380,
		Line04 = 474,
		Line05 = 572,
		Line06 = 662,
		Line07 = 752,
		Line08 = 792,
		Line09 = 880,
		LineMax = 989,
	}

	public enum FrameH264 : int {
		LineMin = 0,
		Line01 = 76,
		Line02 = 116,
		Line03 = 324,
		Line04 = 372,
		Line05 = 488,
		Line06 = 604,
		Line07 = 696,
		Line08 = 816,
		Line09 = 880,
		LineMax = 989,
	}

	public enum FrameJpeg : int {
		LineMin = 0,
		Line01 = 76,
		Line02 = 116,
		Line03 = 320,
		Line04 = 500,
		Line05 = 680,
		Line06 = 780,
		Line07 = 860,
		LineMax = 989,
	}

	public enum FrameNew : int {
		LineMin = 0,
		Line01 = 68,
		Line02 = 278,
		Line03 = 530,
		Line04 = 628,
		Line05 = 684,
		Line06 = 740,
		Line07 = 876,
		LineMax = 989,
	}
}
