/*
 * Drives the main window's menus and watches the dialogs they open: the preferences, help, about
 * and update-notice dialogs. Each test builds a fresh FormMain and hands Dialogs one handler per
 * dialog it expects to open, in the order they should appear. The handlers read the dialog's
 * controls and then press a button. The test then checks the captions, the window title and the
 * preferences. The update tests first start a local HTTP listener that answers the update check
 * with a chosen latest version.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Garveria.Common;
using Xunit;

namespace AudioLoopMaker.Tests
{
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder. Dispose deletes it recursively, so every file a test
        /// writes must go under it.
        /// </summary>
        readonly string dir = Ui.TempDir();

        public DialogTests()
        {
            Ui.FreshStart();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Builds a handler for the preferences dialog. It sets only the file-name checkbox, then
        /// clicks the named button. The checkbox is always changed, so the test can show that
        /// Cancel throws the change away.
        /// </summary>
        static Action<Form> SetPreferences(bool showFileName, string button)
        {
            return dialog =>
            {
                Ui.Get<CheckBox>(dialog, "checkBoxShowFileNameInTitle").Checked = showFileName;
                Dialogs.Click(button)(dialog);
            };
        }

        [Fact]
        public void Preferences_OkAppliesTheTitleAndCancelChangesNothing()
        {
            // The handlers run in order. The first menu click is answered with Cancel and the
            // second with OK. Both try to turn the file name off.
            using (var form = new FormMain(new[] { Wav.Numbered(dir) }))
            using (new Dialogs(SetPreferences(false, "Cancel"), SetPreferences(false, "OK")))
            {
                var menu = Ui.Get<ToolStripMenuItem>(form, "preferencesToolStripMenuItem");
                menu.PerformClick();
                // After Cancel, the title still shows the loaded file and the preference keeps its
                // default of true.
                Assert.Equal("bell.wav - Audio Loop Maker", form.Text);
                Assert.True(Settings.Instance.Preferences.ShowFileNameInTitle);

                menu.PerformClick();
                // After OK, the same unchecked box has reached both the preference and the title.
                Assert.Equal("Audio Loop Maker", form.Text);
                Assert.False(Settings.Instance.Preferences.ShowFileNameInTitle);
            }
        }

        [Fact]
        public void ShowHelp_WithoutHelpFile_AsksBeforeOpeningTheDownloadPage()
        {
            using (var form = new FormMain(null))
            using (var dialogs = new Dialogs(Dialogs.Click("No")))
            {
                Ui.Get<ToolStripMenuItem>(form, "showHelpToolStripMenuItem").PerformClick();

                // Only one dialog, "Confirm", opens. Answering No stops the command before
                // anything else is shown.
                Assert.Equal(new[] { "Confirm" }, dialogs.Captions);
            }
        }

        [Fact]
        public void About_ShowsVersionAndLicence()
        {
            string version = null, license = null;
            Action<Form> read = dialog =>
            {
                version = Ui.Get<Label>(dialog, "labelVersion").Text;
                license = Ui.Get<TextBox>(dialog, "textBoxLicense").Text;
                Dialogs.Click("OK")(dialog);
            };

            using (var form = new FormMain(null))
            using (new Dialogs(read))
            {
                Ui.Get<ToolStripMenuItem>(form, "aboutToolStripMenuItem").PerformClick();
            }

            Assert.Equal(Application.ProductVersion, version);
            // The licence box holds just the licence text. This shows that no additional text was
            // appended after it.
            Assert.Equal("MIT License", license);
        }

        /// <summary>
        /// Serves the stand-in update file with the given latest version on the address that the
        /// test settings name, for one request.
        /// </summary>
        static HttpListener Serve(string latestVersion)
        {
            // Walks up from the test binaries until a folder holding "stubs" is found, and reads
            // the update XML from there. Only the LatestAppVersion element that reads 1.10.0 is
            // replaced, so the XML file must keep that exact text.
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root);
            var xml = File.ReadAllText(Path.Combine(root, "stubs", "update-server", "UpdateInfo.xml"))
                .Replace("<LatestAppVersion>1.10.0</LatestAppVersion>", "<LatestAppVersion>" + latestVersion + "</LatestAppVersion>");
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:8765/");
            listener.Start();
            // The callback serves a single request and is never re-armed. Disposing the listener
            // makes EndGetContext throw, and the catch swallows that.
            listener.BeginGetContext(result =>
            {
                try
                {
                    var context = listener.EndGetContext(result);
                    var bytes = System.Text.Encoding.UTF8.GetBytes(xml);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The listener was closed before a request came.
                }
            }, null);
            return listener;
        }

        /// <summary>
        /// The tests' own version is 1.9.0, so 1.10.0 is newer only when compared by number.
        /// </summary>
        [Fact]
        public void UpdateNotice_ShowsNewerVersionWithChangelogAndDoNotShowAgainTurnsItOff()
        {
            string version = null, changelog = null;
            Action<Form> read = dialog =>
            {
                version = Ui.Get<Label>(dialog, "labelVersion").Text;
                changelog = Ui.Get<TextBox>(dialog, "textBoxChangelog").Text;
                Ui.Get<CheckBox>(dialog, "checkBoxDoNotShowAgain").Checked = true;
                Dialogs.Click("OK")(dialog);
            };

            using (Serve("1.10.0"))
            using (var form = new FormMain(null))
            using (new Dialogs(read))
            {
                form.Show();
                // Waits until the notice was read and OK was pressed with "do not show again"
                // checked. That checkbox is what turns NotifyUpdate off.
                Ui.PumpUntil(() => version != null && !Settings.Instance.Preferences.NotifyUpdate);
            }

            Assert.Equal("1.10.0", version);
            // The change log is compared with its CRLF line ends.
            Assert.Equal("Improved the display of the loop section.\r\nFixed bugs.\r\n", changelog);
            Assert.False(Settings.Instance.Preferences.NotifyUpdate);
        }

        [Fact]
        public void UpdateNotice_StaysHiddenWhenTheProgramIsLatestOrTheServerIsDown()
        {
            // One OK handler is ready for a notice. An empty caption list then proves that neither
            // window opened one.
            using (var dialogs = new Dialogs(Dialogs.Click("OK")))
            {
                using (var listener = Serve("1.9.0"))
                using (var form = new FormMain(null))
                {
                    form.Show();
                    // The condition is never true, so this just keeps the message loop running for
                    // 1.5 s while the check against 1.9.0 answers.
                    Ui.PumpUntil(() => false, 1500);
                }

                // This form starts after the listener has been closed, so its update request finds
                // no server.
                using (var form = new FormMain(null))
                {
                    form.Show();
                    Ui.PumpUntil(() => false, 1000);
                }

                Assert.Empty(dialogs.Captions);
                Assert.True(Settings.Instance.Preferences.NotifyUpdate);
            }
        }
    }
}
