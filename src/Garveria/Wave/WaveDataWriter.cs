using System.IO;
using System.Linq;

namespace Garveria.Wave
{
    /// <summary>
    /// Provide write a wavefile's waveforms from HDD or data storages.
    /// </summary>
    public class WaveDataWriter
    {
        /// <summary>
        /// Writes wave data into a file.
        /// </summary>
        /// <param name="path">A file path which is created or replaced.</param>
        /// <param name="waveData">
        /// Wave information and data which has to be recorded into file.
        /// </param>
        public void Write(string path, WaveData waveData)
        {
            Write(path, waveData.WaveInfo, waveData.Buffers);
        }
        public void Write(Stream stream, WaveData waveData)
        {
            Write(stream, waveData.WaveInfo, waveData.Buffers);
        }
        /// <summary>
        /// Writes wave data into a file.
        /// </summary>
        /// <param name="path">A file path which is created or replaced.</param>
        /// <param name="info">A wave information.</param>
        /// <param name="buffers">
        /// Wave data which has to be recorded into file.
        /// All channel need to be the same sample amounts (buffer.Length).
        /// If the length was not same, all channels data will be cut by
        /// the shortest length of channel.
        /// </param>
        public void Write(string path, WaveInfo info, float[][] buffers)
        {
            using (var fileStream = new FileStream(path,
                FileMode.Create, FileAccess.Write))
            {
                Write(fileStream, info, buffers);
            }
        }

        public void Write(Stream stream, WaveInfo info, float[][] buffers)
        {
            try
            {
                var bw = WriteWithBinaryWriter(stream, info, buffers);
                bw.Flush();
                bw.Close();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The writer is returned still open so callers can append data; the caller flushes and
        /// closes it, which also closes the stream.
        /// </summary>
        public BinaryWriter WriteWithBinaryWriter(Stream stream, WaveInfo info, float[][] buffers)
        {
            var bw = new BinaryWriter(stream);

            var format = info.WaveFormat;
            var channels = format.Channels;
            // Setting Channels again recomputes the block align and byte rate, so the fmt chunk
            // matches the data written below.
            format.Channels = channels;
            int minSample = buffers.Min(s => s.Length);
            // All channels are cut to the shortest buffer so every frame is complete, e.g. 2
            // channels of 1000 and 900 samples at 16 bits give 2 * 900 * 2 = 3600 bytes.
            int dataSize = channels * minSample * format.BitsPerSample / 8;
            // The RIFF size excludes its own 8-byte header: 4 for "WAVE", 8 + 16 for fmt and 8 for
            // the data header.
            int fileSize = dataSize + 36;

            bw.Write(info.ChunkRiff.Id);    // "RIFF"
            bw.Write(fileSize);     // file size - 8
            bw.Write(info.ChunkRiff.FormType);  // form type, "WAVE"


            // format
            bw.Write(info.ChunkFmt.Id);  // "fmt "
            // The fmt chunk is always written as the 16-byte basic form, matching what
            // GenerateBytes produces.
            bw.Write(16);
            bw.Write(format.GenerateBytes());

            // data
            bw.Write(info.ChunkData.Id);    // "data"
            bw.Write(dataSize);

            // generate data
            for (int sample = 0; sample < minSample; sample++)
            {
                // Channels are interleaved within each sample frame, matching the layout the
                // reader expects.
                for (int ic = 0; ic < channels; ic++)
                {
                    switch (format.FormatTag)
                    {
                        case WaveFormatTag.Pcm:
                            switch (format.BitsPerSample)
                            {
                                case 8: // 8 bits per sample, unsigned integer
                                    WriteSampleAs8BitPcm(bw, buffers[ic][sample]);
                                    break;
                                case 16: // 16 bits per sample, signed integer
                                    WriteSampleAs16BitPcm(bw, buffers[ic][sample]);
                                    break;
                                case 24: // 24 bits per sample, signed integer
                                    WriteSampleAs24BitPcm(bw, buffers[ic][sample]);
                                    break;
                                case 32: // 32 bits per sample, signed integer
                                    WriteSampleAs32BitPcm(bw, buffers[ic][sample]);
                                    break;
                            }
                            break;
                        case WaveFormatTag.IeeeFloat:
                            switch (format.BitsPerSample)
                            {
                                case 32:
                                    WriteSampleAsFloat(bw, buffers[ic][sample]);
                                    break;
                                case 64:
                                    WriteSampleAsDouble(bw, buffers[ic][sample]);
                                    break;
                            }
                            break;
                    }
                }
            }


            return bw;
        }

        void WriteSampleAs8BitPcm(BinaryWriter bw, float sample)
        {
            // The + 0.5 rounds to nearest for positive values, and the result is clamped to
            // 0..255, e.g. 1.0 gives 256, which is written as 255.
            int value = (int)(128 * sample + 128 + 0.5);
            if (value < byte.MinValue)
            {
                bw.Write(byte.MinValue);
            }
            else if (value > byte.MaxValue)
            {
                bw.Write(byte.MaxValue);
            }
            else
            {
                bw.Write((byte)value);
            }
        }

        void WriteSampleAs16BitPcm(BinaryWriter bw, float sample)
        {
            // Full scale 1.0 gives 32768, which is clamped to 32767, so out-of-range input
            // saturates instead of wrapping.
            int value = (int)(32768 * sample + 0.5f);
            if (value < short.MinValue)
            {
                bw.Write(short.MinValue);
            }
            else if (value > short.MaxValue)
            {
                bw.Write(short.MaxValue);
            }
            else
            {
                bw.Write((short)value);
            }
        }

        void WriteSampleAs24BitPcm(BinaryWriter bw, float sample)
        {
            int value = (int)(8388608 * sample + 0.5);
            if (value < -8388608)
            {
                Write(bw, -8388608);
            }
            else if (value > 8388607)
            {
                Write(bw, 8388607);
            }
            else
            {
                Write(bw, value);
            }
        }

        /// <summary>
        /// A 24-bit sample is written little-endian as the low byte followed by the next 16 bits.
        /// </summary>
        void Write(BinaryWriter bw, int sample)
        {
            byte dat0 = (byte)(sample & 0xFF);
            short dat1 = (short)(sample >> 8);
            bw.Write(dat0);
            bw.Write(dat1);
        }

        void WriteSampleAs32BitPcm(BinaryWriter bw, float sample)
        {
            // The product is checked as a double before it is converted to int, so values at or
            // beyond full scale are clamped instead of overflowing.
            double value = 2147483648 * sample + 0.5;
            if (value < int.MinValue)
            {
                bw.Write(int.MinValue);
            }
            else if (value > int.MaxValue)
            {
                bw.Write(int.MaxValue);
            }
            else
            {
                bw.Write((int)value);
            }
        }

        void WriteSampleAsFloat(BinaryWriter bw, float sample)
        {
            bw.Write(sample);
        }

        void WriteSampleAsDouble(BinaryWriter bw, float sample)
        {
            bw.Write((double)sample);
        }
    }
}
