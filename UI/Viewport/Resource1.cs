/*
 * Gives typed access to the viewport library's embedded images through one ResourceManager, which
 * is created on first use.
 */
using System.Drawing;
using System.Resources;

namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport
{
	/// <summary>
	/// ビューポートライブラリの画像リソース（Resource1.resx）を型付きで返す
	/// </summary>
	public class Resource1
	{
		private static ResourceManager resourceMan;

		internal Resource1()
		{
		}

		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("TALVATO.VASW50.NetworkRecorder.UI.Viewport.Resource1", typeof(Resource1).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// カメラと通信できないときの画像
		/// </summary>
		public static Bitmap CommuErr_Net
		{
			// GetObject returns null for a name it cannot find, and callers such as
			// Viewport.OnPaint check for null before drawing.
			get { return (Bitmap)ResourceManager.GetObject("CommuErr_Net.Image"); }
		}
	}
}
