// Stand-in for DirectSound's buffer description and wave format: plain holders of the values set.
namespace Microsoft.DirectX.DirectSound
{
    public class WaveFormat
    {
        public int SamplesPerSecond { get; set; }
        public short Channels { get; set; }
        public short BitsPerSample { get; set; }
        public short BlockAlign { get; set; }
        public int AverageBytesPerSecond { get; set; }
    }

    public class BufferDescription
    {
        public BufferDescription(WaveFormat format)
        {
            Format = format;
        }

        internal WaveFormat Format { get; private set; }
        public int BufferBytes { get; set; }
        public bool ControlVolume { get; set; }
        public bool GlobalFocus { get; set; }
    }
}
