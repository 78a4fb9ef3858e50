/*
 * Relays one camera's ImageUpdated event in two stages: ImagePreprocess handlers run first, then
 * ImageUpdated handlers run under a lock on the composer, the same lock VideoSelector takes when
 * unsubscribing. Exceptions from either stage are swallowed.
 */
using System;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;

namespace TALVATO.VASW50.NetworkRecorder.LayoutManagement
{
	/// <summary>
	/// VideoComposer クラスの概要です。
	/// </summary>
	public class VideoComposer
	{
		private Camera m_pCamera;

		// ImageUpdated 前状態
		public event ImageUpdateEventHandler ImagePreprocess;
		// ImageUpdated 常態
		public event ImageUpdateEventHandler ImageUpdated;

		// イベント発火
		private void ImageUpdate(Camera sender, ImageUpdateEventArgs e )
		{
			if(this.ImagePreprocess!=null)
			{
				try
				{
					ImagePreprocess(sender, e);
				}
				catch(Exception /*ex*/)
				{
				}
			}
			if(this.ImageUpdated!=null)
			{
				lock(this)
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
		}

		// カメラ プロパティ
		public Camera Camera
		{
			get
			{
				return m_pCamera;
			}
			set
			{
				if(value!=m_pCamera)
				{
					// Delegates compare equal by target and method, so a new delegate removes the
					// earlier subscription.
					if(m_pCamera!=null)
						m_pCamera.ImageUpdated -= new ImageUpdateEventHandler(ImageUpdate);

					m_pCamera = value;

					m_pCamera.ImageUpdated += new ImageUpdateEventHandler(ImageUpdate);
				}
			}
		}


		public VideoComposer()
		{
		}
	}
}
