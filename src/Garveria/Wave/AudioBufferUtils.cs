/*
 * Static helpers over multichannel float sample buffers, indexed by channel and then by sample.
 * They build a forward-then-reversed loop of a whole buffer, scale samples in place, and measure
 * peak and mean absolute level. They also generate a sine tone and average channels into mono. The
 * helpers that take the minimum length only work up to the shortest channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garveria.Wave
{
    public static class AudioBufferUtils
    {
        public static float[][] CreateAlternateLoop(float[][] buffers)
        {
            int channels = buffers.Length;
            int bufferLength = buffers.Min(b => b.Length);

            int loopLength = bufferLength * 2;

            float[][] loopBuffers = new float[channels][];

            for (int i = 0; i < channels; i++)
            {
                loopBuffers[i] = new float[loopLength];

                // Only the shortest length is copied, so a longer channel is trimmed.
                Array.Copy(buffers[i], 0, loopBuffers[i], 0, bufferLength);
                Array.Copy(buffers[i], 0, loopBuffers[i], bufferLength, bufferLength);
                // Reversing the second half gives one mirrored cycle; samples 1,2,3 become
                // 1,2,3,3,2,1.
                Array.Reverse(loopBuffers[i], bufferLength, bufferLength);
            }
            return loopBuffers;
        }

        public static void Amplify(ref float[][] buffers, float factor)
        {
            // A factor of 1 returns early, since scaling by it would change nothing.
            if (factor == 1) return;

            for (int i = 0; i < buffers.Length; i++)
            {
                for (int j = 0; j < buffers[i].Length; j++)
                {
                    buffers[i][j] = buffers[i][j] * factor;
                }
            }
        }

        public static double GetMaxAmplitude(float[][] buffers)
        {
            double max = 0;
            for (int i = 0; i < buffers.Length; i++)
            {
                for (int j = 0; j < buffers[i].Length; j++)
                {
                    max = Math.Max(max, Math.Abs(buffers[i][j]));
                }
            }
            return max;
        }
        public static double GetAverageAmplitude(float[][] buffers)
        {
            double total = 0;
            for (int i = 0; i < buffers.Length; i++)
            {
                for (int j = 0; j < buffers[i].Length; j++)
                {
                    total += Math.Abs(buffers[i][j]);
                }
            }
            int length = buffers.Sum(buffer => buffer.Length);
            // The total is divided by the sample count summed over all channels; empty input
            // returns 0 rather than dividing by zero.
            return length > 0 ? total / length : 0;
        }


        public static float[] GenerateSineWave(double frequency, int sampleRate, double amplitude, double second)
        {
            // The sample count is truncated, so 0.5 s at 44100 Hz gives 22050 samples.
            float[] wav = new float[(int)(second * sampleRate)];
            if (sampleRate > 0)
            {
                for (int i = 0; i < wav.Length; i++)
                {
                    // Phase advances 2π·frequency/sampleRate per sample; 441 Hz at 44100 Hz
                    // repeats every 100 samples.
                    wav[i] = (float)(amplitude * Math.Sin(frequency / sampleRate * 2 * Math.PI * i));
                }
            }
            return wav;
        }

        public static float[] FlattenToMono(float[][] buffers)
        {
            int channels = buffers.Length;
            int bufferLength = buffers.Min(b => b.Length);
            float[] flattenedBuffer = new float[bufferLength];

            for (int i = 0; i < channels; i++)
            {
                for (int j = 0; j < bufferLength; j++)
                {
                    flattenedBuffer[j] += buffers[i][j];
                }
            }

            for (int i = 0; i < bufferLength; i++)
            {
                // Dividing the channel sum by the channel count gives the mean, so samples 0.4 and
                // 0.2 give 0.3.
                flattenedBuffer[i] /= channels;
            }

            return flattenedBuffer;
        }
    }
}
