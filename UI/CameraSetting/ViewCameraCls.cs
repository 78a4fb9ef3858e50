/*
 * Fetches a single JPEG picture from a camera over HTTP or HTTPS and turns it into a Bitmap. The
 * constructor builds the base URI from host, port and scheme, and a credential from the fixed
 * account name and the given password. ViewGetOneImage asks RequestCommand for the image path, and
 * RequestCommand first loads the top page whenever the shared cookie container is empty, so a
 * session cookie exists before the image request. When a reply is not image/jpeg, or a request
 * fails, the caller gets an error picture from the viewport resources instead of an exception, and
 * in most failure cases the cookies are dropped so the next call authenticates again.
 */
using System;
using System.Net;
using System.Drawing;
using System.Threading;
using System.Resources;
using System.IO;
using System.Reflection;

using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.CameraSetting
{
    /// <summary>
    /// カメラにアクセスして画像を取得するオブジェクト
    /// </summary>
    public class ViewCameraCls
    {
        #region constants

        /// <summary>
        /// 認証CGI
        /// </summary>
        private const string UriTopPath = "index.html";

        /// <summary>
        /// Jpegイメージ取得CGI
        /// </summary>
        private const string UriImagePath = "liveimg.cgi";

        /// <summary>
        /// 時刻設定CGI
        /// </summary>
        private const string UriSetClockPath = "cgi-bin/clock_set.cgi";

        /// <summary>
        /// カメラにアクセスする際のアカウント名
        /// 入力するパスワードと合わせて使用する。
        /// </summary>
        private const string DefaultUserName = "guest";

        /// <summary>
        /// HTTP要求のタイムアウト(5000ミリ秒)
        /// </summary>
        private const int HttpTimeout = 5000;

        /// <summary>
        /// Jpeg受信用の内部バッファサイズ(16KB = 16 * 1024byte)
        /// 一回の受信でJpegファイルを全て受信できるサイズ
        /// </summary>
        private const int ImageStreamWindowSize = (16 * 1024);	//	書式設定要注意


        /// <summary>
        /// セッション情報格納のためのKey名
        /// </summary>
        private const string CookieName = "NOBSESS";
        #endregion

        #region members

        /// <summary>
        /// カメラにアクセスする際のBaseURL
        /// </summary>
        private UriBuilder m_pBaseUri;

        /// <summary>
        /// カメラにアクセスする時はSSLを使用するかどうかのフラグ
        /// </summary>
        private bool m_bUseSSL = false;

        /// <summary>
        /// Used for every request. When null, an empty proxy is set, so the system proxy settings
        /// are skipped rather than applied.
        /// </summary>
        private IWebProxy m_pWebProxy;

        /// <summary>
        /// カメラのセッションを保持しておくためのクッキー
        /// 取得すると切れるため。
        /// </summary>
        private CookieContainer m_pCookieContainer = new CookieContainer();

        /// <summary>
        /// jpegｲﾒｰｼﾞ
        /// </summary>
        private Image m_pImage;

        /// <summary>
        /// ｶﾒﾗｱｸｾｽ時のCrediｔial(ﾊﾟｽﾜｰﾄﾞ)
        /// </summary>
        private NetworkCredential m_pCredential;

        #endregion

        #region construct/destruct
        /// <summary>
        /// 指定されたIP・ﾊﾟｽﾜｰﾄﾞでカメラにアクセスするオブジェクトを作成
        /// </summary>
        /// <param name="strHost">ｶﾒﾗIP</param>
        /// <param name="nPort">ﾎﾟｰﾄ番号</param>
        /// <param name="strPassword">ﾊﾟｽﾜｰﾄﾞ</param>
        /// <param name="bSsl">sslの有無</param>
        /// <param name="pWebProxy">pWebProxy</param>
        public ViewCameraCls(string strHost, int nPort, string strPassword, bool bSsl, IWebProxy pWebProxy)
        {
            // Only host, port and scheme are kept here; each request copies this builder and sets
            // its own path.
            m_pBaseUri = new UriBuilder();
            m_pBaseUri.Host = strHost;
            m_pBaseUri.Port = nPort;

            m_pCredential = new NetworkCredential(DefaultUserName, "");
            m_pCredential.Password = strPassword;

            m_pWebProxy = pWebProxy;
            m_bUseSSL = bSsl;
            string scheme = ((m_bUseSSL == false) ? Uri.UriSchemeHttp : Uri.UriSchemeHttps);
            m_pBaseUri.Scheme = scheme;

            // CertificatePolicy is a static setting, so it governs every later HTTPS request in
            // the application domain, not only this object's.
            ServicePointManager.CertificatePolicy = new VASW50_CertificatePolicy();
        }


        #endregion

        #region methods

        /// <summary>
        /// Jpegｲﾒｰｼﾞを取得して返します。
        /// </summary>
        /// <returns></returns>
        public Image ViewGetOneImage()
        {
            HttpWebResponse pResponse = null;
            Stream pResultRecvStream = null;
            HttpWebResponse pResponseRetry = null;
            Stream pResultRecvStreamRetry = null;
            // Used only to load the error pictures returned in place of a camera image.
            ResourceManager rm = new ResourceManager("TALVATO.VASW50.NetworkRecorder.UI.Viewport.Resource1", Assembly.GetAssembly(typeof(TALVATO.VASW50.NetworkRecorder.UI.Viewport.Viewport)));

            try
            {

                // Working on a copy keeps the base URI's path empty for later requests.
                UriBuilder Uri = new UriBuilder(m_pBaseUri.Uri);
                Uri.Path = UriImagePath;

                //Get RequestCommand Result
                pResponse = RequestCommand(Uri.Uri);
                pResultRecvStream = pResponse.GetResponseStream();

                //処理成功か?
                if (pResponse.ContentType != "image/jpeg")
                {	//	image/jpegの時のみ成功

                    //cookieを消去し、もう一回行く
                    m_pCookieContainer = new CookieContainer();

                    if (pResponse != null)
                    {
                        pResponse.Close();
                    }
                    if (pResultRecvStream != null)
                    {
                        pResultRecvStream.Close();
                    }

                    //Get RequestCommand Result
                    pResponseRetry = RequestCommand(Uri.Uri);
                    pResultRecvStreamRetry = pResponseRetry.GetResponseStream();

                    //処理成功か?
                    if (pResponseRetry.ContentType != "image/jpeg")
                    {	//	image/jpegの時のみ成功
                        // A second non-JPEG reply ends the call; the finally block still closes
                        // both responses and both streams.
                        return (Bitmap)rm.GetObject("CommuErr_Net.Image");
                    }
                }

                //受信したｲﾒｰｼﾞをｲﾒｰｼﾞｵﾌﾞｼﾞｪｸﾄにする
                MemoryStream pJpegStream = new MemoryStream();
                HttpWebResponse pResult;
                Stream pResultRecvStreams;

                // After a retry, the retry response and stream are the ones read; otherwise the
                // first ones are read.
                if (pResponseRetry != null)
                {
                    pResult = pResponseRetry;
                }
                else
                {
                    pResult = pResponse;
                }
                if (pResultRecvStreamRetry != null)
                {
                    pResultRecvStreams = pResultRecvStreamRetry;
                }
                else
                {
                    pResultRecvStreams = pResultRecvStream;
                }

                int nTotal = 0;
                // Reads 16 KB chunks until Read returns 0, so a picture larger than the buffer is
                // still received whole.
                byte[] RecvBuffer = new byte[ImageStreamWindowSize];
                int nResult = pResultRecvStreams.Read(RecvBuffer, 0, RecvBuffer.Length);
                while (nResult > 0)
                {
                    pJpegStream.Write(RecvBuffer, 0, nResult);
                    nTotal += nResult;
                    nResult = pResultRecvStreams.Read(RecvBuffer, 0, RecvBuffer.Length);
                }
                // In the retry case the first response and stream were already closed above.
                // Closing them again here and in finally has no further effect.
                pResultRecvStream.Close();
                pResponse.Close();
                pResultRecvStreams.Close();
                pResult.Close();

                try
                {
                    // Writing left the position at the end; without the rewind, Bitmap would find
                    // no data to decode.
                    pJpegStream.Position = 0;

                    // The memory stream stays open, because GDI+ may read from it for as long as
                    // the Bitmap lives.
                    m_pImage = new Bitmap(pJpegStream);
                }
                catch (ArgumentException)
                {
                    // Clearing the field keeps the previous picture from surviving a decode
                    // failure.
                    if (m_pImage != null)
                    {
                        m_pImage = null;
                    }
                    return (Bitmap)rm.GetObject("CommuErr_Net.Image");
                }
            }
            catch (ThreadInterruptedException pEx)
            {
                // A thread interrupt goes back to the caller so its thread can stop, unlike every
                // other failure.
                throw pEx;
            }
            catch (WebException pEx)
            {
                WebExceptionStatus status = pEx.Status;

                // user or pw
                if (status == WebExceptionStatus.ProtocolError)
                {
                    //cookieを削除（リトライで再度認証が走る）
                    m_pCookieContainer = new CookieContainer();

                    return (Bitmap)rm.GetObject("CommuErr_Pass.Image");

                }
                // IP address
                else if (status == WebExceptionStatus.ConnectFailure ||
                         status == WebExceptionStatus.ReceiveFailure ||
                         status == WebExceptionStatus.Timeout ||
                         status == WebExceptionStatus.ProxyNameResolutionFailure)
                {
                    //cookieを削除（リトライで再度認証が走る）
                    m_pCookieContainer = new CookieContainer();

                    return (Bitmap)rm.GetObject("CommuErr_Net.Image");

                }
                else
                {
                    //どういう場合には到達するか?
                    return (Bitmap)rm.GetObject("CommuErr_Net.Image");
                }
            }
            catch (FormatException)
            {
                //cookieを削除（リトライで再度認証が走る）
                m_pCookieContainer = new CookieContainer();

                return (Bitmap)rm.GetObject("CommuErr_Net.Image");
            }
            catch (Exception)
            {
                //cookieを削除（リトライで再度認証が走る）
                m_pCookieContainer = new CookieContainer();

                return (Bitmap)rm.GetObject("CommuErr_Net.Image");

            }
        finally
        {
            // Runs on every path, including the early returns, so whatever was opened gets closed.
            if (pResultRecvStream != null)
            {
                pResultRecvStream.Close();
            }
            if (pResultRecvStreamRetry != null)
            {
                pResultRecvStreamRetry.Close();
            }
            if (pResponse != null)
            {
                pResponse.Close();
            }
            if (pResponseRetry != null)
            {
                pResponseRetry.Close();
            }
        }
            // The new Bitmap is also kept in the field until the next call replaces or clears it.
            return m_pImage;
        }

        /// <summary>
        /// URLを受け取って、レスポンスを返す。
        /// </summary>
        /// <param name="requesturi"></param>
        /// <returns></returns>
        private HttpWebResponse RequestCommand(Uri requesturi)
        {
            // Ownership of the returned response passes to the caller, which must close it.
            // GetResponse throws WebException for HTTP error statuses and for no reply within
            // HttpTimeout (5000 ms).
            HttpWebRequest pRequest;

            //	カメラとのセッションがないならトップページをGETする。
            if (m_pCookieContainer.Count == 0)
            {

                UriBuilder TopPath = new UriBuilder(m_pBaseUri.Uri);
                TopPath.Path = UriTopPath;

                pRequest = (HttpWebRequest)HttpWebRequest.Create(TopPath.Uri);
                pRequest.PreAuthenticate = true;//ﾏﾙﾁｽﾚｯﾄﾞでcredential情報が書き換えられるのを防ぐため
                pRequest.Credentials = m_pCredential;
                pRequest.CookieContainer = m_pCookieContainer;
                pRequest.Timeout = HttpTimeout;
                // Keep-alive is turned off only for this top page request; the image request uses
                // the default.
                pRequest.KeepAlive = false;
                if (m_pWebProxy == null)
                {
                    //プロキシ設定がない場合はシステム設定をスキップする。
                    pRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();
                }
                else
                {
                    pRequest.Proxy = m_pWebProxy;
                }

                HttpWebResponse pResponseT = (HttpWebResponse)pRequest.GetResponse();
                // Only the cookie matters here, so the response is closed at once and its body is
                // not read.
                pResponseT.Close();
            }

            pRequest = (HttpWebRequest)HttpWebRequest.Create(requesturi);
            pRequest.PreAuthenticate = true;    //ﾏﾙﾁｽﾚｯﾄﾞでcredential情報が書き換えられるのを防ぐため
            pRequest.Credentials = m_pCredential;
            // Sharing the same container sends the session cookie from the top page request along
            // with this one.
            pRequest.CookieContainer = m_pCookieContainer;
            pRequest.Timeout = HttpTimeout;
            if (m_pWebProxy == null)
            {
                //プロキシ設定がない場合はシステム設定をスキップする。
                pRequest.Proxy = GlobalProxySelection.GetEmptyWebProxy();
            }
            else
            {
                pRequest.Proxy = m_pWebProxy;
            }

            HttpWebResponse pResponse = (HttpWebResponse)pRequest.GetResponse();

            return pResponse;
        }

        #endregion

    }
}
