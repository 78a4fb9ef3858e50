/*
 * Keeps a fixed table of ten user slots and the logged-in user, and stores the table as a
 * SOAP-serialized array. Save writes copies of the users whose passwords have been replaced by
 * CameraManager.EncryptString output. Load reads the array back, decrypts the passwords and swaps
 * the slots in. Copy and Load both re-point CurrentUser at the entry with the same name, or at
 * null when no entry matches.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.UserManagement
{
	/// <summary>
	/// 登録ユーザー (10 人分の枠) を管理する。枠 0 は管理者。
	/// .\SettingFiles\UserSetting.config に SoapFormatter で保存する (パスワードは暗号化)。
	/// ファイルが無い初回起動時は管理者 "admin" / "admin" (全権限) を枠 0 に作る。
	/// </summary>
	public class UserManager
	{
		public const int MaxUserCount = 10;
		private const string SettingFileName = @".\SettingFiles\UserSetting.config";
		private const string SecretCode = "UserSetting";
		private const string AdminName = "admin";
		private const string AdminPassword = "admin";

		/// <summary>
		/// Slots may be null; the constructor fills slot 0.
		/// </summary>
		private User[] m_apUser = new User[MaxUserCount];
		private User m_pCurrentUser;

		public UserManager()
		{
			User admin = new User(AdminName, AdminPassword);
			admin.APUserAuthority.SetAll(true);
			m_apUser[0] = admin;
		}

		/// <summary>枠 index のユーザー。空き枠は null。</summary>
		public User this[int index]
		{
			get { return m_apUser[index]; }
		}

		/// <summary>ログイン中のユーザー。</summary>
		public User CurrentUser
		{
			get { return m_pCurrentUser; }
			set { m_pCurrentUser = value; }
		}

		/// <summary>最初の空き枠に加える。空きが無ければ false。</summary>
		public bool Add(User user)
		{
			for (int i = 0; i < MaxUserCount; i++)
			{
				if (m_apUser[i] == null)
				{
					// Duplicates are not checked, so the same object or name can fill two slots.
					m_apUser[i] = user;
					return true;
				}
			}
			return false;
		}

		/// <summary>ユーザーの枠を空ける (他の枠は詰めない)。</summary>
		public void Remove(User user)
		{
			for (int i = 0; i < MaxUserCount; i++)
			{
				// Compares references: a copy with the same name stays, and CurrentUser is left
				// unchanged.
				if (m_apUser[i] == user)
				{
					m_apUser[i] = null;
				}
			}
		}

		/// <summary>
		/// src の全ユーザーの複製で置き換える。ログイン中のユーザーは同じ名前の複製を指す。
		/// </summary>
		public void Copy(UserManager src)
		{
			string current = m_pCurrentUser != null ? m_pCurrentUser.Name : null;
			// Cleared first so an unmatched name yields null instead of an object no longer in the
			// table; if two entries share the name, the later slot wins.
			m_pCurrentUser = null;
			for (int i = 0; i < MaxUserCount; i++)
			{
				m_apUser[i] = src.m_apUser[i] != null ? new User(src.m_apUser[i]) : null;
				if (m_apUser[i] != null && m_apUser[i].Name == current)
				{
					m_pCurrentUser = m_apUser[i];
				}
			}
		}

		public bool Save()
		{
			try
			{
				lock (this)
				{
					// Copies are encrypted so that passwords held in memory stay plain.
					User[] users = new User[MaxUserCount];
					for (int i = 0; i < MaxUserCount; i++)
					{
						if (m_apUser[i] != null)
						{
							users[i] = new User(m_apUser[i]);
							users[i].Password = CameraManager.EncryptString(m_apUser[i].Password, SecretCode);
						}
					}
					using (Stream stream = new FileStream(SettingFileName, FileMode.Create))
					{
						new SoapFormatter().Serialize(stream, users);
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 無いファイルは今の内容 (初回は管理者のみ) で作る。読めないファイルも今の内容で書き直す。
		/// </summary>
		public bool Load()
		{
			if (!File.Exists(SettingFileName))
			{
				// Save's result is ignored, so this returns true even when writing fails.
				Save();
				return true;
			}
			try
			{
				lock (this)
				{
					User[] users;
					using (Stream stream = new FileStream(SettingFileName, FileMode.Open))
					{
						users = (User[])new SoapFormatter().Deserialize(stream);
					}
					// A stored array shorter than MaxUserCount throws here and ends in the catch.
					for (int i = 0; i < MaxUserCount; i++)
					{
						if (users[i] != null)
						{
							users[i].Password = CameraManager.DecryptString(users[i].Password, SecretCode);
						}
					}
					// The table changes only after the whole file has decoded, so a failed read
					// leaves it as it was.
					string current = m_pCurrentUser != null ? m_pCurrentUser.Name : null;
					m_pCurrentUser = null;
					for (int i = 0; i < MaxUserCount; i++)
					{
						m_apUser[i] = users[i];
						if (m_apUser[i] != null && m_apUser[i].Name == current)
						{
							m_pCurrentUser = m_apUser[i];
						}
					}
				}
			}
			catch (Exception)
			{
				Save();
				return false;
			}
			return true;
		}
	}
}
