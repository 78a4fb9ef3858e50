/*
 * Holds the layout state that LayoutManager writes to and reads from the settings file: the
 * slot-to-composer map, the visible and internal page, and the quad type and display mode as ints.
 * Per-slot live modes ride along but are left out of this object's own serialization, so the
 * manager writes them as a separate envelope.
 */
using System;
using System.Runtime.Serialization.Formatters;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.LayoutManagement
{
	/// <summary>
	/// LayoutSetting クラスの概要です。
	/// </summary>
	[Serializable]
	public class LayoutSetting
	{
		int[] m_anLayoutID;					
		int m_nPage;           
		int m_nPageInternal;
		int m_nQuadType;
		int m_nDisplayMode;	
		/// <summary>
		/// Skipped by the formatter, so after deserialization this field is null; the formatter
		/// doesn't run the constructor.
		/// </summary>
		[NonSerialized]
		CameraLiveMode[] m_anCameraLiveMode;

		public LayoutSetting()
		{
			m_anLayoutID = new int[CameraManager.IPD_MAX_CAMERA_COUNT];
			m_anCameraLiveMode = new CameraLiveMode[CameraManager.IPD_MAX_CAMERA_COUNT];
			for(int i=0;i<CameraManager.IPD_MAX_CAMERA_COUNT;i++)
			{
				m_anLayoutID[i] = i;
				m_anCameraLiveMode[i] = CameraLiveMode.Jpeg;
			}
			m_nPage = 0;
			// These defaults matter only for an object made with new; doSerialize overwrites every
			// field before writing.
			m_nQuadType = (int)global::TALVATO.VASW50.NetworkRecorder.LayoutManagement.QuadType.QuadType1;
			m_nPageInternal = 0;
		}

		// レイアウトIDの取得プロパティ
		public int[] AnLayoutID
		{
			get
			{
				return m_anLayoutID;
			}
			set
			{
				m_anLayoutID = value;
			}
		}

		// 表示ページ プロパティ
		public int Page
		{
			get
			{
				return m_nPage;
			}
			set
			{
				m_nPage = value;
			}
		}

		// ２画面表示タイプ プロパティ
		public int QuadType
		{
			get
			{
				return m_nQuadType;
			}
			set
			{
				m_nQuadType = value;
			}
		}

		// ディスプレイ Mode プロパティ
		public int DisplayMode
		{
			get
			{
				return m_nDisplayMode;
			}
			set
			{
				m_nDisplayMode = value;
			}
		}

		// 内部ページ プロパティ
		public int PageInternal
		{
			get
			{
				return m_nPageInternal;
			}
			set
			{
				m_nPageInternal = value;
			}
		}

		// カメラのライブモード プロパティ
		public CameraLiveMode[] AnCameraLiveMode
		{
			get
			{
				return m_anCameraLiveMode;
			}
			set
			{
				m_anCameraLiveMode = value;
			}
		}
	}
}
