/*
 * Draws one layout slot. In live view it takes frames from the slot's VideoSelector, and in
 * playback it takes them from the selector's Player; frames for the mode not shown are dropped.
 * Frames arrive on camera or playback threads. StoreImage decodes each one into a Bitmap, swaps it
 * in under m_pImageLock, and has PostUpdate queue one UpdateOnUiThread through BeginInvoke, which
 * repaints and raises PlaybackTimeUpdated. For H.264 cameras, OnPaint calls CheckH264Live, which
 * starts or stops live display into this window's handle and lets the camera draw through the HDC.
 * Selection, single view, the state and the menus are driven through the internal members and
 * events.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;

namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport
{
	/// <summary>
	/// 1 スロット分の表示。スロットの VideoSelector から届く画像を、ライブ表示中はカメラの画像、
	/// 再生中は Player の画像だけ描く。画像はカメラ・再生のスレッドで届くので、複製してから
	/// UI スレッドへ BeginInvoke で描画を依頼する（Invoke で待つと VideoComposer のロックと
	/// レイアウト変更がデッドロックする）。
	/// </summary>
	public class Viewport : System.Windows.Forms.Control
	{
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// 定数
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// クリッピングズームの最大段階（CameraController の表示は 0..5）
		private const int MaxClippingZoom = 5;
		// ライブから再生に切り替えたとき、何分前から再生するか
		private const int PlaybackStartMinutesBefore = 1;

		/// <summary>
		/// H.264 表示の負荷レベル（0..51、Form_Main の負荷監視が設定する）
		/// </summary>
		public static int level = 0;

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// フィールド
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		private readonly int m_nID;
		/// <summary>
		/// -1 marks a normal slot. A value of 0 or more fixes CameraID to this camera instead of
		/// asking the LayoutManager.
		/// </summary>
		private readonly int m_nTestCameraID = -1;
		private VideoSelector m_pSelector;
		private VideoComposer m_pTestComposer;
		private Player m_pPlayer;
		// 音声出力中（選択中で音声ボタンがオン）のときだけ設定される
		private PlaySound m_pPlaySound;
		// H.264 ライブ表示を開始したカメラ（描画はミドルウェアがこのウィンドウに行う）
		private Camera m_pH264Camera;
		/// <summary>
		/// Volatile because the image callbacks read it on other threads while the playback methods
		/// change it.
		/// </summary>
		private volatile VideoSelectorState m_nState = VideoSelectorState.Live;

		/// <summary>
		/// Guards m_pImage, m_abyImage, both times, m_nImageState and m_bUpdatePosted, which frame
		/// threads write and the UI thread reads.
		/// </summary>
		private readonly object m_pImageLock = new object();
		private Bitmap m_pImage;
		private byte[] m_abyImage;
		private DateTime m_dtImageTime = DateTime.MinValue;
		private DateTime m_dtRecordTimeUtc = DateTime.MinValue;
		private VideoSelectorState m_nImageState = VideoSelectorState.Live;
		/// <summary>
		/// True while an UpdateOnUiThread is queued, so a burst of frames posts only one
		/// BeginInvoke.
		/// </summary>
		private bool m_bUpdatePosted;

		private volatile bool m_bRealtimeUpdate = true;
		private volatile bool m_bOnScreen;
		private bool m_bSelected;

		private bool m_bClippingMode;
		private int m_nClippingZoom;
		// 切り出しの中心（画像に対する 0..1 の割合）
		private PointF m_ptClippingCenter = new PointF(0.5f, 0.5f);

		private ContextMenu m_pOwnMenu;
		private MenuItem m_pMenuCameraController;
		private MenuItem m_pMenuPlayRecController;

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// イベント
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		public event PlaybackTimeUpdateEventHandler PlaybackTimeUpdated;
		public event OpenCameraControllerEventHandler OpenCameraController;
		public event OpenPlayRecControllerEventHandler OpenPlayRecController;
		// ViewportGrid への通知
		internal event EventHandler Selecting;
		internal event EventHandler SingleViewToggling;
		internal event EventHandler StateChanged;

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// コンストラクタ
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		/// <summary>
		/// スロット id の VideoSelector に結び付ける
		/// </summary>
		public Viewport(int id)
		{
			m_nID = id;
			InitializeViewport();
			// The events hooked on the selector here are unhooked in Dispose.
			m_pSelector = ApplicationData.ApplicationData.LayoutManager.GetVideoSelector(id);
			m_pSelector.ImageUpdated += new ImageUpdateEventHandler(m_pSelector_ImageUpdated);
			m_pSelector.VideoComposerChanged += new VideoComposerChangedEventHandler(m_pSelector_VideoComposerChanged);
			// The Player is read once here. If the selector has none, every playback method below
			// returns without doing anything.
			m_pPlayer = m_pSelector.Player;
			if (m_pPlayer != null)
			{
				m_pPlayer.ImageUpdated += new ImageUpdateEventHandler(m_pPlayer_ImageUpdated);
			}
		}

		/// <summary>
		/// テストレイアウト用: スロットを介さずカメラ cameraId のライブ画像を表示する
		/// </summary>
		internal Viewport(int id, int cameraId)
		{
			m_nID = id;
			m_nTestCameraID = cameraId;
			InitializeViewport();
			// An id outside 0..MaxCameraCount-1 leaves the viewport with no source, so it paints
			// only the background and the frame.
			if (0 <= cameraId && cameraId < CameraManager.MaxCameraCount)
			{
				m_pTestComposer = ApplicationData.ApplicationData.LayoutManager.GetVideoComposer(cameraId);
				// Test composer frames use the same live handler, so the live-state check and the
				// decoding work unchanged.
				m_pTestComposer.ImageUpdated += new ImageUpdateEventHandler(m_pSelector_ImageUpdated);
			}
		}

		private void InitializeViewport()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			this.BackColor = Color.Black;
			this.ForeColor = Color.White;
			// The control starts hidden and does not show itself.
			this.Visible = false;

			m_pMenuCameraController = new MenuItem("Camera controller", new EventHandler(menuCameraController_Click));
			m_pMenuPlayRecController = new MenuItem("Play/Rec controller", new EventHandler(menuPlayRecController_Click));
			m_pOwnMenu = new ContextMenu(new MenuItem[] { m_pMenuCameraController, m_pMenuPlayRecController });
			// The own menu is kept in m_pOwnMenu so that HostContextMenu can restore it when it is
			// given null.
			this.ContextMenu = m_pOwnMenu;
		}

		/// <summary>
		/// Unhooks every event first so that frame callbacks stop reaching this control. It then
		/// frees the bitmap under the lock and stops H.264 live display for this slot.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_pSelector != null)
				{
					m_pSelector.ImageUpdated -= new ImageUpdateEventHandler(m_pSelector_ImageUpdated);
					m_pSelector.VideoComposerChanged -= new VideoComposerChangedEventHandler(m_pSelector_VideoComposerChanged);
				}
				if (m_pPlayer != null)
				{
					m_pPlayer.ImageUpdated -= new ImageUpdateEventHandler(m_pPlayer_ImageUpdated);
				}
				if (m_pTestComposer != null)
				{
					m_pTestComposer.ImageUpdated -= new ImageUpdateEventHandler(m_pSelector_ImageUpdated);
				}
				lock (m_pImageLock)
				{
					if (m_pImage != null)
					{
						m_pImage.Dispose();
						m_pImage = null;
					}
				}
				if (m_pH264Camera != null)
				{
					m_pH264Camera.H264LiveStop(m_nID);
					m_pH264Camera = null;
				}
			}
			base.Dispose(disposing);
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// プロパティ
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		/// <summary>
		/// スロット番号（0..127）
		/// </summary>
		public int ID
		{
			get { return m_nID; }
		}

		/// <summary>
		/// 表示中のカメラ番号（0 始まり）
		/// </summary>
		public int CameraID
		{
			get
			{
				if (m_nTestCameraID >= 0) return m_nTestCameraID;
				// The layout maps the slot to a camera number. CurrentCamera treats a number
				// outside the camera range as no camera.
				return ApplicationData.ApplicationData.LayoutManager[m_nID];
			}
		}

		/// <summary>
		/// ライブ表示中か再生中か
		/// </summary>
		public VideoSelectorState State
		{
			get { return m_nState; }
		}

		public bool ClippingMode
		{
			get { return m_bClippingMode; }
			set
			{
				m_bClippingMode = value;
				// Leaving clipping mode resets the zoom and the centre, so turning it on again
				// starts from the whole image.
				if (!value)
				{
					m_nClippingZoom = 0;
					m_ptClippingCenter = new PointF(0.5f, 0.5f);
				}
				Invalidate();
			}
		}

		/// <summary>
		/// クリッピングのズーム段階（0..5）
		/// </summary>
		public int GetClippingZoom
		{
			get { return m_nClippingZoom; }
		}

		/// <summary>
		/// false の間は届いた画像を描かない（検索中の負荷軽減）
		/// </summary>
		public bool RealtimeUpdateRequire
		{
			get { return m_bRealtimeUpdate; }
			set { m_bRealtimeUpdate = value; }
		}

		/// <summary>
		/// 表示中の画像の複製（なければ null）
		/// </summary>
		public Image Image
		{
			get
			{
				lock (m_pImageLock)
				{
					// Returns a copy made under the lock, so the caller can keep or dispose it
					// while frame threads replace m_pImage.
					return m_pImage == null ? null : new Bitmap(m_pImage);
				}
			}
		}

		/// <summary>
		/// 表示中の画像の JPEG データ（なければ null）
		/// </summary>
		public byte[] ByteImage
		{
			// Returns the stored array itself. StoreImage clones each incoming array, so it is not
			// the camera's buffer, but callers must not change it.
			get { lock (m_pImageLock) { return m_abyImage; } }
		}

		/// <summary>
		/// 表示中の画像の時刻（ローカル時刻、なければ DateTime.MinValue）
		/// </summary>
		public DateTime ImageTime
		{
			get { lock (m_pImageLock) { return m_dtImageTime; } }
		}

		internal bool Selected
		{
			get { return m_bSelected; }
			set
			{
				// Repaints only on a real change, because the frame's colour and width depend on
				// selection.
				if (m_bSelected != value)
				{
					m_bSelected = value;
					Invalidate();
				}
			}
		}

		internal bool OnScreen
		{
			get { return m_bOnScreen; }
			set { m_bOnScreen = value; }
		}

		/// <summary>
		/// 表示側のメニュー（null ならビューポート自身のメニュー）
		/// </summary>
		internal ContextMenu HostContextMenu
		{
			set { this.ContextMenu = (value != null) ? value : m_pOwnMenu; }
		}

		internal bool ContextMenuChangeLocked
		{
			set
			{
				// Locking disables both items of the viewport's own menu; a menu set through
				// HostContextMenu is not affected.
				m_pMenuCameraController.Enabled = !value;
				m_pMenuPlayRecController.Enabled = !value;
			}
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// 再生操作
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		/// <summary>
		/// 順方向の再生。一時停止中はその位置から、ライブからは前回の再生位置（なければ少し前）から。
		/// </summary>
		public void StartPlayback()
		{
			if (m_pPlayer == null) return;
			// The Player's position is resumed only if it belongs to this slot's camera. Otherwise
			// playback starts PlaybackStartMinutesBefore minutes before now; for example, at 10:30
			// UTC it plays from 10:29 UTC.
			if (HasPlaybackPosition)
			{
				// SetState comes before Play so that played frames are not dropped by the state
				// check in m_pPlayer_ImageUpdated.
				SetState(VideoSelectorState.Play);
				m_pPlayer.Play();
			}
			else
			{
				StartPlayback(DateTime.UtcNow.AddMinutes(-PlaybackStartMinutesBefore));
			}
		}

		/// <summary>
		/// utc（UTC）から順方向に再生する
		/// </summary>
		public void StartPlayback(DateTime utc)
		{
			if (m_pPlayer == null) return;
			SetState(VideoSelectorState.Play);
			m_pPlayer.Play(CameraID, utc);
		}

		/// <summary>
		/// 逆方向の再生。一時停止中はその位置から、ライブからは現在時刻から。
		/// </summary>
		public void StartReversePlayback()
		{
			if (m_pPlayer == null) return;
			// Unlike forward playback, reverse playback with no saved position starts at the
			// current time.
			SetState(VideoSelectorState.Play);
			if (HasPlaybackPosition)
			{
				m_pPlayer.ReversePlay();
			}
			else
			{
				m_pPlayer.ReversePlay(CameraID, DateTime.UtcNow);
			}
		}

		/// <summary>
		/// 一時停止（再生表示のまま）
		/// </summary>
		public void PausePlayback()
		{
			if (m_pPlayer == null) return;
			// The state stays Play, so the paused frame stays shown and live frames are still
			// ignored.
			m_pPlayer.Pause();
		}

		/// <summary>
		/// 再生をやめてライブ表示に戻る
		/// </summary>
		public void ReturnToLiveView()
		{
			if (m_pPlayer != null)
			{
				// The Player is stopped even if the state is already Live. The last played image
				// stays on screen until a live frame replaces it.
				m_pPlayer.Stop();
			}
			SetState(VideoSelectorState.Live);
		}

		/// <summary>
		/// このスロットのカメラ音声を鳴らす PlaySound（鳴らさないときは null）
		/// </summary>
		public PlaySound PlaySound
		{
			get { return m_pPlaySound; }
			set
			{
				// Switching to another PlaySound or to null stops the old one's output; setting
				// the same object again leaves it playing.
				if (m_pPlaySound != null && m_pPlaySound != value)
				{
					m_pPlaySound.PlayStopAll();
				}
				m_pPlaySound = value;
			}
		}

		private bool HasPlaybackPosition
		{
			// True only when the Player was last used for this slot's camera and has a time. After
			// the layout changes the camera, playback therefore starts from a new time.
			get { return m_pPlayer.CameraID == CameraID && m_pPlayer.PlaybackTime != DateTime.MinValue; }
		}

		private void SetState(VideoSelectorState state)
		{
			// A call with the current state does nothing: sound is not stopped and StateChanged is
			// not raised.
			if (m_nState == state) return;
			m_nState = state;
			if (m_pPlaySound != null)
			{
				// Sound output is stopped on every mode change.
				m_pPlaySound.PlayStopAll();
			}
			if (m_pSelector != null)
			{
				// The test layout has no selector, so only the local state changes.
				m_pSelector.State = state;
			}
			Invalidate();
			if (StateChanged != null)
			{
				StateChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// カメラの最新画像を表示し直し、カメラに次の画像を要求する
		/// </summary>
		internal void MergeImage()
		{
			// With no valid camera nothing happens, not even a repaint.
			Camera camera = CurrentCamera;
			if (camera == null) return;
			if (m_nState == VideoSelectorState.Live)
			{
				bool empty;
				lock (m_pImageLock)
				{
					empty = (m_pImage == null);
				}
				byte[] bytes = camera.ByteImage;
				// Fills an empty view from the camera's last JPEG, for example right after a
				// camera change cleared the image. An existing image is left for the frame
				// handlers to replace.
				if (empty && bytes != null)
				{
					StoreImage(bytes, DateTime.Now, DateTime.UtcNow, VideoSelectorState.Live);
				}
				// The next frame is requested only in live mode.
				camera.RaiseFrameTimerEvent();
			}
			Invalidate();
		}

		private Camera CurrentCamera
		{
			get
			{
				int id = CameraID;
				if (id < 0 || id >= CameraManager.MaxCameraCount) return null;
				return ApplicationData.ApplicationData.CameraManager[id];
			}
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// 画像の受け取り（カメラ・再生スレッド）
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		private void m_pSelector_ImageUpdated(Camera sender, ImageUpdateEventArgs e)
		{
			// Audio demand is reported before the state check, so it is set even during playback.
			e.isNeededAudio = (m_pPlaySound != null);
			if (m_nState != VideoSelectorState.Live) return;
			TakeImage(e, VideoSelectorState.Live);
		}

		private void m_pPlayer_ImageUpdated(Camera sender, ImageUpdateEventArgs e)
		{
			if (m_nState != VideoSelectorState.Play) return;
			TakeImage(e, VideoSelectorState.Play);
		}

		private void m_pSelector_VideoComposerChanged(Camera prev_camera, Camera next_camera)
		{
			// A camera change clears the old image at once, so the slot does not keep showing the
			// previous camera's frame, and the time overlay disappears until a new frame arrives.
			lock (m_pImageLock)
			{
				if (m_pImage != null)
				{
					m_pImage.Dispose();
					m_pImage = null;
				}
				m_abyImage = null;
				m_dtImageTime = DateTime.MinValue;
			}
			PostUpdate();
		}

		private void TakeImage(ImageUpdateEventArgs e, VideoSelectorState state)
		{
			if (!m_bRealtimeUpdate) return;
			CameraImage image = e.CameraImage;
			PlaySound sound = m_pPlaySound;
			// Audio is handed to PlaySound before the on-screen and H.264 checks, so sound keeps
			// playing for a hidden slot or an H.264 slot. Played audio follows the Player's speed;
			// live audio plays at X1.
			if (sound != null && image != null && image.ByteAudio != null && image.CameraImageInfo.isAudio)
			{
				sound.AddAudioData(image.ByteAudio, image.CameraImageInfo, (state == VideoSelectorState.Play) ? m_pPlayer.PlaySpeed : PlaySpeed.X1);
			}
			// H.264 の通知（画像なし）は表示時刻を進め、ミドルウェアに描き直させる
			if (state == VideoSelectorState.Live && e.CameraLiveMode != CameraLiveMode.Jpeg && m_bOnScreen)
			{
				lock (m_pImageLock)
				{
					m_dtImageTime = DateTime.Now;
					m_dtRecordTimeUtc = DateTime.UtcNow;
					m_nImageState = state;
				}
				// The middleware draws the picture itself. This only triggers a repaint, so that
				// OnPaint calls H264OnRepaint, and refreshes the time text.
				PostUpdate();
				return;
			}
			// Audio-only packets and empty frames stop here, after their sound has been handed on.
			if (image == null || image.ByteImage == null || image.CameraImageInfo.isAudio) return;
			// 画面に出ていないスロットは復号しない
			if (!m_bOnScreen) return;
			// Played frames keep their recording time; live frames are stamped with their arrival
			// time.
			DateTime recordUtc = (state == VideoSelectorState.Play)
				? image.CameraImageInfo.RecordTimeUtc : DateTime.UtcNow;
			if (sound != null && state == VideoSelectorState.Play)
			{
				// 音声を画像の記録時刻に合わせる
				sound.ViewImageTimeUpdate(recordUtc);
			}
			// For example, a frame recorded at 01:00 UTC is shown as 10:00 on a machine set to
			// UTC+9.
			DateTime shown = (state == VideoSelectorState.Play) ? recordUtc.ToLocalTime() : DateTime.Now;
			StoreImage(image.ByteImage, shown, recordUtc, state);
		}

		/// <summary>
		/// Decoding happens outside the lock, so frame threads hold m_pImageLock only for the swap.
		/// </summary>
		private void StoreImage(byte[] bytes, DateTime shown, DateTime recordUtc, VideoSelectorState state)
		{
			Bitmap bitmap;
			try
			{
				using (MemoryStream stream = new MemoryStream(bytes))
				using (Image decoded = Image.FromStream(stream))
				{
					// GDI+ needs the source stream for as long as an image from FromStream lives.
					// Copying it into a new Bitmap lets the using blocks close the stream.
					bitmap = new Bitmap(decoded);
				}
			}
			catch (Exception)
			{
				// A frame that cannot be decoded is dropped, and the previous image stays.
				return;
			}
			lock (m_pImageLock)
			{
				if (m_pImage != null)
				{
					// The old bitmap is disposed under the lock, so OnPaint and Image, which draw
					// or copy it under the same lock, never use a disposed bitmap.
					m_pImage.Dispose();
				}
				m_pImage = bitmap;
				m_abyImage = (byte[])bytes.Clone();
				m_dtImageTime = shown;
				m_dtRecordTimeUtc = recordUtc;
				m_nImageState = state;
			}
			PostUpdate();
		}

		// 描画と時刻通知を UI スレッドに依頼する（未処理の依頼があればまとめる）
		private void PostUpdate()
		{
			lock (m_pImageLock)
			{
				// An update that is already queued will read the newest values, so a second one is
				// not needed.
				if (m_bUpdatePosted) return;
				m_bUpdatePosted = true;
			}
			try
			{
				// Before the handle exists, or after disposal, nothing can be posted. The flag is
				// then cleared below so that a later frame can post again.
				if (IsHandleCreated && !IsDisposed)
				{
					BeginInvoke(new MethodInvoker(UpdateOnUiThread));
					return;
				}
			}
			catch (Exception)
			{
			}
			// Reached when posting was impossible or threw, for example when the handle was
			// destroyed between the check and BeginInvoke.
			lock (m_pImageLock)
			{
				m_bUpdatePosted = false;
			}
		}

		private void UpdateOnUiThread()
		{
			PlaybackTimeUpdateEventArgs args;
			lock (m_pImageLock)
			{
				// Cleared first, so a frame stored after this point posts a new update.
				m_bUpdatePosted = false;
				if (m_pImage == null)
				{
					args = null;
				}
				else
				{
					// The args are built under the lock so all three values come from the same
					// frame; the event is raised outside the lock.
					args = new PlaybackTimeUpdateEventArgs(m_nImageState, m_dtImageTime, m_dtRecordTimeUtc);
				}
			}
			Invalidate();
			if (args != null && PlaybackTimeUpdated != null)
			{
				PlaybackTimeUpdated(this, args);
			}
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// 描画
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			g.Clear(this.BackColor);
			Rectangle dest = this.ClientRectangle;
			dest.Inflate(-2, -2);
			// Runs on every paint, so the H.264 display follows changes of state, on-screen flag
			// and camera at the next repaint.
			CheckH264Live();

			// ライブ閲覧の権限が無いカメラの画像は、ログインしている利用者には出さない
			TALVATO.VASW50.NetworkRecorder.UserManagement.User user = ApplicationData.ApplicationData.UserManager.CurrentUser;
			// Drawing is allowed when no user is logged in or there is no valid camera. Otherwise
			// the user's LiveView right for this camera decides both the decoded image, played or
			// live, and the H.264 repaint.
			bool allowed = (user == null || CurrentCamera == null || user.APUserAuthority.LiveView[CameraID]);
			DateTime imageTime;
			lock (m_pImageLock)
			{
				// The time is copied and the image drawn under the lock, so a frame thread cannot
				// dispose the bitmap during the draw.
				imageTime = m_dtImageTime;
				if (allowed && m_pImage != null && dest.Width > 0 && dest.Height > 0)
				{
					g.DrawImage(m_pImage, dest, ClippingSource(m_pImage.Size), GraphicsUnit.Pixel);
				}
			}
			if (allowed && m_pH264Camera != null)
			{
				// The middleware draws into this device context. It is released in finally so the
				// Graphics object stays usable even if the call throws.
				IntPtr hdc = g.GetHdc();
				try
				{
					m_pH264Camera.H264OnRepaint(hdc, m_nID);
				}
				finally
				{
					g.ReleaseHdc(hdc);
				}
			}

			Camera camera = CurrentCamera;
			// ライブ表示中にカメラと通信できなければ通信エラーの画像を出す
			if (camera != null && camera.Enabled && camera.CommErrFlag && m_nState == VideoSelectorState.Live)
			{
				Bitmap error = Resource1.CommuErr_Net;
				if (error != null && dest.Width > 0 && dest.Height > 0)
				{
					g.DrawImage(error, dest);
				}
			}
			ApplicationData.OtherSettings settings = ApplicationData.ApplicationData.OtherSettings;
			using (SolidBrush shadow = new SolidBrush(Color.Black))
			using (SolidBrush text = new SolidBrush(this.ForeColor))
			{
				if (camera != null && settings.DisplayCameraTitle)
				{
					// For example, camera 4 titled Gate is shown as "005 Gate".
					DrawText(g, string.Format("{0:000} {1}", CameraID + 1, camera.Title), text, shadow, 4, 4);
				}
				// No time is drawn before the first frame, or after a camera change has reset it
				// to MinValue.
				if (settings.DisplayDateTime && imageTime != DateTime.MinValue)
				{
					DrawText(g, imageTime.ToString("yyyy/MM/dd HH:mm:ss"), text, shadow, 4, this.Height - this.Font.Height - 6);
				}
				string mark = null;
				// PLAY takes priority over REC, so a slot playing back a camera that is recording
				// shows PLAY.
				if (m_nState == VideoSelectorState.Play)
				{
					mark = "PLAY";
				}
				else if (camera != null && ApplicationData.ApplicationData.LiveRecorderManager[CameraID].Recording)
				{
					mark = "REC";
				}
				if (mark != null)
				{
					using (SolidBrush red = new SolidBrush(Color.Red))
					{
						SizeF size = g.MeasureString(mark, this.Font);
						// The mark is right-aligned 6 pixels from the edge, using its measured
						// width.
						DrawText(g, mark, red, shadow, this.Width - (int)size.Width - 6, 4);
					}
				}
			}

			Color frameColor = m_bSelected ? Color.Yellow : Color.DimGray;
			// A selected slot gets a 3-pixel yellow frame; any other slot gets a 1-pixel grey
			// frame.
			using (Pen frame = new Pen(frameColor, m_bSelected ? 3 : 1))
			{
				g.DrawRectangle(frame, 0, 0, this.Width - 1, this.Height - 1);
			}
			base.OnPaint(pe);
		}

		/// <summary>
		/// ライブ表示中で画面に出ている H.264 モードのカメラは、このウィンドウで H.264 ライブを開始する。
		/// それ以外になったら停止する。
		/// </summary>
		private void CheckH264Live()
		{
			Camera camera = CurrentCamera;
			bool h264 = camera != null && camera.Enabled && m_bOnScreen && m_nState == VideoSelectorState.Live
				&& camera.CameraLiveMode != CameraLiveMode.Jpeg;
			// A running H.264 display is stopped when the slot no longer qualifies or now shows
			// another camera. In the second case the code below starts one for the new camera.
			if (m_pH264Camera != null && (!h264 || m_pH264Camera != camera))
			{
				m_pH264Camera.H264LiveStop(m_nID);
				m_pH264Camera = null;
			}
			if (h264)
			{
				// The window size is sent on every paint, so a resize reaches the middleware.
				camera.H264WindowSizeSet(0, 0, this.Width, this.Height, m_nID);
				// Started only once per camera. If the start fails, m_pH264Camera stays null and
				// the start is tried again at the next paint.
				if (m_pH264Camera == null && camera.H264LiveStart(this.Handle, this.Handle, camera.CameraLiveMode, m_nID))
				{
					m_pH264Camera = camera;
				}
			}
		}

		private void DrawText(Graphics g, string s, Brush brush, Brush shadow, int x, int y)
		{
			// The black copy, one pixel down and to the right, gives a shadow that keeps the text
			// readable on bright images.
			g.DrawString(s, this.Font, shadow, x + 1, y + 1);
			g.DrawString(s, this.Font, brush, x, y);
		}

		// クリッピング中は画像の一部（ズーム段階に応じて 1 倍～3.5 倍）を切り出す
		private RectangleF ClippingSource(Size size)
		{
			if (!m_bClippingMode || m_nClippingZoom == 0)
			{
				return new RectangleF(0, 0, size.Width, size.Height);
			}
			// Zoom steps 1 to 5 give scales of 1.5, 2, 2.5, 3 and 3.5. For example, zoom 2 on a
			// 640x480 image takes 320x240. With the centre at 0.9, 0.5, x would be 576 - 160 =
			// 416, which is clamped to 640 - 320 = 320, so the window stays inside the image.
			float scale = 1f + m_nClippingZoom * 0.5f;
			float w = size.Width / scale;
			float h = size.Height / scale;
			float x = Math.Max(0, Math.Min(size.Width - w, m_ptClippingCenter.X * size.Width - w / 2));
			float y = Math.Max(0, Math.Min(size.Height - h, m_ptClippingCenter.Y * size.Height - h / 2));
			return new RectangleF(x, y, w, h);
		}

		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		// マウス操作
		//-------+-----1---------2---------3---------4---------5---------6---------7---------8--
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (Selecting != null)
			{
				// Any mouse button first raises Selecting; only after that does clipping handle a
				// left click.
				Selecting(this, EventArgs.Empty);
			}
			// クリッピング中は左クリックした位置を切り出しの中心にする
			if (m_bClippingMode && e.Button == MouseButtons.Left && this.Width > 0 && this.Height > 0)
			{
				// The centre is stored as a fraction of the control size, so it stays valid when
				// the slot is resized or the image size changes.
				m_ptClippingCenter = new PointF((float)e.X / this.Width, (float)e.Y / this.Height);
				Invalidate();
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (SingleViewToggling != null)
			{
				SingleViewToggling(this, EventArgs.Empty);
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!m_bClippingMode) return;
			// Each wheel event moves one step whatever its Delta, and the result is clamped to
			// 0..MaxClippingZoom. At zoom 0 the whole image is shown while clipping stays on.
			int zoom = m_nClippingZoom + (e.Delta > 0 ? 1 : -1);
			m_nClippingZoom = Math.Max(0, Math.Min(MaxClippingZoom, zoom));
			Invalidate();
		}

		private void menuCameraController_Click(object sender, EventArgs e)
		{
			// Selects the slot first, as a mouse click does, and then raises the request.
			if (Selecting != null)
			{
				Selecting(this, EventArgs.Empty);
			}
			if (OpenCameraController != null)
			{
				OpenCameraController(this, e);
			}
		}

		private void menuPlayRecController_Click(object sender, EventArgs e)
		{
			if (Selecting != null)
			{
				Selecting(this, EventArgs.Empty);
			}
			if (OpenPlayRecController != null)
			{
				OpenPlayRecController(this, e);
			}
		}
	}
}
