/*
 * Plays the section forward and jumps from End back to Start. Flush returns a single copy of the
 * section, which is one cycle of that playback.
 */
using System;
using Garveria.Wave;

namespace AudioLoopMaker
{
    class WaveStreamOrdinaryLoop : WaveStream
    {
        public WaveStreamOrdinaryLoop(float[][] buffers)
            : base(buffers)
        {

        }
        protected override float[][] Read(float[][] resultBuffers, int length)
        {
            for (int i = 0; i < length; i++)
            {
                // A position outside the section, for example after Start or End change, restarts
                // at Start; with start 2 and end 5 the output is 2,3,4,2,3,4…
                if (bufferPosition >= end || bufferPosition < start)
                {
                    bufferPosition = start;
                }

                for (int j = 0; j < channels; j++)
                {
                    resultBuffers[j][i] = buffers[j][bufferPosition];
                }

                bufferPosition++;
            }

            return resultBuffers;
        }
        public override float[][] Flush()
        {
            int sectionLength = end - start;

            float[][] resultBuffers = new float[channels][];
            for (int i = 0; i < channels; i++)
            {
                resultBuffers[i] = new float[sectionLength];
                Array.Copy(buffers[i], start, resultBuffers[i], 0, sectionLength);
            }

            return resultBuffers;
        }
    }
}
