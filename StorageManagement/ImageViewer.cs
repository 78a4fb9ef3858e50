/*
 * Exports recorded camera images from video storage into a folder that can be played back in a
 * browser page or with the viewer program copied beside it. The multi-image Save walks a
 * StorageReader from a start time to an end time and writes each selected frame as a numbered JPEG
 * in an IMAGE subfolder. It passes audio records to SoundFileBuffer and ends by writing an HTML
 * page built from two constant halves around a localized resource format string. The single-image
 * Save and H264ImageSave each write one JPEG and a matching page. SoundFileBuffer queues camera
 * audio and capture audio in two SoundBuffer lists and writes both to one sound file, mixing the
 * two queue heads when their times lie close together. Save and the SaveStopFlg setter share one
 * stop flag, so a caller can end a running copy between images.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.StorageManagement
{
	/// <summary>
	/// Each instance holds its own stop flag, so two Save calls running on one instance would share
	/// it. ResMan is static, so it is shared by every instance.
	/// </summary>
	public class ImageViewer
	{
		/// <summary>
		/// ビューワ実行ファイルのファイル名
		/// </summary>
		private const string EXEFileName = "NRViewer.exe";
		/// <summary>
		/// ビューワ設定ファイルのファイル名
		/// </summary>
		private const string INIFileName = "Viewer.ini";
		/// <summary>
		/// DLLファイル名
		/// </summary>
		private const string DLLFileName = "IJL15.DLL";
		/// <summary>
		/// サウンドファイル名
		/// </summary>
		private const string SoundFileName = "SOUND.ADO";
		/// <summary>
		/// サウンドファイル名(8KHz用)
		/// </summary>
		private const string SoundFileName2 = "SOUND.AD2";

		/// <summary>
		/// First half of every generated page: the doctype, the UTF-8 meta tag and the styles. HEAD
		/// is left open so that the localized resource string can be inserted between this constant
		/// and ImageViewerHTML2.
		/// </summary>
		private const string ImageViewerHTML1 = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\" \"http://www.w3.org/TR/html4/loose.dtd\">\r\n" +
			"<HTML>\r\n" +
			"<HEAD>\r\n" +
			"<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n"+
			"<TITLE>Image Viewer</TITLE>\r\n" +
			"<STYLE type=\"text/css\">\r\n" +
			"<!--\r\n" +
			" .BASEPOS \r\n{" + "position:relative; top:10px; left:4px; }\r\n" + "BODY \r\n" +
			" {color:White; background-color:DimGray; border-color:SlateGray; font-family:Arial, Helvetica, sans-serif; font-size:9pt; font-weight:bold;}\r\n" +
			"TD\r\n" +
			" {font-family:Arial, Helvetica, sans-serif; font-size:9pt; font-weight:bold; align:center;}\r\n" +
			"INPUT.button\r\n" +
			" {font-family:Arial, Helvetica, sans-serif; font-size:9pt; font-weight:bold; color:white;border-color:lightgrey;background-color:slategray;width:80px;}\r\n" +
			"-->\r\n" +
			"</STYLE>\r\n";

		/// <summary>
		/// Second half of the page: the controls, the image element and the playback script. The
		/// script reads myImageCnt, FILENAME, DATEARRAY and RIGHTCLICKFLG, which it expects the
		/// inserted resource text to define. makeArrayImage builds names as FILENAME_ plus a
		/// four-digit number, so i=7 gives "0007", which matches the D4 numbering used by Save;
		/// when there is one image and RIGHTCLICKFLG is 1, it uses FILENAME.jpg instead. DataSet
		/// shows DATEARRAY entries as yyyy/MM/dd HH:mm:ss. The frame-rate choices 0 to 4 map to
		/// timer steps of 3000, 1000, 500, 60 and 30 ms.
		/// </summary>
		private const string ImageViewerHTML2 = "</HEAD>\r\n" +
			"<BODY \r\n" +
			"	OnLoad=\"Page_Loaded()\"\r\n" +
			">\r\n" +
			"<FORM name=\"alm_play\" method=\"post\">\r\n" +
			"<input TYPE=\"hidden\" name=\"copyto\">\r\n" +
			"<input TYPE=\"hidden\" name=\"host\">\r\n" +
			"<input TYPE=\"hidden\" name=\"img_dwld\" value=\"0\">\r\n" +
			"<input TYPE=\"hidden\" name=\"FILENAME\">\r\n" +
			"<input TYPE=\"hidden\" name=\"ALM_CH\">\r\n" +
			"<input TYPE=\"hidden\" name=\"ALM_NO\">\r\n" +
			"<input TYPE=\"hidden\" name=\"TOTAL_IMG_NUM\">\r\n" +
			"<TABLE border=\"0\" BGCOLOR=\"silver\" cellpadding=\"5\">\r\n" +
			"	<TR>\r\n" +
			"		<TD>\r\n" +
			"			<TABLE border=\"3\" cellpadding=\"2\" cellspacing=\"0\" bordercolor=\"#C0C0C0\" bordercolorlight=\"#FFFFFF\" bordercolordark=\"#808080\">\r\n" +
			"				<TR bgcolor=\"darkslategray\">\r\n" +
			"					<TD WIDTH=\"120\" align=\"center\">\r\n" +
			"						<script language=\"javascript\">\r\n" +
			"						<!--\r\n" +
			"							document.write(W_RESOLUTION);\r\n" +
			"						//-->\r\n" +
			"						</script>\r\n" +
			"					</TD>\r\n" +
			"					<TD WIDTH=\"120\" align=\"center\">\r\n" +
			"						<script language=\"javascript\">\r\n" +
			"						<!--\r\n" +
			"							document.write(W_FRAMERATE);\r\n" +
			"						//-->\r\n" +
			"						</script>\r\n" +
			"					</TD>\r\n" +
			"					<TD WIDTH=\"150\" align=\"center\">\r\n" +
			"						<script language=\"javascript\">\r\n" +
			"						<!--\r\n" +
			"							document.write(W_IMAGENO);\r\n" +
			"						//-->\r\n" +
			"						</script>\r\n" +
			"					</TD>\r\n" +
			"				</TR>\r\n" +
			"				<TR bgcolor=\"gray\">\r\n" +
			"					<TD align=\"center\">\r\n" +
			"						<SELECT name=imgsz onchange=ChangeSize(this)>\r\n" +
			"							<OPTION value=0>160x120</OPTION>\r\n" +
			"							<OPTION value=1>320x240</OPTION>\r\n" +
			"							<OPTION value=2>640x480</OPTION>\r\n" +
			"							<OPTION value=3 SELECTED>720x480</OPTION>\r\n" +
			"						</SELECT>\r\n" +
			"					</TD>\r\n" +
			"					<TD align=\"center\">\r\n" +
			"						<SELECT name=frate>\r\n" +
			"						<script language=\"javascript\">\r\n" +
			"						<!--\r\n" +
			"							document.write(\r\n" +
			"									\"<OPTION value=0>\" + W_FRATE1 + \"</OPTION>\" +\r\n" +
			"									\"<OPTION value=1>\" + W_FRATE2 + \"</OPTION>\" +\r\n" +
			"									\"<OPTION value=2 SELECTED>\" + W_FRATE3 + \"</OPTION>\" +\r\n" +
			"									\"<OPTION value=3>\" + W_FRATE4 + \"</OPTION>\" +\r\n" +
			"									\"<OPTION value=4>\" + W_FRATE5 + \"</OPTION>\"\r\n" +
			"							);\r\n" +
			"						//-->\r\n" +
			"						</script>\r\n" +
			"						</SELECT>\r\n" +
			"					</TD>\r\n" +
			"					<TD align=\"center\" NOWRAP>\r\n" +
			"						<INPUT readOnly size=10 name=img_num>\r\n" +
			"					</TD>\r\n"	+
			"					<!--<TD WIDTH=\"40\" align=\"center\" ID=\"alm_con\"></TD>-->\r\n" +
			"				</TR>\r\n" +
			"			</TABLE>\r\n" +
			"		</TD>\r\n" +
			"	</TR>\r\n" +
			"	<TR>\r\n" +
			"		<TD NOWRAP>\r\n" +
			"			<INPUT NAME=\"top_btn\" class=\"button\" TYPE=\"button\" VALUE=\"TOP\" ONCLICK=\"TopDisplay();\">&nbsp;\r\n" +
			"			<INPUT NAME=\"previous_btn\" class=\"button\" TYPE=\"button\" VALUE=\"PREVIOUS\" ONCLICK=\"Previous();\">&nbsp;\r\n" +
			"			<INPUT NAME=\"reverse_btn\" class=\"button\" TYPE=\"button\" VALUE=\"REVERSE\" ONCLICK=\"RvsPlay();\">&nbsp;\r\n" +
			"			<INPUT NAME=\"stop_btn\" class=\"button\" TYPE=\"button\" VALUE=\"STOP\" ONCLICK=\"PlayStop();\">&nbsp;\r\n" +
			"			<INPUT NAME=\"play_btn\" class=\"button\" TYPE=\"button\" VALUE=\"PLAY\" ONCLICK=\"InitPlay();\">&nbsp;\r\n" +
			"			<INPUT NAME=\"next_btn\" class=\"button\" TYPE=\"button\" VALUE=\"NEXT\" ONCLICK=\"NextDisplay();\">&nbsp;\r\n" +
			"			<INPUT NAME=\"end_btn\" class=\"button\" TYPE=\"button\" VALUE=\"END\" ONCLICK=\"EndDisplay();\">\r\n" +
			"			<script language=\"javascript\" charset=\"UTF-8\">\r\n" +
			"			<!--\r\n" +
			"				alm_play.top_btn.value=W_TOP;\r\n" +
			"				alm_play.previous_btn.value=W_PREVIOUS;\r\n" +
			"				alm_play.reverse_btn.value=W_REVERSE;\r\n" +
			"				alm_play.stop_btn.value=W_STOP;\r\n" +
			"				alm_play.play_btn.value=W_PLAY;\r\n" +
			"				alm_play.next_btn.value=W_NEXT;\r\n" +
			"				alm_play.end_btn.value=W_END;\r\n" +
			"			//-->\r\n" +
			"			</script>\r\n" +
			"		</TD>\r\n" +
			"	</TR>\r\n" +
			"</TABLE>\r\n" +
			"<HR>\r\n" +
			"<BR>\r\n" +
			"<TABLE border=\"3\" cellpadding=\"5\" cellspacing=\"0\" bordercolor=\"#C0C0C0\" bordercolorlight=\"#FFFFFF\" bordercolordark=\"#808080\">\r\n" +
			"	<TR bgcolor=\"darkslategray\">\r\n" +
			"		<TD align=\"center\">\r\n" +
			"			<DIV id = \"title\"></DIV>\r\n" +
			"		</TD>\r\n" +
			"	</TR>\r\n" +
			"	<TR bgcolor=\"gray\">\r\n" +
			"		<TD align=\"center\">\r\n" +
			"			<script language=\"javascript\">\r\n" +
			"			<!--\r\n" +
			"				document.write( \"<img name='J2KCORE' src='\" + FILENAME + \"_0001.jpg\" + \"' width='720' height='480'>\");\r\n" +
			"			//-->\r\n" +
			"			</script>\r\n" +
			"		</TD>\r\n" +
			"	</TR>\r\n" +
			"</TABLE>\r\n" +
			"</FORM>\r\n" +
			"</BODY>\r\n" +
			"</HTML>\r\n" +
			"\r\n" +
			"<!--================================================================ -->\r\n" +
			"<script language=\"javascript\">\r\n" +
			"<!-- \r\n" +
			"	num = 1;\r\n" +
			"	tIDplay = null;\r\n" +
			"	MYTIMER='';\r\n" +
			"\r\n" +
			"	function Page_Loaded(){\r\n" +
			"		DownFin();\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	//View All Images----------------------------------------\r\n" +
			"	function ViewImages(){\r\n" +
			"\r\n" +
			"		if (IMAGEODR < eval(MAXODR)){\r\n" +
			"			MYTIMER='HELPME';\r\n" +
			"			setTimeout(\"ViewImages()\", 33);\r\n" +
			"\r\n" +
			"			J2KCORE1.J2KProp = IMAGEODR + \".jpg\";\r\n" +
			"			IMAGEODR = IMAGEODR + 1;\r\n" +
			"		}\r\n" +
			"		else{\r\n" +
			"			if(MYTIMER=='HELPME'){\r\n" +
			"				alert(FINISHMSG);\r\n" +
			"			}\r\n" +
			"			MYTIMER='';\r\n" +
			"		}\r\n" +
			"	}\r\n" +
			"\r\n" +
			"\r\n" +
			"\r\n" +
			"	function ImgCheck(flag){\r\n" +
			"	 for (;;){\r\n" +
			"		ret = document.J2KCORE.src = myImage[num];\r\n" +
			"		if(ret == -1){\r\n" +
			"			if(flag == 1){\r\n" +
			"				if(num == myImageCnt)\r\n" +
			"					return -1;\r\n" +
			"				else\r\n" +
			"					num++;\r\n" +
			"			}else if(flag == -1){\r\n" +
			"				if(num == 0)\r\n" +
			"					return -1;\r\n" +
			"				else\r\n" +
			"					num--;\r\n" +
			"			}else\r\n" +
			"				return -1;\r\n" +
			"		}else\r\n" +
			"			return 0;\r\n" +
			"	 }\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function DataSet(flag) {\r\n" +
			"		if(ImgCheck(flag) == 0){\r\n" +
			"			document.J2KCORE.src = myImage[num];\r\n" +
			"			document.alm_play.img_num.value = num + \"/\" + myImageCnt;\r\n" +
			"			title.innerHTML = DATEARRAY[num-1].substr(0,4) + \"/\" + DATEARRAY[num-1].substr(4,2) + \"/\" + DATEARRAY[num-1].substr(6,2) + \" \"\r\n" +
			"						+ DATEARRAY[num-1].substr(8,2) + \":\" + DATEARRAY[num-1].substr(10,2) + \":\" + DATEARRAY[num-1].substr(12,2);\r\n" +
			"		}\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function PrePostCheck() {\r\n" +
			"		if( num < post_start ){\r\n" +
			"			document.all.alm_con.innerText = \"PRE\";					//要言語展開\r\n" +
			"			document.all.alm_con.style.backgroundColor = \"orange\";\r\n" +
			"		}\r\n" +
			"		else if( num == myImageCnt ){\r\n" +
			"			document.all.alm_con.innerText = \"END\";					//要言語展開\r\n" +
			"			document.all.alm_con.style.backgroundColor = \"black\";\r\n" +
			"		}\r\n" +
			"		else{\r\n" +
			"			document.all.alm_con.innerText = \"POST\";				//要言語展開\r\n" +
			"			document.all.alm_con.style.backgroundColor = \"red\";\r\n" +
			"		}\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function InitPlay(){\r\n" +
			"		if(tIDplay == null){\r\n" +
			"			PlayStart();\r\n" +
			"		}\r\n" +
			"		else {\r\n" +
			"			PlayStop();\r\n" +
			"			PlayStart();\r\n" +
			"		}\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function PlayStart(){\r\n" +
			"		switch(document.alm_play.frate.selectedIndex) {\r\n" +
			"			case 0:	tIDplay = setTimeout('PlayStart()', 3000);\r\n" +
			"					break;\r\n" +
			"			case 1:	tIDplay = setTimeout('PlayStart()', 1000);\r\n" +
			"					break;\r\n" +
			"			case 2:	tIDplay = setTimeout('PlayStart()', 500);\r\n" +
			"					break;\r\n" +
			"			case 3:	tIDplay = setTimeout('PlayStart()', 60);\r\n" +
			"					break;\r\n" +
			"			case 4:	tIDplay = setTimeout('PlayStart()', 30);\r\n" +
			"					break;\r\n" +
			"			default:tIDplay = setTimeout('PlayStart()', 60);\r\n" +
			"					break;\r\n" +
			"		}\r\n" +
			"		DataSet(1);\r\n" +
			"		num++;\r\n" +
			"		if(num > myImageCnt){\r\n" +
			"			num = myImageCnt;\r\n" +
			"			PlayStop();\r\n" +
			"		}\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function RvsPlay(){\r\n" +
			"		if(tIDplay == null){\r\n" +
			"			RPlayStart();\r\n" +
			"		}\r\n" +
			"		else {\r\n" +
			"			PlayStop();\r\n" +
			"			RPlayStart();\r\n" +
			"		}\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function RPlayStart(){\r\n" +
			"		switch(document.alm_play.frate.selectedIndex) {\r\n" +
			"			case 0:	tIDplay = setTimeout('RPlayStart()', 3000);\r\n" +
			"					break;\r\n" +
			"			case 1:	tIDplay = setTimeout('RPlayStart()', 1000);\r\n" +
			"					break;\r\n" +
			"			case 2:	tIDplay = setTimeout('RPlayStart()', 500);\r\n" +
			"					break;\r\n" +
			"			case 3:	tIDplay = setTimeout('RPlayStart()', 60);\r\n" +
			"					break;\r\n" +
			"			case 4:	tIDplay = setTimeout('RPlayStart()', 30);\r\n" +
			"					break;\r\n" +
			"			default:tIDplay = setTimeout('RPlayStart()', 60);\r\n" +
			"					break;\r\n" +
			"		}\r\n" +
			"		DataSet(-1);\r\n" +
			"		num--;\r\n" +
			"		if(num < 1){\r\n" +
			"			num = 1;\r\n" +
			"			PlayStop();\r\n" +
			"		}\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function NextDisplay(){\r\n" +
			"		num++;\r\n" +
			"		if(num > myImageCnt){\r\n" +
			"			num = myImageCnt;\r\n" +
			"		}\r\n" +
			"		DataSet(1);\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function Previous(){\r\n" +
			"		num--;\r\n" +
			"		if(num < 1){\r\n" +
			"			num = 1;\r\n" +
			"		}\r\n" +
			"		DataSet(-1);\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function PlayStop(){\r\n" +
			"		clearTimeout(tIDplay);\r\n" +
			"		tIDplay = null;\r\n" +
			"		DataSet(0);\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function TopDisplay(){\r\n" +
			"		clearTimeout(tIDplay);\r\n" +
			"		tIDplay = null;\r\n" +
			"		num = 1;\r\n" +
			"		DataSet(1);\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function EndDisplay(){\r\n" +
			"		clearTimeout(tIDplay);\r\n" +
			"		tIDplay = null;\r\n" +
			"		num = myImageCnt;\r\n" +
			"		DataSet(-1);\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function ChangeSize(sel_obj){\r\n" +
			"		switch(sel_obj.selectedIndex) {\r\n" +
			"			case 0:	document.J2KCORE.width = 160;\r\n" +
			"					document.J2KCORE.height = 120;\r\n" +
			"					break;\r\n" +
			"			case 1:	document.J2KCORE.width = 320;\r\n" +
			"					document.J2KCORE.height = 240;\r\n" +
			"					break;\r\n" +
			"			case 2:	document.J2KCORE.width = 640;\r\n" +
			"					document.J2KCORE.height = 480;\r\n" +
			"					break;\r\n" +
			"			case 3:	document.J2KCORE.width = 720;\r\n" +
			"					document.J2KCORE.height = 480;\r\n" +
			"					break;\r\n" +
			"			defualt:document.J2KCORE.width = 720;\r\n" +
			"					document.J2KCORE.height = 480;\r\n" +
			"					break;\r\n" +
			"		}\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function DownFin() {\r\n" +
			"		PathCheck();\r\n" +
			"		myImage = new makeArrayImage(myImageCnt);\r\n" +
			"		DataSet(1);\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function PathCheck() {\r\n" +
			"		document.alm_play.copyto.value = document.location;\r\n" +
			"		COPYTO = document.alm_play.copyto.value;\r\n" +
			"		cutpoint = COPYTO.lastIndexOf(\"/\", COPYTO.length);\r\n" +
			"		LOCAL_PATH = COPYTO.substring(0,cutpoint);\r\n" +
			"\r\n" +
			"		if( LOCAL_PATH.indexOf(\"file:///\", 0) == 0)\r\n" +
			"			 LOCAL_PATH = LOCAL_PATH.substring(8, LOCAL_PATH.length);\r\n" +
			"		else if( LOCAL_PATH.indexOf(\"file://\", 0) == 0)\r\n" +
			"			 LOCAL_PATH = LOCAL_PATH.substring(5, LOCAL_PATH.length);\r\n" +
			"\r\n" +
			"		search = \"%20\";\r\n" +
			"\r\n" +
			"		while(LOCAL_PATH.indexOf(search,LOCAL_PATH) != -1){\r\n" +
			"			cutpoint = LOCAL_PATH.indexOf(search,LOCAL_PATH);\r\n" +
			"			LOCAL_PATH = LOCAL_PATH.slice(0,cutpoint) + \" \" + LOCAL_PATH.slice(cutpoint+3,LOCAL_PATH.length);\r\n" +
			"		}\r\n" +
			"\r\n" +
			"		COPYTO = escape(COPYTO);\r\n" +
			"		document.alm_play.copyto.value = COPYTO;\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function makeArrayImage(n) {\r\n" +
			"		this.length = n;\r\n" +
			"		if( n == 1 && RIGHTCLICKFLG == 1)\r\n" +
			"		{\r\n" +
			"			this[1] = LOCAL_PATH + \"/\" + FILENAME + \".jpg\";\r\n" +
			"			return;\r\n" +
			"		}\r\n" +
			"		for (i = 1; i <= n; i++) {\r\n" +
			"			buf = \"000\" + i;\r\n" +
			"			buf = buf.substr( buf.length - 4);\r\n" +
			"			this[i] = LOCAL_PATH + \"/\" + FILENAME + \"_\" + buf + \".jpg\";\r\n" +
			"		}\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function LoadCheck() {\r\n" +
			"		document.J2KCORE.J2KProp = myImage[1];\r\n" +
			"		ret = document.J2KCORE.View( myImage[1]);\r\n" +
			"		if(ret == -1)\r\n" +
			"			 DownloadFiles();\r\n" +
			"	}\r\n" +
			"\r\n" +
			"	function DownloadFiles() {\r\n" +
			"		CurDate = new Date();\r\n" +
			"		document.alm_play.FILENAME.value = FILENAME;\r\n" +
			"		document.alm_play.ALM_CH.value = ALM_CH;\r\n" +
			"		document.alm_play.ALM_NO.value = ALM_NO;\r\n" +
			"		document.alm_play.img_dwld.value = 1;\r\n" +
			"		document.alm_play.TOTAL_IMG_NUM.value = TOTAL_IMG_NUM;\r\n" +
			"		document.alm_play.host.value = DOMAIN;\r\n" +
			"		weburl = document.alm_play.host.value;\r\n" +
			"		if( weburl.indexOf(\"http://\", 0) == -1)\r\n" +
			"			 weburl = \"http://\" + weburl;\r\n" +
			"		weburl = weburl + \"/menu/almcopy.cgi?\" + CurDate.getTime();\r\n" +
			"\r\n" +
			"		document.alm_play.action = weburl;\r\n" +
			"		document.alm_play.submit();\r\n" +
			"	}\r\n" +
			"\r\n" +
			"\r\n" +
			"//-->\r\n" +
			"</script>\r\n" +
			"<!--================================================================ -->\r\n";
		/// <summary>
		/// リソースマネージャ
		/// </summary>
		private static ResourceManager ResMan;
		/// <summary>
		/// コピー停止フラグ
		/// </summary>
		private bool m_bSaveStopFlg = false;

		/// <summary>
		/// Sets the static resource manager, so the most recently constructed instance decides
		/// which resources every instance uses.
		/// </summary>
		public ImageViewer( ResourceManager rm )
		{
			ResMan = rm;
		}

		/// <summary>
		/// 保存停止
		/// </summary>
		public bool SaveStopFlg
		{
			// The flag can only be written from outside. Save sets it to true when it starts, and
			// the loop returns early once it reads false.
			set{m_bSaveStopFlg = value;}
		}

		public DateTime Save( string path, int cameraid, DateTime start, DateTime end, bool normalImgFlg, bool alarmImgFlg, ProcessingForm owner )
		{
			// The flag is reset at the start of each Save, so a stop that was requested before
			// this call has no effect.
			m_bSaveStopFlg = true;
			// This is the number the next written file will get, not the count of files written so
			// far; it is turned into a count after the loop.
			int imgNum = 1;									// 画像の番号設定用
			
			string filename;								// 書き込む画像のファイル名結合用
			CameraImageInfo nextImage = null;		// 次の画像オブジェクト

			ArrayList dateList = new ArrayList();			// 画像の日時記録用
			// The 1970 value is the "nothing left uncopied" result. It changes only when the
			// 9999-image limit cuts the copy short, and then it holds the record time of the first
			// image that was not copied.
			DateTime unCopyEndTime = new DateTime(1970, 1, 1, 0, 0, 0);

			// 読み込む画像を検索するインスタンスにスタート時刻を指定
			StorageReader reader = VideoStorage.CreateReader( cameraid, start );
			// The reader is disposed in the finally block on every exit path, including the early
			// returns and any exception.
			try
			{
				// 「開始時刻」以降の最初の画像を取得
				nextImage = reader.Next();
				// If no record exists at or after start, nothing is created on disk and the
				// sentinel is returned.
				if( nextImage == null )
				{
					// 「開始時刻」以降の画像がありません
					return unCopyEndTime;
                }
				// 音声が来たら次の画像を取得する
				while(nextImage.isAudio)
				{
					// Audio records that come before the first image are stepped over here and are
					// not copied, so the folder and file names take the time of the first image.
					nextImage = reader.Next();
					if( nextImage == null )
					{
						// 「開始時刻」以降の画像がありません
						return unCopyEndTime;
					}
				}

				//コピー先フォルダ作成
				string copyPath = Path.Combine( path, string.Format("CAM{0:D3}_{1:yyMMddHHmmss}", cameraid+1, nextImage.ImageTime ) );
				// The folder is named from cameraid+1 and the first image time, so camera id 0
				// gives "CAM001_" followed by a 12-digit yyMMddHHmmss stamp. An existing folder is
				// reused, and its files are overwritten.
				if (!Directory.Exists(copyPath))
					Directory.CreateDirectory(copyPath);
				//Viewerファイルコピー
				string str;
				// The viewer files are copied before any image is written. A null result means
				// success; anything else is the message to show.
				str = this.CopyViewerFile( copyPath );
				if( str != null )
				{
					// The message is shown only while the copy has not been stopped. A stopped
					// copy returns silently.
					if( m_bSaveStopFlg )
					{
						// 画面のスレッドで表示する (Mono は作業スレッドのメッセージボックスを描かない)
						owner.Invoke( new MethodInvoker( delegate { MessageBox.Show( owner, str, "", 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Exclamation ); } ) );
					}
					// A failed viewer copy returns the same sentinel value as a finished copy.
					return unCopyEndTime;
				}

				//コピー先フォルダ作成
				copyPath = Path.Combine( copyPath, "IMAGE" );
				// The images go one level below the viewer files; the HTML page is written in this
				// same IMAGE folder.
				if (!Directory.Exists(copyPath))
					Directory.CreateDirectory(copyPath);
					
				// This is the base name that the page script receives as FILENAME. Images become
				// filename_0001.jpg and onward, and the page becomes filename.htm.
				filename = String.Format("CAM{0:D3}_{1:yyMMddHHmmss}", cameraid+1, nextImage.ImageTime );
				string savePath = Path.Combine(copyPath, filename);
				SoundFileBuffer soundFyleBuffer = null;					// 音声同名ファイル用キャッシュ
				DateTime preAlarmTime = DateTime.MinValue;		// 事前記録用時刻格納
				// These values carry the timing state for buffered alarm images from one loop pass
				// to the next; they are reset whenever a non-buffered image comes.
				int preAlarmNo = 0;								// 検索中のアラーム番号
				DateTime actTime = DateTime.MinValue;			// アラーム発生時刻
				int preSaveNo = 0;								// ファイル名付加番号
				// 「開始時刻」から「終了時刻」までの時間分をファイルに保存する
				CameraImageInfo info = nextImage;
				ArrayList alarmImageList = new ArrayList();		// 事前録画画像格納用
				try
				{
					// Records up to and including end are processed. A record is taken when
					// normalImgFlg is set and it is a Normal image, or when alarmImgFlg is set and
					// it is an Avi or Alarm image, because && binds tighter than ||.
					while( info != null &&
							info.RecordTimeUtc <= end )
					{
						// 通常録画とアラーム録画のフラグをチェック
						if( normalImgFlg == true &&
							info.ImageType == ImageType.Normal ||
							alarmImgFlg == true &&
							(info.ImageType == ImageType.Avi ||
							 info.ImageType == ImageType.Alarm ) )
						{
							//音声キャッシュがなかった場合は作成する
							if( info.isAudio )
							{
								// The sound file is created lazily when the first selected audio
								// record arrives. No sound file exists if the range holds no
								// selected audio.
								if( soundFyleBuffer == null )
								{
									// The sound file sits in the top folder beside the viewer, not
									// in IMAGE. The first audio record alone picks the name:
									// SOUND.AD2 for 8 kHz, SOUND.ADO for any other rate.
									string soundPath = Path.Combine(path, string.Format("CAM{0:D3}_{1:yyMMddHHmmss}", cameraid+1, nextImage.ImageTime ) );
									if( CameraManagement.AudioInfoValue.AudioSamplingHzFromIndexByte(info.AudioInfo) == AudioSamplingHz.Hz8K )
										soundPath = Path.Combine(soundPath, SoundFileName2);
									else
										soundPath = Path.Combine(soundPath, SoundFileName);
					
									soundFyleBuffer = new SoundFileBuffer(soundPath);
								}

								// GetImage reads the reader's current record, so it must be called
								// before Next moves the reader on.
								CameraImage img = reader.GetImage();
								soundFyleBuffer.Combine(img);

								// Audio takes no image number and no date entry, and it skips the
								// stop check at the end of the loop.
								info = reader.Next();	
								continue;
							}

							// 時刻の表示バーが終わらない対策：アラームバッファリング用の処理指定が必要
							DateTime dt;
							// Buffered alarm frames get evenly spaced synthetic times from a base
							// time. A new base is taken on the first such frame, or whenever the
							// alarm number does not rise, which counts as a new alarm.
							if( info.isBufferingAlarm && info.isVideo )
							{
								// アラーム画像のFPSを取得
								double fps = CalcAlarmFps(info);

								// 初回もしくは　前のアラーム発生時刻より　今のアラームNoが小さい場合
								// アラームが上書きされている状態
								if( actTime == DateTime.MinValue || preAlarmNo >= info.AlarmNo )
								{
									// 事前記録のカウンタを０にして　画像保存時刻を基準にして新たに設定
									preSaveNo = 0;
									// The new base is this frame's record time. With preSaveNo at
									// 0, getAlarmRecordTimeUTC returns this base unchanged for the
									// first frame.
									actTime = info.RecordTimeUtc;
								}

								// 基準時刻に　事前記録のカウンタと　アラームのFPSを使用して　
								// 次に書き込むアラーム事前記録画像の時刻を算出
								dt = getAlarmRecordTimeUTC(fps, preSaveNo, actTime);

								// 前回の処理に使うため　退避させる
								preAlarmNo = info.AlarmNo;

								// 事前記録の書込数を＋１にする
								preSaveNo++;
							}
							else
							{
								// アラーム以外の画像はそのままの日時を記録する
								dt = info.RecordTimeUtc;
								
								// 事前記録関連の初期化
								preAlarmNo = 0;
								// Any frame that is not a buffered alarm ends the current alarm
								// run, so the next buffered frame starts a fresh base.
								preSaveNo = 0;
								actTime = DateTime.MinValue;
							}

							// 保存時のファイル名を作成( xxxの部分は、保存した順の番号)
							String lastnum = imgNum.ToString("D4");
							// The full path is savePath_NNNN.jpg, for example _0001.jpg for the
							// first file.
							String savefile = savePath + "_" + lastnum + ".jpg";
							// The page shows ImageTime. The file itself is stamped with dt, which
							// is derived from RecordTimeUtc.
							String displayDate = String.Format( "{0:yyyyMMddHHmmss}", info.ImageTime);
							// Each entry is quoted so that the joined list forms a JavaScript
							// array literal of strings, one entry for each selected image.
							dateList.Add( "\"" + displayDate + "\"" );

							// ファイルの書き込み
							bool write = reader.SaveAs( savefile, dt );
							// The number advances only after a successful write, so the written
							// files stay numbered without gaps.
							if (write)
							{
								imgNum++;
							}

							if( info.AlarmNo == 255 )
							{
								dt = DateTime.MinValue;
							}

							// Progress is reported as a UTC file time of the current record.
							owner.SetCurrentCopyTime( info.RecordTimeUtc.ToFileTimeUtc());
	
							// 次の画像を取得
							info = reader.Next();	
	
							// 画像最大数は9999(書き込み上限数)
							if( imgNum > 9999 && info != null && info.RecordTimeUtc <= end )
							{
								// When the 10000th number would be needed and a record in range
								// remains, the copy stops. imgNum is set back to 9999 so that it
								// is not decremented below, and the caller gets the time of the
								// first uncopied record.
								unCopyEndTime = info.RecordTimeUtc;
								imgNum = 9999;
								break;
							}
						}
						else
						{
							// Records that are not selected are skipped without a stop check.
							info = reader.Next();	
							continue;
						}
						// Stopping returns at once: the remaining audio is not flushed and no HTML
						// page is written, though the finally blocks still close the sound file
						// and the reader.
						if( m_bSaveStopFlg == false )
						{
							return unCopyEndTime;
						}
					}

					// Audio still queued in the buffers is written out before the file is closed.
					if( soundFyleBuffer != null )
					{
						soundFyleBuffer.CompulsionWrite();
					}

					// When the whole range was read, progress is set to end so that the caller's
					// display reaches 100 percent, and the method then pauses for one second.
					if( info == null || info.RecordTimeUtc > end )
					{
						owner.SetCurrentCopyTime( end.ToFileTimeUtc() );
						System.Threading.Thread.Sleep(1000);
					}
				}	
				catch (Exception da)
				{
					// Callers receive a plain Exception that carries only the original message.
					throw new Exception (da.Message);
				}
				finally
				{
					// Dispose closes the sound file stream, both on success and after an
					// exception.
					if( soundFyleBuffer != null )
					{
						soundFyleBuffer.Dispose();
						soundFyleBuffer = null;
					}
				}
				if( info == null || info.RecordTimeUtc > end )
				{
					// After a full run imgNum is one past the last written number, so 3 written
					// files leave it at 4, and this makes it 3. After a break at the limit it
					// already holds 9999.
					imgNum--;
				}

				// The viewer page beside the images: how many were written (filename_0001.jpg on) and
				// the time of each.
				using ( FileStream file = File.Open( savePath + ".htm", FileMode.Create ) )
				{
					StringBuilder strbuilder = new StringBuilder();
					strbuilder.Append( ImageViewerHTML1 );
					// The format arguments are {0} the image count, {1} the base file name, {2}
					// the first image time, {3} the date array literal, and {4} 0, which selects
					// numbered file names in the page script.
					strbuilder.AppendFormat( ResMan.GetString("ImageViewer.HTMLLang"),
						imgNum,
						filename,
						nextImage.ImageTime,
						"new Array(" + String.Join( ",", (string[])dateList.ToArray( typeof(string) ) ) + ")",
						0);
					strbuilder.Append( ImageViewerHTML2 );

					// The page is encoded as UTF-8 to match the charset in the meta tag of
					// ImageViewerHTML1; GetBytes adds no byte-order mark.
					byte[] dataarray = Encoding.UTF8.GetBytes( strbuilder.ToString() );
					file.Write( dataarray, 0, dataarray.Length );
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Dispose();
				}
			}
			// This returns the 1970 sentinel, or the first uncopied time when the 9999 limit was
			// reached.
			return unCopyEndTime;
		}

		/// <summary>
		/// 画像を保存する処理
		/// </summary>
		public void Save( string filename, Image image, DateTime filedatetime, byte[] byteImage )
		{
			// Whatever extension the given name has is replaced, so "snap.bmp" gives "snap.jpg" in
			// the same folder.
			string jpegpath = Path.Combine( Path.GetDirectoryName( filename ), Path.GetFileNameWithoutExtension( filename ) + ".jpg" );
			using ( FileStream fileStream = new FileStream ( jpegpath, FileMode.Create , FileAccess.Write ) )
			{
				// The bytes are written exactly as given and are not re-encoded.
				fileStream.Write( byteImage, 0, byteImage.Length );
				fileStream.Close();
			}

			string htmlpath = Path.Combine( Path.GetDirectoryName( filename ), Path.GetFileNameWithoutExtension( filename ) + ".htm" );
			using ( FileStream file = File.Open( htmlpath, FileMode.Create )  )
			{
				String calcTime = String.Format( "{0:yyyyMMddHHmmss}", filedatetime);
				calcTime = "\"" + calcTime + "\"";

				StringBuilder strbuilder = new StringBuilder();
				strbuilder.Append( ImageViewerHTML1 );

				// A count of 1 and a flag of 1 make the page script load FILENAME.jpg without the
				// _0001 suffix, which matches the name written above.
				strbuilder.AppendFormat( ResMan.GetString("ImageViewer.HTMLLang"),
					1,
					Path.GetFileNameWithoutExtension( filename ),
					filedatetime,
					calcTime,
					1);

				strbuilder.Append( ImageViewerHTML2 );
                
				
				byte[] dataarray = Encoding.UTF8.GetBytes( strbuilder.ToString() );
				file.Write( dataarray, 0, dataarray.Length );
				file.Close();
			}
		}

		/// <summary>
		/// H264専用保存処理
		/// </summary>
		public void H264ImageSave( string filename, DateTime filedatetime, Bitmap bmp )
		{
			// BITMAPを保存
			string jpegpath = Path.Combine( Path.GetDirectoryName( filename ), Path.GetFileNameWithoutExtension( filename ) + ".jpg" );
			// Unlike the other Save, this method encodes the bitmap to JPEG itself.
			bmp.Save( jpegpath, ImageFormat.Jpeg );

			// HTMLを作成
			string htmlpath = Path.Combine( Path.GetDirectoryName( filename ), Path.GetFileNameWithoutExtension( filename ) + ".htm" );
			using ( FileStream file = File.Open( htmlpath, FileMode.Create )  )
			{
				String calcTime = String.Format( "{0:yyyyMMddHHmmss}", filedatetime);
				calcTime = "\"" + calcTime + "\"";

				StringBuilder strbuilder = new StringBuilder();
				strbuilder.Append( ImageViewerHTML1 );

				strbuilder.AppendFormat( ResMan.GetString("ImageViewer.HTMLLang"),
					1,
					Path.GetFileNameWithoutExtension( filename ),
					filedatetime,
					calcTime,
					1);

				strbuilder.Append( ImageViewerHTML2 );
                
				
				byte[] dataarray = Encoding.UTF8.GetBytes( strbuilder.ToString() );
				file.Write( dataarray, 0, dataarray.Length );
				file.Close();
			}
		}

		/// <summary>
		/// 画像書き込み用の時刻算出処理
		/// </summary>
		/// <param name="alarmFps">アラーム時のフレームレート(FPS)</param>
		/// <param name="bufferAlarmImageWriteCount">アラーム事前記録画像の書き込み数</param>
		/// <param name="baseTime">基本となる時刻</param>
		private DateTime getAlarmRecordTimeUTC(double alarmFps, int bufferAlarmImageWriteCount, DateTime baseTime)
		{
			// The first frame of an alarm run keeps the base time.
			if( bufferAlarmImageWriteCount == 0)
			{
				return baseTime;
			}
         
			// For fps 12.5 and count 30: seconds (int)2.4=2, the step (int)80=80 ms, and the frame
			// remainder (int)(30%12.5)=5, which adds 400 ms, so the result is base plus 2.4 s. For
			// fps 30 and count 45 the result is base plus 1 s plus 15 times 33 ms, that is 1.495
			// s.
			int adjustTimeSec = (int)(bufferAlarmImageWriteCount / alarmFps);
			int adjustTimeMSec = (int)(1000 / alarmFps);
			int adjustTimePartFrame = (int)(bufferAlarmImageWriteCount % alarmFps);
			int adjustTimeMSecPartFrame = adjustTimeMSec * adjustTimePartFrame;
			DateTime dt = baseTime.AddMilliseconds(adjustTimeMSecPartFrame);
			dt = dt.AddSeconds(adjustTimeSec);
			return dt;
		}

		/// <summary>
		/// 4byte単位で加算するアルゴリズム
		/// </summary>
		private UInt32 CalculateChecksum(Byte[] achBuffer)
		{
			// Sums the buffer as little-endian 32-bit words with wraparound. Any tail bytes are
			// packed big-endian into one word and padded on the right with 0xFF bytes. With no
			// tail, the word added is 0xFFFFFFFF.
			using(MemoryStream ms = new MemoryStream(achBuffer))
			{
				using(BinaryReader readIO = new BinaryReader(ms))
				{
					UInt32 ckSum = 0;
					int wBufferLen = (int)ms.Length;
					int nIntSize = Marshal.SizeOf(ckSum);
					int nCount = wBufferLen / nIntSize;
					int nRemain = wBufferLen % nIntSize;
					int i;
					UInt32 tmpd;
					for (i = 0; i < nCount; ++i)
					{
						tmpd = readIO.ReadUInt32();
						ckSum += tmpd;
					}
					UInt32 temp = 0;
					for (i = 0; i < nRemain; ++i)
					{
						byte ch = readIO.ReadByte();
						// For a two-byte tail AB CD, the result becomes 0xABCDFFFF after padding.
						temp <<= 8;
						temp += ch;
					}
					int noneByte = nIntSize - nRemain;
					for(i=0; i<noneByte; ++i)
					{
						temp <<= 8;
						temp += 0xff;
					}
					ckSum += temp;
					return ckSum;
				}
			}
		}

		/// <summary>
		/// ビューワファイルをコピー先フォルダへコピーする
		/// </summary>
		/// <param name="copyPath">コピー先フォルダ</param>
		/// <returns>エラーメッセージ(正常時はnull)</returns>
		private string CopyViewerFile( string copyPath )
		{
			string source;
			// The viewer files are looked for in a Viewer folder under the application's startup
			// path.
			string exePath = Path.Combine( Application.StartupPath, "Viewer" );
			string returnstr = null;

			// The first missing file out of the exe, the ini and the dll returns the NoViewer
			// message, and nothing is copied.
			source = Path.Combine( exePath, EXEFileName );
			if (!File.Exists(source))
			{
				returnstr = ResMan.GetString("ImageViewer.NoViewer");
				return returnstr;
			}
			source = Path.Combine( exePath, INIFileName );
			if (!File.Exists(source))
			{
				returnstr = ResMan.GetString("ImageViewer.NoViewer");
				return returnstr;
			}
			source = Path.Combine( exePath, DLLFileName );
			if (!File.Exists(source))
			{
				returnstr = ResMan.GetString("ImageViewer.NoViewer");
				return returnstr;
			}

			//ビューワコピー
			try{
				// Existing copies are overwritten. Any failure while copying returns the Error
				// message, even when some files were already copied.
				File.Copy( Path.Combine( exePath, EXEFileName) , Path.Combine( copyPath, EXEFileName) , true );
				File.Copy( Path.Combine( exePath, INIFileName) , Path.Combine( copyPath, INIFileName) , true );
				File.Copy( Path.Combine( exePath, DLLFileName) , Path.Combine( copyPath, DLLFileName) , true );
			}
			catch
			{
				returnstr = ResMan.GetString("ImageViewer.Error");
				return returnstr;
			}
			return returnstr;
		}
		
		/// <summary>
		/// アラーム画像のフレームレート(FPS)を取得する
		/// </summary>
		/// <param name="info">画像情報</param>
		/// <returns>フレームレート(FPS)</returns>
		private double CalcAlarmFps( CameraImageInfo info )
		{
			// NTSC rate indexes 0 to 6 map to 1, 2, 3, 5, 10, 15 and 30 fps, and PAL indexes map
			// to 1, 2, 3, 5, 8, 12.5 and 25 fps. Index 6 or any unknown index gives the top rate.
			// For example, PAL index 5 gives 12.5.
			double fps = 0;
			if( info.isNTSC )
			{
				switch(info.Rate)
				{
					case 0:
						fps = 1;
						break;
					case 1:
						fps = 2;
						break;
					case 2:
						fps = 3;
						break;
					case 3:
						fps = 5;
						break;
					case 4:
						fps = 10;
						break;
					case 5:
						fps = 15;
						break;
					case 6:
					default:
						fps = 30;
						break;
				}
			}
			else
			{
				switch(info.Rate)
				{
					case 0 :
						fps = 1;
						break;
					case 1 :
						fps = 2;
						break;
					case 2 :
						fps = 3;
						break;
					case 3 :
						fps = 5;
						break;
					case 4 :
						fps = 8;
						break;
					case 5 :
						fps = 12.5;
						break;
					case 6 :
					default:
						fps = 25;
						break;
				}
			}
			return fps;
		}


		/// <summary>
		/// 音声書き込み用クラス
		/// </summary>
		internal class SoundFileBuffer : IDisposable
		{
			// 書き込みバッファ数
			private const int MAX_BUFFERCOUNT = 2;
			// 音声が書きこまれている間隔(ミリ秒)
			private const int AUDIO_SPAN = 245;
			// 音声が書きこまれている間隔(ミリ秒)(8KHz用)
			private const int AUDIO_SPAN_8KHZ = 368;
			// 音声の最大記録間隔、この時間以下の場合は合成して書き込む(ミリ秒)
			private const int AUDIO_BIGSPAN = 256;

			// 記録ファイル名
			private string m_strPath = null;							
			// カメラ用音声を格納するバッファ
			private SoundBuffer m_pCameraBuffer = null;
			// 取り込み用音声を格納するバッファ
			private SoundBuffer m_pCaptureBuffer = null;
			// 書き込み用のファイルストリーム
			private FileStream fs = null;
			// アラーム録画画像の書き込み数
			private int m_nNextWriteAlarmNo = 0;
			// 事前録画のアラーム画像の最初の記録時刻
			private DateTime m_pBufferAlarmRecTimeUTC;
			// privateの前回書き込み時のアラーム番号
			private int m_nPrevAlarmNo;

			/// <summary>
			/// 音声の書き込み
			/// </summary>
			/// <param name="path">書き込みファイル名(拡張子含めフルパスで)</param>
			public SoundFileBuffer( string path )
			{
				// FileMode.Create truncates an existing file, so a repeated copy into the same
				// folder starts the sound file over.
				m_strPath = path;
				fs = new FileStream( path, FileMode.Create );
			}

			/// <summary>
			/// Both queues and the stream are released; queued audio that was not flushed by
			/// CompulsionWrite is dropped.
			/// </summary>
			public void Dispose()
			{
				if( m_pCameraBuffer != null )
				{
					m_pCameraBuffer.Dispose();
					m_pCameraBuffer = null;
				}
				if( m_pCaptureBuffer != null )
				{
					m_pCaptureBuffer.Dispose();
					m_pCaptureBuffer = null;
				}
				if( fs != null )
				{
					fs.Close();
					fs = null;
				}
			}

			/// <summary>
			/// 音声をバッファに格納して、ファイルに出力する
			/// </summary>
			public void Combine( CameraImage cameraImage )
			{
				bool writeOut = false;
				// Camera audio and capture audio go to separate queues so that their heads can be
				// paired. A record that is neither is ignored.
				if( cameraImage.CameraImageInfo.isCameraAudio  )
				{
					if( m_pCameraBuffer == null )
					{
						m_pCameraBuffer = new SoundBuffer();
					}

					DateTime audioAlarmTime = DateTime.MinValue;
					// アラーム画像の保存時刻を記録設定していない場合
					// （2006年7月連絡のカメラの不具合対応）
					if( cameraImage.CameraImageInfo.isBufferingAlarm )
					{
						// アラーム情報の初回が来た場合 or ２つ目以降でNo順ならアラームが変更されている状態
						if( m_pBufferAlarmRecTimeUTC == DateTime.MinValue || m_nPrevAlarmNo >= cameraImage.CameraImageInfo.AlarmNo)
						{
							//現在のアラームの保存時刻を記録する
							m_pBufferAlarmRecTimeUTC = cameraImage.CameraImageInfo.RecordTimeUtc;
							// A new alarm run restarts the audio step counter, in the same way
							// preSaveNo does for images in Save.
							m_nNextWriteAlarmNo = 0;
						}

						// アラーム事前記録画像の次の保存時刻を求める
						if (AudioInfoValue.AudioSamplingHzFromIndexByte(cameraImage.CameraImageInfo.AudioInfo) == AudioSamplingHz.Hz8K)
							audioAlarmTime = m_pBufferAlarmRecTimeUTC.AddMilliseconds(AUDIO_SPAN_8KHZ * m_nNextWriteAlarmNo);
						else
							audioAlarmTime = m_pBufferAlarmRecTimeUTC.AddMilliseconds(AUDIO_SPAN * m_nNextWriteAlarmNo);

						// 検索したアラームNoを記録する
						m_nPrevAlarmNo = cameraImage.CameraImageInfo.AlarmNo;
						// For 8 kHz audio the steps are 368 ms apart, and 245 ms otherwise, so the
						// third chunk of an 8 kHz run is stamped base plus 736 ms.
						m_nNextWriteAlarmNo++;
					}
					else
					{
						// 初期化を行う
						m_nPrevAlarmNo = 0;
						m_pBufferAlarmRecTimeUTC = DateTime.MinValue;
						// Audio that is not buffered alarm audio keeps its own record time.
						audioAlarmTime = cameraImage.CameraImageInfo.RecordTimeUtc;
						m_nNextWriteAlarmNo = 0;
					}

					m_pCameraBuffer.Add( cameraImage, audioAlarmTime );
					// A queue writes out only once it holds three entries, and each write removes
					// at most one head from each queue, so about two entries stay queued for
					// pairing.
					if( m_pCameraBuffer.Count > MAX_BUFFERCOUNT )
					{
						writeOut = true;
					}
				}
				else if( cameraImage.CameraImageInfo.isCaptureAudio )
				{
					if( m_pCaptureBuffer == null )
					{
						m_pCaptureBuffer = new SoundBuffer();
					}
					// Capture audio is queued with its own record time and is never re-timed.
					m_pCaptureBuffer.Add( cameraImage, cameraImage.CameraImageInfo.RecordTimeUtc );
					if( m_pCaptureBuffer.Count > MAX_BUFFERCOUNT )
					{
						writeOut = true;
					}
				}

				// One call of WriteAudioFileMain writes a single chunk, or one mixed pair.
				if( writeOut )
				{
					//音声の書き込み処理
					this.WriteAudioFileMain();
				}
			}

			/// <summary>
			/// 音声のバッファに残ってる音声データを全て出力する
			/// </summary>
			public void CompulsionWrite()
			{
				// The loop keeps writing until both queues are empty or absent.
				bool skipExit = true;
				while( skipExit )
				{
					this.WriteAudioFileMain();

					if( m_pCameraBuffer == null ||
						m_pCameraBuffer.Count == 0 )
					{
						if( m_pCaptureBuffer == null ||
							m_pCaptureBuffer.Count == 0 )
						{
							skipExit = false;
						}
					}
				}
			}

			/// <summary>
			/// 音声を合成して書き込むメインのアルゴリズム
			/// </summary>
			private void WriteAudioFileMain()
			{
				CameraImage cameraImage = null;
				CameraImage captureImage = null;
				DateTime cameraRecTime = DateTime.MinValue;
				DateTime captureRecTime = DateTime.MinValue;
				bool camera = false;
				bool capture = false;

				// Each queue head comes with the time stored in its queue, which for buffered
				// alarm audio is the synthetic time and not the record time.
				if( m_pCameraBuffer != null &&
					m_pCameraBuffer.Count > 0 )
				{
					cameraImage = m_pCameraBuffer[0];
					cameraRecTime = m_pCameraBuffer.RecordTimeUTC;
				}

				if( m_pCaptureBuffer != null &&
					m_pCaptureBuffer.Count > 0 )
				{
					captureImage = m_pCaptureBuffer[0];
					captureRecTime = m_pCaptureBuffer.RecordTimeUTC;
				}

				// When both heads exist they are compared; when only one exists it is written
				// alone.
				if( cameraImage != null && captureImage != null )
				{
					//送られてくる時間の間隔差と DATA1,DATA2共に作成できたか
					TimeSpan milliSeconds = cameraImage.CameraImageInfo.RecordTimeUtc - captureImage.CameraImageInfo.RecordTimeUtc;
					// Heads more than 256 ms apart, or a camera head that is buffered alarm audio,
					// are not mixed. The earlier head is written alone, with ties going to camera,
					// and the other head waits for the next call.
					double millSec = (double)Math.Abs(milliSeconds.TotalMilliseconds);

					// 音声の保存間隔がバッファオーバーしていないかチェック
					// バッファーがオーバーした場合は、単純書き込み
					if( millSec > AUDIO_BIGSPAN ||
						cameraImage.CameraImageInfo.isBufferingAlarm )
					{
						// １：１のケースで単純書き込み
						if( cameraImage.CameraImageInfo.RecordTimeUtc <= captureImage.CameraImageInfo.RecordTimeUtc )
						{
							// cameraImageの方が時間が早い場合はcameraImageの方を先頭に書く
							WriteAudioFile(cameraImage.ByteAudio , cameraRecTime );
							// Only the queue whose head was written is flagged, so only that head
							// is removed below.
							camera = true;
						}
						else
						{
							// Captureの方が時間が早い場合はCaptureの方を先頭に書く
							WriteAudioFile(captureImage.ByteAudio , captureRecTime );
							capture = true;
						}
					}
					else
					{
						//書き込み時刻の早い方を時刻とする
						DateTime writeTime = DateTime.MinValue;
						// The mixed chunk is stamped with the earlier record time of the two, not
						// with the queued times.
						if( cameraImage.CameraImageInfo.RecordTimeUtc <= captureImage.CameraImageInfo.RecordTimeUtc )
						{
							writeTime = cameraImage.CameraImageInfo.RecordTimeUtc;
						}
						else
						{
							writeTime = captureImage.CameraImageInfo.RecordTimeUtc;
						}

						//データを半分の音量にする
						byte[] data1 = this.DoHalfAudioData( cameraImage.ByteAudio );
						// Halving both inputs first keeps the sum in range: -16384 plus -16384
						// gives -32768, which still fits a short.
						byte[] data2 = this.DoHalfAudioData( captureImage.ByteAudio );

						//２つの音声データを加算して合成する
						byte[] dataResult = this.SynthesizeAudioData( data1, data2 );

						// A null result means the two chunks differ in length. In that case only
						// the earlier head is written alone, as in the unmixed branch.
						if( dataResult == null )
						{
							// 長さが違うと合成できないので、早い方だけを単純書き込み (もう一方は次の回)
							camera = cameraImage.CameraImageInfo.RecordTimeUtc <= captureImage.CameraImageInfo.RecordTimeUtc;
							capture = !camera;
							WriteAudioFile(camera ? cameraImage.ByteAudio : captureImage.ByteAudio, camera ? cameraRecTime : captureRecTime );
						}
						else
						{
						//ヘッダーファイル作成、書き込み
						byte[] wk = this.CreateAudioHeaderFile(dataResult, writeTime );
						// The mixed data is already at half volume, so it goes straight to the
						// header builder without halving again.
						fs.Write( wk, 0, wk.Length );
						camera = true;
						capture = true;
						}
					}
				}
				else if( cameraImage == null )
				{
					// Captureの画像は存在するが、cameraが無い場合は、captureだけで音声ファイルを作る
					WriteAudioFile(captureImage.ByteAudio , captureRecTime );
					// Reached only when the camera head is missing, so captureImage is the one
					// present.
					capture = true;
				}
				else if( captureImage == null )
				{
					// Cameraの画像は存在するが、captureが無い場合は、cameraだけで音声ファイルを作る
					WriteAudioFile(cameraImage.ByteAudio , cameraRecTime );
					camera = true;
				}

				// Removing the head only after the write keeps an unwritten head queued for the
				// next pass.
				if( camera == true )
				{
					m_pCameraBuffer.RemoveAt(0);
				}
				if( capture == true )
				{
					m_pCaptureBuffer.RemoveAt(0);
				}
			}

			/// <summary>
			/// 音を半分にしてファイルに書き込む
			/// </summary>
			private void WriteAudioFile(byte[] audioData, DateTime recTimeUtc)
			{
				// Single chunks are halved as well, so they play at the same level as each input
				// of a mixed chunk.
				byte[] data = DoHalfAudioData(audioData);
				// ヘッダーファイル作成
				byte[] wk = this.CreateAudioHeaderFile(data, recTimeUtc);
				fs.Write( wk, 0, wk.Length );
			}

			/// <summary>
			/// ヘッダーファイル作成
			/// </summary>
			private byte[] CreateAudioHeaderFile(byte[] audioData, DateTime recTimeUtc)
			{
				byte[] retData = null;
				using(MemoryStream ms = new MemoryStream())
				{
					//音声データ作成
					//ミリ秒
					byte[] wk = BitConverter.GetBytes( IPAddress.HostToNetworkOrder( (Int16)recTimeUtc.Millisecond ) );
					// Each chunk starts with 8 bytes: the milliseconds as a big-endian 16-bit
					// value (500 gives 01 F4), then one byte each for year minus 1900, month, day,
					// hour, minute and second.
					ms.Write(wk, 0, wk.Length);
					//年月日時分秒
					ms.WriteByte( (byte)(recTimeUtc.Year-1900) );
					// Each field is cast to a byte; year minus 1900 fits in a byte only for years
					// up to 2155.
					ms.WriteByte( (byte)recTimeUtc.Month );
					ms.WriteByte( (byte)recTimeUtc.Day );
					ms.WriteByte( (byte)recTimeUtc.Hour );
					ms.WriteByte( (byte)recTimeUtc.Minute );
					ms.WriteByte( (byte)recTimeUtc.Second );
					//音声部分
					ms.Write( audioData, 0, audioData.Length );
					// The chunk is the 8-byte time prefix followed by the audio data unchanged.
					retData = ms.ToArray();
				}
				return retData;
			}

			/// <summary>
			/// 指定された音声データを半分の音量にした音声データを返す
			/// </summary>
			/// <param name="audioData">音量補正を行う音声データ</param>
			private byte[] DoHalfAudioData( byte[] audioData )
			{
				// The first 20 bytes are copied unchanged. Every later 16-bit sample, in the
				// platform's byte order, is halved. The input must hold at least 20 bytes and an
				// even number of bytes after them.
				byte[] returnByte = null;
				using( MemoryStream ms = new MemoryStream())
				{
					// 音声ヘッダー（日時）の書き込んで
					ms.Write(audioData, 0, 20);

					//生データを半分に補正して書き込む
					for( int i = 20, n = audioData.Length; i < n; i+=2)
					{
						short val = BitConverter.ToInt16(audioData, i);
						// Integer division truncates toward zero, so 32767 becomes 16383 and -3
						// becomes -1.
						val /= 2;
						returnByte = BitConverter.GetBytes(val);
						ms.Write(returnByte, 0, returnByte.Length);
					}
					returnByte = ms.ToArray();
				}
				return returnByte;
			}

			/// <summary>
			/// 音声データを合成する
			/// </summary>
			private byte[] SynthesizeAudioData( byte[] baseData, byte[] nextData )
			{
				// Null inputs throw. Inputs of different lengths return null, and
				// WriteAudioFileMain falls back to writing one chunk alone.
				if( baseData == null || nextData == null )
				{
					throw new Exception("Null Reference Exception");
				}

				//配列の要素数が同じじゃない場合はnullを返す
				if( baseData.Length != nextData.Length )
				{
					return null;
				}

				byte[] wbuf = null;
				int length = baseData.Length;
				using( MemoryStream ms = new MemoryStream() )
				{
					// 音声ヘッダー（日時）の書き込んで
					ms.Write(baseData, 0, 20);

					// リニアデータを各数値の
					for( int i = 20; i < length; i+=2)
					{
						// The header is taken from baseData, the camera chunk; nextData
						// contributes only its samples.
						short baseVal = BitConverter.ToInt16(baseData, i);
						short nextVal = BitConverter.ToInt16(nextData, i);
						// The cast wraps on overflow in an unchecked context. The halved inputs
						// from WriteAudioFileMain cannot overflow here.
						short addVal = (short)(baseVal + nextVal);
						wbuf = BitConverter.GetBytes(addVal);
						ms.Write(wbuf, 0, wbuf.Length);
					}
					wbuf = ms.ToArray();
				}
				return wbuf;
			}
		}

		/// <summary>
		/// 音声バッファ用
		/// 一時的に音声データを保存しておくクラス
		/// </summary>
		internal class SoundBuffer : IDisposable
		{
			// 画像ファイルを格納するリスト
			private ArrayList m_pList = null;
			// 時刻を格納するリスト
			private ArrayList m_pTimeList = null;

			public SoundBuffer(){}

			/// <summary>
			/// バッファーの要素数
			/// </summary>
			public int Count
			{
				get
				{
					// The count comes from the image list, which Add and RemoveAt keep the same
					// length as the time list.
					if( m_pList == null )
					{
						return 0;
					}
					return m_pList.Count;
				}
			}
			/// <summary>
			/// 記録時刻
			/// </summary>
			public DateTime RecordTimeUTC
			{
				get
				{
					// Reading the head time of an empty buffer throws NullReferenceException
					// rather than returning a default value.
					if( m_pTimeList == null || m_pTimeList.Count == 0)
					{
						throw new NullReferenceException("DateTime is null!");
					}
					DateTime retTime = (DateTime)m_pTimeList[0];
					return retTime;
				}
			}

			/// <summary>
			/// 最初の要素がアラームかどうか
			/// </summary>
			public bool IsAlarm
			{
				get
				{
					// These head flags throw on an empty buffer in the same way as RecordTimeUTC.
					if( m_pList == null || m_pList.Count == 0)
					{
						throw new NullReferenceException("DateTime is null!");
					}
					CameraImage camImage = (CameraImage)m_pList[0];
					return camImage.CameraImageInfo.isAlarm;
				}
			}
			/// <summary>
			/// 最初の要素が一般で録画されたかどうか
			/// </summary>
			
			public bool IsNormal
			{
				get
				{
					if( m_pList == null || m_pList.Count == 0)
					{
						throw new NullReferenceException("DateTime is null!");
					}
					CameraImage camImage = (CameraImage)m_pList[0];
					return camImage.CameraImageInfo.isNormal;
				}
			}

			/// <summary>
			/// 要素を追加する
			/// </summary>
			public void Add( CameraImage cameraImage, DateTime recTimeUtc )
			{
				// Both lists are created on first use and always gain one entry together, so index
				// i refers to the same chunk in each.
				if( m_pList == null )
				{
					m_pList = new ArrayList();
				}
				if( m_pTimeList == null )
				{
					m_pTimeList = new ArrayList();
				}
				m_pList.Add( cameraImage );
				m_pTimeList.Add( recTimeUtc );
			}

			/// <summary>
			/// 要素を削除する
			/// </summary>
			public void RemoveAt( int index )
			{
				// Entries are removed from both lists at the same index to keep the pairs aligned.
				if( m_pList != null )
				{
					m_pList.RemoveAt(index);
				}
				if( m_pTimeList != null )
				{
					m_pTimeList.RemoveAt(index);
				}
			}

			/// <summary>
			/// Indexerで要素を取得する
			/// </summary>
			public CameraImage this[int index]
			{
				get
				{
					// There is no null check; reading from a buffer that has never had Add called
					// throws.
					return (CameraImage) m_pList[index];
				}
			}

			/// <summary>
			/// Clearing drops the references to the queued images, and Count then reports 0.
			/// </summary>
			public void Dispose()
			{
				if( m_pList != null )
				{
					m_pList.Clear();
					m_pList = null;
				}
				if( m_pTimeList != null )
				{
					m_pTimeList.Clear();
					m_pTimeList = null;
				}
			}
		}
	}
}
