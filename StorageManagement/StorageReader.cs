/*
 * Reads and deletes recorded images for one camera, starting from a given UTC time. Every call is
 * passed on to a single StoragePair that is opened in the constructor, so the current position
 * belongs to that pair.
 */
using System;

namespace TALVATO.VASW50.NetworkRecorder.StorageManagement
{
	public class StorageReader : IDisposable
	{
		private int m_nCameraID;

		private StoragePair m_pStoragePair;

		public StorageReader(int cameraid, DateTime utc)
		{
			m_nCameraID = cameraid;
			m_pStoragePair = new StoragePair(cameraid, utc);
		}

		public void Dispose()
		{
			if (m_pStoragePair != null)
				m_pStoragePair.Dispose();

			GC.SuppressFinalize(this);
		}

		public CameraManagement.CameraImageInfo Next()
		{
			return m_pStoragePair.Next();
		}

		public CameraManagement.CameraImageInfo Previous()
		{
			return m_pStoragePair.Previous();
		}

		public CameraManagement.CameraImage GetImage()
		{
			return m_pStoragePair.GetImage();
		}

		public bool SaveAs(String filename)
		{
			// The public overload passes DateTime.MinValue as the recording time. Only internal
			// callers supply a real one.
			return SaveAs(filename, DateTime.MinValue);
		}

		internal bool SaveAs(String filename, DateTime recTimeUtc)
		{
			return m_pStoragePair.SaveAs(filename, recTimeUtc);
		}

		/// <summary>
		/// Delete previous all images.
		/// </summary>
		public void DeletePast()
		{
			// The cut point is the pair's current position. Callers such as VideoStorage.Delete
			// call Next then Previous first to settle on the border frame.
			m_pStoragePair.DeletePast();
		}

		/// <summary>
		/// Delete all images.
		/// </summary>
		public void DeleteAll()
		{
			m_pStoragePair.DeleteAll();
		}
	}
}
