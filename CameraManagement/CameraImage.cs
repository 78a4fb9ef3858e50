using System;
using System.Drawing;
using System.IO;                // for MemoryStream

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// Summary description for CameraImage.
	/// </summary>
	public class CameraImage : IDisposable , ICloneable
	{
		/// <summary>
		/// All fields are set only in the constructor.
		/// </summary>
		private int m_nID;
		private CameraImageInfo m_pImageInfo;
		private byte[] m_pByteImage;
        private byte[] m_pByteAudio;

        // dispose affects only m_pImage (not m_pByteImage)
        private System.Drawing.Image	m_pImage = null;

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="imageinfo"></param>
        /// <param name="byteImage"></param>
        public CameraImage(int id, CameraImageInfo imageinfo, byte[] byteImage , byte[] byteAudio )
        {
            m_nID = id;
            m_pImageInfo = imageinfo;
            m_pByteImage = byteImage;
            m_pByteAudio = byteAudio;
        }

        #endregion Constructor

        #region clone,dispose

        public void Dispose()
        {
            // Only the decoded image is released; the byte arrays are left alone.
            if( m_pImage!=null ) {
                m_pImage.Dispose();
                m_pImage = null;
            }
            // There is no finalizer here, so this call has no effect beyond marking the object.
            GC.SuppressFinalize(this);
        }

		/// <summary>
		/// get the copy of this object
		/// </summary>
		/// <returns></returns>
		public object Clone() {
            // Shallow copy: the clone shares the byte arrays and info with this object but decodes
            // its own image.
            return new CameraImage(m_nID, m_pImageInfo, m_pByteImage , m_pByteAudio );
            // byteimage & imageinfo are not cloned
		}

        #endregion clone,dispose

        #region property

        public int ID
        {
            get { return m_nID; }
        }

        public System.Drawing.Image Image {
            get {
                // Decoded on first access and cached until Dispose.
                if( m_pImage==null ) {
					// No image bytes gives null, not an exception.
					if( m_pByteImage==null ) {
						return null;
					}

					// GDI+ needs its source stream kept open for the life of a Bitmap, so it is
					// not disposed here.
					MemoryStream ms = new MemoryStream( m_pByteImage );
					m_pImage = new System.Drawing.Bitmap( ms );
				}

				// Returns the cached instance; a caller disposing it also affects later readers
				// until Dispose resets the cache.
				return m_pImage;
            }
        }

        public ImageType ImageType  // Alarm , Schedule , Normal
        {
            // Throws NullReferenceException when the info passed to the constructor was null.
            get { return m_pImageInfo.ImageType; }
        }

        public System.DateTime DateTime
        {
            // Also reads the image info, so it needs non-null info.
            get { return m_pImageInfo.ImageTime; }
        }

        public CameraImageInfo CameraImageInfo
        {
            get { return m_pImageInfo; }
        }

        public byte[] ByteImage
        {
            get { return m_pByteImage; }
        }

        public byte[] ByteAudio
        {
            get { return m_pByteAudio; }
        }

        #endregion property
    }
}
