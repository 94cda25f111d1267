/*
 * Streams 16-bit PCM through a DirectSound manager, pulling float samples from a caller-supplied
 * callback and packing them into interleaved bytes whenever the manager asks for data. Play
 * creates the manager on first use from SampleRate and Channels and sets the cursor start from
 * currentPosition. Stop raises Stopped, halts the timer and disposes the manager, so the next Play
 * builds a new one. timer_Tick moves a cursor, kept in DateTime ticks, by the wall-clock time that
 * has passed, then wraps, bounces or clamps it according to Endless and ReverseLoop, and raises
 * Tick.
 */
using System;
using System.Windows.Forms;
using Microsoft.DirectX.DirectSound;

namespace Garveria.DirectSound
{
    /// <summary>
    /// Provide play streaming wave data.
    /// </summary>
    class StreamingPlayer
    {
        DirectSoundManager manager;
        Control owner;
        DateTime playStartTime;
        DateTime startPositionTime;
        TimeSpan duration;
        /// <summary>
        /// Start position in samples; Play turns it into ticks by dividing by sampleRate.
        /// </summary>
        int currentPosition;
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Sound length and cursor, both in DateTime ticks of 100 ns.
        /// </summary>
        long wavDurationTicks;
        long cursorPositionTicks;
        DateTime prevDateTime;
        int concreteIncrement = 1;
        int increment = 1;
        /// <summary>
        /// +1 moves the cursor forward and -1 backward; with ReverseLoop it flips at each end.
        /// </summary>
        int cursorIncrementSign = 1;
        bool endless = true;
        bool reverseLoop = true;
        int sampleRate = 48000;
        int channels = 1;
        private const int bitsPerSample = 16;

        public event EventHandler Tick;
        public event EventHandler Stopped;
        /// <summary>
        /// Gets a frame count and returns one float array per channel, each holding at least that
        /// many samples in -1.0..1.0; with no callback or a null result the manager gets silence.
        /// </summary>
        public Func<int, float[][]> CreateBufferData;

        public StreamingPlayer(Control owner)
        {
            this.owner = owner;
        }

        public int SampleRate
        {
            get { return sampleRate; }
            set { sampleRate = value; }
        }

        public int Channels
        {
            get { return channels; }
            set { channels = value; }
        }

        public bool Endless
        {
            get { return endless; }
            set { endless = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the sign of cursor increment
        /// value will be reversed or not when the cursor reached the end of sound.
        /// </summary>
        public bool ReverseLoop
        {
            get { return reverseLoop; }
            set { reverseLoop = value; }
        }

        public Control Owner
        {
            get { return owner; }
        }

        public void Play()
        {
            Play(null);
        }

        public void Play(double? rate)
        {
            this.timer.Enabled = true;

            this.playStartTime = System.DateTime.Now;
            // Example: currentPosition 24000 at 48000 Hz gives half a second of ticks, and only
            // the Ticks of this DateTime are used.
            this.startPositionTime = new DateTime(
                (long)(TimeSpan.TicksPerSecond * currentPosition / (double)sampleRate));
            this.cursorPositionTicks = startPositionTime.Ticks;
            this.prevDateTime = System.DateTime.Now;


            if (manager == null)
            {
                // The format is built only when no manager exists, so SampleRate and Channels
                // reach DirectSound only on the first Play after construction or Stop.
                var wf = DirectSoundManager.GetWaveFormat(sampleRate, (short)channels, bitsPerSample);
                manager = new DirectSoundManager(
                    owner,
                    wf);
            }

            manager.CreateBufferData = (tocopy) =>
                {
                    var ret = new byte[tocopy];
                    if (CreateBufferData == null) return ret;
                    int bytesPerSampleChannel = bitsPerSample / 8;
                    int bytesPerSample = bytesPerSampleChannel * channels;
                    // Example: 2 channels need 4 bytes per frame, so a 4096-byte request asks for
                    // 1024 frames; the bytes of a partial frame stay zero.
                    int samples = tocopy / bytesPerSample;
                    float[][] buffers = CreateBufferData(samples);
                    if (buffers == null) return ret;
                    for (int sample = 0; sample < samples; sample++)
                    {
                        for (int ichannel = 0; ichannel < channels; ichannel++)
                        {
                            // Floats are clamped to the 16-bit range, so values at or beyond ±1.0
                            // saturate instead of wrapping to the other sign.
                            Array.Copy(
                                BitConverter.GetBytes((short)Math.Max(short.MinValue, Math.Min(short.MaxValue, buffers[ichannel][sample] * 32768f))), 0,
                                ret, sample * bytesPerSample + ichannel * bytesPerSampleChannel,
                                bytesPerSampleChannel);
                        }
                    }
                    return ret;
                };

            manager.Play();
        }

        public void Stop()
        {
            // Stopped fires before the timer and manager are torn down.
            if (Stopped != null)
            {
                Stopped(this, EventArgs.Empty);
            }
            this.timer.Enabled = false;

            if (manager != null)
            {
                manager.Stop();
                manager.Dispose();
                manager = null;
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            if (manager == null) return;
            var ticks = System.DateTime.Now - prevDateTime;
            this.prevDateTime = System.DateTime.Now;
            bool stopForExact = false;

            // The wall time elapsed since the last tick moves the cursor in the direction of
            // cursorIncrementSign.
            cursorPositionTicks += ticks.Ticks * cursorIncrementSign;
            if (endless)
            {
                if (reverseLoop)
                {
                    if (cursorPositionTicks < 0)
                    {
                        cursorIncrementSign = 1;
                        // Subtracting the remainder snaps to the nearest bound: with duration 100,
                        // -20 becomes 0, and 130 becomes 100 before it runs back.
                        cursorPositionTicks -= cursorPositionTicks % wavDurationTicks;
                    }
                    else if (cursorPositionTicks >= wavDurationTicks)
                    {
                        cursorIncrementSign = -1;
                        cursorPositionTicks -= cursorPositionTicks % wavDurationTicks;
                    }
                }
                else
                {
                    if (cursorPositionTicks < 0)
                    {
                        // Wraps around: with duration 100, -20 becomes 80 and 130 becomes 30.
                        cursorPositionTicks = cursorPositionTicks % wavDurationTicks + wavDurationTicks;
                    }
                    else if (cursorPositionTicks >= wavDurationTicks)
                    {
                        cursorPositionTicks %= wavDurationTicks;
                    }
                }
            }
            else
            {
                // Without Endless the cursor is held within 0..duration, and reaching either bound
                // ends playback.
                if (cursorPositionTicks < 0)
                {
                    cursorPositionTicks = 0;
                    stopForExact = true;
                }
                else if (cursorPositionTicks > wavDurationTicks)
                {
                    cursorPositionTicks = wavDurationTicks;
                    stopForExact = true;
                }
            }
            // The non-short-circuit | evaluates both parts, and either one stops playback.
            if (!endless && (duration < ticks | stopForExact))
            {
                Stop();
            }

            // Tick is raised after a possible Stop, so handlers may find playback already stopped.
            if (Tick != null)
            {
                Tick(this, EventArgs.Empty);
            }
        }
    }
}
