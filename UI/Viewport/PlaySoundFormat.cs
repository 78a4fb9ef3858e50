/*
 * Part of PlaySound that builds the mono PCM wave format used for playback. The sampling rate and
 * bit depth are looked up from the stored m_nAudioSampling and m_nAudioBitNum codes.
 */
using Microsoft.DirectX.DirectSound;
using TALVATO.VASW50.NetworkRecorder.CameraManagement;
namespace TALVATO.VASW50.NetworkRecorder.UI.Viewport{
    public partial class PlaySound
    {
        /// <summary>
        /// 再生フォーマット (PCM モノラル、m_nAudioSampling / m_nAudioBitNum) を作る
        /// </summary>
        private void CreateDefaultWaveFormat( )
        {
            m_pWaveFormat = new WaveFormat( );
            m_pWaveFormat.FormatTag = WaveFormatTag.Pcm;
            m_pWaveFormat.Channels = 1;
            m_pWaveFormat.SamplesPerSecond = AudioInfoValue.GetValue( m_nAudioSampling );
            m_pWaveFormat.BitsPerSample = AudioInfoValue.GetValue( m_nAudioBitNum );
            // One frame is Channels × BitsPerSample / 8 bytes. For example, 16 bits gives a
            // BlockAlign of 2, and at 8000 samples per second AverageBytesPerSecond is 16000.
            m_pWaveFormat.BlockAlign = (short)( m_pWaveFormat.Channels * m_pWaveFormat.BitsPerSample / 8 );
            m_pWaveFormat.AverageBytesPerSecond = m_pWaveFormat.SamplesPerSecond * m_pWaveFormat.BlockAlign;
        }
    }
}
