/*
 * Maps the recorder's display slots to cameras and pages them across single, 2x2, 3x3 and 4x4
 * views. Each slot owns a VideoComposer bound to camera i and a VideoSelector bound to player i.
 * SetLayout points slot i's selector at the composer named by the layout ID array, then
 * CountupMaxPage rebuilds, per view mode, which pages show at least one enabled camera. Pages are
 * counted two ways: the internal page index counts every page of the mode, while Page counts only
 * enabled pages, and AgreePage converts internal to visible. Per-slot live modes feed a per-camera
 * H264 count, and Save and Load keep layout, page state and live modes in a SOAP file.
 */
using System;
using System.Runtime.Serialization.Formatters.Soap;
using System.IO;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.LayoutManagement
{
	/// <summary>
	/// LayoutManager クラスの概要です。
	/// </summary>
	public partial class LayoutManager
	{
		/// <summary>
		/// A relative path, so it resolves against the process's current directory; the
		/// SettingFiles folder must already exist, since only the file is ever created here.
		/// </summary>
		private const string SettingFileName = @".\SettingFiles\LayoutSetting.config";
		/// <summary>
		/// Closing tag of one SOAP envelope; doDeserialize splits the file on it and appends it
		/// back to each piece, because Split drops the separator.
		/// </summary>
		private const string SoapEnvelopeEnd = "</SOAP-ENV:Envelope>";


		private CameraManager           m_pCameraManager;
		/// <summary>
		/// Indexed by slot; composer i stays bound to camera i for its whole life, and selector i
		/// is re-pointed at whichever composer the layout assigns.
		/// </summary>
		private readonly VideoComposer[] m_apVideoComposer = new VideoComposer[CameraManager.IPD_MAX_CAMERA_COUNT];
		private readonly VideoSelector[] m_apVideoSelector = new VideoSelector[CameraManager.IPD_MAX_CAMERA_COUNT];

		private DisplayMode m_nDisplayMode;
		/// <summary>
		/// Visible page: 0-based position among the enabled pages of the current mode.
		/// </summary>
		private int     m_nPage;
		/// <summary>
		/// Internal page: 0-based index over all pages of the current mode, disabled ones included;
		/// in One mode it equals the slot index. The DisplayMode setter briefly holds it 1-based.
		/// </summary>
		private int     m_nPageInternal;

		private QuadType m_nQuadType = QuadType.QuadType2;

		private int m_nMaxPageCount;

		/// <summary>
		/// m_anLayoutID[slot] is the index of the composer, and so of the camera, shown in that
		/// slot; it starts as the identity mapping.
		/// </summary>
		private int[] m_anLayoutID = new int[CameraManager.IPD_MAX_CAMERA_COUNT];
		private CameraLiveMode[] m_anCameraLiveMode = new CameraLiveMode[CameraManager.IPD_MAX_CAMERA_COUNT];

		// ページの差を埋めて、リンクが外れないようにするための変数
		private int nPageDif = 0;

		// 各カメラのH264ライブ中の数
		private int[] m_nH264LiveCount = new int[CameraManager.IPD_MAX_CAMERA_COUNT];

		// レイアウト変更中は true に。
		private bool m_bLayoutChanging = false;

		/// <summary>
		/// Per mode, the internal indices of enabled pages in ascending order, so an entry's
		/// position is its visible page number; the bool arrays below flag each internal page.
		/// CountupPages rebuilds both.
		/// </summary>
		private System.Collections.ArrayList m_alAgreePageOne = new System.Collections.ArrayList(CameraManager.IPD_MAX_CAMERA_COUNT);
		private System.Collections.ArrayList m_alAgreePageTwoByTwo = new System.Collections.ArrayList(CameraManager.IPD_MAX_CAMERA_COUNT/4);
		/// <summary>
		/// Sized by 8 rather than 9 because two 3x3 pages, of 9 and 7 slots, cover each 16 slots.
		/// </summary>
		private System.Collections.ArrayList m_alAgreePageThreeByThree = new System.Collections.ArrayList(CameraManager.IPD_MAX_CAMERA_COUNT/8);
		private System.Collections.ArrayList m_alAgreePageFourByFour = new System.Collections.ArrayList(CameraManager.IPD_MAX_CAMERA_COUNT/16);
		private bool[] m_bEnabledPageOne = new bool[CameraManager.IPD_MAX_CAMERA_COUNT];
		private bool[] m_bEnabledPageTwoByTwo = new bool[CameraManager.IPD_MAX_CAMERA_COUNT/4];
		private bool[] m_bEnabledPageThreeByThree = new bool[CameraManager.IPD_MAX_CAMERA_COUNT/8];
		private bool[] m_bEnabledPageFourByFour = new bool[CameraManager.IPD_MAX_CAMERA_COUNT/16];

		/// <summary>
		/// Filled from the manager's fields by doSerialize; doDeserialize replaces it with the
		/// object read from the file.
		/// </summary>
		private LayoutSetting layoutSetting = new LayoutSetting();

		/// <summary>
		/// Selectors get their player here but no composer, so SetLayout (directly or through Load)
		/// must run before SetCameraLiveMode, which dereferences the selector's composer.
		/// </summary>
		public LayoutManager(CameraManager cameramanager, PlayerManager playermanager)
		{
			m_pCameraManager = cameramanager;
			for(int i=0;i<CameraManager.IPD_MAX_CAMERA_COUNT;i++)
			{
				m_apVideoComposer[i] = new VideoComposer();
				m_apVideoSelector[i] = new VideoSelector();
				m_anLayoutID[i] = i;
				m_anCameraLiveMode[i] = CameraLiveMode.Jpeg;
				m_apVideoComposer[i].Camera = cameramanager[i];
				m_apVideoSelector[i].Player = playermanager[i];
				m_nH264LiveCount[i] = -1;	// 数が明白になるまでは 0 とは区別する！
			}
		}

		// レイアウトIDの取得プロパティ
		public int[] AnLayoutId
		{
			// Returns the live array, not a copy; writing into it changes the mapping without
			// rebinding selectors or rebuilding page tables.
			get
			{
				return m_anLayoutID;
			}
		}

		// レイアウトIDの設定プロパティ
		public void SetLayout(int[] anLayoutID)
		{
			// レイアウト変更中のフラグを立てる
			m_bLayoutChanging = true;

			// anLayoutID needs at least IPD_MAX_CAMERA_COUNT entries, each a valid composer index.
			// Assigning a selector's composer raises VideoComposerChanged and pushes that camera's
			// latest frame.
			for(int i=0;i<CameraManager.IPD_MAX_CAMERA_COUNT;i++)
			{
				m_anLayoutID[i] = anLayoutID[i];
				m_apVideoSelector[i].VideoComposer = m_apVideoComposer[m_anLayoutID[i]];
			}

			// Page tables depend on which camera each slot shows, so they are rebuilt after every
			// remap.
			CountupMaxPage();

			// レイアウト変更中のフラグをおろす
			m_bLayoutChanging = false;
		}

		// カメラのライブモード取得
		public CameraLiveMode GetCameraLiveMode(int index)
		{
			return m_anCameraLiveMode[index];
		}

		// カメラのライブモードセット
		public void SetCameraLiveMode(int index, CameraLiveMode LiveMode)
		{
			// Serializes live-mode changes; Save and Load take the same lock.
			lock(this)
			{
				// Counts are kept per camera ID, not per slot, so slots showing the same camera
				// share one count; IDs must lie in 0..IPD_MAX_CAMERA_COUNT-1.
				int           id = m_apVideoSelector[index].VideoComposer.Camera.ID;

				// H264ライブ中のモードに変わろうとしていた場合で、H264ライブ中の接続数が上限を満たしていた時は
				// そのモードにはならずそのまま帰ります。
				if(m_anCameraLiveMode[index]==CameraLiveMode.Jpeg && LiveMode!=CameraLiveMode.Jpeg)
				{
					// Only the Jpeg-to-other change is refused: when any enabled slot already
					// streams this camera in a non-Jpeg mode, or while SetLayout runs. Returning
					// to Jpeg or moving between non-Jpeg modes is never refused.
					if(m_nH264LiveCount[id]>0 || m_bLayoutChanging)
						return;
				}
					

				m_anCameraLiveMode[index] = LiveMode;

				// 現在の、D1LIVE中の数を算出
				int nLiveCount = 0;
				// Marked unknown during the recount, which applies the same rule as
				// H264_GetLiveCount(int).
				m_nH264LiveCount[id] = -1;
				for(int j=0;j<CameraManager.IPD_MAX_CAMERA_COUNT;j++)
				{
					if( m_apVideoSelector[j].VideoComposer != null &&
						m_apVideoSelector[j].VideoComposer.Camera.Enabled &&
						m_apVideoSelector[j].VideoComposer.Camera.ID == id && m_anCameraLiveMode[j]!=CameraLiveMode.Jpeg)
					{
						nLiveCount++;
					}
				}
				m_nH264LiveCount[id] = nLiveCount;

			}
		}

		// VideoComposer 取得プロパティ
		public VideoComposer GetVideoComposer(int index)
		{
			return m_apVideoComposer[index];
		}

		// VideoSelector 取得プロパティ
		public VideoSelector GetVideoSelector(int index)
		{
			return m_apVideoSelector[index];
		}

		public bool Save()
		{
			bool returnValue = true;
			try
			{
				lock(this)
				{
					doSerialize();
				}
			}
			catch(Exception /*ex*/)
			{
				// Any exception, such as an I/O error, is swallowed and reported only as false.
				returnValue = false;
			}
			return returnValue;
		}
		
		/// <summary>
		/// Whatever the outcome, the layout in memory is then reapplied through SetLayout, which
		/// rebinds selectors and rebuilds page tables that the raw restore leaves alone.
		/// </summary>
		public bool Load()
		{
			bool returnValue = true;

			// A missing file is created empty and Save fills it with the current in-memory state;
			// this counts as success.
			if(!fileExistCheck())
				Save();
			else
			{
				try
				{
					lock(this)
					{
						doDeserialize();
					}
				}
				catch(Exception /*ex*/)
				{
					// An unreadable file is overwritten with the current state, including any
					// fields restored before the failure, and false is returned.
					Save();
					returnValue = false;
				}
			}
			// レイアウトのセット　カメラ数が少ないと、次のページが真っ黒になるので注意
			SetLayout(m_anLayoutID);

			return returnValue;
		}

		// ファイルの存在、あるいはアクセス可能チェック
		private bool fileExistCheck()
		{
			if( File.Exists(SettingFileName) )
				return true;		// ファイルは存在した

			// Creates a zero-length file so the following Save has a target; the handle is closed
			// at once.
			FileStream file = File.Create( SettingFileName );

 			// ファイル変数の消去
			file.Close();

			return false;			// ファイルは無かった
		}

		// 予め作成していた、レイアウトセッティングのオブジェクトを
		// コンフィグファイルにシリアライズ（ディスクへ突っ込み）
		private void doSerialize()
		{
			SoapFormatter formatter = new SoapFormatter();
			// FileMode.Create truncates, so a successful save leaves exactly the two envelopes
			// written below.
			using( Stream stream = new FileStream( SettingFileName, FileMode.Create) )
			{
				// Shares the manager's array instead of copying it.
				layoutSetting.AnLayoutID = this.m_anLayoutID;
				layoutSetting.Page = this.m_nPage;     
				layoutSetting.PageInternal = this.m_nPageInternal;
				layoutSetting.QuadType = (int)this.m_nQuadType;
				layoutSetting.DisplayMode = (int)this.m_nDisplayMode;
				formatter.Serialize(stream, layoutSetting);
				// The live modes are NonSerialized in LayoutSetting, so they are written as a
				// second envelope holding only the array.
				layoutSetting.AnCameraLiveMode = m_anCameraLiveMode;
				formatter.Serialize(stream, layoutSetting.AnCameraLiveMode);
			}
		}

		// コンフィグファイルからシリアライズしたレイアウトセッティングのオブジェクトを取り出す
		private void doDeserialize()
		{
			SoapFormatter formatter = new SoapFormatter();
			// The file holds two SOAP envelopes; Mono's SoapFormatter reads a stream as one XML
			// document, so each envelope is read from a stream of its own.
			string[] envelopes = File.ReadAllText(SettingFileName).Split(new string[] { SoapEnvelopeEnd }, StringSplitOptions.None);
			// envelopes[0] is the LayoutSetting envelope, with its closing tag restored.
			using( Stream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(envelopes[0] + SoapEnvelopeEnd)) )
			{
				// Fields go straight into the manager; page tables are rebuilt later by Load's
				// SetLayout.
				layoutSetting = (LayoutSetting)formatter.Deserialize(stream);
				this.m_anLayoutID   = layoutSetting.AnLayoutID;		
				this.m_nPage        = layoutSetting.Page;			
				this.m_nPageInternal= layoutSetting.PageInternal;
				this.m_nQuadType    = (QuadType)layoutSetting.QuadType;
				this.m_nDisplayMode = (DisplayMode)layoutSetting.DisplayMode;
				try
				{
					// If the text after the first envelope isn't valid XML, the XmlException is
					// ignored and the array stays null, because the formatter doesn't run
					// LayoutSetting's constructor.
					layoutSetting.AnCameraLiveMode = (CameraLiveMode[])formatter.Deserialize(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(envelopes[1] + SoapEnvelopeEnd)));
				}
				catch( System.Xml.XmlException /*e*/ )
				{
				}
				// All slots fall back to Jpeg when no live modes were read.
				if(layoutSetting.AnCameraLiveMode == null)
				{
					layoutSetting.AnCameraLiveMode = new CameraLiveMode[CameraManager.IPD_MAX_CAMERA_COUNT];
					for(int i=0; i < CameraManager.IPD_MAX_CAMERA_COUNT; i++)
					{
						layoutSetting.AnCameraLiveMode[i] = CameraLiveMode.Jpeg;
					}
				}
				m_anCameraLiveMode = layoutSetting.AnCameraLiveMode;
			}
		}

		// 指定のディスプレイページから、1画面表示時のページ番号に変換
		private int ChgPageOneToNine(int page_internal)
		{
			int page;
			// Takes and returns 1-based numbers. Even 3x3 page p covers slots p*8..p*8+8 and odd
			// page p covers p*8+1..p*8+7, so dividing by 8 gives the page, except for the ninth
			// slot of each 16, which belongs to the 9-slot page before it. Example: slot 9
			// (0-based 8) gives 8/8+1=2, and 8%16==8 lowers it to 1; slot 10 gives 2.
			page = (page_internal-1)/8 + 1;
			if(((page_internal-1)%16)==8) page--;
			return page;
		}

		// ディスプレイＭｏｄｅ プロパティ
		public DisplayMode DisplayMode
		{
			get
			{
				return m_nDisplayMode;
			}
			set
			{
				// The new page is the new mode's page holding the first slot of the old page, or
				// the old slot when coming from One; it is then mapped to a visible page.
				if(m_nDisplayMode != value)
				{
					// Makes the internal page 1-based for the formulas below; Page's setter
					// replaces it at the end.
					m_nPageInternal++;

					DisplayMode prev_mode = m_nDisplayMode;
					m_nDisplayMode = value;

					// Rebuilds the tables first so AgreePage at the end searches the new mode's
					// list.
					CountupMaxPage();

					int nPage = 0;

					switch(prev_mode)
					{
						case DisplayMode.One:
							switch(value)
							{
								case DisplayMode.One:
									break;
								case DisplayMode.TwoByTwo:
									switch(this.QuadType)
									{
										case QuadType.QuadType1:
											// QuadType1 pages tile a 4-wide grid in 2x2 blocks:
											// page 0 holds slots 0,1,4,5, page 1 holds 2,3,6,7,
											// page 2 holds 8,9,12,13. Example: slot 6 (1-based 7)
											// gives 3%2 + (0+1)*2 - 1 = 2, which is 0-based page
											// 1.
											nPage = ((m_nPageInternal-1)/2) % 2 + (((m_nPageInternal-1)/8)+1)*2 - 1;
											break;
										case QuadType.QuadType2:
											// QuadType2 pages are four consecutive slots; (n+3)/4
											// rounds n/4 up.
											nPage = (m_nPageInternal+3)/4;
											break;
									}
									break;
								case DisplayMode.ThreeByThree:
									nPage = ChgPageOneToNine(m_nPageInternal); 
									break;
								case DisplayMode.FourByFour:
									nPage = (m_nPageInternal-1)/16+1;
									break;
							}
							break;
						case DisplayMode.TwoByTwo:
							switch(value)
							{
								case DisplayMode.One:
									switch(this.QuadType)
									{
										case QuadType.QuadType1:
											// Gives the first slot of a QuadType1 page. Example:
											// 1-based page 2 gives 0*8+1+(3%2)*2 = 3, slot 2.
											nPage = (m_nPageInternal-1)/2*8+1+((m_nPageInternal+1)%2)*2;
											break;
										case QuadType.QuadType2:
											nPage = (m_nPageInternal-1)*4+1;
											break;
									}
									break;
								case DisplayMode.ThreeByThree:
									switch(this.QuadType)
									{
										case QuadType.QuadType1:
											nPage = (m_nPageInternal-1)/2*8+1+((m_nPageInternal+1)%2)*2;
											break;
										case QuadType.QuadType2:
											nPage = (m_nPageInternal-1)*4+1;
											break;
									}
									// Goes through the 2x2 page's first slot, then to the 3x3 page
									// holding it.
									nPage = ChgPageOneToNine(nPage);
									break;
								case DisplayMode.FourByFour:
									nPage = (m_nPageInternal-1)/4+1;
									break;
							}
							break;
						case DisplayMode.ThreeByThree:
							switch(value)
							{
								case DisplayMode.One:
									nPage = (m_nPageInternal - 1)*8+1;
									// Odd 3x3 pages start one slot later. Example: 1-based page 2
									// gives 9, raised to 10, which is slot 9.
									if(((nPage - 1) % 16)==8)
										++nPage;
									break;
								case DisplayMode.TwoByTwo:
									nPage = (m_nPageInternal-1)*2+1;
									break;
								case DisplayMode.FourByFour:
									nPage = (m_nPageInternal-1)/2+1;
									break;
							}
							break;
						case DisplayMode.FourByFour:
							switch(value)
							{
								case DisplayMode.One:
									nPage = (m_nPageInternal - 1)*16+1;
									break;
								case DisplayMode.TwoByTwo:
									nPage = (m_nPageInternal-1)*4+1;
									break;
								case DisplayMode.ThreeByThree:
									nPage = (m_nPageInternal-1)*2+1;
									break;
							}
							break;
					}

					// nPage is 1-based; AgreePage falls back to visible page 0 when that internal
					// page is disabled.
					Page = AgreePage(nPage-1);
				}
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
				// Converts a visible page into an internal page by skipping disabled pages.
				// Example: with enabled internal pages 0, 2 and 3, value 1 stops at internal page
				// 2.
				int new_page = value;

				if(value<0)
				{
					new_page = 0;
					m_nPageInternal = 0;
				}

				// A negative value, no enabled page, or a value past the count from the last
				// CountupMaxPage restarts at the first enabled page.
				if(m_nMaxPageCount==0 || value > m_nMaxPageCount)
				{
					new_page = 0;
					m_nPageInternal = 0;
				}

				switch(m_nDisplayMode)
				{
					case DisplayMode.One:
						for(int i=0;i<CameraManager.IPD_MAX_CAMERA_COUNT;i++)
						{
							if(m_bEnabledPageOne[i])
							{
								new_page--;
								if(new_page<0)
								{
									m_nPageInternal = i;
									break;
								}
							}
						}
						break;
					case DisplayMode.TwoByTwo:
						for(int i=0;i<CameraManager.IPD_MAX_CAMERA_COUNT/4;i++)
						{
							if(m_bEnabledPageTwoByTwo[i])
							{
								new_page--;
								if(new_page<0)
								{
									m_nPageInternal = i;
									break;
								}
							}
						}
						break;
					case DisplayMode.ThreeByThree:
						for(int i=0;i<CameraManager.IPD_MAX_CAMERA_COUNT/8;i++)
						{
							if(m_bEnabledPageThreeByThree[i])
							{
								new_page--;
								if(new_page<0)
								{
									m_nPageInternal = i;
									break;
								}
							}
						}
						break;
					case DisplayMode.FourByFour:
						for(int i=0;i<CameraManager.IPD_MAX_CAMERA_COUNT/16;i++)
						{
							if(m_bEnabledPageFourByFour[i])
							{
								new_page--;
								if(new_page<0)
								{
									m_nPageInternal = i;
									break;
								}
							}
						}
						break;
				}

				m_nPage = value;
			}
		}

		// レイアウトIDからページへ変換
		public int SeekPageByLayout(int nLayoutID)
		{
			// Gives the visible One-mode page of a slot: -1 when the slot's camera is disabled,
			// otherwise the number of enabled slots before it. Example: slots 0 and 2 enabled and
			// 1 disabled give 1 for slot 2.
			CountupMaxPage();

			int page = 0;

			if(!m_bEnabledPageOne[nLayoutID])
				return -1;

			for(int i=0;i<nLayoutID;i++)
			{
				if(m_bEnabledPageOne[i])
				{
					page ++;
				}
			}

			return page;
		}

		// 現在の状態から、現在表示のページに合致する LayoutID群を返す
		public int[] GetLayout()
		{
			// Slot indices of the current internal page, grouped as in GetPageSlots; null for an
			// unrecognised mode.
			int[] ret = null;

			int i;

			switch(m_nDisplayMode)
			{
				case DisplayMode.One:
					ret = new int[]{m_nPageInternal};
					break;
				case DisplayMode.TwoByTwo:
					ret = new int[4];
					switch(m_nQuadType)
					{
						case QuadType.QuadType1:
							int nPage = m_nPageInternal/2*8+m_nPageInternal%2*2;
							ret[0] = nPage;
							ret[1] = nPage + 1;
							ret[2] = nPage + 4;
							ret[3] = nPage + 5;
							break;
						case QuadType.QuadType2:
							for(i=0;i<4;i++)
								ret[i] = m_nPageInternal*4 + i;
							break;
					}
					break;
				case DisplayMode.ThreeByThree:
					// Even pages hold 9 slots and odd pages the 7 that follow, so two pages cover
					// each 16 slots.
					if(m_nPageInternal%2==0)
					{
						ret = new int[9];
						for(i=0;i<9;i++)
							ret[i] = m_nPageInternal*8 + i;
					}
					else
					{
						ret = new int[7];
						for(i=0;i<7;i++)
							ret[i] = m_nPageInternal*8 + 1 + i;
					}
					break;
				case DisplayMode.FourByFour:
					ret = new int[16];
					for(i=0;i<16;i++)
						ret[i] = m_nPageInternal*16 + i;
					break;
			}

			return ret;
		}

		// 現在の表示レイアウトの時のページ番号を入力ページ番号から算出
		public int AgreePage(int inpage)
		{
			// Inverse of the agree lists: turns an internal page into its visible position. A
			// disabled or out-of-range page gives 0, the same as the first page.
			int returnvalue;
			switch(m_nDisplayMode)
			{
				case DisplayMode.One:
					returnvalue = m_alAgreePageOne.IndexOf(inpage);
					break;
				case DisplayMode.TwoByTwo:
					returnvalue = m_alAgreePageTwoByTwo.IndexOf(inpage);
					break;
				case DisplayMode.ThreeByThree:
					returnvalue = m_alAgreePageThreeByThree.IndexOf(inpage);
					break;
				case DisplayMode.FourByFour:
					returnvalue = m_alAgreePageFourByFour.IndexOf(inpage);
					break;
				default:
					returnvalue = 0;
					break;
			}

			if(returnvalue==-1)
				returnvalue = 0;

			return returnvalue;
		}


		// ２画面表示タイプ プロパティ
		public QuadType QuadType
		{
			get
			{
				return m_nQuadType;
			}
			set
			{
				// The 2x2 slot grouping depends on the quad type, so the tables are rebuilt.
				m_nQuadType = value;
				CountupMaxPage();
			}
		}

		// H264｜の現在のライブ数の取得
		public int H264_GetLiveCount(int CameraID, bool check)
		{
			// -1 means this camera was never counted. With check true or no count yet, a fresh
			// count is returned, but the cache isn't updated.
			if(check || m_nH264LiveCount[CameraID]==-1)
				return H264_GetLiveCount(CameraID);
			else
				return m_nH264LiveCount[CameraID];
		}

		// H264｜の現在のライブ数の取得
		public int H264_GetLiveCount(int CameraID)
		{
			// Counts slots whose composer shows this camera ID, enabled, in a non-Jpeg mode; a
			// camera shown in several slots counts once per slot.
			int nCount = 0;
			for(int j=0;j<CameraManager.IPD_MAX_CAMERA_COUNT;j++)
			{
				if( m_apVideoSelector[j].VideoComposer != null &&
					m_apVideoSelector[j].VideoComposer.Camera.Enabled &&
					m_apVideoSelector[j].VideoComposer.Camera.ID == CameraID && m_anCameraLiveMode[j]!=CameraLiveMode.Jpeg)
				{
					nCount++;
				}
			}
			return nCount;
		}

		// JPEG｜の現在のライブ数の取得
		public int Jpeg_GetLiveCount(int CameraID)
		{
			// The same count for slots in Jpeg mode.
			int nCount = 0;
			for(int j=0;j<CameraManager.IPD_MAX_CAMERA_COUNT;j++)
			{
				if( m_apVideoSelector[j].VideoComposer != null &&
					m_apVideoSelector[j].VideoComposer.Camera.Enabled &&
					m_apVideoSelector[j].VideoComposer.Camera.ID == CameraID && m_anCameraLiveMode[j]==CameraLiveMode.Jpeg)
				{
					nCount++;
				}
			}
			return nCount;
		}

		// H264｜の現在のライブ数の取得
		public int H264_GetLiveCount()
		{
			// The same counts, taken over all cameras.
			int nCount = 0;
			for(int j=0;j<CameraManager.IPD_MAX_CAMERA_COUNT;j++)
			{
				if( m_apVideoSelector[j].VideoComposer != null &&
					m_apVideoSelector[j].VideoComposer.Camera.Enabled &&
					m_anCameraLiveMode[j]!=CameraLiveMode.Jpeg)
				{
					nCount++;
				}
			}
			return nCount;
		}

		// JPEG｜の現在のライブ数の取得
		public int Jpeg_GetLiveCount()
		{
			int nCount = 0;
			for(int j=0;j<CameraManager.IPD_MAX_CAMERA_COUNT;j++)
			{
				if( m_apVideoSelector[j].VideoComposer != null &&
					m_apVideoSelector[j].VideoComposer.Camera.Enabled &&
					m_anCameraLiveMode[j]==CameraLiveMode.Jpeg)
				{
					nCount++;
				}
			}
			return nCount;
		}

		// ページの差を埋めて、リンクが外れないようにするための変数
		public int PageDif
		{
			get
			{
				return nPageDif;
			}
		}

		// ページ数の算出: 各表示モードのページのうち、有効なカメラを割り当てたスロットを含むページを
		// 有効とし、その内部ページ番号を AgreePage 用の一覧に並べる。
		private void CountupMaxPage()
		{
			// All four modes are rebuilt, not just the current one, so a DisplayMode switch finds
			// the new mode's list ready.
			CountupPages(DisplayMode.One, m_alAgreePageOne, m_bEnabledPageOne);
			CountupPages(DisplayMode.TwoByTwo, m_alAgreePageTwoByTwo, m_bEnabledPageTwoByTwo);
			CountupPages(DisplayMode.ThreeByThree, m_alAgreePageThreeByThree, m_bEnabledPageThreeByThree);
			CountupPages(DisplayMode.FourByFour, m_alAgreePageFourByFour, m_bEnabledPageFourByFour);

			// Only the current mode's count becomes m_nMaxPageCount.
			switch(m_nDisplayMode)
			{
				case DisplayMode.One:
					m_nMaxPageCount = m_alAgreePageOne.Count;
					break;
				case DisplayMode.TwoByTwo:
					m_nMaxPageCount = m_alAgreePageTwoByTwo.Count;
					break;
				case DisplayMode.ThreeByThree:
					m_nMaxPageCount = m_alAgreePageThreeByThree.Count;
					break;
				case DisplayMode.FourByFour:
					m_nMaxPageCount = m_alAgreePageFourByFour.Count;
					break;
			}
		}

		private void CountupPages(DisplayMode mode, System.Collections.ArrayList agree, bool[] enabled)
		{
			// A page counts as enabled when any of its slots shows an enabled camera. Example: 16
			// slots, QuadType2, slots 4..7 disabled gives 2x2 flags true, false, true, true and an
			// agree list of 0, 2, 3.
			agree.Clear();
			for(int page=0;page<enabled.Length;page++)
			{
				enabled[page] = false;
				foreach(int slot in GetPageSlots(mode, page))
				{
					// The layout ID indexes the camera manager because composer i is bound to
					// camera i.
					if(m_pCameraManager[m_anLayoutID[slot]].Enabled)
					{
						enabled[page] = true;
						break;
					}
				}
				if(enabled[page])
					agree.Add(page);
			}
		}

		// 指定モードの内部ページに並ぶスロット (GetLayout と同じ並び)
		private int[] GetPageSlots(DisplayMode mode, int page)
		{
			int[] ret = null;
			int i;
			switch(mode)
			{
				case DisplayMode.One:
					ret = new int[]{page};
					break;
				case DisplayMode.TwoByTwo:
					ret = new int[4];
					if(m_nQuadType == QuadType.QuadType1)
					{
						int nPage = page/2*8+page%2*2;
						ret[0] = nPage;
						ret[1] = nPage + 1;
						ret[2] = nPage + 4;
						ret[3] = nPage + 5;
					}
					else
					{
						for(i=0;i<4;i++)
							ret[i] = page*4 + i;
					}
					break;
				case DisplayMode.ThreeByThree:
					// The same 9-slot and 7-slot alternation as GetLayout's 3x3 branch.
					ret = new int[page%2==0 ? 9 : 7];
					for(i=0;i<ret.Length;i++)
						ret[i] = page*8 + (page%2==0 ? 0 : 1) + i;
					break;
				case DisplayMode.FourByFour:
					ret = new int[16];
					for(i=0;i<16;i++)
						ret[i] = page*16 + i;
					break;
			}
			return ret;
		}

		// 　最大ページカウント プロパティ
		public int     MaxPageCount
		{
			get
			{
				// Recomputes the tables on every read.
				CountupMaxPage();
				return m_nMaxPageCount;
			}
		}

		// レイアウトＩＤ 取得プロパティ パラメータ：
		public int this[int index]
		{
			get
			{
				// Returns the composer index assigned to the slot.
				return m_anLayoutID[index];
			}
		}
	}
}
