using System;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
using System.Threading;

namespace TALVATO.VASW50.NetworkRecorder.StorageManagement {
	public class VideoStorage {
		#region Constructor

		public VideoStorage() {
			InitializeLockObject();
		}

		#endregion

		#region StoregeFolder

		private static string m_strDataFolder = @".\TALVATO\VA-SW3050";

		public static string StorageFolder {
			get {return m_strDataFolder;}
			set {m_strDataFolder = value;}
		}

		#endregion

		#region Store

		/// <summary>
		/// Store image or audio into file.
		/// </summary>
		/// <param name="cameraimage"></param>
		public void Store(CameraImage cameraimage) {
			//AVI, JPEG, MP3以外はスキップ
			switch (cameraimage.ImageType)
            {
			case ImageType.Video:
			case ImageType.Jpeg:
			case ImageType.MP3:
				Byte[] aImages;
				if ( cameraimage.CameraImageInfo.isAudio ){
					// For HC7000.
					aImages = cameraimage.ByteAudio;
				}else{
					//return Image data
					aImages = cameraimage.ByteImage;
				}

				if ( aImages != null ) {
					using(StoragePair data = new StoragePair(cameraimage.ID)) {
						data.Store(cameraimage);
					}
				}
				break;
			default:
				break;
			}
		}

		#endregion

		#region Delete

		public void Delete(int cameraid, DateTime datetimeutc) {
			using(StorageReader reader = CreateReader(cameraid, datetimeutc)) {
				CameraImageInfo info = reader.Next();
				if ( info != null ) {
					if (info.ImageType == ImageType.Jpeg || info.ImageType == ImageType.MP3)  {
						//指定された日時より以前の映像のうちアラーム1以外の映像を探す
						while ( info != null && (info.AlarmNo > 1 && info.ImageType != ImageType.Video ) ) {
							Thread.Sleep(0);
							info = reader.Previous();
						}
						// On reaching a video frame, step forward one so that frame itself is
						// kept.
						if ( info != null && info.ImageType == ImageType.Video ) {
							//アラーム映像、ボランティア映像が見つかった場合
							//1件先送りして 映像だけにする
							reader.Next();
						}
					}
					if ( info != null ) {
						// Next then Previous leaves the reader placed on the border frame with the
						// index and data positions at its start, whatever its type, so both files
						// are cut at the same frame.
						reader.Next();
						reader.Previous();
						//アラーム映像、ボランティア映像では無かったので
						//指定された日時までの映像を全て削除
						//指定した日時も削除対象となる
						reader.DeletePast();
					}
				}else {
					//映像が無かったので全て削除
					DeleteAll(cameraid);
				}
			}
		}

		public void DeleteAll(int cameraid) {
			using(StorageReader reader = CreateReader(cameraid, DateTime.UtcNow) ) {
				reader.DeleteAll();
			}
		}

		#endregion

		#region CreateReader

		public static StorageReader CreateReader(int cameraid, DateTime utc) {
			// Readers made here may be built before any VideoStorage instance, so the shared lock
			// table is prepared here too.
			InitializeLockObject();
			return new StorageReader(cameraid,utc);
		}

		private static readonly object m_InitLock = new object();

		/// <summary>
		/// Initalize object lock to avoid access error.
		/// </summary>
		private static void InitializeLockObject() {
			//object lockを初期化する
			lock ( m_InitLock ) {
				if ( StoragePair.m_apPairLock == null ) {
					// This is a fixed table of 128 lock objects that StoragePair uses; it is filled
					// only the first time it is found null.
					object[] apLock = new object[128];
					for (int i = 0; i < 128; i++) {
						apLock[i] = new object();
					}
					Thread.MemoryBarrier();
					StoragePair.m_apPairLock = apLock;
				}
			}
		}

		#endregion
	}
}
