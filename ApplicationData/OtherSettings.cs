/*
 * Holds the recorder's general settings in one instance and persists them as SOAP to a fixed
 * relative config file. These cover backup and storage paths, buzzer and popup switches, clock
 * adjustment, proxy, backup-period indexes and language. Load creates and saves the file when it
 * is missing; otherwise it deserializes into a temporary copy, copies the fields onto this
 * instance, and then brings the startup shortcut in line with StartupEnabled. CheckProduct reads a
 * registry key and a product config file to set ProductFlag, which CheckSoftwareModel,
 * CheckSerialKey and the serial-check-file methods all consult, so it has to run before them.
 * Save, Load and DataStorageDeleteDay all lock on the instance itself.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using Microsoft.Win32;
using System.Globalization;
using System.Xml;
using System.Net;

namespace TALVATO.VASW50.NetworkRecorder.ApplicationData
{
	/// <summary>
	/// Fields not marked NonSerialized go into the first SOAP envelope; doSerialize writes the
	/// three NonSerialized fields as separate envelopes after it.
	/// </summary>
	[Serializable]
	public class OtherSettings
	{
		/// <summary>
		/// 保存先ファイル名
		/// </summary>
		private const string SettingFileName = @".\SettingFiles\OtherSetting.config";
		/// <summary>
		/// doDeserialize splits the config file on this closing tag and re-appends it to each
		/// piece, because Split removes the separator.
		/// </summary>
		private const string SoapEnvelopeEnd = "</SOAP-ENV:Envelope>";
		/// <summary>
		/// Appended straight to the data storage path, so the leading backslash supplies the
		/// separator.
		/// </summary>
		private const string SerialCheckFileName = @"\ServerSetting\scf.bin";

		private string m_sBackupPath;
		private bool m_bStartupEnabled;
		private bool m_bBuzzerAlarm;
		private bool m_bBuzzerDiskFull;
		private bool m_bBuzzerCamComError;
		private bool m_bPopupEnabled;
		private bool m_bDisplayCameraTitle;
		private bool m_bDisplayDateTime;
		private string m_sDataStoragePath;
		private int m_iDataStorageCapacity;
		private FullyRecord m_iDataStorageFullyRecord;
		private bool m_bDataStorageAutoDelete;
		/// <summary>
		/// Read and written only inside lock(this) in DataStorageDeleteDay, which shares its
		/// monitor with Save and Load.
		/// </summary>
		private volatile int m_iDataStorageDleteDay;
		private string m_sNTPServer;
		private bool m_bMachineAdjust;
		private bool m_bCameraAdjust;
		private string m_sProxyServer;
		private string m_sProxyPort;
		private bool m_bProxyEnableAuth;
		private string m_sProxyUser;
		private string m_sProxyPass;
		private string m_sLayoutCopyPath;
		/// <summary>
		/// Only the year index starts non-zero here; month, day, hour and minute keep 0, and the
		/// constructor sets the length index to 1.
		/// </summary>
		private int m_iYearIndex = 2;
		private int m_iMonthIndex;
		private int m_iDayIndex;
		private int m_iHourIndex;
		private int m_iMinuteIndex;
		private int m_iLingthIndex;
		private bool m_bProductFlag;
		private string m_sLanguage;
		/// <summary>
		/// These three fields come from the registry or the trailing SOAP envelopes rather than
		/// from the serialized object.
		/// </summary>
		[NonSerialized] private SoftModel_enum m_SoftwareModel;
		[NonSerialized] private string m_sSerialKey;
		[NonSerialized] private int m_iBackRangeIndex;

		public enum FullyRecord
		{
			OverWrite,
			RecStop
		}

		public enum SoftModel_enum
		{
			Product,
			Server,
			Client,
			Lite,
			// 他の画面が分岐に使う型番 (CheckSoftwareModel はこれらを設定しない)
			Pipeline,
			VALT100U60C,
			VASR50,
			Basic,
			EconomyModel,
			FREE
		}

		#region コンストラクタ

		/// <summary>
		/// Default Constructor
		/// </summary>
		public OtherSettings()
		{
			// Both path defaults hang off the executable's folder, so a fresh install stores
			// backups and data beside the program until the user changes them.
			m_sBackupPath = Application.StartupPath + @"\Backup";
			m_bStartupEnabled = false;
			m_bBuzzerAlarm = false;
			m_bBuzzerDiskFull = false;
			m_bBuzzerCamComError = false;
			m_bPopupEnabled = false;
			m_bDisplayCameraTitle = true;
			m_bDisplayDateTime = true;
			m_sDataStoragePath = Application.StartupPath;
			m_iDataStorageCapacity = 1000;
			m_iDataStorageFullyRecord = FullyRecord.OverWrite;
			m_bDataStorageAutoDelete = false;
			m_iDataStorageDleteDay = 1;
			m_sNTPServer = "";
			m_bMachineAdjust = false;
			m_bCameraAdjust = false;
			m_sProxyServer = "";
			m_sProxyPort = "";
			m_bProxyEnableAuth = false;
			m_sProxyUser = "";
			m_sProxyPass = "";
			m_iLingthIndex = 1;
			m_sLayoutCopyPath = Application.StartupPath;
			m_bProductFlag = false;
			// Any culture other than Japanese gives "en", so the constructor yields only "ja" or
			// "en"; Load can replace this with the saved value.
			if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ja")
			{
				m_sLanguage = "ja";
			}
			else
			{
				m_sLanguage = "en";
			}

			// Licence-derived state starts as Lite with an empty serial key until
			// CheckSoftwareModel and CheckSerialKey run.
			m_SoftwareModel = SoftModel_enum.Lite;
			m_sSerialKey = "";
			m_iBackRangeIndex = 5;
		}
		#endregion

		#region public プロパティ

		/// <summary>
		/// バックアップ先
		/// </summary>
		public string BackupPath
		{
			get { return m_sBackupPath; }
			set { m_sBackupPath = value; }
		}

		/// <summary>
		/// スタートアップ有無
		/// </summary>
		public bool StartupEnabled
		{
			get { return m_bStartupEnabled; }
			set { m_bStartupEnabled = value; }
		}

		/// <summary>
		/// ブザー（アラームメール）
		/// </summary>
		public bool BuzzerAlarmEnabled
		{
			get { return m_bBuzzerAlarm; }
			set { m_bBuzzerAlarm = value; }
		}

		/// <summary>
		/// ブザー（ディスクフル）
		/// </summary>
		public bool BuzzerDiskFullEnabled
		{
			get { return m_bBuzzerDiskFull; }
			set { m_bBuzzerDiskFull = value; }
		}

		/// <summary>
		/// ブザー（カメラ通信エラー）
		/// </summary>
		public bool BuzzerCamComErrorEnabled
		{
			get { return m_bBuzzerCamComError; }
			set { m_bBuzzerCamComError = value; }
		}

		/// <summary>
		/// ポップアップ表示
		/// </summary>
		public bool PopupEnabled
		{
			get { return m_bPopupEnabled; }
			set { m_bPopupEnabled = value; }
		}

		/// <summary>
		/// カメラタイトル表示
		/// </summary>
		public bool DisplayCameraTitle
		{
			get { return m_bDisplayCameraTitle; }
			set { m_bDisplayCameraTitle = value; }
		}

		/// <summary>
		/// 時刻表示
		/// </summary>
		public bool DisplayDateTime
		{
			get { return m_bDisplayDateTime; }
			set { m_bDisplayDateTime = value; }
		}

		/// <summary>
		/// データ格納先
		/// </summary>
		public string DataStoragePath
		{
			get { return m_sDataStoragePath; }
			set { m_sDataStoragePath = value; }
		}

		/// <summary>
		/// 格納先容量
		/// </summary>
		public int DataStorageCapacity
		{
			get { return m_iDataStorageCapacity; }
			set { m_iDataStorageCapacity = value; }
		}

		/// <summary>
		/// 満杯時動作
		/// </summary>
		public FullyRecord DataStorageFullyRecord
		{
			get { return m_iDataStorageFullyRecord; }
			set { m_iDataStorageFullyRecord = value; }
		}

		/// <summary>
		/// データ自動削除
		/// </summary>
		public bool DataStorageAutoDelete
		{
			get { return m_bDataStorageAutoDelete; }
			set { m_bDataStorageAutoDelete = value; }
		}

		/// <summary>
		/// データ自動削除までの日数
		/// </summary>
		public int DataStorageDeleteDay
		{
			get
			{
				// Taking the same monitor as Save and Load makes a read or write wait while the
				// settings are being written to or read from disk.
				lock (this)
				{
					return m_iDataStorageDleteDay;
				}
			}
			set
			{
				lock (this)
				{
					m_iDataStorageDleteDay = value;
				}
			}
		}

		/// <summary>
		/// NTPサーバ
		/// </summary>
		public string ClockNTPServer
		{
			get { return m_sNTPServer; }
			set { m_sNTPServer = value; }
		}

		/// <summary>
		/// 本体時刻補正
		/// </summary>
		public bool ClockMachineAdjust
		{
			get { return m_bMachineAdjust; }
			set { m_bMachineAdjust = value; }
		}

		/// <summary>
		/// カメラ時刻補正
		/// </summary>
		public bool ClockCameraAdjust
		{
			get { return m_bCameraAdjust; }
			set { m_bCameraAdjust = value; }
		}

		/// <summary>
		/// プロキシサーバ
		/// </summary>
		public string ProxyServer
		{
			get { return m_sProxyServer; }
			set { m_sProxyServer = value; }
		}
		
		/// <summary>
		/// ポート番号
		/// </summary>
		public string ProxyPort
		{
			get { return m_sProxyPort; }
			set { m_sProxyPort = value; }
		}

		/// <summary>
		/// 認証を行うかどうか
		/// </summary>
		public bool ProxyEnableAuth
		{
			get { return m_bProxyEnableAuth; }
			set { m_bProxyEnableAuth = value; }
		}

		/// <summary>
		/// ログイン名
		/// </summary>
		public string ProxyUser
		{
			get { return m_sProxyUser; }
			set { m_sProxyUser = value; }
		}

		/// <summary>
		/// ログインユーザのパスワード
		/// </summary>
		public string ProxyPass
		{
			get { return m_sProxyPass; }
			set { m_sProxyPass = value; }
		}

		/// <summary>
		/// プロキシの格納
		/// </summary>
		public IWebProxy Proxy
		{
			get
			{
				// An empty server name returns the empty proxy, so requests connect directly.
				if (ProxyServer == "")
				{	// 未設定の場合
					return GlobalProxySelection.GetEmptyWebProxy();
				}
				else
				{	// 設定されている場合
					// Port 80 is used when no port is given; a non-numeric port makes int.Parse
					// throw out of this getter.
					int iPort = 80;

					if (ProxyPort != "")
					{
						iPort = int.Parse(ProxyPort);
					}

					if (ProxyEnableAuth)
					{
						// With authentication the address is built as "host:port", e.g. server
						// "proxy1" and port "8080" give "proxy1:8080", with local bypass off, no
						// bypass list and credentials from ProxyUser and ProxyPass.
						return new WebProxy(
							ProxyServer + ":" + iPort,
							false,
							null,
							new NetworkCredential(ProxyUser, ProxyPass));
					}
					else
					{
						// Without authentication the host and port go to the constructor
						// separately and no credentials are set.
						return new WebProxy(ProxyServer, iPort);
					}
				}
			}
		}

		/// <summary>
		/// Layoutファイルデフォルトパス
		/// </summary>
		public string LayoutCopyPath
		{
			get { return m_sLayoutCopyPath; }
			set { m_sLayoutCopyPath = value; }
		}

		public int YearIndex
		{
			get { return m_iYearIndex; }
			set { m_iYearIndex = value; }
		}

		/// <summary>
		/// バックアップ期間の月
		/// </summary>
		public int MonthIndex
		{
			get { return m_iMonthIndex; }
			set { m_iMonthIndex = value; }
		}

		/// <summary>
		/// バックアップ期間の日
		/// </summary>
		public int DayIndex
		{
			get { return m_iDayIndex; }
			set { m_iDayIndex = value; }
		}

		/// <summary>
		/// バックアップ期間の時
		/// </summary>
		public int HourIndex
		{
			get { return m_iHourIndex; }
			set { m_iHourIndex = value; }
		}

		/// <summary>
		/// バックアップ期間の分
		/// </summary>
		public int MinuteIndex
		{
			get { return m_iMinuteIndex; }
			set { m_iMinuteIndex = value; }
		}

		/// <summary>
		/// バックアップ期間の長さ
		/// </summary>
		public int LengthIndex
		{
			get { return m_iLingthIndex; }
			set { m_iLingthIndex = value; }
		}

		/// <summary>
		/// プロダクトフラグ（製品版とデモ版の判定）
		/// </summary>
		public bool ProductFlag
		{
			// Read-only; only CheckProduct sets it to true, and doDeserialize does not copy it
			// from the file.
			get { return m_bProductFlag; }
		}

		/// <summary>
		/// 言語の取得
		/// </summary>
		public string DefaultLanguage
		{
			get { return m_sLanguage; }
			set { m_sLanguage = value; }
		}

		/// <summary>
		/// ソフトウェアのモード
		/// </summary>
		public SoftModel_enum SoftwareModel
		{
			// Set only by CheckSoftwareModel and doDeserialize; the constructor default is Lite.
			get { return m_SoftwareModel; }
		}

		/// <summary>
		/// シリアルキーをRegistryから取得
		/// </summary>
		public string getSerialKey
		{
			// Holds whatever CheckSerialKey last read from the registry, or "" for the demo case.
			get { return m_sSerialKey; }
		}

		/// <summary>
		/// BackUpCancelIndex
		/// </summary>
		public int BackRangeIndex
		{
			get { return m_iBackRangeIndex; }
			set { m_iBackRangeIndex = value; }
		}
		#endregion

		#region public メソッド

		/// <summary>
		/// 設定の保存
		/// </summary>
		/// <returns>true=成功, false=失敗</returns>
		public bool Save()
		{
			// Any exception from serialization is swallowed and reported only as false.
			bool blnSuccess = true;

			try
			{
				lock (this)
				{
					doSerialize();
				}
			}
			catch (Exception)
			{
				blnSuccess = false;
			}

			return blnSuccess;
		}

		/// <summary>
		/// 設定の読み込み
		/// </summary>
		/// <returns>true=成功, false=失敗</returns>
		public bool Load()
		{
			bool blnSuccess = true;

			// When the file is missing, fileExistCheck creates it empty and Save then writes the
			// current defaults; this path returns true without calling RegisterStartup.
			if (fileExistCheck() == false)
			{	// 存在しない場合は保存する
				Save();
				return blnSuccess;
			}

			try
			{
				lock (this)
				{
					// Deserialization copies onto this instance under the same lock Save uses, so
					// a concurrent Save cannot write half-loaded values.
					doDeserialize();
				}
			}
			catch (Exception)
			{	// 失敗した場合は再度保存する
				// On a read failure the values this instance currently holds are written back,
				// replacing the unreadable file.
				blnSuccess = false;
				Save();
			}

			// Runs after both a successful and a failed read; its false result is ignored here,
			// and exceptions other than UnauthorizedAccessException propagate to Load's caller.
			RegisterStartup();
			return blnSuccess;
		}

		/// <summary>
		/// プロダクトキーの有無チェック
		/// </summary>
		public void CheckProduct()
		{
			// ProductFlag becomes true only when the registry value matches and the product config
			// file exists; it is never set back to false here. The file path is relative, so it
			// resolves against the current directory.
			RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\TALVATO\VA-SW3050", false);
			if (key != null)
			{
				string productName = (string)key.GetValue("ProductName", "");
				if (productName == "NetworkRecorderV2")
				{
					if (File.Exists(@".\SettingFiles\ProductSetting.config"))
					{
						m_bProductFlag = true;
					}
				}
			}
		}
		/// <summary>
		/// ソフトウェアのモードをチェック
		/// </summary>
		public void CheckSoftwareModel()
		{
			// Only a product install reads the model value; any value other than the two exact
			// strings, or a missing key, falls back to Product.
			if (m_bProductFlag)
			{
				// 製品版の場合
				RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\TALVATO\VA-SW3050", false);
				if (key != null)
				{
					string model = (string)key.GetValue("SoftwareModel", "");
					if (model == "SW3050(Server)")
					{
						m_SoftwareModel = SoftModel_enum.Server;
					}
					else if (model == "SW3050(Client)")
					{
						m_SoftwareModel = SoftModel_enum.Client;
					}
					else
					{
						m_SoftwareModel = SoftModel_enum.Product;	// DVD版
					}
				}
				else
				{
					m_SoftwareModel = SoftModel_enum.Product;	// DVD版
				}
			}
			else
			{
				// デモ版の場合はライト版とする
				m_SoftwareModel = SoftModel_enum.Lite;
			}
		}
		/// <summary>
		/// シリアルキーを格納
		/// </summary>
		public void CheckSerialKey()
		{
			// In the product case with the registry key missing, m_sSerialKey keeps its previous
			// value.
			if (m_bProductFlag)
			{
				// 製品版の場合
				RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\TALVATO\VA-SW3050", false);
				if (key != null)
				{
					string serial = (string)key.GetValue("SerialKey", "");
					m_sSerialKey = serial;	// DVD版
				}
			}
			else
			{
				// デモ版の場合はから
				m_sSerialKey = "";
			}
		}
		/// <summary>
		/// 同シリアルが起動されているかどうか
		/// </summary>
		/// <returns>0=同シリアルキーはない、-1＝同シリアルキーファイル書込成功(同シリアルキー起動あり)。-2=書込失敗</returns>
		public int CheckSameSerial()
		{
			// The check file is a sequence of 14-byte records, each holding four UInt16 serial
			// groups (8 bytes) followed by six MAC bytes.
			if (m_bProductFlag)
			{
				// 製品版の場合 同シリアルキー起動のチェック

				// 戻り値
				int iRet = 0;
				bool blnSameSerial = false;
				bool blnSelfMacAddress = false;
				// Lives under the data storage path, so recorders that share a storage folder also
				// share this file.
				string strSerialFile = m_sDataStoragePath + SerialCheckFileName;
				ushort[] serialkey = new ushort[4];
				byte[] mac = new byte[6];

				// ファイルアクセス失敗に対するリトライ用
				int iRetry = 0;

				// シリアルキーの文字列(xxxx-xxxx-xxxx-xxxx)を数値に変換
				RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\TALVATO\VA-SW3050", false);
				if (key != null)
				{
					string strSerial = (string)key.GetValue("SerialKey", "");
					string[] strSerialArray = strSerial.Split('-');
					for (int i = 0; i < 4; i++)
					{
						// Each group is parsed as hex, e.g. "1A2B" becomes 0x1A2B = 6699. A serial
						// value with fewer than four groups throws here, before the retry block,
						// so the exception reaches the caller.
						serialkey[i] = Convert.ToUInt16(strSerialArray[i], 16);
					}
				}

				// 自マシンのMACアドレスを取得
				string Query = "";
				string strMac = "";

				// WMI reports MacAddress as six colon-separated hex pairs, which are converted
				// into the six bytes compared against each record.
				Query = "SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled=TRUE";
				using (System.Management.ManagementObjectSearcher findMac
					= new System.Management.ManagementObjectSearcher(Query))
				{
					System.Management.ManagementObjectCollection mc = findMac.Get();
					foreach (System.Management.ManagementObject mo in mc)
					{
						// Only the first adapter the query returns is used.
						strMac = mo.Properties["MacAddress"].Value.ToString();
						break;	// 1枚目のみ取得
					}
				}

				// Mac文字列を数値に変換
				if (strMac != null)
				{
					string[] strMacArray = strMac.Split(':');
					for (int i = 0; i < 6; i++)
					{
						mac[i] = Convert.ToByte(strMacArray[i], 16);
					}
				}

				// シリアルチェックファイルへの書き込み
				while (true)
				{
					try
					{
						using
							(FileStream fs = new FileStream(strSerialFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
						{
							ushort[] readSerialKey = new ushort[4];
							byte[] readMac = new byte[6];
							long lFileLength = 0;

							using(BinaryReader br = new BinaryReader(fs))
							{
								lFileLength = fs.Length;

								// Reads only while a full 14-byte record remains; e.g. a 30-byte
								// file yields two records, and the last 2 bytes are not read.
								while(lFileLength >= readSerialKey.LongLength * 2 + readMac.LongLength)
								{
									// ファイル読込み
									for (int i = 0; i < readSerialKey.Length; i++)
									{
										readSerialKey[i] = br.ReadUInt16();
									}
									lFileLength -= readSerialKey.LongLength * 2;

									for (int i = 0; i < readMac.Length; i++)
									{
										readMac[i] = br.ReadByte();
									}
									lFileLength -= readMac.Length;

									// シリアルチェック
									for (int i = 0; i < readSerialKey.Length; i++)
									{
										// The flags describe only the record just read; the loop
										// stops at the first record whose serial or MAC matches.
										if (readSerialKey[i] != serialkey[i])
										{
											blnSameSerial = false;
											break;
										}
										blnSameSerial = true;
									}

									// 自強チェック
									for (int i = 0; i < readMac.Length; i++)
									{
										if (readMac[i] != mac[i])
										{
											blnSelfMacAddress = false;
											break;
										}
										blnSelfMacAddress = true;
									}

									// 同シリアル、または同一自マシンと判断された場合
									if (blnSameSerial == true || blnSelfMacAddress == true)
									{
										break;
									}
								}
								
								// Both matching means this machine already holds this serial, so
								// the result is 0 and nothing is written.
								if (blnSameSerial == true && blnSelfMacAddress == true)
								{		// 既存ファイルの自分のシリアルを抽出できた場合
									iRet = 0;
								}
								else if (blnSameSerial == true)
								{		// 同じシリアルキーのレコーダの場合 同MAC無しで同シリアル有り
									// Same serial under a different MAC gives -1, meaning the
									// serial is registered from another machine; nothing is
									// written.
									iRet = -1;
								}
								else
								{
									if (blnSelfMacAddress == true)
									{		// 同じマシンで別のシリアルキーでの起動（インストールし直して起動した場合）
										// シリアルキー以外にも、MACアドレスも書込む
										iRet = 0;
										// Steps back 14 bytes (4 × 2 + 6) to the start of the
										// matching record, so it is overwritten in place with the
										// current serial and MAC.
										fs.Seek(-(readSerialKey.LongLength * 2 + readMac.Length), SeekOrigin.Current);

										using (BinaryWriter bw = new BinaryWriter(fs))
										{
											for (int i = 0; i < serialkey.Length; i++)
											{
												bw.Write(serialkey[i]);
											}
											for (int i = 0; i < mac.Length; i++)
											{
												bw.Write(mac[i]);
											}
										}
									}
									else
									{		// 新規の自マシン
										iRet = 0;
										
										// Writes at the current position, which is just after the
										// last full record read, so the new record follows the
										// existing ones.
										fs.Seek(-0, SeekOrigin.Current);

										using (BinaryWriter bw = new BinaryWriter(fs))
										{
											for (int i = 0; i < serialkey.Length; i++)
											{
												bw.Write(serialkey[i]);
											}
											for (int i = 0; i < mac.Length; i++)
											{
												bw.Write(mac[i]);
											}
										}
									}
								}
							}
						}
					}
					catch (Exception)
					{		// ファイルアクセスエラーの場合
						// With no delay between attempts, the first two failures retry and the
						// third sets -2, giving three attempts in all.
						iRetry++;
						if (iRetry < 3)
						{
							continue;
						}

						iRet = -2;
					}
					break;
				}

				return iRet;
			}
			else
			{	// デモ版の場合は、0を返す
				// The demo case does no file or registry access and returns 0.
				return 0;
			}
		}
		/// <summary>
		/// 同マシンの同一シリアルキー起動検知用のファイル作成（製品版のみ）
		/// </summary>
		public void CreateSameSerialFile()
		{
			// Has to run before CheckSameSerial, which opens the file with FileMode.Open.
			// File.Create does not create folders, so the ServerSetting folder must already exist
			// under the storage path.
			if (m_bProductFlag)
			{	// 製品版の場合

				// ファイルの存在チェック
				if (!File.Exists((m_sDataStoragePath + SerialCheckFileName)))
				{
					// Creates an empty file, which CheckSameSerial reads as containing no records.
					FileStream fs = File.Create(m_sDataStoragePath + SerialCheckFileName);
					fs.Close();
				}
			}
		}
		/// <summary>
		/// 同マシンの同一シリアルキー起動検知用のファイル削除（製品版のみ）
		/// </summary>
		public void DeleteSameSerialFile()
		{
			// Only the product case removes the file; a demo instance leaves it alone.
			if (m_bProductFlag)
			{	// 製品版の場合

				// ファイルの存在チェック
				string strSerialFile = m_sDataStoragePath + SerialCheckFileName;
				int iRetry = 0;

				if (File.Exists(strSerialFile))
				{
					while (true)
					{
						try
						{
							// ファイルを削除する
							File.Delete(strSerialFile);
						}
						catch (Exception)
						{
							// Deletion is tried up to three times; after the third failure the
							// method gives up without reporting it.
							iRetry++;
							if(iRetry < 3)
							{
								continue;
							}
						}
						break;
					}
				}
			}
		}
		#endregion
		#region private メソッド

		/// <summary>
		/// ファイルの存在チェック
		/// </summary>
		private bool fileExistCheck()
		{
			// Has a side effect: when the file is missing it creates it empty and returns false,
			// which makes Load write defaults into it.
			if (File.Exists(SettingFileName))
			{	// ファイルが存在する場合
				return true;
			}

			// 存在しない場合はファイルを作成しおｋ
			FileStream fs = File.Create(SettingFileName);
			fs.Close();

			return false;
		}

		/// <summary>
		/// Serialize
		/// </summary>
		private void doSerialize()
		{
			// The four envelopes go in a fixed order: the object, then model, serial key and back
			// range index. doDeserialize reads them by index 0 to 3, so both methods must keep the
			// same order. FileMode.Create truncates any previous content.
			SoapFormatter Formatter = new SoapFormatter();
			using (Stream s = new FileStream(SettingFileName, FileMode.Create))
			{
				Formatter.Serialize(s, this);
				Formatter.Serialize(s, m_SoftwareModel);
				Formatter.Serialize(s, m_sSerialKey);
				Formatter.Serialize(s, m_iBackRangeIndex);
			}
		}

		/// <summary>
		/// Deserialize
		/// </summary>
		private void doDeserialize()
		{
			SoapFormatter Formatter = new SoapFormatter();
			// The file holds four SOAP envelopes; Mono's SoapFormatter reads a stream as one XML
			// document, so each envelope is read from a stream of its own.
			string[] envelopes = File.ReadAllText(SettingFileName).Split(new string[] { SoapEnvelopeEnd }, StringSplitOptions.None);
			// The tag removed by Split is re-appended so each piece is a complete envelope again.
			using (Stream s = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(envelopes[0] + SoapEnvelopeEnd)))
			{
				// Values are copied onto this instance field by field instead of replacing it, so
				// existing references to this object see the loaded values; m_bProductFlag is not
				// copied.
				OtherSettings other = (OtherSettings)Formatter.Deserialize(s);
				this.m_sDataStoragePath = other.m_sDataStoragePath;
				this.m_iDataStorageCapacity = other.m_iDataStorageCapacity;
				this.m_iDataStorageFullyRecord = other.m_iDataStorageFullyRecord;
				this.m_bDataStorageAutoDelete = other.m_bDataStorageAutoDelete;
				this.m_iDataStorageDleteDay = other.m_iDataStorageDleteDay;
				this.m_sBackupPath = other.m_sBackupPath;
				this.m_bStartupEnabled = other.m_bStartupEnabled;
				this.m_bBuzzerAlarm = other.m_bBuzzerAlarm;
				this.m_bBuzzerDiskFull = other.m_bBuzzerDiskFull;
				this.m_bBuzzerCamComError = other.m_bBuzzerCamComError;
				this.m_bPopupEnabled = other.m_bPopupEnabled;
				this.m_bDisplayCameraTitle = other.m_bDisplayCameraTitle;
				this.m_bDisplayDateTime = other.m_bDisplayDateTime;
				this.m_sNTPServer = other.m_sNTPServer;
				this.m_bMachineAdjust = other.m_bMachineAdjust;
				this.m_bCameraAdjust = other.m_bCameraAdjust;
				this.m_sProxyServer = other.m_sProxyServer;
				this.m_sProxyPort = other.m_sProxyPort;
				this.m_bProxyEnableAuth = other.m_bProxyEnableAuth;
				this.m_sProxyUser = other.m_sProxyUser;
				this.m_sProxyPass = other.m_sProxyPass;
				this.m_iYearIndex = other.m_iYearIndex;
				this.m_iMonthIndex = other.m_iMonthIndex;
				this.m_iDayIndex = other.m_iDayIndex;
				this.m_iHourIndex = other.m_iHourIndex;
				this.m_iMinuteIndex = other.m_iMinuteIndex;
				this.m_iLingthIndex = other.m_iLingthIndex;
				this.m_sLayoutCopyPath = other.m_sLayoutCopyPath;
				this.m_sLanguage = other.m_sLanguage;
				try
				{
					m_SoftwareModel = other.m_SoftwareModel;
					m_sSerialKey = other.m_sSerialKey;
					SoftModel_enum m = (SoftModel_enum)Formatter.Deserialize(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(envelopes[1] + SoapEnvelopeEnd)));
					string sk = (string)Formatter.Deserialize(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(envelopes[2] + SoapEnvelopeEnd)));
					// Of the three trailing envelopes, only the back range index is stored on this
					// instance.
					m_iBackRangeIndex = (int)Formatter.Deserialize(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(envelopes[3] + SoapEnvelopeEnd)));
				}
				catch (XmlException)
				{
				}
			}
		}

		/// <summary>
		/// スタートアップへのショートカット登録
		/// </summary>
		/// <returns>true=成功, false=失敗</returns>
		private bool RegisterStartup()
		{
			try
			{
				// Folder "startup"のパスを取得
				string startup;
				// The all-users Startup folder path is read from the Shell Folders key, so the
				// shortcut applies to every user on the machine.
				RegistryKey regkey =
					Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
				startup = regkey.GetValue("Common Startup").ToString();
				regkey.Close();

				// リンク先のファイル
				string linkFile = Path.Combine(startup, "Network Recorder.lnk");

				// カレントディレクトリ
				string currentDir = Application.StartupPath;

				// ショートカット作成
				ShellLink sl;     // ショートカットを扱うクラスのインスタンスを作る
				sl = new ShellLink();        // ShellLink.ShellLinkインスタンスの作成
				sl.Description = "Network Recorder";  //　説明を設定
				// The target is wrapped in quotes so a startup folder path containing spaces stays
				// one argument.
				sl.TargetPath = "\"" + currentDir + "\\Splash.exe\"";　//　ショートカットのリンク先を設定
				sl.DisplayMode = ShellLink.ShellLinkDisplayMode.Normal;// ActiveWindowsの実行時の大きさ
				sl.WorkingDirectory = currentDir;
				
				// Statupが有効な場合
				if(StartupEnabled)
				{
					// Saving overwrites any existing shortcut with the same file name.
					sl.Save(linkFile); // ショートカット作成の実行
				}
				// Statupがが無効な場合
				else
				{
					// 登録されているショートカットを削除する
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(linkFile);
					// FileInfo.Delete does nothing when the file is absent, so disabling startup
					// without an existing shortcut succeeds.
					fileInfo.Delete();
				}

				// リリース
				sl.Dispose();
				sl = null;
			}
			catch(UnauthorizedAccessException)
			{
				// Only access-denied errors are turned into false; other exceptions pass up to
				// Load.
				return false;
			}

			return true;
		}
	#endregion
	}
}
