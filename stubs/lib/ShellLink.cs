// Stand-in for the Windows shell-link (IShellLink COM) wrapper used by the Startup dialog and
// OtherSettings. Save writes a Windows shortcut file (MS-SHLLINK: header plus the description,
// the target as relative path and the working folder as strings) with the members callers set.
using System;
using System.IO;
using System.Text;

namespace TALVATO.VASW50.NetworkRecorder
{
	public class ShellLink : IDisposable
	{
		public enum ShellLinkDisplayMode
		{
			Normal = 1
		}

		private static readonly byte[] LinkClsid = new Guid("00021401-0000-0000-C000-000000000046").ToByteArray();

		private string m_sDescription = "";
		private string m_sTargetPath = "";
		private string m_sWorkingDirectory = "";
		private ShellLinkDisplayMode m_DisplayMode = ShellLinkDisplayMode.Normal;

		public string Description
		{
			get { return m_sDescription; }
			set { m_sDescription = value; }
		}

		public string TargetPath
		{
			get { return m_sTargetPath; }
			set { m_sTargetPath = value; }
		}

		public string WorkingDirectory
		{
			get { return m_sWorkingDirectory; }
			set { m_sWorkingDirectory = value; }
		}

		public ShellLinkDisplayMode DisplayMode
		{
			get { return m_DisplayMode; }
			set { m_DisplayMode = value; }
		}

		/// <summary>
		/// Writes the shortcut file (replaces an existing one).
		/// </summary>
		public void Save(string linkFile)
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(linkFile)))
			{
				const int HasName = 0x04, HasRelativePath = 0x08, HasWorkingDir = 0x10, IsUnicode = 0x80;
				w.Write(0x4C);					// HeaderSize
				w.Write(LinkClsid);				// LinkCLSID
				w.Write(HasName | HasRelativePath | HasWorkingDir | IsUnicode);
				w.Write(0);						// FileAttributes
				w.Write(new byte[24]);			// creation, access, write times
				w.Write(0);						// FileSize
				w.Write(0);						// IconIndex
				w.Write((int)m_DisplayMode);	// ShowCommand
				w.Write((short)0);				// HotKey
				w.Write(new byte[10]);			// reserved
				WriteString(w, m_sDescription);
				WriteString(w, m_sTargetPath);
				WriteString(w, m_sWorkingDirectory);
				w.Write(0);						// TerminalBlock
			}
		}

		private static void WriteString(BinaryWriter w, string text)
		{
			if (text == null)
				text = "";
			w.Write((ushort)text.Length);
			w.Write(Encoding.Unicode.GetBytes(text));
		}

		public void Dispose()
		{
		}
	}
}
