/*
 * Base for streams that repeatedly play a section [Start, End) of multichannel sample buffers.
 * Subclasses choose how playback wraps through the protected Read, and render one full loop cycle
 * through Flush. The public Read allocates zero-filled output per channel and passes it to the
 * subclass only when the section is non-empty, so otherwise it returns silence. The constructor,
 * Buffers and End keep End from exceeding the shortest channel.
 */
using System;
using System.Linq;
using Garveria.Wave;

namespace AudioLoopMaker
{
    abstract class WaveStream
    {
        protected int start = 0;
        protected int end = 0;
        protected float[][] buffers;

        protected int channels;
        protected int bufferLength;

        protected int bufferPosition = 0;

        protected abstract float[][] Read(float[][] buffers, int length);
        public abstract float[][] Flush();

        public WaveStream(float[][] buffers)
        {
            Buffers = buffers;
            Start = 0;
            // bufferLength was just set by the Buffers setter, so the section starts as the whole
            // shortest channel.
            End = bufferLength;
        }

        public int Start
        {
            get { return start; }
            // Start is not checked against End, and a Start at or past End makes Read return
            // silence.
            set { start = value > 0 ? value : 0; }
        }
        public int End
        {
            get { return end; }
            set { end = value < bufferLength ? value : bufferLength; }
        }
        public int BufferPosition
        {
            get { return bufferPosition; }
            set { bufferPosition = value; }
        }

        public float[][] Buffers
        {
            get
            {
                return buffers;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();

                buffers = value;

                channels = buffers.Length;
                // With channels of 100 and 80 samples, bufferLength is 80.
                bufferLength = buffers.Min(b => b.Length);
                // End is clamped again, so shorter buffers are not read past their length.
                End = end;
            }
        }

        public float[][] Read(int length)
        {
            float[][] resultBuffers = new float[channels][];
            if (length <= 0)
            {
                for (int i = 0; i < channels; i++)
                {
                    resultBuffers[i] = new float[0];
                }
                return resultBuffers;
            }

            for (int i = 0; i < channels; i++)
            {
                resultBuffers[i] = new float[length];
            }

            if (bufferLength <= 0 || end - start <= 0) return resultBuffers;

            return Read(resultBuffers, length);
        }
    }
}
