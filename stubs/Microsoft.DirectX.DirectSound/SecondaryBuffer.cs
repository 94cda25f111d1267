// Stand-in for a DirectSound secondary buffer: a looping ring of bytes whose play position moves
// with real time. With no sound card, each block written is appended as raw PCM to the file that
// the environment variable DIRECTSOUND_OUT names, so what would be heard can be checked.
using System;
using System.Diagnostics;
using System.IO;

namespace Microsoft.DirectX.DirectSound
{
    public enum BufferPlayFlags
    {
        Looping,
    }

    public enum LockFlag
    {
        None,
    }

    public class BufferCaps
    {
        public int BufferBytes { get; internal set; }
    }

    public class BufferStatus
    {
        public bool BufferLost { get; internal set; }
    }

    public class SecondaryBuffer : IDisposable
    {
        readonly byte[] ring;
        readonly Stopwatch clock = new Stopwatch();
        int heldPosition;

        public SecondaryBuffer(BufferDescription description, Device device)
        {
            Format = description.Format;
            ring = new byte[description.BufferBytes];
            Caps = new BufferCaps { BufferBytes = ring.Length };
            Status = new BufferStatus();
        }

        public BufferCaps Caps { get; private set; }
        public WaveFormat Format { get; private set; }
        public BufferStatus Status { get; private set; }
        public bool Disposed { get; private set; }

        /// <summary>
        /// While playing, advances at AverageBytesPerSecond in whole frames and wraps at the end of
        /// the ring; stopped, it holds.
        /// </summary>
        public int PlayPosition
        {
            get
            {
                lock (ring)
                {
                    long frames = (long)(clock.Elapsed.TotalSeconds * Format.AverageBytesPerSecond) / Format.BlockAlign;
                    return (int)((heldPosition + frames * Format.BlockAlign) % ring.Length);
                }
            }
        }

        public void SetCurrentPosition(int newPosition)
        {
            lock (ring)
            {
                heldPosition = newPosition % ring.Length;
                bool playing = clock.IsRunning;
                clock.Reset();
                if (playing) clock.Start();
            }
        }

        public void Play(int priority, BufferPlayFlags flags)
        {
            clock.Start();
        }

        public void Stop()
        {
            lock (ring)
            {
                heldPosition = PlayPosition;
                clock.Reset();
            }
        }

        public void Restore()
        {
            Status.BufferLost = false;
        }

        public void Write(int bufferStartingLocation, Array data, LockFlag flags)
        {
            var bytes = new byte[Buffer.ByteLength(data)];
            Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
            lock (ring)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    ring[(bufferStartingLocation + i) % ring.Length] = bytes[i];
                }
            }

            var outPath = Environment.GetEnvironmentVariable("DIRECTSOUND_OUT");
            if (!string.IsNullOrEmpty(outPath))
            {
                using (var stream = new FileStream(outPath, FileMode.Append, FileAccess.Write))
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        public void Dispose()
        {
            Stop();
            Disposed = true;
        }
    }
}
