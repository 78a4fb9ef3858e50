/*
 * Reads a camera settings page into memory once, then answers each lookup by scanning its tags in
 * document order. GetValue walks input, select, option and closing-select tags and returns the
 * first value matching the requested name and kind. Attribute pulls single attributes out of each
 * tag with HTML entities decoded.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// カメラの設定ページ（HTML フォーム）から項目の値を読み出す。
	/// kind: "input"（テキスト入力）, "hidden", "radio"（checked の値）, "select"（selected の option の値）。
	/// 見つからない項目は "" を返す。
	/// </summary>
	public class ParseHTML
	{
		private static readonly Regex TagRegex = new Regex(@"<(input|select|option|/select)\b([^>]*)>", RegexOptions.IgnoreCase);
		/// <summary>
		/// An attribute name, optionally followed by a double-quoted, single-quoted or bare value,
		/// captured in groups 2, 3 and 4.
		/// </summary>
		private static readonly Regex AttrRegex = new Regex(@"([\w-]+)\s*(?:=\s*(?:""([^""]*)""|'([^']*)'|([^\s""'>]+)))?", RegexOptions.IgnoreCase);

		private string m_strHtml;

		public ParseHTML(Stream stream)
		{
			// The body is decoded as UTF-8 regardless of any charset the page declares; disposing
			// the reader also closes the stream.
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
			{
				m_strHtml = reader.ReadToEnd();
			}
		}

		public string GetValue(string kind, string name)
		{
			string selectName = null;		// 読み込み中の select の name
			string firstOption = null;		// 読み込み中の select の先頭 option
			foreach (Match tag in TagRegex.Matches(m_strHtml))
			{
				string tagName = tag.Groups[1].Value.ToLower();
				string attrs = tag.Groups[2].Value;
				if (tagName == "input")
				{
					if (!string.Equals(Attribute(attrs, "name"), name, StringComparison.OrdinalIgnoreCase))
						continue;
					string type = (Attribute(attrs, "type") ?? "text").ToLower();
					// Matching is by name first, then kind. A radio counts only when checked, and
					// "input" accepts any type except hidden, radio or checkbox, so a missing type
					// or a password field qualifies.
					if ((kind == "hidden" && type == "hidden")
						|| (kind == "radio" && type == "radio" && Attribute(attrs, "checked") != null)
						|| (kind == "input" && type != "hidden" && type != "radio" && type != "checkbox"))
					{
						return Attribute(attrs, "value") ?? "";
					}
				}
				else if (tagName == "select")
				{
					// Each select start resets this state, so options are considered only inside a
					// select whose name matches when kind is "select".
					selectName = string.Equals(Attribute(attrs, "name"), name, StringComparison.OrdinalIgnoreCase) && kind == "select" ? name : null;
					firstOption = null;
				}
				else if (tagName == "option" && selectName != null)
				{
					string value = Attribute(attrs, "value") ?? "";
					if (Attribute(attrs, "selected") != null)
						return value;
					if (firstOption == null)
						firstOption = value;
				}
				else if (tagName == "/select" && selectName != null)
				{
					// With no selected option, the first option is returned; a select with no
					// options gives "".
					return firstOption ?? "";
				}
			}
			return "";
		}

		/// <summary>属性の値。値のない属性（selected など）は ""、属性がなければ null。</summary>
		private static string Attribute(string attrs, string attrName)
		{
			foreach (Match m in AttrRegex.Matches(attrs))
			{
				if (string.Equals(m.Groups[1].Value, attrName, StringComparison.OrdinalIgnoreCase))
				{
					// For a bare attribute such as selected, groups 2 and 3 fail and group 4 holds
					// an empty value, so the result is "" rather than null.
					string value = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
					return HttpUtility.HtmlDecode(value);
				}
			}
			return null;
		}
	}
}
