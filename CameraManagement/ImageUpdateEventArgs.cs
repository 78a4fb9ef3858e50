/*
 * Carries one camera frame (or audio or state notice) through the ImageUpdated handlers and
 * collects what each handler did with it. The constructor wraps the bytes in a CameraImage that
 * this object owns, and Dispose releases it, so handlers must finish with the image before the
 * raiser disposes the args.
 */
using System;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// Camera.ImageUpdated の引数。1 枚の画像（または音声・状態通知）と、
	/// 受け取った録画処理・表示処理の結果を運ぶ。
	/// </summary>
	public class ImageUpdateEventArgs : EventArgs, IDisposable
	{
		private Camera m_pCamera;
		private CameraImage m_pCameraImage;
		private DateTime m_dtTriggerTime;
		private CameraLiveMode m_nCameraLiveMode;

		/// <summary>
		/// Without a mode argument the frame is treated as JPEG live.
		/// </summary>
		public ImageUpdateEventArgs(Camera camera, CameraImageInfo info, DateTime triggertime, byte[] byteImage, byte[] byteAudio)
			: this(camera, info, triggertime, byteImage, byteAudio, CameraLiveMode.Jpeg)
		{
		}

		public ImageUpdateEventArgs(Camera camera, CameraImageInfo info, DateTime triggertime, byte[] byteImage, byte[] byteAudio, CameraLiveMode mode)
		{
			m_pCamera = camera;
			m_pCameraImage = new CameraImage(camera.ID, info, byteImage, byteAudio);
			m_dtTriggerTime = triggertime;
			m_nCameraLiveMode = mode;
		}

		public CameraImage CameraImage { get { return m_pCameraImage; } }
		public DateTime TriggerTime { get { return m_dtTriggerTime; } }
		public CameraLiveMode CameraLiveMode { get { return m_nCameraLiveMode; } }

		/// <summary>音声データが必要か（表示側が設定し、カメラが読む）</summary>
		public bool isNeededAudio { get; set; }

		/// <summary>
		/// Set by the recording and display handlers as they run; Recorded is true if either
		/// recorded flag is set.
		/// </summary>
		public bool LiveRecordingEnabled { get; set; }
		public bool LiveRecorded { get; set; }
		public bool AlarmRecordingEnabled { get; set; }
		public bool AlarmRecorded { get; set; }
		public AlarmArea RecordedAlarmArea { get; set; }
		public bool AlarmDisplayed { get; set; }

		/// <summary>ライブ録画またはアラーム録画のどちらかで記録されたか</summary>
		public bool Recorded { get { return LiveRecorded || AlarmRecorded; } }

		/// <summary>次の画像をすぐに取得するようカメラに要求する</summary>
		public void RequestImageUpdate()
		{
			// Asks the camera that produced this frame to raise its frame timer event now.
			m_pCamera.RaiseFrameTimerEvent();
		}

		public void Dispose()
		{
			if (m_pCameraImage != null)
			{
				m_pCameraImage.Dispose();
			}
		}
	}
}
