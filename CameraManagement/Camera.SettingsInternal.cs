/*
 * Pushes this camera's cached recording, H.264 and audio settings to the device as CGI requests,
 * and reads settings back by chaining the Load*Cgi helpers. Each save method builds a URI from
 * m_pBaseUri with a CGI path. It puts the values either in the query string, sent with
 * cgibinRequestCommand, or in a multipart body, sent with cgibinRequestCommandPost. It then runs a
 * paced retry loop that drains the response and records web failures in connect_sts.
 * SaveSettingsToCameraInternal runs the JPEG, H.264 and audio savers in that order, as the codec
 * and sound board allow. The load methods reset the shared request event and cookie container,
 * then read camera, aspect, record, codec and audio settings in a fixed order, stopping at the
 * first read that returns false.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Net;
using System.Threading;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml.Serialization;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	public partial class Camera : IDisposable
	{
		/// <summary>
		/// JPEGのカメラ設定値をカメラへ保存します
		/// </summary>
		/// <returns>false:原因不明の異常  true:正常終了</returns>
		private bool SaveJpegSettingsToCameraInternal()
		{
			// Resets the shared setting-request event before this exchange starts, as every save
			// and load method in this class does first.
			m_pSettingRequestEvent.Reset();
			int nRetryCount = 0;
			HttpWebResponse pResponse = null;
			// Replaces the shared cookie container with a new, empty one, so this exchange does
			// not carry cookies from an earlier request.
			m_pSettingCookieContainer = new CookieContainer();
			UriBuilder pUri;
			string postData = "";
			// The multipart boundary is 27 dashes followed by the current tick count in lowercase
			// hex; for example, 255 ticks would give the suffix "ff".
			string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");

			//record_set.cgiへ送信

			pUri = new UriBuilder(m_pBaseUri.Uri);
			// Only the HD4000/HD2500 branch sets a query on this URI; for other models the values
			// travel in postData and the query stays unset.
			pUri.Path = UriRecordSetPath;
			// HD4000 and HD2500 models take their values as a GET query, which leaves postData
			// empty; every other model gets a multipart POST body.
			if (CameraModel == CameraModel.VCC_HD4000 || CameraModel == CameraModel.VCC_HD2500)
			{
				//HD4000系の場合
				if (AlarmEnable == true)
				{
					//アラームリダイレクト
					int audio_live_rec = EnableAudioLiveRec == true ? 1 : 0;
					// Booleans are turned into 1 or 0 because the CGI fields carry the flags as
					// numbers.
					int audio_alarm_rec = EnableAudioAlarmRec == true ? 1 : 0;
					// With alarms enabled, record_sw=1 and alarm_pack_set=1 are sent together with
					// the normal and alarm fields; Content carries AlarmArea and buffering_area
					// carries AlarmDurationNotPC.
					pUri.Query = String.Format("record_sw=1&normal_resol={0}&normal_quality={1}&normal_audio={2}&alarm_resol={3}&alarm_quality={4}&Content={5}&buffering_area={6}&buffering_rate={7}&alarm_duration={8}&alarm_audio={9}&alarm_pack_set=1",
						this.m_nLiveResolution
						, (int)this.m_nLiveQuality
						, audio_live_rec,
						this.RecordResolution,
						(int)this.RecordQuality,
						(int)this.AlarmArea,
						(int)this.AlarmDurationNotPC,
						this.BufferRate,
						(int)this.AlarmDurationPC,
						audio_alarm_rec
						);
				}
				else
				{
					//アラーム時更新無し
					int audio_live_rec = EnableAudioLiveRec == true ? 1 : 0;
					// Without alarms, only the three normal_* fields are sent, so record_sw is not
					// included and the camera's recording switch is not part of this request.
					pUri.Query = String.Format("normal_resol={0}&normal_quality={1}&normal_audio={2}"
						, this.m_nLiveResolution
						, (int)this.m_nLiveQuality
						, audio_live_rec);
				}
			}
			else
			{
				//HD4000系以外

				if (AlarmEnable == true)
				{
					//アラーム更新を有効にする場合だけ、record_sw=1を送る
					postData += "--" + boundary + "\r\n";
					// Each form part is "--boundary", a Content-Disposition line naming the field,
					// a blank line, then the value; record_sw=1 appears only when alarms are
					// enabled.
					postData += "Content-Disposition: form-data; name=\"record_sw\"" + "\r\n\r\n";
					postData += "1" + "\r\n";
				}

				// The normal_resol, normal_quality and normal_audio parts are sent for these
				// models whether or not alarms are enabled.
				postData += "--" + boundary + "\r\n";
				postData += "Content-Disposition: form-data; name=\"normal_resol\"" + "\r\n\r\n";
				postData += this.m_nLiveResolution + "\r\n";
				postData += "--" + boundary + "\r\n";
				postData += "Content-Disposition: form-data; name=\"normal_quality\"" + "\r\n\r\n";
				postData += (int)this.m_nLiveQuality + "\r\n";
				postData += "--" + boundary + "\r\n";
				postData += "Content-Disposition: form-data; name=\"normal_audio\"" + "\r\n\r\n";
				// Convert.ToInt32 maps true to 1 and false to 0, matching the ternaries used in
				// the query branch.
				postData += Convert.ToInt32(EnableAudioLiveRec) + "\r\n";

				if (AlarmEnable == true)
				{
					// The alarm parts use the same field names and values, in the same order, as
					// the HD4000 query string.
					postData += "--" + boundary + "\r\n";
					postData += "Content-Disposition: form-data; name=\"alarm_resol\"" + "\r\n\r\n";
					postData += this.RecordResolution + "\r\n";
					postData += "--" + boundary + "\r\n";
					postData += "Content-Disposition: form-data; name=\"alarm_quality\"" + "\r\n\r\n";
					postData += (int)this.RecordQuality + "\r\n";
					postData += "--" + boundary + "\r\n";
					postData += "Content-Disposition: form-data; name=\"Content\"" + "\r\n\r\n";
					postData += (int)this.AlarmArea + "\r\n";
					postData += "--" + boundary + "\r\n";
					postData += "Content-Disposition: form-data; name=\"buffering_area\"" + "\r\n\r\n";
					postData += (int)this.AlarmDurationNotPC + "\r\n";
					postData += "--" + boundary + "\r\n";
					postData += "Content-Disposition: form-data; name=\"buffering_rate\"" + "\r\n\r\n";
					postData += this.BufferRate + "\r\n";
					postData += "--" + boundary + "\r\n";
					postData += "Content-Disposition: form-data; name=\"alarm_duration\"" + "\r\n\r\n";
					postData += (int)this.AlarmDurationPC + "\r\n";

					postData += "--" + boundary + "\r\n";
					postData += "Content-Disposition: form-data; name=\"alarm_audio\"" + "\r\n\r\n";
					postData += Convert.ToInt32(EnableAudioAlarmRec) + "\r\n";
				}

				// The closing delimiter, "--boundary--", ends the multipart body; without it the
				// body would not be a complete multipart message.
				postData += "--" + boundary + "--" + "\r\n\r\n";

			}

			// Retry loop: it leaves through break on success, returns false once the attempt count
			// reaches ErrorRetryCount, and rethrows thread interrupts.
			pResponse = null;
			nRetryCount = 0;
			while (true)
			{
				// The start time of the attempt is kept so that the wait after a failure can be
				// shortened by the time the attempt already took.
				DateTime time = DateTime.Now;
				try
				{
					// A non-empty postData means the multipart branch was taken, so the request is
					// a POST; otherwise the query-string URI is sent with cgibinRequestCommand.
					if (postData != "")
					{
						using (pResponse = cgibinRequestCommandPost(pUri.Uri, postData, boundary))
						{
							using (Stream pStream = pResponse.GetResponseStream())
							{
								// After a 50 ms pause, the response body is read in
								// ImageStreamWindowSize chunks until Read returns 0 and then
								// discarded, so the whole reply is consumed before the response is
								// closed.
								Thread.Sleep(50);
								byte[] buffer = new byte[ImageStreamWindowSize];
								int nRead = pStream.Read(buffer, 0, buffer.Length);
								while (nRead > 0)
								{
									nRead = pStream.Read(buffer, 0, buffer.Length);
									Thread.Sleep(0);
								}
								pStream.Close();
								pResponse.Close();
							}
						}
					}
					else
					{
						// GET path for HD4000/HD2500 models; the body is drained in the same way
						// as in the POST branch.
						using (pResponse = cgibinRequestCommand(pUri.Uri))
						{
							using (Stream pStream = pResponse.GetResponseStream())
							{
								Thread.Sleep(50);
								byte[] buffer = new byte[ImageStreamWindowSize];
								int nRead = pStream.Read(buffer, 0, buffer.Length);
								while (nRead > 0)
								{
									nRead = pStream.Read(buffer, 0, buffer.Length);
									Thread.Sleep(0);
								}
								pStream.Close();
								pResponse.Close();
							}
						}

					}
					// The loop is left only here, after the response has been fully read without
					// an exception.
					break;
				}
				catch (ThreadInterruptedException error)
				{
					LogOut.WriteLine(error.ToString());
					// A thread interrupt is logged and rethrown, so it ends the method at once
					// instead of being retried.
					throw (error);
				}
				catch (WebException error)
				{
					// An HTTP 401 response sets connect_sts to PASSWORD_ERROR; any other
					// WebException, including one with no response, sets CONNECTION_ERROR. The
					// attempt is then retried.
					if ((error.Response != null && ((HttpWebResponse)(error.Response)).StatusCode == HttpStatusCode.Unauthorized) == true)
					{
						LogOut.WriteLine(m_pBaseUri.Host + " :SaveJpegSettingsToCameraInternal() Password Error : " + error.Message);
						connect_sts = ConnectionStatus.PASSWORD_ERROR;

					}
					else
					{
						LogOut.WriteLine(m_pBaseUri.Host + " :SaveJpegSettingsToCameraInternal() Connection Error : " + error.Message);
						connect_sts = ConnectionStatus.CONNECTION_ERROR;
					}
				}
				catch (Exception error)
				{
					// Exceptions other than web errors and interrupts are only logged; connect_sts
					// is left unchanged and the loop retries.
					LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")解像度設定で例外発生:" + error.ToString() + "/" + error.Message);
				}

				nRetryCount++;
				// ErrorRetryCount is the total number of attempts: with 3, the third failure makes
				// the count 3 and returns false; with 1 or less, there is a single attempt.
				if (nRetryCount >= ErrorRetryCount)
				{
					return false;
				}
				TimeSpan span = DateTime.Now - time;
				// Failed attempts start at least SettingHttpTimeout ms apart; for example, with
				// 3000 ms and an attempt that failed after 1200 ms, the loop sleeps 1800 ms, and
				// it does not sleep if the attempt took longer than that.
				int HttpDelay = SettingHttpTimeout - (int)span.TotalMilliseconds;
				if (HttpDelay > 0)
				{
					Thread.Sleep(HttpDelay);
				}
			}
			// Reached only through the break after a successful exchange.
			return true;
		}

		/// <summary>
		/// H.264のカメラ設定値をカメラへ保存します
		/// </summary>
		/// <returns>false:原因不明の異常  true:正常終了</returns>
		private bool SaveH264SettingsToCameraInternal()
		{
			m_pSettingRequestEvent.Reset();

			// An empty host means no camera address is set, so the method returns false without
			// sending anything.
			if (m_pBaseUri.Host == "")
			{
				//カメラのIPアドレスが設定されていなければ、何もしない
				return false;
			}

			// Only models whose codec is H264 or JpegAndH264 accept this request; for others the
			// method returns false.
			if (m_pCameraModelCodec != CameraModelCodec.JpegAndH264
				&& m_pCameraModelCodec != CameraModelCodec.H264)
			{
				return false;
			}

			int nRetryCount = 0;
			HttpWebResponse pResponse = null;
			m_pSettingCookieContainer = new CookieContainer();
			UriBuilder pUri;

			//codec_stream.cgiへ送信
			try
			{
				pUri = new UriBuilder(m_pBaseUri.Uri);
				pUri.Path = UriCodecStreamPath;
				// The dffc and mul_set flags are sent as 1 or 0.
				int set_df_fc = m_bDFFCSet == true ? 1 : 0;
				int set_mul_multi_set = m_bMultiSetH264 == true ? 1 : 0;
			
				// For RTP H.264 at the 1920x1080p resolution type, only resolution, quality and
				// frame rate are sent; dffc, protocol and mul_set are omitted.
				if (m_RtpH264 == RtpProtocolType.H264_RtpProtocol && m_nResolutionType == ResolutionType.H264Jpeg_1920_1080p)
				{
					pUri.Query = String.Format("h264_resol={0}&h264_quality={1}&h264_frame_rate={2}",
						this.m_nLiveResolutionH264,
						(int)this.m_nLiveQualityH264,
						(int)this.m_nRateH264);
				}
				else
				{
					// In every other case, the full set of six fields is sent, including the
					// protocol as its enum integer.
					pUri.Query = String.Format("dffc={0}&h264_resol={1}&h264_quality={2}&h264_frame_rate={3}&h264_protocol={4}&mul_set={5}",
						set_df_fc,
						this.m_nLiveResolutionH264,
						(int)this.m_nLiveQualityH264,
						(int)this.m_nRateH264,
						(int)this.m_pProtocolH264,
						set_mul_multi_set);
				}
			}
			catch (System.UriFormatException)
			{
				// If the URI cannot be built, the method returns false without contacting the
				// camera.
				return false;
			}

			pResponse = null;
			nRetryCount = 0;
			// Same paced retry loop as the JPEG save, but always a GET with the query built above.
			while (true)
			{
				DateTime time = DateTime.Now;
				try
				{
					using (pResponse = cgibinRequestCommand(pUri.Uri))
					{
						using (Stream pStream = pResponse.GetResponseStream())
						{
							Thread.Sleep(50);
							byte[] buffer = new byte[ImageStreamWindowSize];
							int nRead = pStream.Read(buffer, 0, buffer.Length);
							while (nRead > 0)
							{
								nRead = pStream.Read(buffer, 0, buffer.Length);
								Thread.Sleep(0);
							}
							pStream.Close();
							pResponse.Close();
						}
					}
					break;
				}
				catch (ThreadInterruptedException error)
				{
					LogOut.WriteLine(error.ToString());
					throw (error);
				}
				catch (WebException error)
				{
					if ((error.Response != null && ((HttpWebResponse)(error.Response)).StatusCode == HttpStatusCode.Unauthorized) == true)
					{
						LogOut.WriteLine(m_pBaseUri.Host + " :SaveH264SettingsToCameraInternal() Password Error : " + error.Message);
						connect_sts = ConnectionStatus.PASSWORD_ERROR;

					}
					else
					{
						LogOut.WriteLine(m_pBaseUri.Host + " :SaveH264SettingsToCameraInternal() Connection Error : " + error.Message);
						connect_sts = ConnectionStatus.CONNECTION_ERROR;
					}
				}
				catch (Exception error)
				{
					LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")コーデック＆ストリーミング設定で例外発生:" + error.ToString());
				}

				nRetryCount++;
				if (nRetryCount >= ErrorRetryCount)
				{
					return false;
				}
				TimeSpan span = DateTime.Now - time;
				int HttpDelay = SettingHttpTimeout - (int)span.TotalMilliseconds;
				if (HttpDelay > 0)
				{
					Thread.Sleep(HttpDelay);
				}
			}

			return true;
		}


		/// <summary>
		/// 音声のカメラ設定値をカメラへ保存します
		/// </summary>
		/// <returns>false:原因不明の異常  true:正常終了</returns>
		private bool SaveAudioSettingsToCameraInternal()
		{
			m_pSettingRequestEvent.Reset();

			if (m_pBaseUri.Host == "")
			{
				//カメラのIPアドレスが設定されていなければ、何もしない
				return false;
			}

			// Without a sound board there is nothing to configure, so the method returns false;
			// SaveSettingsToCameraInternal only calls it when m_bSoundBoard is true.
			if (m_bSoundBoard == false)
			{
				//音声ボードが無い場合は何もしない
				return false;
			}
			int nRetryCount = 0;
			HttpWebResponse pResponse = null;
			m_pSettingCookieContainer = new CookieContainer();
			UriBuilder pUri;

			//audio.cgiへ送信
			try
			{
				pUri = new UriBuilder(m_pBaseUri.Uri);
				pUri.Path = UriAudioSetPath;
				// The audio output flag is sent as snd_recv, encoded as 1 or 0; the other six
				// values are formatted as they stand.
				int set_m_bCameraAudioOutputSet = m_bCameraAudioOutputSet == true ? 1 : 0;
				pUri.Query = String.Format("snd_mute_pt={0}&snd_mute_z={1}&mic_gain={2}&snd_send={3}&snd_recv={4}&filter={5}&snd_vol={6}"
					, this.AudioMutePanTilt
					, this.AudioMuteZoom
					, this.AudioMicSense
					, this.CameraAudioInput
					, set_m_bCameraAudioOutputSet
					, this.AudioFilter
					, this.CameraAudioOutputLevel
					);

			}
			catch (System.UriFormatException)
			{
				// A URI that cannot be built makes the method return false before any request is
				// sent.
				return false;
			}

			pResponse = null;
			nRetryCount = 0;
			// Same retry, pacing and error handling as the other savers; the response body is
			// drained and discarded.
			while (true)
			{
				DateTime time = DateTime.Now;
				try
				{
					using (pResponse = cgibinRequestCommand(pUri.Uri))
					{
						using (Stream pStream = pResponse.GetResponseStream())
						{
							Thread.Sleep(50);
							byte[] buffer = new byte[ImageStreamWindowSize];
							int nRead = pStream.Read(buffer, 0, buffer.Length);
							while (nRead > 0)
							{
								nRead = pStream.Read(buffer, 0, buffer.Length);
								Thread.Sleep(0);
							}
							pStream.Close();
							pResponse.Close();
						}
					}
					break;
				}
				catch (ThreadInterruptedException error)
				{
					LogOut.WriteLine(error.ToString());
					throw (error);
				}
				catch (WebException error)
				{
					if ((error.Response != null && ((HttpWebResponse)(error.Response)).StatusCode == HttpStatusCode.Unauthorized) == true)
					{
						LogOut.WriteLine(m_pBaseUri.Host + " :SaveAudioSettingsToCameraInternal() Password Error : " + error.Message);
						connect_sts = ConnectionStatus.PASSWORD_ERROR;

					}
					else
					{
						LogOut.WriteLine(m_pBaseUri.Host + " :SaveAudioSettingsToCameraInternal() Connection Error : " + error.Message);
						connect_sts = ConnectionStatus.CONNECTION_ERROR;
					}
				}
				catch (Exception error)
				{
					LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")音声設定で例外発生:" + error.ToString());
				}

				nRetryCount++;
				if (nRetryCount >= ErrorRetryCount)
				{
					return false;
				}
				TimeSpan span = DateTime.Now - time;
				int HttpDelay = SettingHttpTimeout - (int)span.TotalMilliseconds;
				if (HttpDelay > 0)
				{
					Thread.Sleep(HttpDelay);
				}
			}
			return true;
		}

		/// <summary>
		/// アラームの編集時の有効 → 無効をカメラへ保存します
		/// </summary>
		/// <returns>false:原因不明の異常  true:正常終了</returns>
		private bool SaveAlarmInvaliditySettingsToCameraInternal()
		{
			m_pSettingRequestEvent.Reset();
			int nRetryCount = 0;
			HttpWebResponse pResponse = null;
			m_pSettingCookieContainer = new CookieContainer();
			UriBuilder pUri;
			string postData = "";
			string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");

			//record_set.cgiへ送信
			try
			{
				pUri = new UriBuilder(m_pBaseUri.Uri);
				pUri.Path = UriRecordSetPath;
			}
			catch
			{
				// Any exception while building the base URI makes the method return false before
				// any request is sent.
				return false;
			}
			// Sends only record_sw=0: as a GET query for HD4000/HD2500 models, and as a one-field
			// multipart POST for every other model.
			if (CameraModel == CameraModel.VCC_HD4000 || CameraModel == CameraModel.VCC_HD2500)
			{
				pUri.Query = String.Format("record_sw=0");

			}
			else
			{
				// A single record_sw part with value 0, followed by the closing delimiter.
				postData += "--" + boundary + "\r\n";
				postData += "Content-Disposition: form-data; name=\"record_sw\"" + "\r\n\r\n";
				postData += "0" + "\r\n";
				postData += "--" + boundary + "--" + "\r\n\r\n";
			}
			pResponse = null;
			nRetryCount = 0;
			while (true)
			{
				DateTime time = DateTime.Now;
				try
				{
					// The request method is chosen by whether postData is empty, in the same way
					// as in SaveJpegSettingsToCameraInternal.
					if (postData != "")
					{
						using (pResponse = cgibinRequestCommandPost(pUri.Uri, postData, boundary))
						{
							using (Stream pStream = pResponse.GetResponseStream())
							{
								Thread.Sleep(50);
								byte[] buffer = new byte[ImageStreamWindowSize];
								int nRead = pStream.Read(buffer, 0, buffer.Length);
								while (nRead > 0)
								{
									nRead = pStream.Read(buffer, 0, buffer.Length);
									Thread.Sleep(0);
								}
								pStream.Close();
								pResponse.Close();
							}
						}
					}
					else
					{
						using (pResponse = cgibinRequestCommand(pUri.Uri))
						{
							using (Stream pStream = pResponse.GetResponseStream())
							{
								Thread.Sleep(50);
								byte[] buffer = new byte[ImageStreamWindowSize];
								int nRead = pStream.Read(buffer, 0, buffer.Length);
								while (nRead > 0)
								{
									nRead = pStream.Read(buffer, 0, buffer.Length);
									Thread.Sleep(0);
								}
								pStream.Close();
								pResponse.Close();
							}
						}
					}
					break;
				}
				catch (ThreadInterruptedException error)
				{
					LogOut.WriteLine(error.ToString());
					throw (error);
				}
				catch (WebException error)
				{
					if ((error.Response != null && ((HttpWebResponse)(error.Response)).StatusCode == HttpStatusCode.Unauthorized) == true)
					{
						LogOut.WriteLine(m_pBaseUri.Host + " :SaveAlarmInvaliditySettingsToCameraInternal() Password Error : " + error.Message);
						connect_sts = ConnectionStatus.PASSWORD_ERROR;

					}
					else
					{
						LogOut.WriteLine(m_pBaseUri.Host + " :SaveAlarmInvaliditySettingsToCameraInternal() Connection Error : " + error.Message);
						connect_sts = ConnectionStatus.CONNECTION_ERROR;
					}
				}
				catch (Exception error)
				{
					LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")アラーム有効設定で例外発生:" + error.ToString() + "/" + error.Message);
				}

				nRetryCount++;
				if (nRetryCount >= ErrorRetryCount)
				{
					return false;
				}
				TimeSpan span = DateTime.Now - time;
				int HttpDelay = SettingHttpTimeout - (int)span.TotalMilliseconds;
				if (HttpDelay > 0)
				{
					Thread.Sleep(HttpDelay);
				}
			}
			return true;

		}

		/// <summary>
		/// 全ての設定値をカメラへ保存します（読込みと同じ順：JPEG、H.264、音声）
		/// </summary>
		/// <returns>false:異常  true:正常終了</returns>
		private bool SaveSettingsToCameraInternal()
		{
			m_pSettingRequestEvent.Reset();

			// The host is checked once here; SaveJpegSettingsToCameraInternal does not check it
			// itself.
			if (m_pBaseUri.Host == "")
			{
				//カメラのIPアドレスが設定されていなければ、何もしない
				return false;
			}

			// bRet is combined with &=, which does not short-circuit, so every saver that applies
			// still runs after an earlier one fails. For example, JPEG false, H.264 true and audio
			// true give false.
			bool bRet = true;
			if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
				|| m_pCameraModelCodec == CameraModelCodec.Jpeg)
			{
				bRet &= this.SaveJpegSettingsToCameraInternal();
			}
			// A JpegAndH264 camera gets both the JPEG and the H.264 requests; a Jpeg-only camera
			// gets just the first and an H264-only camera just this one.
			if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
				|| m_pCameraModelCodec == CameraModelCodec.H264)
			{
				bRet &= this.SaveH264SettingsToCameraInternal();
			}
			// Audio is saved only when a sound board is present, which matches the guard inside
			// SaveAudioSettingsToCameraInternal.
			if (this.m_bSoundBoard == true)
			{
				bRet &= this.SaveAudioSettingsToCameraInternal();
			}
			// True only if every saver that ran returned true.
			return bRet;
		}

		/// <summary>
		/// 解像度以外の設定値をカメラへ保存します（読込み側と同じく全ての設定を送ります）
		/// </summary>
		private bool SaveCameraSettingsToCameraInternal()
		{
			// Delegates to the full save, so the JPEG, H.264 and audio settings are all sent.
			return SaveSettingsToCameraInternal();
		}

		/// <summary>
		/// Reads the settings from the camera in a fixed order: camera settings, aspect, record
		/// settings, codec/stream, then audio. It returns false on an empty host or as soon as any
		/// Load*Cgi call returns false.
		/// </summary>
		private bool LoadSettingsFromCameraInternal()
		{
			m_pSettingRequestEvent.Reset();

			if (m_pBaseUri.Host == "")
			{
				//カメラのIPアドレスが設定されていなければ、何もしない
				return false;
			}

			m_pSettingCookieContainer = new CookieContainer();

			try
			{
				// The camera-settings read comes first, and a failure stops the sequence before
				// any later CGI is queried.
				if (this.LoadCamSetCgi() == false)
				{
					return false;
				}

				// The aspect is queried only for HD definition; otherwise InitLoadAspectCgi is
				// called instead of a request.
				if (m_nDefinition == TALVATO.VASW50.NetworkRecorder.CameraManagement.Definition.HD)
				{
					if (this.LoadAspectCgi() == false)
					{
						return false;
					}
				}
				else
				{
					this.InitLoadAspectCgi();
				}

				// Record settings are loaded for JPEG-capable codecs; unlike the other steps,
				// there is no Init call here for an H264-only camera.
				if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
					|| m_pCameraModelCodec == CameraModelCodec.Jpeg)
				{
					if (this.LoadRecordSetCgi() == false)
					{
						return false;
					}
				}

				// H.264 codec and stream settings are loaded for H.264-capable codecs; otherwise
				// InitLoadCodecStreamCgi is called.
				if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
					|| m_pCameraModelCodec == CameraModelCodec.H264)
				{
					if (this.LoadCodecStreamCgi() == false)
					{
						return false;
					}
				}
				else
				{
					this.InitLoadCodecStreamCgi();
				}

				// Audio settings are read only with a sound board; otherwise InitLoadAudioSetCgi
				// is called.
				if (this.m_bSoundBoard == true)
				{
					if (this.LoadAudioSetCgi() == false)
					{
						return false;
					}

				}
				else
				{
					this.InitLoadAudioSetCgi();
				}
			}
			catch (System.UriFormatException error)
			{
				LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")設定値読み込みで例外発生:" + error);
			}
			catch (Exception error)
			{
				LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")設定値読み込みで例外発生:" + error);
			}
			return true;
		}

		/// <summary>
		/// Runs the same read sequence as LoadSettingsFromCameraInternal, with the same host guard,
		/// fresh cookie container and stop-at-first-failure order.
		/// </summary>
		private bool LoadCameraSettingsFromCameraInternal()
		{
			m_pSettingRequestEvent.Reset();

			if (m_pBaseUri.Host == "")
			{
				//カメラのIPアドレスが設定されていなければ、何もしない
				return false;
			}

			m_pSettingCookieContainer = new CookieContainer();

			try
			{
				if (this.LoadCamSetCgi() == false)
				{
					return false;
				}

				if (m_nDefinition == TALVATO.VASW50.NetworkRecorder.CameraManagement.Definition.HD)
				{
					if (this.LoadAspectCgi() == false)
					{
						return false;
					}
				}
				else
				{
					this.InitLoadAspectCgi();
				}

				if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
					|| m_pCameraModelCodec == CameraModelCodec.Jpeg)
				{
					if (this.LoadRecordSetCgi() == false)
					{
						return false;
					}
				}

				if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
					|| m_pCameraModelCodec == CameraModelCodec.H264)
				{
					if (this.LoadCodecStreamCgi() == false)
					{
						return false;
					}
				}
				else
				{
					this.InitLoadCodecStreamCgi();
				}

				if (this.m_bSoundBoard == true)
				{
					if (this.LoadAudioSetCgi() == false)
					{
						return false;
					}

				}
				else
				{
					this.InitLoadAudioSetCgi();
				}
			}
			catch (System.UriFormatException error)
			{
				LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")設定値読み込みで例外発生:" + error);
			}
			catch (Exception error)
			{
				LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")設定値読み込みで例外発生:" + error);
			}
			return true;

		}

		/// <summary>
		/// Runs the same full read sequence as LoadSettingsFromCameraInternal, including the
		/// codec/stream and audio steps, not only the JPEG-related reads.
		/// </summary>
		private bool LoadJpegSettingsFromCameraInternal()
		{
			m_pSettingRequestEvent.Reset();

			if (m_pBaseUri.Host == "")
			{
				//カメラのIPアドレスが設定されていなければ、何もしない
				return false;
			}

			m_pSettingCookieContainer = new CookieContainer();

			try
			{
				if (this.LoadCamSetCgi() == false)
				{
					return false;
				}

				if (m_nDefinition == TALVATO.VASW50.NetworkRecorder.CameraManagement.Definition.HD)
				{
					if (this.LoadAspectCgi() == false)
					{
						return false;
					}
				}
				else
				{
					this.InitLoadAspectCgi();
				}

				if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
					|| m_pCameraModelCodec == CameraModelCodec.Jpeg)
				{
					if (this.LoadRecordSetCgi() == false)
					{
						return false;
					}
				}

				if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
					|| m_pCameraModelCodec == CameraModelCodec.H264)
				{
					if (this.LoadCodecStreamCgi() == false)
					{
						return false;
					}
				}
				else
				{
					this.InitLoadCodecStreamCgi();
				}

				if (this.m_bSoundBoard == true)
				{
					if (this.LoadAudioSetCgi() == false)
					{
						return false;
					}

				}
				else
				{
					this.InitLoadAudioSetCgi();
				}
			}
			catch (System.UriFormatException error)
			{
				LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")設定値読み込みで例外発生:" + error);
			}
			catch (Exception error)
			{
				LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")設定値読み込みで例外発生:" + error);
			}
			return true;

		}

		/// <summary>
		/// Runs the same full read sequence as LoadSettingsFromCameraInternal; the record-settings
		/// step still runs when the codec includes JPEG.
		/// </summary>
		private bool LoadH264SettingsFromCameraInternal()
		{
			m_pSettingRequestEvent.Reset();
			if (m_pBaseUri.Host == "")
			{
				//カメラのIPアドレスが設定されていなければ、何もしない
				return false;
			}

			m_pSettingCookieContainer = new CookieContainer();

			try
			{
				if (this.LoadCamSetCgi() == false)
				{
					return false;
				}

				if (m_nDefinition == TALVATO.VASW50.NetworkRecorder.CameraManagement.Definition.HD)
				{
					if (this.LoadAspectCgi() == false)
					{
						return false;
					}
				}
				else
				{
					this.InitLoadAspectCgi();
				}

				if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
					|| m_pCameraModelCodec == CameraModelCodec.Jpeg)
				{
					if (this.LoadRecordSetCgi() == false)
					{
						return false;
					}
				}

				if (m_pCameraModelCodec == CameraModelCodec.JpegAndH264
					|| m_pCameraModelCodec == CameraModelCodec.H264)
				{
					if (this.LoadCodecStreamCgi() == false)
					{
						return false;
					}
				}
				else
				{
					this.InitLoadCodecStreamCgi();
				}

				if (this.m_bSoundBoard == true)
				{
					if (this.LoadAudioSetCgi() == false)
					{
						return false;
					}

				}
				else
				{
					this.InitLoadAudioSetCgi();
				}
			}
			catch (System.UriFormatException error)
			{
				LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")設定値読み込みで例外発生:" + error);
			}
			catch (Exception error)
			{
				LogOut.WriteLine("カメラ(" + m_pBaseUri.Host + ")設定値読み込みで例外発生:" + error);
			}
			return true;

		}
	}
}
