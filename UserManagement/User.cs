/*
 * Holds one user's name, password and set of permissions; both User and UserAuthority are marked
 * serializable. The permission set keeps six per-camera arrays of 128 entries plus one main menu
 * flag, all false at construction, and SetAll writes one value into every one of them. Both types
 * have copy constructors that clone the arrays, so an edited copy leaves its source untouched.
 */
using System;

namespace TALVATO.VASW50.NetworkRecorder.UserManagement
{
	/// <summary>
	/// 登録ユーザー 1 人分 (ユーザー ID、パスワード、権限)。
	/// </summary>
	[Serializable]
	public class User
	{
		private string m_sName;
		private string m_sPassword;
		private UserAuthority m_pAuthority;

		/// <summary>新しいユーザー。権限はすべて無しで始まり、権限編集で与える。</summary>
		public User(string name, string password)
		{
			m_sName = name;
			m_sPassword = password;
			// A new user starts with every permission false.
			m_pAuthority = new UserAuthority();
		}

		/// <summary>コピー (権限の配列も複製する)。</summary>
		public User(User user)
		{
			m_sName = user.m_sName;
			m_sPassword = user.m_sPassword;
			// Cloning the permissions lets a copy be edited without affecting the user it came
			// from.
			m_pAuthority = new UserAuthority(user.m_pAuthority);
		}

		/// <summary>
		/// Name has no setter; a different name needs a new User.
		/// </summary>
		public string Name
		{
			get { return m_sName; }
		}

		public string Password
		{
			get { return m_sPassword; }
			set { m_sPassword = value; }
		}

		public UserAuthority APUserAuthority
		{
			get { return m_pAuthority; }
		}
	}

	/// <summary>
	/// ユーザー権限。カメラごと (128) の権限とメインメニュー設定の権限。
	/// </summary>
	[Serializable]
	public class UserAuthority
	{
		public const int CameraCount = 128;

		private bool[] m_abLiveView = new bool[CameraCount];
		private bool[] m_abTalk = new bool[CameraCount];
		private bool[] m_abPlayback = new bool[CameraCount];
		private bool[] m_abRecord = new bool[CameraCount];
		private bool[] m_abPTZControl = new bool[CameraCount];
		private bool[] m_abCameraMenuSetup = new bool[CameraCount];
		private bool m_bMainMenuSetup;

		public UserAuthority()
		{
		}

		public UserAuthority(UserAuthority src)
		{
			// Clone gives each copy its own arrays, and since bool elements are values the copy is
			// complete.
			m_abLiveView = (bool[])src.m_abLiveView.Clone();
			m_abTalk = (bool[])src.m_abTalk.Clone();
			m_abPlayback = (bool[])src.m_abPlayback.Clone();
			m_abRecord = (bool[])src.m_abRecord.Clone();
			m_abPTZControl = (bool[])src.m_abPTZControl.Clone();
			m_abCameraMenuSetup = (bool[])src.m_abCameraMenuSetup.Clone();
			m_bMainMenuSetup = src.m_bMainMenuSetup;
		}

		/// <summary>すべての権限を与える (管理者)。</summary>
		public void SetAll(bool value)
		{
			for (int i = 0; i < CameraCount; i++)
			{
				m_abLiveView[i] = value;
				m_abTalk[i] = value;
				m_abPlayback[i] = value;
				m_abRecord[i] = value;
				m_abPTZControl[i] = value;
				m_abCameraMenuSetup[i] = value;
			}
			m_bMainMenuSetup = value;
		}

		/// <summary>
		/// These return the stored arrays themselves, so a caller grants a permission by writing an
		/// element, e.g. LiveView[3] = true, and the change stays in this object.
		/// </summary>
		public bool[] LiveView { get { return m_abLiveView; } }
		public bool[] Talk { get { return m_abTalk; } }
		public bool[] Playback { get { return m_abPlayback; } }
		public bool[] Record { get { return m_abRecord; } }
		public bool[] PTZControl { get { return m_abPTZControl; } }
		public bool[] CameraMenuSetup { get { return m_abCameraMenuSetup; } }

		public bool MainMenuSetup
		{
			get { return m_bMainMenuSetup; }
			set { m_bMainMenuSetup = value; }
		}
	}
}
