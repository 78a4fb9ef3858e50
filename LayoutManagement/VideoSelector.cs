/*
 * Feeds one display slot: frames from the current composer (live) and from the player (playback)
 * leave through a single ImageUpdated event, and composer switches are reported through
 * VideoComposerChanged. LayoutManager re-points the composer on each layout change, and the setter
 * replays the new camera's latest image at once. Both sources forward frames whatever the State;
 * State only decides whether returning to Live triggers the camera's frame timer.
 */
using System;
using TALVATO.VASW50.NetworkRecorder.PlayerManagement;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.LayoutManagement
{
	public enum VideoSelectorState : int
	{
		Live,
		Play,
		/// <summary>
		/// An alias: PlaybackView and Play are the same value.
		/// </summary>
		PlaybackView = Play,
	}

	/// <summary>
	/// カメラ切り替え時に通知するデリゲート
	/// </summary>
	public delegate void VideoComposerChangedEventHandler(Camera prev_camera, Camera next_camera);

	/// <summary>
	/// VideoSelector クラスの概要です。
	/// </summary>
	public class VideoSelector : IDisposable
	{
		// 今何番目のカメラを選択してるのか
		private VideoComposer m_pComposer;
		// 今何番目のプレーヤを選択してるのか
		private Player m_pPlayer;

		// ライブ・再生表示状態
		private VideoSelectorState m_nState = VideoSelectorState.Live;

		// ImageUpdated ハンドラ
		public event ImageUpdateEventHandler ImageUpdated;
		// VideoComposer 切り替え時 ハンドラ
		public event VideoComposerChangedEventHandler VideoComposerChanged;


		public VideoSelector()
		{
		}

		/// <summary>
		/// Detaches from both sources so they no longer call into this selector.
		/// </summary>
		public void Dispose()
		{
			if(m_pComposer!=null)
			{
				m_pComposer.ImageUpdated -= new ImageUpdateEventHandler(m_pComposer_ImageUpdated);
			}
			if(m_pPlayer!=null)
			{
				m_pPlayer.ImageUpdated -= new ImageUpdateEventHandler(m_pPlayer_ImageUpdated);
			}
			GC.SuppressFinalize(this);
		}

		public VideoComposer VideoComposer
		{
			get
			{
				return m_pComposer;
			}
			set
			{
				if(value!=m_pComposer)
				{
					if(m_pComposer!=null)
					{
						// The old composer holds this lock while dispatching ImageUpdated, so the
						// detach waits for any frame in progress.
						lock(m_pComposer)
						{
							m_pComposer.ImageUpdated -= new ImageUpdateEventHandler(m_pComposer_ImageUpdated);
						}
						// Raised only when a composer was already set; the first assignment sends
						// no change notice.
						m_pComposer_VideoComposerChanged(m_pComposer.Camera, value.Camera);
					}

					m_pComposer = value;

					m_pComposer.ImageUpdated += new ImageUpdateEventHandler(m_pComposer_ImageUpdated);
					Camera Camera = m_pComposer.Camera;
					// The latest frame is pushed at once so the slot doesn't wait for the camera's
					// next update; a null image is labelled NoSignal.
					byte[] abyImage = Camera.ByteImage;
					CameraImageInfo imageInfo = new CameraImageInfo((abyImage!=null)
																		? ImageType.Live
																		: ImageType.NoSignal,
																		0, 0, 0, 0,
																		System.DateTime.Now,
																		0 );
					ImageUpdateEventArgs e = new ImageUpdateEventArgs( Camera,
																			imageInfo,
																			DateTime.UtcNow,
																			abyImage,
																			null );
					using( e )
					{
						m_pComposer_ImageUpdated(Camera, e);
						e.Dispose();
					}
				}		
			}
		}

		public Player Player
		{
			get
			{
				return m_pPlayer;
			}
			set
			{
				if(value!=m_pPlayer)
				{
					if(m_pPlayer!=null)
					{
						m_pPlayer.ImageUpdated -= new ImageUpdateEventHandler(m_pPlayer_ImageUpdated);
					}

					m_pPlayer = value;

					m_pPlayer.ImageUpdated += new ImageUpdateEventHandler(m_pPlayer_ImageUpdated);
				}		
			}
		}

		public VideoSelectorState State
		{
			get
			{
				return m_nState;
			}
			set
			{
				if(m_nState!=value)
				{
					m_nState = value;
					if(m_nState == VideoSelectorState.Live)
					{
						Camera PreCamera = m_pComposer.Camera;
						// Returning to live asks the composer's camera to raise its frame-timer
						// event, so a composer must be set by then.
						PreCamera.RaiseFrameTimerEvent();
					}
				}
			}
		}

		private void m_pComposer_ImageUpdated(Camera sender, ImageUpdateEventArgs e )
		{
			if( ImageUpdated != null )
			{
				try
				{
					ImageUpdated(sender, e);
				}
				catch(Exception /*ex*/)
				{
				}
			}
		}

		/// <summary>
		/// Playback frames leave through the same event as live frames.
		/// </summary>
		private void m_pPlayer_ImageUpdated(Camera sender, ImageUpdateEventArgs e )
		{
			if( ImageUpdated != null )
			{
				try
				{
					ImageUpdated(sender, e);
				}
				catch(Exception /*ex*/)
				{
				}
			}
		}

		// 切り替わり通知
		private void m_pComposer_VideoComposerChanged(Camera prev_camera, Camera next_camera)
		{
			if(VideoComposerChanged != null)
			{
				try
				{
					VideoComposerChanged(prev_camera, next_camera);
				}
				catch(Exception /*ex*/)
				{
				}
			}
		}
	}
}
