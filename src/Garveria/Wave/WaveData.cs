namespace Garveria.Wave
{
    /// <summary>
    /// Provides a container of wave data.
    /// </summary>
    public class WaveData
    {
        WaveInfo waveInfo;
        float[][] buffers;

        /// <summary>
        /// Gets or sets wave information.
        /// </summary>
        public WaveInfo WaveInfo
        {
            get { return waveInfo; }
            set { waveInfo = value; }
        }

        public WaveFormat WaveFormat
        {
            get { return waveInfo.WaveFormat; }
        }

        /// <summary>
        /// Gets or sets wave PCM data.
        /// </summary>
        public float[][] Buffers
        {
            get { return buffers; }
            set
            {
                buffers = value;
                // Assigning a new buffer set also resets the channel count in the shared format,
                // which recomputes its block align and byte rate; a null array throws here.
                this.WaveFormat.Channels = (short)buffers.Length;
            }
        }
    }
}
