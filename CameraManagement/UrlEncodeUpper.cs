/*
 * URL-encodes a string as ASCII, then uppercases the two hex digits after each percent sign.
 */
using System;
using System.Text;
using System.Web;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// UrlEncodeUpper 的摘要说明。
	/// </summary>
	public class UrlEncodeUpper 
    {
		public UrlEncodeUpper()
		{
		}

		public static string UrlEncode(string str)
		{
			StringBuilder sb=new StringBuilder();
			sb.Append(System.Web.HttpUtility.UrlEncode(str,System.Text.Encoding.ASCII));
			for(int i=0;i<sb.Length;i++)
			{
				if(sb[i]=='%')
				{
					// Replace limited to start i+1 and count 1 changes only that character; for
					// example "a/b" encodes to a%2fb and becomes a%2Fb.
					sb.Replace(sb[i+1].ToString(),sb[i+1].ToString().ToUpper(),i+1,1);
					sb.Replace(sb[i+2].ToString(),sb[i+2].ToString().ToUpper(),i+2,1);
					// Skips the two hex digits so the loop resumes after the escape.
					i=i+2;
				}
			}
			return sb.ToString();
		}
	}
}
