using System;
using System.IO;

namespace Garveria.Wave
{
    /// <summary>
    /// Represents .wav file information like header.
    /// </summary>
    public class WaveInfo
    {
        public WaveInfo()
        {
            ChunkRiff = new RiffChunk();
            ChunkRiff.SetId("RIFF");
            ChunkRiff.SetFormType("WAVE");
            ChunkFmt = new RiffChunk();
            ChunkFmt.SetId("fmt ");
            ChunkData = new RiffChunk();
            ChunkData.SetId("data");
            WaveFormat = new WaveFormat();
            IsLoadSuccessful = true;
        }
        /// <summary>
        /// The file is scanned chunk by chunk; loading counts as successful only if RIFF, fmt and
        /// data chunks are all found.
        /// </summary>
        public WaveInfo(string path)
        {
            IsLoadSuccessful = false;

            this.Path = null;
            FileStream fs = null;
            try
            {


                ChunkRiff = new RiffChunk();
                ChunkFmt = null;
                ChunkData = null;

                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // Read RIFF chunk
                    ChunkRiff = GetChunk(fs, br);
                    if (!ChunkRiff.IsIdEqual("RIFF") ||
                        !ChunkRiff.IsFormTypeEqual("WAVE"))
                    {
                        throw new ArgumentException();
                    }
                    // GetChunk rewinds past the form type, so the four "WAVE" bytes are skipped
                    // here to reach the first sub-chunk.
                    fs.Position += 4;   // Contain "WAVE"

                    while (br.BaseStream.Position < br.BaseStream.Length)
                    {
                        RiffChunk chunk = GetChunk(fs, br);
                        if (chunk.IsIdEqual("fmt "))
                        {
                            ChunkFmt = chunk;
                            WaveFormat format = new WaveFormat();
                            {
                                ushort audioFormat = br.ReadUInt16();
                                // The extensible format keeps the real tag in the first two
                                // bytes of its SubFormat, 22 bytes further on.
                                if (audioFormat == 0xFFFE)  // WAVE_FORMAT_EXTENSIBLE
                                {
                                    fs.Position += 22;
                                    format.FormatTag = (WaveFormatTag)br.ReadUInt16();
                                    fs.Position -= 24;
                                }
                                else
                                {
                                    format.FormatTag = (WaveFormatTag)audioFormat;
                                }
                            }
                            format.Channels = (short)br.ReadUInt16();
                            format.SampleRate = (int)br.ReadUInt32();
                            var averageBytesPerSecond = (int)br.ReadUInt32();
                            var blockAlign = (short)br.ReadUInt16();
                            format.BitsPerSample = (short)br.ReadUInt16();
                            // Set after the bits, whose setter recomputes them, so the file's own
                            // values are kept.
                            format.AverageBytesPerSecond = averageBytesPerSecond;
                            format.BlockAlign = blockAlign;
                            this.WaveFormat = format;
                        }
                        else if (chunk.IsIdEqual("data"))
                        {
                            ChunkData = chunk;
                        }

                        // Go to next chunk; a chunk of odd size is followed by a pad byte.
                        fs.Seek(chunk.Position + chunk.Size + (chunk.Size & 1), SeekOrigin.Begin);
                    }

                    IsLoadSuccessful = ChunkRiff != null && ChunkFmt != null && ChunkData != null;
                    this.Path = path;
                }
            }
            catch
            {
                IsLoadSuccessful = false;
                this.Path = null;
                // Header errors, including a non-RIFF/WAVE file, propagate to the caller after the
                // state is reset.
                throw;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets a RIFF chunk header and information.
        /// </summary>
        public RiffChunk ChunkRiff { get; private set; }

        /// <summary>
        /// Gets a format chunk ('fmt ') header and information.
        /// </summary>
        public RiffChunk ChunkFmt { get; private set; }

        /// <summary>
        /// Gets a data chunk ('data') header nad information.
        /// </summary>
        public RiffChunk ChunkData { get; private set; }

        /// <summary>
        /// Gets the format information of the file.
        /// </summary>
        public WaveFormat WaveFormat { get; private set; }

        public bool IsLoadSuccessful { get; private set; }

        public string Path { get; private set; }

        public void SetWaveFormat(WaveFormat waveFormat)
        {
            this.WaveFormat = waveFormat;
        }

        /// <summary>
        /// Leaves the stream at the start of the chunk data; the form type is only peeked, so the
        /// position is unchanged for the caller.
        /// </summary>
        static RiffChunk GetChunk(FileStream fs, BinaryReader br)
        {
            RiffChunk chunk = new RiffChunk();
            chunk.Id = br.ReadBytes(4);
            chunk.Size = br.ReadUInt32();
            chunk.Position = fs.Position;
            if (chunk.Size >= 4)
            {
                chunk.FormType = br.ReadBytes(4);
                fs.Position -= 4;
            }
            return chunk;
        }
    }
}
