using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Garveria.DirectSound;
using Xunit;

namespace AudioLoopMaker.Tests
{
    /// <summary>
    /// The DirectSound stand-in appends what it is given to the DIRECTSOUND_OUT file.
    /// </summary>
    public class PlaybackTests : IDisposable
    {
        readonly string dir = Ui.TempDir();
        readonly string output;

        public PlaybackTests()
        {
            Ui.FreshStart();
            output = Path.Combine(dir, "out.raw");
            // Set before any player starts, so all output lands in this test's file.
            Environment.SetEnvironmentVariable("DIRECTSOUND_OUT", output);
        }

        public void Dispose()
        {
            // Cleared so later test classes write no audio file.
            Environment.SetEnvironmentVariable("DIRECTSOUND_OUT", null);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The left channel of each 16-bit stereo frame heard.
        /// </summary>
        short[] HeardLeft()
        {
            var bytes = File.ReadAllBytes(output);
            // Each stereo frame takes 4 bytes: two 16-bit samples, the left first.
            return Enumerable.Range(0, bytes.Length / 4).Select(i => BitConverter.ToInt16(bytes, i * 4)).ToArray();
        }

        [Fact]
        public void Listen_PlaysTheSectionOverAndOverInTheChosenTypeUntilPaused()
        {
            using (var form = new FormMain(new[] { Wav.Numbered(dir) }))
            {
                form.Show();
                var position = Ui.Get<NumericUpDown>(form, "nudPosition");
                Ui.Get<RadioButton>(form, "radioButtonEnd").Checked = true;
                position.Value = 1100;
                Ui.Get<RadioButton>(form, "radioButtonStart").Checked = true;
                position.Value = 1000;

                Ui.Call(form, "Listen");
                // Gives the player time to write several buffers.
                Thread.Sleep(300);
                // Space pauses playback.
                Ui.Call(form, "FormMain_KeyDown", form, new KeyEventArgs(Keys.Space));
                var summary = Ui.Get<PictureBoxWaveSummary>(form, "pictureBoxWaveSummary");
                Application.DoEvents();
                // A read that stopped at the section's end leaves the position there until the next
                // read wraps it.
                Assert.InRange(summary.CursorPosition, 1000, 1100);

                // The player asks for audio on its timer's pool thread; the cursor, which the
                // window's thread owns, moves only once that thread runs.
                summary.CursorPosition = 0;
                var cursor = Ui.Get<WaveStream>(form, "waveStream").BufferPosition;
                var timer = new Thread(() => Ui.Get<StreamingPlayer>(form, "player").CreateBufferData(10));
                timer.Start();
                timer.Join();
                Assert.Equal(0, summary.CursorPosition);
                Application.DoEvents();
                Assert.Equal(cursor, summary.CursorPosition);

                var ordinary = HeardLeft();
                Assert.True(ordinary.Length > 300);
                // An ordinary loop repeats 1000..1099 from the section start.
                Assert.Equal(Enumerable.Range(0, ordinary.Length).Select(j => (short)(1000 + j % 100)), ordinary);
                Thread.Sleep(100);
                // Paused, so the file no longer grows.
                Assert.Equal(ordinary.Length, HeardLeft().Length);

                // Deleted so only the alternate run is heard below.
                File.Delete(output);
                Ui.Get<RadioButton>(form, "radioButtonAlternate").Checked = true;
                Ui.Call(form, "ToggleListenState");
                Thread.Sleep(300);
                Ui.Call(form, "ToggleListenState");

                var alternate = HeardLeft();
                // Period of 200: 1000 up to 1099, then 1099 down to 1000.
                Assert.Equal(alternate.Take(400), Enumerable.Range(0, 400).Select(j => (short)(j % 200 < 100 ? 1000 + j % 200 : 1199 - j % 200)));
            }
        }

        [Fact]
        public void Stream_ReadsWithinBuffersReplacedByShorterOnes()
        {
            var stream = new WaveStreamOrdinaryLoop(new[] { new float[100] });
            // A 3-sample buffer replaces the 100-sample one; a 4-sample read wraps to 1, 2, 3, 1.
            stream.Buffers = new[] { new[] { 1f, 2f, 3f } };

            Assert.Equal(new[] { 1f, 2f, 3f, 1f }, stream.Read(4)[0]);
        }

        [Fact]
        public void Player_ClampsFullScaleFloatsInsteadOfWrapping()
        {
            using (var owner = new Control())
            {
                var player = new StreamingPlayer(owner) { SampleRate = 8000, Channels = 1 };
                // 1 is exactly full scale and -1.5 lies beyond it; both must clamp to the 16-bit
                // limits.
                player.CreateBufferData = length => new[] { Enumerable.Range(0, length).Select(i => i % 2 == 0 ? 1f : -1.5f).ToArray() };
                player.Play();
                Thread.Sleep(100);
                player.Stop();
            }

            var bytes = File.ReadAllBytes(output);
            // Mono 16-bit, so 2 bytes per sample.
            var heard = Enumerable.Range(0, bytes.Length / 2).Select(i => BitConverter.ToInt16(bytes, i * 2)).ToArray();
            Assert.Contains(short.MaxValue, heard);
            Assert.Contains(short.MinValue, heard);
            Assert.All(heard, v => Assert.True(v == short.MaxValue || v == short.MinValue));
        }
    }
}
