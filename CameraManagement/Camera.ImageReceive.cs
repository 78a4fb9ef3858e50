/*
 * Fetches one live frame or one buffered record from a network camera over HTTP, decodes the
 * metadata footer at the end of the response and raises an image-updated event with the result.
 * GetOneImage builds the request from the shared base URI and paces requests to one frame
 * interval. It reads the whole body into memory and checks the content type, then uses
 * JpegFooterCheckSeek to find the footer and decodes type, gain, shutter, rate, flag, timestamp
 * and position bytes. A BufferNum of zero means live view; a nonzero BufferNum walks buffered
 * records, and the method advances it through the ref parameter. The optional AppendChecksum step
 * adds a four-byte sum before the bytes are stored in m_achByteImage.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// Camera Class<BR/>
	/// Camera control
	/// </summary>
	public partial class Camera : IDisposable
	{

		/// <summary>
		/// 画像を取得する<BR/>
		/// カメラから画像を取得し、プロパティに送ります<BR/>
		/// </summary>
		private Boolean GetOneImage(ref int BufferNum)
		{
			// When the camera is disabled, no request is sent and the call reports success.
			if (m_bEnabled == false) return true;

			// Record numbers above 0xFFFFFF (16,777,215) are rejected before any request is made.
			if (BufferNum > 0xFFFFFF) return false;

			//
			// Check cookie time
			//
			TimeSpan ts2 = DateTime.UtcNow - m_dtLastReceiveReply;

			// cookie 90Y new cookie
			if (ts2.TotalSeconds >= 90)
			{
				// m_dtLastReceiveReply is refreshed only after a delivered frame or a wait reply.
				// If 90 seconds pass without one, a new CookieContainer drops the session cookies.
				m_pCookieContainer = new CookieContainer();
			}


            // pol_sw marks the polling path, used for an H.264 model or for HD in H264-only
            // display mode. It later changes the expected content type, the footer size and the
            // final image type.
            bool pol_sw = false; 
			try
			{
				//
				// URI set
				//
				UriBuilder pTargetUri;
				// The base URI is copied while holding its lock, so this read is coordinated with
				// any other code that locks the same object.
				lock (m_pBaseUri)
				{
				pTargetUri = new UriBuilder(m_pBaseUri.Uri);
				}
                if (this.CameraModelCodec == CameraModelCodec.H264 ||
                    (this.Definition == Definition.HD && DispModeSw == DisplayModeSw.H264Only))
                {
                    pTargetUri.Path = UriImagePath_Polling;
                    pol_sw = true;
                }
                else
                {
                    pTargetUri.Path = UriImagePath;
                }


				// HttpS答タイムg氓
				//Tm
				int TimeOut = ImageHttpTimeout;
				// A nonzero BufferNum asks for that buffered record and switches to the buffering
				// timeout. For example, record 3 with audio off on another model gives
				// "audio=0&num=3". audio=1 needs both EnableAudio and EnableAudioAlarmRec.
				if (BufferNum != 0)
				{
					// 音Z、苏br?
					if (this.CameraModel == CameraModel.VCC_HD4000 ||
                        this.CameraModel == CameraModel.VCC_HD2500)
					{
                        pTargetUri.Query = string.Format("audio={0}&num={1}&rec={2}",
							(EnableAudio && EnableAudioAlarmRec) ? 1 : 0,
							BufferNum,
							(m_bRecording == true) && (m_bDisposeRecordEnd == false) ? 1 : 0);
					}
					else
					{
                        pTargetUri.Query = string.Format("audio={0}&num={1}",
							(EnableAudio && EnableAudioAlarmRec) ? 1 : 0,
							BufferNum);
					}

					// HttpタイムアウトをUみzえて吩啬Tﾘ
					TimeOut = BufferingAlarmHttpTimeout;
				}
				else
				{
					// 苏bf
                    if (this.CameraModel == CameraModel.VCC_HD4000 ||
                        this.CameraModel == CameraModel.VCC_HD2500)
					{
						// In live view only these two models send the rec flag; other models send
						// no query at all.
						pTargetUri.Query = string.Format("rec={0}",
							(m_bRecording == true) && (m_bDisposeRecordEnd == false) ? 1 : 0);
					}
				}

				
				/////////////////////////////////////////////
				// タイム 代嚓传ウTFz 2006.10.30
				/////////////////////////////////////////////
				DateTime dt3 = DateTime.UtcNow;
				// Requests are paced from the previous request start: at least 40 ms for PAL and
				// 33 ms otherwise. For example, 12 ms elapsed in NTSC sleeps 21 ms. A negative
				// elapsed time skips the wait.
				TimeSpan ts3 = dt3 - m_dtTriggerTime;
				int iTime3 = (int)ts3.TotalMilliseconds;
				if (m_pImageMode == ImageMode.PAL)
				{
					// 40ms沤浪
					if (0 <= iTime3 && iTime3 < 40)
					{
						Thread.Sleep(40 - iTime3);
					}
				}
				else
				{
					// 欢俺][33ms沤浪(33msecU) 2006.10.30
					if (0 <= iTime3 && iTime3 < 33)
					{
						Thread.Sleep(33 - iTime3);
					}
				}

				// トリ`時g Request_start 付近
				m_dtTriggerTime = DateTime.UtcNow;

				// A null response is treated as a timeout and returns false; the using block
				// disposes the response on every exit path.
				using (HttpWebResponse pData = this.RequestCommand(pTargetUri.Uri, TimeOut))
				{
					//
					// 苏bテ`スのI理
					//
					if (m_bDisposeRecordEnd)
					{
						// This counts requests sent while the record-end disposal flag is set,
						// capped at 10.
						m_nDisposeRecordEndSendCnt++;
						if (m_nDisposeRecordEndSendCnt > 10) m_nDisposeRecordEndSendCnt = 10;
					}

					//
					// 取得したdataをjび
					//
					if (pData == null)
					{
						// タイムaUH
						return false;
					}

					//
					// MemoryStream z
					//
					using (Stream pStream = pData.GetResponseStream())
					using (MemoryStream mem = new MemoryStream())
					{
						int iByte;
						int totalBytes = 0;
						// The body is read in chunks through the shared m_achImageStreamBuffer
						// until Read returns 0. ContentLength does not bound the loop; it is only
						// logged.
						int readsize = m_achImageStreamBuffer.Length;
						do
						{
							iByte = pStream.Read(m_achImageStreamBuffer, 0, readsize);
							if (iByte == 0)
							{
								break;
							}

							// Sleep(0) gives the rest of the time slice to other ready threads
							// between chunks.
							Thread.Sleep(0);

							mem.Write(m_achImageStreamBuffer, 0, iByte);
							totalBytes += iByte;

						} while (true);

						// The header values are captured here because the response is closed on
						// the next lines.
						string ContentType = pData.ContentType;
						long ContentLength = pData.ContentLength;

						pStream.Close();
						pData.Close();

						// m_nBuffer_sts is 0 in live view and 1 while buffering. Live JPEG
						// requests must return image/jpeg, and a mismatch also resets the cookies.
						// Polling requests must return application/octet-stream.
						if(BufferNum == 0) {
							m_nBuffer_sts = 0;

							// ヘッダ`タイプチェック
							if (ContentType != "image/jpeg" &&
								pol_sw == false)                           
							{
								// error retry
								m_pCookieContainer = new CookieContainer();
								return false;
							}

							// ヘッダ`タイプチェック(H264)
							if (pol_sw == true && ContentType != "application/octet-stream")                           
							{
								// error retry
								return false;
							}
						}
						else {
							m_nBuffer_sts = 1;	// BU中

							// ヘッダ`タイプチェック
							if (ContentType != "image/jpeg" &&
								ContentType != "audio/pcm" &&
								ContentType != "audio/g.711")
							{
								// A buffered reply that is neither JPEG nor audio is treated as a
								// status reply, and its first four bytes are compared as
								// characters.
								byte[] eby = new byte[4];
								mem.Seek(0, SeekOrigin.Begin);
								mem.Read(eby, 0, 4);
								StringBuilder sb = new StringBuilder();
								sb.Append((char)eby[0]);
								sb.Append((char)eby[1]);
								sb.Append((char)eby[2]);
								sb.Append((char)eby[3]);
								string zz = sb.ToString();

								// For this code, the digits from byte 5 up to a space or the end
								// are parsed as seconds. For example, "3" sleeps 3000 ms. The
								// method then returns true without advancing BufferNum, so the
								// same record is requested again. A non-numeric value makes
								// int.Parse throw into the general handler below.
								if(zz == "8001") {
									mem.Seek(5, SeekOrigin.Begin);

									StringBuilder zzzz = new StringBuilder();
									while(true) {
										if (mem.Read(eby, 0, 1) == 0) break;
										if(eby[0] == 0x20) break;	// 32(0x20)は(blank)

										zzzz.Append((char)eby[0]);
									}
									Thread.Sleep(int.Parse(zzzz.ToString()) * 1000);	// テXトにi+1msec

									// m_dtLastReceiveReplynO定
									m_dtLastReceiveReply = DateTime.UtcNow;
									return true;	// re-try
								}
								else if(zz == "8002") {
									return false;
								}
								else if(zz == "8003") {
									return false;
								}
								return false;
							}
						}

						//
						// Pad辍(FooterSize get)
						//
						int iFooterSize = 0;

						//
						// H:ZN? 2008/04/10
						// 音Z@Τ顯iJpegsize_16Tみzえ
						// カメラJpegフッタみzえ(0or16or20)にI`
						//
						if (BufferNum == 0 && ContentType == "image/jpeg" && pol_sw == false)
						{
							/////////////////////////
							// カメラJpeg pad size
							/////////////////////////
							if (m_nJpegFooterSize > 0)
							{
								// 蜃cJpegフッタ]定
								iFooterSize = m_nJpegFooterSize;
							} else
							{
								// カメラJpegフッタ最]定<S指r>
								iFooterSize = CameraJpegFooterStatusValue.GetValue(m_pCameraJpegFooterStatus);
							}
						}
						else {
							// ntsc/pal 幞∧音Z重
							iFooterSize = BitsPerSample;	// 16
						}


						/////////////////////////
						// Jpeg imgTpe i	
						/////////////////////////
						int JpegChkFooterSize = 0;
						// The footer length is the byte count after the last JPEG end marker.
						if (ContentType == "image/jpeg")
						{
							JpegChkFooterSize = JpegFooterCheckSeek(mem);
							if (JpegChkFooterSize < 0)
							{
								// error
								LogOut.WriteLine("CAM" + m_nID + " JpegFooterCheckError: ContentType:" + ContentType + " BufNum:" + BufferNum + " ContentLength:" + 
									ContentLength + " totalBytes:" + totalBytes + " mem.Length:" + mem.Length);

								// With no end marker, a buffered record is skipped by advancing
								// BufferNum and returning true; in live view the call fails.
								if (BufferNum != 0)
								{
									// リトライ
									BufferNum++;
									return true;
								}
								return false;
							}

							// check 不ロ`のみみzえ
							if(JpegChkFooterSize != iFooterSize) {
								// A size mismatch is only logged. Decoding uses the measured
								// JpegChkFooterSize, not the expected size.
								LogOut.WriteLine("CAM" + m_nID + " JpegFooterCheckWarning FooterSize NotEqual SeekFooter：" 
									+ JpegChkFooterSize + "[byte] BaseFooter：" + iFooterSize + "[byte]");	
							}
						}
						else if(pol_sw == true)
						{
							// On the polling path the whole body counts as footer, so decoding
							// starts at byte 0.
							JpegChkFooterSize = (int)mem.Length;
							iFooterSize = JpegChkFooterSize;
						}
						else
						{
							// Audio footers are taken as BitsPerSample bytes from the end.
							JpegChkFooterSize = BitsPerSample;	// 16
						}


						//
						// 情螭z能
						//
						mem.Position = mem.Length - JpegChkFooterSize;

						// ID
						mem.ReadByte();

						// 情螭瑺pe
						int ImgType = mem.ReadByte();

						// The footer's first byte is skipped and the second is the image type. Bit
						// 3 is cleared and only the low four bits are kept; live view also clears
						// bit 0. For example, 0x1D becomes 0x15, then 5, then 4 in live view.
						if ((ImgType & 8) == 8) // r
						{
							ImgType &= ~8;
						}
						ImgType &= 15;			//0000t

						if (BufferNum == 0)
							ImgType &= 14;		// カメラライブ時はI`害~E髂

						// 情螭ギャラ`
						int Gain = mem.ReadByte();

						// 情螭AXM
						int ShutterSpeed = mem.ReadByte();

						// 情螭ImgInfo
						int ImgInfo = mem.ReadByte();

						// 情螭Rate
						int iRate = mem.ReadByte();

						// 情螭Flag
						int Flag = mem.ReadByte();


						// The byte is masked to six bits. Because >> binds tighter than &, bits
						// 1–5 become the scan mode and bit 0 becomes the clock-correct flag. For
						// example, 0x0B gives scan mode 5 and flag 1.
						int iTimeCorrect = mem.ReadByte();
						iTimeCorrect &= 0x3F;
						int iIntelligentScanMode = iTimeCorrect >> 1 & 0x1F;
						iTimeCorrect &= 1;

						// rg情螭磨
						int Year = mem.ReadByte() + 1900;
						int Mon = mem.ReadByte();
						int Mday = mem.ReadByte();
						int Hour = mem.ReadByte();
						int Min = mem.ReadByte();
						int Sec = mem.ReadByte();

						// パフォ`マンス_I上による熏顏蚯
						int iPanPosition = 0;
						int iTiltPosition = 0;
						int iTimeDiff = 0;
						try
						{
							// Constructing the DateTime validates the footer date; out-of-range
							// fields throw and are handled in the catch.
							DateTime dt2 = new DateTime(Year, Mon, Mday, Hour, Min, Sec, iTimeDiff);
						}
						catch (Exception)
						{
							byte[] c = null;

							mem.Position = mem.Length - 32;
							c = new byte[32];
							mem.Read(c, 0, c.Length);


							LogOut.WriteLine("CAM" + m_nID + " JpegFooterTimeError Y:" + Year + " M:" + Mon + " D:" + Mday
								+ " H:" + Hour + " M:" + Min + " S:" + Sec + " ms:" + iTimeDiff);
							LogOut.WriteLine("CAM" + m_nID + " JpegFooterTimeError Length:" + mem.Length + " BufNum:" + BufferNum + " FooterSts:" + m_pCameraJpegFooterStatus + " ImgType:" + ImgType
								+ " ImgInfo:" + ImgInfo + " Rate:" + iRate + " Flag:" + Flag + " FooterSize:" + iFooterSize
								+ " SeekFooterSize:" + JpegChkFooterSize);
							LogOut.WriteLine("CAM" + m_nID + " JpegFooterTimeError byte00->15: " + c[0] + "," + c[1] + "," + c[2] + ","
								+ c[3] + "," + c[4] + "," + c[5] + "," + c[6] + "," + c[7] + "," + c[8] + "," + c[9] + "," + c[10] + ","
								+ c[11] + "," + c[12] + "," + c[13] + "," + c[14] + "," + c[15]);
							LogOut.WriteLine("CAM" + m_nID + " JpegFooterTimeError byte16->31: " + c[16] + "," + c[17] + "," + c[18] + ","
								+ c[19] + "," + c[20] + "," + c[21] + "," + c[22] + "," + c[23] + "," + c[24] + "," + c[25] + "," + c[26] + ","
								+ c[27] + "," + c[28] + "," + c[29] + "," + c[30] + "," + c[31]);
							LogOut.WriteLine("CAM" + m_nID + " JpegFooterTimeError ContentType:" + ContentType + " ContentLength:" + ContentLength
								+ " totalBytes:" + totalBytes + " mem.Length:" + mem.Length);

							// A bad date follows the same rule as a missing end marker: a buffered
							// record is skipped and returns true, while live view fails.
							if (BufferNum != 0)
							{
								// リトライ
								BufferNum++;
								return true;
							}

							return false;
						}
						if (BufferNum == 0)
						{
							// ポ`情螭デ`タみzえ
							m_nZoomPosition = Flag & 0xF8;
							m_nZoomPosition >>= 3;
						}

						if(BufferNum == 0)
						{
							// 叭战兢攀榻uH情螭デ`タのI理
							m_nRemoteAlarm_OnOff = Flag & 0x04;
							m_nRemoteAlarm_OnOff >>= 2;
						}
						Flag &= 0x03;//0から2саO。3はリモ`トアラ`ム情螭磨乇I

						if (ContentType == "audio/pcm" || ContentType == "audio/g.711")
						{
							// 音Zdata サイズ情螭磨乇I
							byte[] c = new byte[2];
							mem.Read(c, 0, c.Length);
							// For audio, a two-byte big-endian data size follows and is kept in
							// iTimeDiff.
							Int16 nDataSize = BitConverter.ToInt16(c, 0);
							nDataSize = IPAddress.NetworkToHostOrder(nDataSize);
							iTimeDiff = nDataSize; // windowsはmsecの处理をしていないので流用して置く
						}
						else
						{
							// ${a情螭
							iPanPosition = mem.ReadByte();
							iTiltPosition = mem.ReadByte();

							// ${a温{整(仕黏扦いvる)
							if ((iIntelligentScanMode & 2) != 2 &&
								Gain == 0xFF && ShutterSpeed == 0xFF)
							{
								iTiltPosition = 0xFF;
							}
						}

						// && binds tighter than ||. The extended block is read for a live JPEG
						// whose measured footer matches the configured AddPTZStatus size, or for
						// polling with a matching size.
						if (BufferNum == 0 && ContentType == "image/jpeg" && this.m_pCameraJpegFooterStatus == CameraJpegFooterStatus.AddPTZStatus &&
							JpegChkFooterSize == CameraJpegFooterStatusValue.GetValue(this.m_pCameraJpegFooterStatus)
							|| (pol_sw == true && JpegChkFooterSize == CameraJpegFooterStatusValue.GetValue(this.m_pCameraJpegFooterStatus)))
						{
							// PAN, TILT, ZOOMカメラに合わせる
							byte[] buf1 = new byte[2];
							mem.Read(buf1, 0, buf1.Length);
							Int16 val1 = BitConverter.ToInt16(buf1, 0);
							val1 = IPAddress.NetworkToHostOrder(val1);
							// Pan, tilt and zoom-lens values are big-endian 16-bit words; five
							// more words are skipped.
							m_nPanPosition = (UInt16)val1;

							mem.Read(buf1, 0, buf1.Length);
							Int16 val2 = BitConverter.ToInt16(buf1, 0);
							m_nTiltPosition = IPAddress.NetworkToHostOrder(val2);

							mem.Read(buf1, 0, buf1.Length);
							Int16 val3 = BitConverter.ToInt16(buf1, 0);
							m_nZoomLensPosition = IPAddress.NetworkToHostOrder(val3);

							// preset番号R いb欹いn翁
							mem.Read(buf1, 0, buf1.Length);

							// デ`モ情竟RA名称を入れるbのdata
							mem.Read(buf1, 0, buf1.Length);
							mem.Read(buf1, 0, buf1.Length);
							mem.Read(buf1, 0, buf1.Length);
							mem.Read(buf1, 0, buf1.Length);

							// Camera_JPEG_Footer4:pad size320‖|t丹 <31 footer> 32
							// Camera_JPEG_Footer16:全情聪拿~320‖|t丹 <35 h.txt> <31 footer> 32
							// Camera_JPEG_Footer20:全情聪拿~320‖|end txtみzえl <255 s.txt> <35 h.txt> <31 footer> 32
							// Pad辍 - 猩情聪邈eFに合わせらて辍

							//
							// 真_位置摔摔琛妞Δ妞死摺绀穴去~郴螭服去弧
							// Camera_JPEG_Footer4:元 32‖|t
							// Camera_JPEG_Footer16:元 35 + 32 = 67‖|t
							// Camera_JPEG_Footer20:元 255 + 35 + 32 = 322‖|t
							//

							//
							// Camera_JPEG_Footer4:320 - (320 - 32) = 32‖|t
							// Camera_JPEG_Footer16:320 - (320 - 67) = 67‖|t
							// Camera_JPEG_Footer20:320 - (320 - 322) = 322‖|t
							//
							mem.SetLength(
								mem.Length
								- CameraJpegFooterStatusValue.GetValue(this.m_pCameraJpegFooterStatus)
								+ CameraJpegFooterStatusValue.GetValue(CameraJpegFooterStatus.NormalOnly));

						}
						if (BufferNum == 0)
						{
							//
							// コマ落ち情螭磨摔偿r
							//
							switch (Flag)  // 0から2саO。3はリモ`トアラ`ム情螭磨乇I
							{
								// In live view, Flag 0 gives 33 ms per dropped frame with the
								// count capped at 29, and Flag 1 gives 40 ms capped at 24. For
								// example, Flag 0 with count 5 gives 165 ms. Other values give
								// zero.
								case 0:
									if (iPanPosition > 29)
									{
										iPanPosition = 29;
									}
									iTimeDiff = iPanPosition * 33;
									break;
								case 1:
									if (iPanPosition > 24)
									{
										iPanPosition = 24;
									}
									iTimeDiff = iPanPosition * 40;
									break;
								default:
									iPanPosition = iTimeDiff = 0;
									break;
							}
						}
						else
						{
							//
							// コマ落ち情竟磨摔偿rⅳⅳに迕¥铯危洌P
							//
							switch (Flag)  // 0から2саO。3はリモ`トアラ`ム情螭磨乇I
							{
								case 0:
								case 1:
									{
										// For buffered records, the count is capped at the sample
										// rate rounded to the nearest integer. The milliseconds
										// are count × (int)(1000 / rate), so rate 10 with count 3
										// gives 300 ms.
										double sampleRate = RateValue.GetValue(Flag, iRate);
										if (iPanPosition > (int)(sampleRate + 0.5))
										{
											// 許容量以上の_段度竿泥椹
											// 1,3,5,7再v_の写真を送ってくる可能性有り
											// D拉CameraRelay::run()において、RateValue.GetValue(Flag, iRate)の求め方に
											// problemがある可能性有り
											// (BUread()で得たK了r点から0.025秒根癖kT)
											iPanPosition = (int)sampleRate;
										}
										iTimeDiff = iPanPosition * (int)(1000.0 / sampleRate);
									}
									break;
								case 2:
									// For Flag 2, iTimeDiff holds the audio size, or 0 for images.
									// It is clamped to 0–999 and scaled into a byte-sized count.
									// For example, 500 gives 127, and 999 gives 254.
									if (iTimeDiff < 0)
									{
										iTimeDiff = 0;
									}
									else if (iTimeDiff > 999)
									{
										iTimeDiff = 999;
									}
									iPanPosition = (int)(iTimeDiff / 3.9215686274509803);
									break;
								case 3:
									iTimeDiff = 0;
									break;
								default:
									iPanPosition = iTimeDiff = 0;
									break;
							}
						}

						// The DateTime millisecond argument must stay below 1000. The rate-based
						// path can exceed it, so the value is clamped to 999.
						if (iTimeDiff >= 1000)
						{
							// H:DateTimeO定w
							iTimeDiff = 999;
						}

						DateTime BufTime = new DateTime(Year, Mon, Mday, Hour, Min, Sec, iTimeDiff);

						// Y螗氦r肝㈨hA_慰
						if (m_bEnabled)
						{
							//
							// 取得したTペ`ジBYTEを_０
							//
							m_dtLastReceiveReply = DateTime.UtcNow;
							// Polling frames become PC2_VIDEO_ONLY. With alarms disabled the type
							// becomes 0, and if bit 2 is set it becomes 2; otherwise the decoded
							// type stays.
							if (pol_sw == true)
							{
								ImgType = (int)ImageType.PC2_VIDEO_ONLY;
							}
							else if (AlarmEnable == false)
							{
								// nもI理しない」
								ImgType = 0;
							}
							else if ((ImgType & 4) == 4)
							{
								ImgType = 2;
							}
							// Read [m_pNowReceiveType] of parameter 
							m_pNowReceiveType = (ImageType)(byte)ImgType;

							CameraImageInfo img;
							if (ContentType == "audio/pcm" || ContentType == "audio/g.711")
							{
								// 音Z情螭rm
								if (m_pPC2CameraAudioCodecMode == AudioCodecMode.G711)
								{
									// In G.711 mode the bit-depth code is forced to 1; otherwise
									// codes 0 and 1 are swapped. The code is then combined with
									// the rate byte into one audio index.
									ImgInfo = 1;
								}
								else
								{
									ImgInfo = ImgInfo == 0 ? 1 : (ImgInfo == 1 ? 0 : ImgInfo);
								}
								byte ExportAudioInfo = AudioInfoValue.ToIndexByte((AudioSamplingHz)iRate, (AudioBitNum)ImgInfo);

								img = new CameraImageInfo((ImageType)(byte)ImgType,
									(byte)ShutterSpeed,
									(byte)Gain,
									ExportAudioInfo,
									(byte)0,
									BufTime, (byte)Flag, (byte)iPanPosition);
							}
							else
							{
								// 画像情螭rm
								img = new CameraImageInfo((ImageType)(byte)ImgType,
									(byte)iTiltPosition,
									(byte)ShutterSpeed,
									(byte)Gain,
									(byte)ImgInfo,
									(byte)iRate,
									BufTime, (byte)Flag, (byte)iPanPosition, (byte)iIntelligentScanMode);
							}

							//
							// e~デ`タの付加
							//
							if (m_bAppendChecksum && img.isAudio == false)
								AppendChecksum(mem);

							//
							// 取得した_０
							//
							if (ImgType != (int)ImageType.PC2_VIDEO_ONLY)
							{
								// PC2_VIDEO_ONLY frames leave the previous m_achByteImage
								// untouched and are raised with no data.
								m_achByteImage = mem.ToArray();
							}

							//
							// アラ`ム情螭邑I浃R写T薜企d浃
							// 苏bA_慰
							//
							if (Flag == 2)  // 0から2саO。3はリモ`トアラ`ム情竞幞
							{
								// A Flag 2 alarm or REC record is rewrapped with big-endian header
								// words (20, 0, 0, 0). The date bytes, milliseconds, sequence and
								// size follow, then the data without its final 16 bytes.
								if (ImgType == (int)ImageType.ALARM || ImgType == (int)ImageType.REC)
								{
									MemoryStream mem2 = new MemoryStream();
									byte[] c = null;

									c = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)20));
									mem2.Write(c, 0, c.Length);
									c = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)0));
									mem2.Write(c, 0, c.Length);
									c = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)0));
									mem2.Write(c, 0, c.Length);
									c = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)0));
									mem2.Write(c, 0, c.Length);

									mem2.WriteByte((byte)(BufTime.Year - 1900));
									mem2.WriteByte((byte)BufTime.Month);
									mem2.WriteByte((byte)BufTime.Day);
									mem2.WriteByte((byte)BufTime.Hour);
									mem2.WriteByte((byte)BufTime.Minute);
									mem2.WriteByte((byte)BufTime.Second);

									int iSendMsec = iTimeDiff;
									c = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)iSendMsec));
									mem2.Write(c, 0, c.Length);

									// シ`ケンス
									c = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)m_nBufferSequence++));
									// The sequence wraps to 0 once it passes MaxSequenceNo.
									if (m_nBufferSequence > MaxSequenceNo)
										m_nBufferSequence = 0;
									mem2.Write(c, 0, c.Length);

									// realサイズ
									if (m_pPC2CameraAudioCodecMode == AudioCodecMode.G711)
									{
										// 音Z - データサイズ
										c = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)((m_achByteImage.Length - 16) * 2)));
										// Each A-law byte becomes one 16-bit linear sample written
										// in machine byte order, so the size doubles. For example,
										// 816 bytes gives 800 samples and a size of 1600.
										mem2.Write(c, 0, c.Length);

										// 音Z写 dataI理
										// 8bit g.711 → 16bit wave data写2Got⑽
										Int16 wavedata = 0;
										for (int iii = 0; iii < m_achByteImage.Length - 16; iii++)
										{
											wavedata = G711codec.alaw2linear(m_achByteImage[iii]);
											c = System.BitConverter.GetBytes(wavedata);
											mem2.Write(c, 0, c.Length);
										}
									}
									else
									{
										// 音Z - データサイズ(maxs?)
										c = System.BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int16)(m_achByteImage.Length - 16)));
										mem2.Write(c, 0, c.Length);

										// 音Z写 data
										mem2.Write(m_achByteImage, 0, m_achByteImage.Length - 16);
									}

									m_achByteImage = mem2.ToArray();
								}
							}

							//
							// T表示に诉eをFR
							//
							TimeSpan ts = BufTime - buf_time;

							// A live frame stamped within one frame period (33 ms NTSC, 40 ms PAL)
							// of the last delivered frame is raised without data, and buf_time is
							// not advanced.
							if (BufferNum == 0
							&& ((m_pImageMode == ImageMode.NTSC && ts.Duration().TotalMilliseconds < (33))
							|| (m_pImageMode == ImageMode.PAL && ts.Duration().TotalMilliseconds < (40))))
							{
								// 前の画像とTr削をチェックし、吐癖_０したr点で画`イベントを骋い
								InvokeImageUpdated(img, m_dtTriggerTime, null, null);
							}
							else
							{
								// Other frames carry their bytes in the image or audio argument
								// and update buf_time.
								if (ImgType == (int)ImageType.PC2_VIDEO_ONLY)
								{
									// 前の画像とTr削をチェックし、吐癖_０したr点で画`イベントを骋い
									InvokeImageUpdated(img, m_dtTriggerTime, null, null);
								}
								else if (img.isAudio == false)
								{
									// 前の画像とTr削をチェックし、吐癖_０したr点で画`イベントを骋い
									InvokeImageUpdated(img, m_dtTriggerTime, m_achByteImage, null);
								}
								else
								{
									// 前の画像とTr削をチェックし、吐癖_０したr点で画`イベントを骋い
									InvokeImageUpdated(img, m_dtTriggerTime, null, m_achByteImage);
								}
								buf_time = BufTime;
							}

							// Throttle by connection level. Below 5 the wait is level × 5 ms, so 3
							// waits 15 ms; from 5 up the wait is level squared, so 5 waits 25 ms
							// and 6 waits 36 ms.
							if (m_nConnectLevel < 5)
							{
								//
								// BIO/BIOSA equal
								// 婴畅g接RAIr
								//
								Thread.Sleep(m_nConnectLevel * 5);
							}
							else if (m_nConnectLevel >= 5)
							{
								//
								// BIO(5)/BIOSA(6) equal
								// BとBIOSAは2回に1回_０するア`ルゴリズム旄叮广瑜 2007/07/23
								//
								Thread.Sleep(m_nConnectLevel * m_nConnectLevel);
							}

							//
							// メモg幞俜
							//
							m_bCommErr = false;

							//
							// アラ`ムがAるかチェック
							//
							if (ImgType == (int)ImageType.ALARM &&
								iTiltPosition == 0 &&
								ShutterSpeed == 0 &&
								Gain == 0 &&
								this.AlarmArea != AlarmArea.Off &&
								AlarmEnable == true)
							{
								//
								// アラ`Mイベント取得
								//
								m_nBufferSequence = 0;
								// An alarm frame with zero tilt, shutter and gain, an active area
								// and alarms enabled resets the sequence and fetches the alarm
								// image.
								GetAlarmImage();
							}

							//
							// アラ`ヘッダ情螐gりごのrのみ有效
							// アラ`シヒんし苏倍激O定する前のみC行
							//
							if (ImgType == (int)ImageType.ALARM &&
								iTiltPosition == 0xFF &&
								ShutterSpeed == 0xFF &&
								Gain == 0xFF &&
								this.AlarmArea != AlarmArea.Off)
							{
								// AXM、ギャ?44810,255を受けてneもしないrへ
								m_nBufferSequence = 0;
								// An alarm frame with tilt, shutter and gain all 0xFF resets the
								// sequence and fails the call.
								return false;
							}

							//
							// カメラのrg调`淖
							// カメラのタイムがタイムステ`タスと合っていない龊悉残S筏
							//
							if (iTimeCorrect == 1
								|| Year == 2006 && Mon == 1
								|| Year == 2007 && Mon == 1
								|| Year == 2008 && Mon == 1)
							{
								// setrg
								if (m_pSetClockWaitTime == DateTime.MinValue
									|| DateTime.UtcNow > m_pSetClockWaitTime)
								{
									//
									// タイムステ`タスをO定
									//
									this.SetClock(DateTime.UtcNow);
									// The clock is set when the footer flag asks for it or the
									// date is January 2006, 2007 or 2008. m_pSetClockWaitTime
									// limits this to once per minute.
									m_pSetClockWaitTime = DateTime.UtcNow.AddMinutes(1);
								}
							}
						}
					}
				}

				// A completed request clears the buffered-path retry count.
				m_nAlarmRetryCount = 0;
			}
			catch (ThreadInterruptedException e)
			{
				LogOut.WriteLine("ThreadInterrupt-camera:" + m_pBaseUri.Host + "  " + e.Message);
				// Thread interruption is logged and passed on to the caller instead of being
				// treated as a retry.
				throw (e);
			}
			catch (Exception e)
			{
				LogOut.WriteLine("Exception-camera:" + m_pBaseUri.Host + "  " + e.Message);

				if (BufferNum == 0)
				{
					return false;
				}
				else
				{
					// On the buffered path, an error resets the cookies and counts a retry. Below
					// BufferingAlarmRetryCount, control falls through, so the failed record is
					// skipped and the call returns true.
					m_pCookieContainer = new CookieContainer();
					++m_nAlarmRetryCount;
					if (m_nAlarmRetryCount >= BufferingAlarmRetryCount)
					{
						return false;
					}
				}
			}

			if (BufferNum != 0)
			{
				// After success, the ref parameter advances to the next buffered record number.
				BufferNum++;
			}

			return true;
		}

		/// <summary>
		/// JPEGの終わり(FFD9)を後ろから探し、その後ろに付いているバイト数（フッタ長）を返す。見つからなければ -1
		/// </summary>
		private int JpegFooterCheckSeek(MemoryStream mem)
		{
			// GetBuffer may be longer than the stream, so only bytes up to mem.Length are
			// examined. For a 1000-byte stream with FF D9 at offsets 966–967, the result is 32.
			// Index 0 is never tested, and a stream shorter than 3 bytes returns -1.
			byte[] buf = mem.GetBuffer();
			for (int i = (int)mem.Length - 2; i >= 1; i--)
			{
				if (buf[i] == 0xFF && buf[i + 1] == 0xD9)
				{
					return (int)mem.Length - (i + 2);
				}
			}
			return -1;
		}

		/// <summary>
		/// 画像データの末尾に4バイトのチェックサムを付加する
		/// （4バイト単位のリトルエンディアン加算、端数は0xFFで埋める）
		/// </summary>
		private void AppendChecksum(MemoryStream mem)
		{
			byte[] buf = mem.GetBuffer();
			int length = (int)mem.Length;
			UInt32 ckSum = 0;
			int i = 0;
			for (; i + 4 <= length; i += 4)
			{
				// Whole 4-byte words are summed as little-endian values and wrap modulo 2^32 in
				// the default unchecked context.
				ckSum += BitConverter.ToUInt32(buf, i);
			}
			UInt32 temp = 0;
			for (int n = 0; n < 4; n++, i++)
			{
				// The 0–3 leftover bytes are packed high-byte first and padded with 0xFF. For
				// example, tail 12 34 gives 0x1234FFFF, and an exact multiple of 4 adds
				// 0xFFFFFFFF.
				temp = (temp << 8) + (UInt32)(i < length ? buf[i] : 0xFF);
			}
			ckSum += temp;
			// The sum is appended at the end of the stream in the machine's byte order.
			mem.Seek(0, SeekOrigin.End);
			byte[] c = BitConverter.GetBytes(ckSum);
			mem.Write(c, 0, c.Length);
		}
	}
}
