using System;
using System.Drawing;
using System.IO;
using Garveria.Common;
using Xunit;

namespace AudioLoopMaker.Tests
{
    public class SettingsTests : IDisposable
    {
        readonly string parent = Path.GetDirectoryName(AppDataPath.CurrentVersion);

        public SettingsTests()
        {
            Ui.FreshStart();
        }

        public void Dispose()
        {
            foreach (var version in new[] { "0.9.0", "0.10.0" })
            {
                var dir = Path.Combine(parent, version);
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
            Ui.FreshStart();
        }

        /// <summary>
        /// Writes an older version's settings, leaving the current version's file as it was.
        /// </summary>
        void SaveAsVersion(string version, int width)
        {
            var current = Path.Combine(AppDataPath.CurrentVersion, "Settings.xml");
            var kept = File.Exists(current) ? File.ReadAllText(current) : null;
            Settings.Instance.Preferences.WindowSize = new Size(width, 400);
            Settings.Instance.Preferences.Loop = Loop.Alternate;
            Settings.Save();
            var dir = Path.Combine(parent, version);
            Directory.CreateDirectory(dir);
            File.Move(current, Path.Combine(dir, "Settings.xml"));
            if (kept != null) File.WriteAllText(current, kept);
        }

        [Fact]
        public void Upgrade_MovesTheNewestOlderSettingsInOnce()
        {
            SaveAsVersion("0.9.0", 509);
            SaveAsVersion("0.10.0", 510);

            Settings.Load();
            Settings.Upgrade();
            Assert.Equal(new Size(510, 400), Settings.Instance.Preferences.WindowSize);
            Assert.Equal(Loop.Alternate, Settings.Instance.Preferences.Loop);
            Settings.Save();

            // The older version writes its settings again; the next start moves nothing.
            SaveAsVersion("0.10.0", 777);
            Settings.Load();
            Settings.Upgrade();
            Assert.Equal(new Size(510, 400), Settings.Instance.Preferences.WindowSize);
            Assert.True(File.Exists(Path.Combine(parent, "0.10.0", "Settings.xml")));
        }
    }
}
