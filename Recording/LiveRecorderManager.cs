/*
 * Creates one LiveRecorder for each index from 0 to 127, each bound to the LayoutManager composer
 * of the same index and all sharing one VideoStorage. The indexer gives callers access to each
 * recorder for Start and Stop, and IsAllStopped is true only when no recorder is started.
 */
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using TALVATO.VASW50.NetworkRecorder.StorageManagement;
using TALVATO.VASW50.NetworkRecorder.LayoutManagement;

namespace TALVATO.VASW50.NetworkRecorder.Recording
{
	public class LiveRecorderManager
	{
		private LiveRecorder[] m_apLiveRecorder = new LiveRecorder[128];
		public LiveRecorderManager(LayoutManager layout, CameraManager cameramanager, VideoStorage storage)
		{
			for(int i = 0; i < 128; i++)
			{
				m_apLiveRecorder[i] = new LiveRecorder(i, cameramanager, storage);
				m_apLiveRecorder[i].VideoComposer = layout.GetVideoComposer(i);
			}
		}
		
		public LiveRecorder this[int index]
		{
			get{ return m_apLiveRecorder[index]; }
		}
		public bool IsAllStopped
		{
			get
			{
				foreach(LiveRecorder recorder in m_apLiveRecorder)
				{
					if(recorder.Recording)
					{
						return false;
					}
				}
				return true;
			}
		}
	}
}
