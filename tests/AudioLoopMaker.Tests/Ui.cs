using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garveria.Common;
using Garveria.Wave;
using Xunit;

// The forms share Settings.Instance and one settings folder, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AudioLoopMaker.Tests
{
    /// <summary>
    /// Answers the modal dialogs that the code under test opens, one answer a dialog, in order,
    /// and keeps each dialog's caption.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        readonly Queue<Action<Form>> answers;
        readonly List<Form> seen = new List<Form>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public List<string> Captions { get; } = new List<string>();

        public Dialogs(params Action<Form>[] answers)
        {
            this.answers = new Queue<Action<Form>>(answers);
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !seen.Contains(f));
                if (form == null || answers.Length == seen.Count) return;
                seen.Add(form);
                Captions.Add(form.Text);
                this.answers.Dequeue()(form);
            };
            timer.Start();
        }

        public static Action<Form> Click(string buttonText)
        {
            return form => All(form).OfType<Button>().First(b => b.Text == buttonText).PerformClick();
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var child in All(c)) yield return child;
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    static class Ui
    {
        public static T Get<T>(object target, string name)
        {
            var type = target.GetType();
            FieldInfo field = null;
            for (; field == null && type != null; type = type.BaseType)
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)field.GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Starts from default settings in English, as on a first start.
        /// </summary>
        public static void FreshStart()
        {
            File.Delete(Path.Combine(AppDataPath.CurrentVersion, "Settings.xml"));
            Settings.Load();
            LanguageSettingManager.Load("en");
            LanguageSettingManager.Relaunch = false;
        }

        /// <summary>
        /// Runs the message loop until done holds or the time runs out.
        /// </summary>
        public static bool PumpUntil(Func<bool> done, int milliseconds = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        public static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "alm-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    static class Wav
    {
        public static WaveInfo Info(WaveFormatTag tag, short bits, short channels, int sampleRate = 44100)
        {
            var info = new WaveInfo();
            info.SetWaveFormat(new WaveFormat { FormatTag = tag, SampleRate = sampleRate, BitsPerSample = bits, Channels = channels });
            return info;
        }

        /// <summary>
        /// A 16-bit stereo file whose frame i holds i on the left and 20000 + i on the right.
        /// </summary>
        public static string Numbered(string dir, int frames = 4000, string name = "bell.wav")
        {
            var left = Enumerable.Range(0, frames).Select(i => i / 32768f).ToArray();
            var right = Enumerable.Range(20000, frames).Select(i => i / 32768f).ToArray();
            var path = Path.Combine(dir, name);
            new WaveDataWriter().Write(path, Info(WaveFormatTag.Pcm, 16, 2), new[] { left, right });
            return path;
        }

        public static float[][] Read(string path)
        {
            var reader = new WaveDataReader(path);
            try
            {
                return reader.Read().Buffers;
            }
            finally
            {
                reader.Dispose();
            }
        }
    }
}
