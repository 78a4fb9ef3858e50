using NAudio.Codecs;

namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	/// <summary>
	/// G.711 A-law ⇔ 16bit リニア PCM 変換（NAudio の ALaw 変換を使う）
	/// </summary>
	public static class G711codec
	{
		public static short alaw2linear(byte alaw)
		{
			return ALawDecoder.ALawToLinearSample(alaw);
		}

		public static byte linear2alaw(short pcm)
		{
			return ALawEncoder.LinearToALawSample(pcm);
		}
	}
}
