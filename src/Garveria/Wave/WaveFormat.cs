/*
 * Holds the fields of a WAVE fmt chunk and keeps the derived values in step with their inputs.
 * Setting Channels or BitsPerSample recomputes BlockAlign and AverageBytesPerSecond, and setting
 * SampleRate recomputes AverageBytesPerSecond. Setting either derived value directly overrides it
 * until the next such set. GenerateBytes writes the six fields in fmt chunk order.
 */
using System.Collections.Generic;

namespace Garveria.Wave
{
    /// <summary>
    /// Wave format information strructure.
    /// </summary>
    public class WaveFormat
    {
        short channels;
        int sampleRate;
        int averageBytesPerSecond;
        short blockAlign;
        short bitsPerSample;

        /// <summary>
        /// Order matters: Channels and SampleRate run while bitsPerSample is still 0 and leave both
        /// derived values at 0. Only BitsPerSample then gives blockAlign 16/8*1 = 2 and 48000*2 =
        /// 96000 bytes per second.
        /// </summary>
        public WaveFormat()
        {
            this.FormatTag = WaveFormatTag.Pcm;
            this.Channels = 1;
            this.SampleRate = 48000;
            this.BitsPerSample = 16;
        }

        public WaveFormatTag FormatTag
        {
            get;
            set;
        }

        public short Channels
        {
            get
            {
                return channels;
            }
            set
            {
                this.channels = value;
                // Dividing by 8 comes first, so 24 bits with 2 channels gives 3*2 = 6 bytes per
                // frame.
                this.blockAlign = (short)(this.bitsPerSample / 8 * this.channels);
                this.averageBytesPerSecond = this.sampleRate * this.blockAlign;
            }
        }

        public int SampleRate
        {
            get
            {
                return sampleRate;
            }
            set
            {
                this.sampleRate = value;
                // Uses the current blockAlign, so a rate set before the bits and channels yields 0
                // until one of those is set.
                this.averageBytesPerSecond = this.sampleRate * this.blockAlign;
            }
        }

        public int AverageBytesPerSecond
        {
            get
            {
                return averageBytesPerSecond;
            }
            set
            {
                averageBytesPerSecond = value;
            }
        }

        /// <summary>
        /// A direct set leaves AverageBytesPerSecond unchanged.
        /// </summary>
        public short BlockAlign
        {
            get
            {
                return blockAlign;
            }
            set
            {
                blockAlign = value;
            }
        }

        public short BitsPerSample
        {
            get
            {
                return bitsPerSample;
            }
            set
            {
                bitsPerSample = value;
                this.blockAlign = (short)(this.bitsPerSample / 8 * this.channels);
                this.averageBytesPerSecond = this.sampleRate * this.blockAlign;
            }
        }

        /// <summary>
        /// Produces 16 bytes in BitConverter's byte order; the unsigned casts keep the bit patterns
        /// of the signed fields.
        /// </summary>
        public byte[] GenerateBytes()
        {
            var data = new List<byte>();
            data.AddRange(System.BitConverter.GetBytes((short)this.FormatTag));
            data.AddRange(System.BitConverter.GetBytes((ushort)this.Channels));
            data.AddRange(System.BitConverter.GetBytes((uint)this.SampleRate));
            data.AddRange(System.BitConverter.GetBytes((uint)this.AverageBytesPerSecond));
            data.AddRange(System.BitConverter.GetBytes((ushort)this.BlockAlign));
            data.AddRange(System.BitConverter.GetBytes((ushort)this.BitsPerSample));

            return data.ToArray();
        }
    }
}
