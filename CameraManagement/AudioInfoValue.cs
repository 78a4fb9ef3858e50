/*
 * Converts audio sampling and bit-depth enums into numbers, and works out a buffer play time in
 * milliseconds from them. It also packs both enums into one marker byte and unpacks that byte
 * back. Both GetValue methods replace an out-of-range enum with a default before indexing, and the
 * other methods rely on this.
 */
namespace TALVATO.VASW50.NetworkRecorder.CameraManagement
{
	// Audioサンプリング周波数とデータ型の列挙型値とそれらの値をStringやint型で返すメソッドをまとめた

	public class AudioInfoValue
	{
		#region リソース
		/// <summary>
		/// サンプリング周波数(Hz)
		/// </summary>
		private static readonly int[] asValueSampling = {
			8000,
			11950,
			16000,
			24000,
			32000,
			44100,
			48000
		};
		/// <summary>
		/// ビット数
		/// </summary>
		private static readonly short[] asValueBitnum = {
			8,
			16
		};
		#endregion

		#region AudioSamplingHzからサンプリング周波数取得など
		public static int GetValue(AudioSamplingHz sampling)
		{
			// 要素数オーバー時はデフォルトの値を返す
			if ((int)sampling < 0 || (int)sampling >= asValueSampling.Length) {
				// Because of this fallback, ToBufferTime never divides by zero for a bad sampling
				// value.
				sampling = AudioSamplingHz.Hz12000;
			}
			// For example index 5 gives 44100.
			return asValueSampling[(int)sampling];
		}

		public static short GetValue(AudioBitNum bitnum)
		{
			// 要素数オーバー時はデフォルトの値を返す
			if ((int)bitnum < 0 || (int)bitnum >= asValueBitnum.Length) {
				// An out-of-range value falls back to Bit16, so the byte divisor used below is
				// never zero.
				bitnum = AudioBitNum.Bit16;
			}
			return asValueBitnum[(int)bitnum];
		}
		#endregion

		#region Audioバッファ再生に必要なBufferTime(ms)を返す
		// 注意) audio_sizeは必ず「2 * 640」である必要がある（ハードウェアから来るサイズが320なので）
		// Audioバッファのサンプリング周波数とデータ型を知っている必要がある

		public static short ToBufferTime(int audio_size, AudioSamplingHz sampling, AudioBitNum bitnum)
		{
			// 計算結果がshort型の最大値を超える場合は強制的にその値にする
			double buffer_time = (double)audio_size / GetValue(sampling) / (GetValue(bitnum) / 8) * 1000.0;
			// Example: audio_size 1280 at 8000 Hz and 16 bits gives 1280 / 8000 / 2 * 1000 = 160
			// ms. The bytes-per-sample divisor uses integer division, so 8 bits gives 1 and 16
			// gives 2.
			if (buffer_time >= 32767.0) {
				buffer_time = 32767.0;
			} else if (buffer_time == 0.0) {
				// A result of exactly zero becomes 1 ms. Small non-zero results such as 0.4 still
				// truncate to 0 at the cast.
				buffer_time = 1.0;
			}

			return (short)buffer_time;
		}
		#endregion

		#region AudioSamplingHzとAudioBitNumからBufferコントロールの互換性を持つBufferIndexを返す
		public static byte ToIndexByte(AudioSamplingHz sampling, AudioBitNum bitnum)
		{
			// Bit 7 marks the byte as packed, bits 4 to 6 hold the bit number and bits 0 to 3 hold
			// the sampling value. Example: bit value 1 and sampling 5 give 0x80|0x10|0x05 = 0x95.
			byte indexbyte = (byte)(0x80 | (((byte)bitnum & 0x07) << 4) | ((byte)sampling & 0x0f));
			return indexbyte;
		}

		// BufferIndex互換のある値からAudioSamplingHz, BufferIndex互換のある値からAudioBitNum
		public static AudioSamplingHz AudioSamplingHzFromIndexByte(byte indexbyte)
		{
			// If bit 7 is clear, the byte is not in packed form and the defaults are returned
			// instead of being decoded.
			return (0x80 == (indexbyte & 0x80)) ? (AudioSamplingHz)(indexbyte & 0x0f) : AudioSamplingHz.Hz12000;
		}

		public static AudioBitNum AudioBitNumFromIndexByte(byte indexbyte)
		{
			return (0x80 == (indexbyte & 0x80)) ? (AudioBitNum)((indexbyte & 0x70) >> 4) : AudioBitNum.Bit16;
		}
		#endregion
	}
}
