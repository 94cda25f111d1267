using System;
using System.IO;
using System.Linq;

// Reference: 
// http://ccrma.stanford.edu/courses/422/projects/WaveFormat/

namespace Garveria.Wave
{
    /// <summary>
    /// Provide read a wavefile's waveforms from HDD or data storages.
    /// </summary>
    public class WaveDataReader
    {
        /// <summary>
        /// Current position of Stream.
        /// </summary>
        long positionCurrent;

        /// <summary>
        /// Current begin position of data chunk.
        /// </summary>
        long positionDataBegin;

        /// <summary>
        /// Current end position of data chunk.
        /// </summary>
        long positionDataEnd;

        /// <summary>
        /// A number of bytes to per sample for each channels.
        /// </summary>
        int blockAlign;

        /// <summary>
        /// Total numbers of samples.
        /// </summary>
        int blockCount;

        /// <summary>
        /// Gets wave format information.
        /// </summary>
        WaveFormat waveFormat;

        /// <summary>
        /// Gets wave information.
        /// </summary>
        WaveInfo waveInfo;

        /// <summary>
        /// Represents file stream.
        /// </summary>
        FileStream fileStream;

        /// <summary>
        /// Represents binary reader to read data from file.
        /// </summary>
        BinaryReader binaryReader;

        /// <summary>
        /// Initialize this instance with the file path.
        /// </summary>
        /// <param name="path">A file path for .wav file.</param>
        public WaveDataReader(string path)
        {
            waveInfo = new WaveInfo(path);
            waveFormat = waveInfo.WaveFormat;

            if (waveInfo.IsLoadSuccessful)
            {
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                binaryReader = new BinaryReader(fileStream);

                positionDataBegin = waveInfo.ChunkData.Position;
                // The data size is capped by the bytes actually present, so a header that claims
                // more than the file holds cannot push reads past the end.
                long dataSize = Math.Min((long)waveInfo.ChunkData.Size,
                    Math.Max(0L, fileStream.Length - positionDataBegin));
                positionDataEnd = positionDataBegin + dataSize;
                blockAlign = waveInfo.WaveFormat.BlockAlign;
                // A zero block align yields no samples rather than a division by zero; the count
                // is capped at int.MaxValue because arrays are indexed by int.
                blockCount = blockAlign > 0 ?
                    (int)Math.Min(dataSize / blockAlign, (long)int.MaxValue) :
                    0;
            }
        }

        public void Dispose()
        {
            Close();
            if (fileStream != null)
            {
                fileStream.Dispose();
            }
        }

        void Close()
        {
            if (binaryReader != null)
            {
                binaryReader.Close();
            }
            if (fileStream != null)
            {
                fileStream.Close();
            }
        }

        /// <summary>
        /// Reads wave format.
        /// </summary>
        /// <returns>The information of wave format.</returns>
        /// <exception cref="InvalidOperationException">
        /// Thrown when this file has not been .WAV PCM format, but another.
        /// If this file was not .WAV file, also.
        /// </exception>
        public WaveData Read()
        {
            return new WaveData()
            {
                WaveInfo = waveInfo,
                Buffers = ReadSamplesAsFloat()
            };
        }

        /// <summary>
        /// Read wave data as float values.
        /// Wave data (PCM values) will be normalized between -1.0f and 1.0f.
        /// </summary>
        /// <returns>A wavefile data as float values.</returns>
        /// <exception cref="IOException">
        /// Thrown when this instance failed to the loading an .SWAV file.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown when the read channel value was invalid
        /// (outside channel count).
        /// </exception>
        public float[][] ReadSamplesAsFloat()
        {
            // Without RIFF, fmt and data chunks no stream was opened.
            if (!waveInfo.IsLoadSuccessful)
            {
                throw new InvalidOperationException("Not a wave file.");
            }

            // Reading always restarts at the data chunk, so calling this twice returns the same
            // samples.
            fileStream.Position = positionDataBegin;

            short channels = waveInfo.WaveFormat.Channels;
            // Each channel's slot must hold at least one full sample, or the per-sample converters
            // would read past the bytes they are given.
            if (channels <= 0 || blockAlign < channels ||
                blockAlign / channels < waveFormat.BitsPerSample / 8)
            {
                throw new IOException("Invalid wave format.");
            }
            int offset = GetOffset(waveFormat);
            var buffers = new float[channels][];
            // Bytes per channel in one frame, e.g. 4-byte block align with 2 channels gives 2
            // bytes per sample.
            var blockUnit = blockAlign / channels;
            for (int i = 0; i < channels; i++)
            {
                buffers[i] = new float[blockCount];
            }

            // Samples are interleaved, so each frame is read channel by channel and split into
            // separate per-channel buffers.
            for (long block = 0; block < blockCount; block++)
            {
                for (int ichannel = 0; ichannel < channels; ichannel++)
                {
                    try
                    {
                        // At the end of the stream ReadBytes returns a short array, and the
                        // converter then throws instead of returning silence.
                        var bytes = binaryReader.ReadBytes(blockUnit);
                        buffers[ichannel][block] = ReadAsFloat(bytes, waveFormat, 0);
                    }
                    catch
                    {
                        Console.WriteLine(fileStream.Position);
                        throw;
                    }
                }
            }

            return buffers;
        }


        /// <summary>
        /// Unsupported tags or bit depths decode as 0, which is silence.
        /// </summary>
        float ReadAsFloat(byte[] bytes, WaveFormat format, int offset)
        {
            switch (format.FormatTag)
            {
                case WaveFormatTag.Pcm:
                    switch (format.BitsPerSample)
                    {
                        case 8: // 8 bits per sample, unsigned integer
                            // 8-bit PCM is unsigned and centred on 128, e.g. 0 gives -1.0, 128
                            // gives 0.0, 255 gives about 0.992.
                            return (bytes[offset] - 128.0f) / 128.0f;
                        case 16: // 16 bits per sample, signed integer
                            return BitConverter.ToInt16(bytes, offset) / 32768.0f;
                        case 24: // 24 bits per sample, signed integer
                            // The low byte is combined with the sign-extended upper 16 bits to
                            // form a signed 24-bit value, e.g. bytes FF FF 7F give 8388607 /
                            // 8388608, about 0.99999988.
                            return (bytes[0] | (BitConverter.ToInt16(bytes, 1) << 8)) / 8388608.0f;
                        case 32: // 32 bits per sample, signed integer
                            return BitConverter.ToInt32(bytes, offset) / 2147483648.0f;
                    }
                    break;
                case WaveFormatTag.IeeeFloat:
                    switch (format.BitsPerSample)
                    {
                        case 32:
                            return BitConverter.ToSingle(bytes, offset);
                        case 64:
                            return (float)BitConverter.ToDouble(bytes, offset);
                    }
                    break;
            }
            return 0.0f;
        }

        static short ConvertToShort(byte[] bytes, WaveFormat format, int offset)
        {
            switch (format.FormatTag)
            {
                case WaveFormatTag.Pcm:
                    switch (format.BitsPerSample)
                    {
                        case 8: // 8 bits per sample, unsigned integer
                            // The 8-bit value is recentred on zero and moved into the high byte,
                            // e.g. 255 gives 127 << 8 = 32512.
                            return (short)((bytes[offset] - 128) << 8);
                        case 16: // 16 bits per sample, signed integer
                            return BitConverter.ToInt16(bytes, offset);
                        case 24: // 24 bits per sample, signed integer
                            // Only the two most significant bytes are kept, so lower precision is
                            // dropped.
                            return BitConverter.ToInt16(bytes, offset + 1);
                        case 32: // 32 bits per sample, signed integer
                            return BitConverter.ToInt16(bytes, offset + 2);
                    }
                    break;
                case WaveFormatTag.IeeeFloat:
                    switch (format.BitsPerSample)
                    {
                        case 32:
                            return (short)(BitConverter.ToSingle(bytes, offset) * 32768);
                        case 64:
                            return (short)(BitConverter.ToDouble(bytes, offset) * 32768);
                    }
                    break;
            }
            return 0;
        }

        static byte[] ConvertToBytes(float value, WaveFormat format, int offset)
        {
            switch (format.FormatTag)
            {
                case WaveFormatTag.Pcm:
                    switch (format.BitsPerSample)
                    {
                        case 8: // 8 bits per sample, unsigned integer
                            return new byte[] { (byte)(value * 128) };
                        case 16: // 16 bits per sample, signed integer
                            return BitConverter.GetBytes((short)(value * 32768));
                        case 24: // 24 bits per sample, signed integer
                            var bytes24 = BitConverter.GetBytes((int)(value * 8388608));
                            System.Array.Resize(ref bytes24, 3);
                            return bytes24;
                        case 32: // 32 bits per sample, signed integer
                            return BitConverter.GetBytes((int)(value * 2147483648));
                    }
                    break;
                case WaveFormatTag.IeeeFloat:
                    switch (format.BitsPerSample)
                    {
                        case 32:
                            return BitConverter.GetBytes(value);
                        case 64:
                            return BitConverter.GetBytes((double)value);
                    }
                    break;
            }
            return new byte[] { };
        }

        static byte[] ConvertToBytes(short value, WaveFormat format, int offset)
        {
            switch (format.FormatTag)
            {
                case WaveFormatTag.Pcm:
                    switch (format.BitsPerSample)
                    {
                        case 8: // 8 bits per sample, unsigned integer
                            return new byte[] { (byte)(value >> 8) };
                        case 16: // 16 bits per sample, signed integer
                            return BitConverter.GetBytes(value);
                        case 24: // 24 bits per sample, signed integer
                            var bytes24 = BitConverter.GetBytes(value << 8);
                            System.Array.Resize(ref bytes24, 3);
                            return bytes24;
                        case 32: // 32 bits per sample, signed integer
                            return BitConverter.GetBytes(value << 16);
                    }
                    break;
                case WaveFormatTag.IeeeFloat:
                    switch (format.BitsPerSample)
                    {
                        case 32:
                            return BitConverter.GetBytes(value / 32768.0f);
                        case 64:
                            return BitConverter.GetBytes(value / 32768.0d);
                    }
                    break;
            }
            return new byte[] { };
        }

        /// <summary>
        /// For two channels this returns half the byte width of a sample, e.g. 16 bits gives 1;
        /// otherwise it returns 0.
        /// </summary>
        static int GetOffset(WaveFormat format)
        {
            if (format.Channels != 2)
            {
                return 0;
            }
            else
            {
                return format.BitsPerSample / 8 / 2;
            }
        }
    }
}
