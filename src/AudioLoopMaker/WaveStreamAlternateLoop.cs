/*
 * Plays the section back and forth, keeping direction and position across Read calls. Flush
 * returns the section forward and then reversed, which is one full cycle.
 */
using System;
using System.Linq;
using Garveria.Wave;

namespace AudioLoopMaker
{
    class WaveStreamAlternateLoop : WaveStream
    {
        bool isReverse = false;
        public WaveStreamAlternateLoop(float[][] buffers)
            : base(buffers)
        {

        }
        protected override float[][] Read(float[][] resultBuffers, int length)
        {
            for (int i = 0; i < length; i++)
            {
                // Example with start 2 and end 5, starting at position 0: output is
                // 2,3,4,4,3,2,2,3,4,4… The end sample and the start sample each repeat at a
                // turnaround, because the position is reset onto them and then read again.
                if (bufferPosition >= end)
                {
                    isReverse = true;
                    bufferPosition = end <= 0 ? 0 : (end - 1);
                }
                else if (bufferPosition < start)
                {
                    isReverse = false;
                    bufferPosition = start;
                }

                for (int j = 0; j < channels; j++)
                {
                    resultBuffers[j][i] = buffers[j][bufferPosition];
                }

                if (isReverse)
                {
                    bufferPosition--;
                }
                else
                {
                    bufferPosition++;
                }
            }

            return resultBuffers;
        }
        public override float[][] Flush()
        {
            int sectionLength = end - start;

            float[][] resultBuffers = new float[channels][];
            for (int i = 0; i < channels; i++)
            {
                // Output is twice the section length; section 2..5 gives 2,3,4,4,3,2, matching one
                // cycle of Read.
                resultBuffers[i] = new float[sectionLength * 2];
                Array.Copy(buffers[i], start, resultBuffers[i], 0, sectionLength);
                Array.Copy(buffers[i], start, resultBuffers[i], sectionLength, sectionLength);
                Array.Reverse(resultBuffers[i], sectionLength, sectionLength);
            }

            return resultBuffers;
        }
    }
}
