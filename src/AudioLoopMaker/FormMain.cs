/*
 * Loads one WAV file, shows it as a mono summary waveform plus two per-channel detail views, lets
 * the user place a loop start and end sample, plays the loop back through a streaming player, and
 * writes the looped result to a WAV file. LoadFile builds two loop streams over the same decoded
 * buffers, and waveStream points at whichever one the loop-type radio buttons select; both the
 * player's data callback and SaveFile read from that field. Marker edits from the summary view,
 * the position box and the Start/End radio buttons all pass through nudPosition_ValueChanged, and
 * the radio buttons decide which marker the box edits. The loop type, suffix choice and window
 * size are read from Settings in the constructor and written back when the form closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Garveria.Common;
using Garveria.DirectSound;
using Garveria.Wave;
using BveTool;

namespace AudioLoopMaker
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Path of the last file loaded. Save writes back to it, and SaveAs builds its suggested
        /// name and folder from it. Stays empty until a load succeeds.
        /// </summary>
        private string inFilePath = string.Empty;

        /// <summary>
        /// Decoded file with one float buffer per channel, kept so SaveFile can write with the
        /// loaded file's WaveInfo. Null until the first successful load.
        /// </summary>
        private WaveData waveData;
        /// <summary>
        /// The loop stream in use, one of the two below. Null until a file is loaded, and every
        /// user of it checks for that.
        /// </summary>
        private WaveStream waveStream;

        /// <summary>
        /// Both streams are built on each load over the same buffers. Switching the loop type then
        /// only changes which one waveStream points at, after the loop-type handler copies Start
        /// and End across.
        /// </summary>
        private WaveStreamOrdinaryLoop waveStreamOrdinaryLoop;
        private WaveStreamAlternateLoop waveStreamAlternateLoop;

        /// <summary>
        /// Pulls its audio through CreateBufferData, which is set in the constructor.
        /// </summary>
        private StreamingPlayer player;

        /// <summary>
        /// Records whether Listen or Pause ran last, so the button and the Space key can toggle
        /// between them.
        /// </summary>
        private bool isListening = false;

        public FormMain(string[] args)
        {
            InitializeComponent();

            // Raises comboBoxZoom_SelectedIndexChanged, which sets both detail views to zoom-out
            // exponent 0.
            this.comboBoxZoom.SelectedIndex = 0;

            this.player = new StreamingPlayer(this);
            // The player calls this when it needs more audio, mostly from its timer's pool thread.
            // The position is taken before Read, so the cursor marks where the returned chunk
            // begins; the cursor itself is set on the window's thread, which owns the control.
            // Null is returned while no file has been loaded.
            this.player.CreateBufferData = length =>
            {
                if (this.waveStream != null)
                {
                    var position = this.waveStream.BufferPosition;
                    this.BeginInvoke((Action)(() => this.pictureBoxWaveSummary.CursorPosition = position));
                    return this.waveStream.Read(length);
                }
                else
                {
                    return null;
                }
            };

            // The designer checks English, so the marks are swapped when the saved language is
            // Japanese.
            if (LanguageSettingManager.IsJapanese)
            {
                japaneseToolStripMenuItem.Checked = true;
                englishToolStripMenuItem.Checked = false;
            }

            this.Size = Settings.Instance.Preferences.WindowSize;

            // All three views take their drawing options from the same settings entry.
            this.pictureBoxWaveLeft.WaveViewOptions = Settings.Instance.WaveViewOptions;
            this.pictureBoxWaveRight.WaveViewOptions = Settings.Instance.WaveViewOptions;
            this.pictureBoxWaveSummary.WaveViewOptions = Settings.Instance.WaveViewOptions;

            this.checkBoxAddSuffix.Checked = Settings.Instance.Preferences.AddSuffix;

            // The designer checks Ordinary. When the saved loop type differs, these assignments
            // raise radioButtonLoopType_CheckedChanged, which sets the detail views' Loop mode
            // before any file exists.
            this.radioButtonOrdinary.Checked = Settings.Instance.Preferences.Loop == Loop.Ordinary;
            this.radioButtonAlternate.Checked = Settings.Instance.Preferences.Loop == Loop.Alternate;

            // Only the first command-line argument is opened.
            if (args != null && args.Length > 0)
            {
                LoadFile(args[0]);
            }
        }

        /// <summary>
        /// Replaces the loaded audio, views, streams and markers with the file at path. A wrong
        /// extension returns before playback is paused. A file with an empty channel returns after
        /// the pause but before any field is replaced. Any exception in the work shows the
        /// load-failure message instead of propagating.
        /// </summary>
        private void LoadFile(string path)
        {
            try
            {
                // The test is on the name only and ignores case, so "A.WAV" passes; the contents
                // are judged only when the reader parses them.
                if (!path.ToLower().EndsWith(".wav"))
                {
                    MessageBox.Show(AudioLoopMaker.Properties.Resources.NotWavFile, AudioLoopMaker.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                this.Pause();

                // The reader is disposed once it has read the file, so the file can be saved over.
                var reader = new WaveDataReader(path);
                var tmpWaveData = reader.Read();
                reader.Dispose();

                // A file is rejected when its shortest channel has no samples. With no channels at
                // all, Min throws, and the catch shows the load-failure message.
                int minLength = tmpWaveData.Buffers.Min(b => b.Length);
                if (minLength == 0)
                {
                    MessageBox.Show(AudioLoopMaker.Properties.Resources.HasNoWaveform, AudioLoopMaker.Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                this.waveData = tmpWaveData;
                // The player gets the new rate and channel count before any chunk of this file is
                // requested.
                this.player.SampleRate = this.waveData.WaveFormat.SampleRate;
                this.player.Channels = this.waveData.WaveFormat.Channels;

                var monoBuffer = AudioBufferUtils.FlattenToMono(this.waveData.Buffers);

                this.pictureBoxWaveSummary.Buffer = monoBuffer;

                this.pictureBoxWaveLeft.Buffer = this.waveData.Buffers[0];
                // A mono file shows channel 0 in both detail views. Channels after the second are
                // not drawn in the detail views.
                this.pictureBoxWaveRight.Buffer = this.waveData.Buffers.Length == 1 ? this.waveData.Buffers[0] : this.waveData.Buffers[1];

                // The box's upper limit is the length of the mono mix shown in the summary view.
                this.nudPosition.Maximum = monoBuffer.Length;

                // One amplitude value is computed over all channels, so both detail views draw to
                // the same scale.
                var maxAmplitude = AudioBufferUtils.GetMaxAmplitude(this.waveData.Buffers);
                this.pictureBoxWaveLeft.MaxAmplitude = (float)maxAmplitude;
                this.pictureBoxWaveRight.MaxAmplitude = (float)maxAmplitude;

                this.waveStreamOrdinaryLoop = new WaveStreamOrdinaryLoop(this.waveData.Buffers);
                this.waveStreamAlternateLoop = new WaveStreamAlternateLoop(this.waveData.Buffers);

                if (this.radioButtonOrdinary.Checked)
                {
                    this.waveStream = this.waveStreamOrdinaryLoop;
                }
                else if (this.radioButtonAlternate.Checked)
                {
                    this.waveStream = this.waveStreamAlternateLoop;
                }

                this.inFilePath = path;
                // Cleared so that SaveAs falls through to a name built from this input file rather
                // than an earlier save target.
                this.saveFileDialog.FileName = string.Empty;

                // With Start selected, the next box value goes to the start marker. Setting Value
                // raises nudPosition_ValueChanged only if the value changes; when it does, it
                // moves the start of all three views and of the new stream to 0.
                this.radioButtonStart.Checked = true;

                this.nudPosition.Value = 0;

                this.UpdateView();
            }
            catch
            {
                MessageBox.Show(AudioLoopMaker.Properties.Resources.FailedToLoad, AudioLoopMaker.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the result of the current stream's Flush to path, using the loaded file's
        /// WaveInfo. Does nothing before a file is loaded, and reports write errors in a message
        /// box instead of throwing.
        /// </summary>
        private void SaveFile(string path)
        {
            if (this.waveData == null || this.waveStream == null)
            {
                return;
            }

            try
            {
                var writer = new WaveDataWriter();
                writer.Write(path, this.waveData.WaveInfo, this.waveStream.Flush());
            }
            catch (Exception)
            {
                MessageBox.Show(AudioLoopMaker.Properties.Resources.FailedToSave, AudioLoopMaker.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// After Play, the player requests chunks through CreateBufferData. The button label
        /// becomes Pause so the next click stops playback.
        /// </summary>
        private void Listen()
        {
            this.player.Play();

            this.isListening = true;
            this.buttonListen.Text = AudioLoopMaker.Properties.Resources.Pause;
        }

        /// <summary>
        /// LoadFile, the loop-type switch and the language switch call this before they change what
        /// the player would read.
        /// </summary>
        private void Pause()
        {
            this.player.Stop();

            this.isListening = false;
            this.buttonListen.Text = AudioLoopMaker.Properties.Resources.Listen;
        }

        private void Open()
        {
        }

        /// <summary>
        /// Overwrites the input file itself with the looped result.
        /// </summary>
        private void Save()
        {
            if (this.waveData == null || this.waveStream == null)
            {
                return;
            }

            this.SaveFile(this.inFilePath);
        }

        /// <summary>
        /// Fills in the dialog's name and folder, shows it, and saves on OK. If the dialog still
        /// holds an existing file (the last save target), that file's folder and bare name are
        /// reused. Otherwise the input's name is offered, with "_l" appended when the suffix box is
        /// checked, in the input's folder. For example, input bgm.wav with the box checked suggests
        /// bgm_l.
        /// </summary>
        private void SaveAs()
        {
            if (this.waveData == null || this.waveStream == null)
            {
                return;
            }

            // An exception from the path helpers is ignored, and the dialog then opens with
            // whatever name and folder it already held.
            try
            {
                if (File.Exists(this.saveFileDialog.FileName))
                {
                    var path = this.saveFileDialog.FileName;
                    this.saveFileDialog.FileName = Path.GetFileNameWithoutExtension(path);
                    this.saveFileDialog.InitialDirectory = Path.GetDirectoryName(path);
                }
                else
                {
                    var fileName = Path.GetFileNameWithoutExtension(this.inFilePath);
                    fileName += (this.checkBoxAddSuffix.Checked ? "_l" : string.Empty);
                    this.saveFileDialog.FileName = fileName;

                    this.saveFileDialog.InitialDirectory = Path.GetDirectoryName(this.inFilePath);
                }
            }
            catch
            {
            }

            // DefaultExt is wav, so a name typed without an extension is saved as .wav.
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveFile(this.saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// The title shows the file name only when the input file exists and the preference allows
        /// it. All three views are repainted so they pick up new buffers or view options.
        /// </summary>
        private void UpdateView()
        {
            if (File.Exists(this.inFilePath) && Settings.Instance.Preferences.ShowFileNameInTitle)
            {
                this.Text = $"{Path.GetFileName(this.inFilePath)} - Audio Loop Maker";
            }
            else
            {
                this.Text = "Audio Loop Maker";
            }

            this.pictureBoxWaveLeft.Invalidate();
            this.pictureBoxWaveRight.Invalidate();
            this.pictureBoxWaveSummary.Invalidate();
        }

        /// <summary>
        /// Raised when the user moves the start marker in the summary view. Checking Start first
        /// can raise radioButtonStart_CheckedChanged, which loads the already-moved start into the
        /// box and, through nudPosition_ValueChanged, into the detail views. The stream's Start is
        /// then set directly, so it is right even when the box value did not change.
        /// </summary>
        private void pictureBoxWaveSummary_SectionStartChanged(object sender, EventArgs e)
        {
            this.radioButtonStart.Checked = true;

            var pbx = sender as PictureBoxWaveSummary;
            if (pbx != null)
            {
                this.nudPosition.Value = (decimal)pbx.StartPosition;
                if (this.waveStream != null)
                {
                    this.waveStream.Start = pbx.StartPosition;
                }
            }
        }

        /// <summary>
        /// Mirror of the start handler for the end marker.
        /// </summary>
        private void pictureBoxWaveSummary_SectionEndChanged(object sender, EventArgs e)
        {
            this.radioButtonEnd.Checked = true;

            var pbx = sender as PictureBoxWaveSummary;
            if (pbx != null)
            {
                this.nudPosition.Value = (decimal)pbx.EndPosition;
                if (this.waveStream != null)
                {
                    this.waveStream.End = pbx.EndPosition;
                }
            }
        }

        /// <summary>
        /// Common path for marker edits. The box value goes to whichever marker Start or End
        /// selects, in the summary view, both detail views and the current stream. The cast to int
        /// drops any fractional part.
        /// </summary>
        private void nudPosition_ValueChanged(object sender, EventArgs e)
        {
            var nud = sender as NumericUpDown;
            if (nud != null)
            {
                var value = (int)nud.Value;

                if (this.radioButtonStart.Checked)
                {
                    this.pictureBoxWaveSummary.StartPosition = value;
                    this.pictureBoxWaveLeft.StartPosition = value;
                    this.pictureBoxWaveRight.StartPosition = value;
                    if (this.waveStream != null)
                    {
                        this.waveStream.Start = value;
                    }
                }
                else if (this.radioButtonEnd.Checked)
                {
                    this.pictureBoxWaveSummary.EndPosition = value;
                    this.pictureBoxWaveLeft.EndPosition = value;
                    this.pictureBoxWaveRight.EndPosition = value;
                    if (this.waveStream != null)
                    {
                        this.waveStream.End = value;
                    }
                }
            }
        }

        private void radioButtonStart_CheckedChanged(object sender, EventArgs e)
        {
            // Also raised when Start is unchecked, while End is already checked; the box then
            // edits the end marker, so it is left to End's handler.
            if (!this.radioButtonStart.Checked)
            {
                return;
            }

            // If the box value changes, nudPosition_ValueChanged writes this start back under
            // Start, which leaves the marker where it was.
            this.nudPosition.Value = this.pictureBoxWaveSummary.StartPosition;

            // The detail views switch to the marker now being edited.
            this.pictureBoxWaveLeft.Position = Position.Start;
            this.pictureBoxWaveRight.Position = Position.Start;
        }

        private void radioButtonEnd_CheckedChanged(object sender, EventArgs e)
        {
            // Likewise left to Start's handler when End is unchecked.
            if (!this.radioButtonEnd.Checked)
            {
                return;
            }

            // Same as Start: loads the end marker into the box so the next edit changes the end
            // marker.
            this.nudPosition.Value = this.pictureBoxWaveSummary.EndPosition;

            pictureBoxWaveLeft.Position = Position.End;
            pictureBoxWaveRight.Position = Position.End;
        }

        private void buttonListen_Click(object sender, EventArgs e)
        {
            this.ToggleListenState();
        }

        /// <summary>
        /// Shared by the Listen button and the Space key.
        /// </summary>
        private void ToggleListenState()
        {
            if (this.isListening)
            {
                this.Pause();
            }
            else
            {
                this.Listen();
            }
        }

        /// <summary>
        /// Wired to both loop-type buttons, so one switch can run it twice. Each run in which a
        /// button is checked copies the markers from the other stream into the selected one, so the
        /// loop section is kept. For example, Start 1000 and End 5000 on the ordinary stream become
        /// the alternate stream's markers when Alternate is chosen. A repeated run copies the same
        /// values again.
        /// </summary>
        private void radioButtonLoopType_CheckedChanged(object sender, EventArgs e)
        {
            this.Pause();

            if (this.radioButtonOrdinary.Checked)
            {
                if (this.waveStreamOrdinaryLoop != null && this.waveStreamAlternateLoop != null)
                {
                    this.waveStreamOrdinaryLoop.Start = this.waveStreamAlternateLoop.Start;
                    this.waveStreamOrdinaryLoop.End = this.waveStreamAlternateLoop.End;
                }

                this.waveStream = this.waveStreamOrdinaryLoop;

                this.pictureBoxWaveLeft.Loop = Loop.Ordinary;
                this.pictureBoxWaveRight.Loop = Loop.Ordinary;
            }
            else if (this.radioButtonAlternate.Checked)
            {
                if (this.waveStreamOrdinaryLoop != null && this.waveStreamAlternateLoop != null)
                {
                    this.waveStreamAlternateLoop.Start = this.waveStreamOrdinaryLoop.Start;
                    this.waveStreamAlternateLoop.End = this.waveStreamOrdinaryLoop.End;
                }

                this.waveStream = this.waveStreamAlternateLoop;

                this.pictureBoxWaveLeft.Loop = Loop.Alternate;
                this.pictureBoxWaveRight.Loop = Loop.Alternate;
            }

            // Null before any file is loaded; in that case only the detail views' Loop mode
            // changes.
            if (this.waveStream != null)
            {
                this.pictureBoxWaveSummary.StartPosition = this.waveStream.Start;
                this.pictureBoxWaveSummary.EndPosition = this.waveStream.End;

                if (this.radioButtonStart.Checked)
                {
                    // If the box value changes, nudPosition_ValueChanged writes the same marker
                    // back to the views and the stream.
                    this.nudPosition.Value = this.waveStream.Start;
                    this.pictureBoxWaveLeft.Position = Position.Start;
                    this.pictureBoxWaveRight.Position = Position.Start;
                }
                else if (this.radioButtonEnd.Checked)
                {
                    this.nudPosition.Value = this.waveStream.End;
                    this.pictureBoxWaveLeft.Position = Position.End;
                    this.pictureBoxWaveRight.Position = Position.End;
                }
            }
        }

        /// <summary>
        /// Only file drops are given the Copy effect.
        /// </summary>
        private void FormMain_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void FormMain_DragDrop(object sender, DragEventArgs e)
        {
            string[] filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
            // When several files are dropped, only the first is loaded.
            LoadFile(filePaths[0]);
        }

        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            this.SaveAs();
        }

        private void comboBoxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cmb = sender as ComboBox;
            if (cmb != null)
            {
                // The selected index is used as the zoom-out exponent, so the eight items give
                // exponents 0 to 7.
                this.pictureBoxWaveLeft.ZoomOutExponent = cmb.SelectedIndex;
                this.pictureBoxWaveRight.ZoomOutExponent = cmb.SelectedIndex;
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.LoadFile(this.openFileDialog.FileName);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SaveAs();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var form = new PreferencesForm())
            {
                // Views are refreshed only on OK, so a changed title or view option appears at
                // once.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.UpdateView();
                }
            }
        }

        private void showHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelpManager.ShowHelp("https://audio-tools.example/materials/audio-loop-maker/");
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The LICENSE file next to the executable is shown when it can be read. Any read error
            // leaves this short name in its place.
            string license = "MIT License";
            try
            {
                license = File.ReadAllText(Path.Combine(Application.StartupPath, "LICENSE"));
            }
            catch { }

            using (var form = new AboutForm())
            {
                form.ShowVersionInfoWithLicense(this, license, null);
            }
        }

        /// <summary>
        /// Choosing a language that is not checked yet saves it and offers a restart. On Yes, the
        /// relaunch flag is set, playback stops and the form closes. The check marks are updated
        /// either way, so the menu shows the chosen language even when the restart is declined.
        /// </summary>
        private void japaneseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!japaneseToolStripMenuItem.Checked)
            {
                LanguageSettingManager.Save("ja");
                Settings.Instance.Language = "ja";

                var result = MessageBox.Show(Garveria.Common.Resources.MessegeReLaunchApp, Garveria.Common.Resources.TextConfirm, MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    LanguageSettingManager.Relaunch = true;
                    this.Pause();
                    this.Close();
                }
            }

            japaneseToolStripMenuItem.Checked = true;
            englishToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Same flow as the Japanese item, for English.
        /// </summary>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!englishToolStripMenuItem.Checked)
            {
                LanguageSettingManager.Save("en");
                Settings.Instance.Language = "en";

                var result = MessageBox.Show(Garveria.Common.Resources.MessegeReLaunchApp, Garveria.Common.Resources.TextConfirm, MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    LanguageSettingManager.Relaunch = true;
                    this.Pause();
                    this.Close();
                }
            }

            japaneseToolStripMenuItem.Checked = false;
            englishToolStripMenuItem.Checked = true;
        }

        private void FormMain_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so the form sees Space before the focused control
            // does.
            if (e.KeyCode == Keys.Space)
            {
                this.ToggleListenState();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Saves the same three values that the constructor reads back: window size, suffix choice
        /// and loop type.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Instance.Preferences.WindowSize = this.Size;
            Settings.Instance.Preferences.AddSuffix = this.checkBoxAddSuffix.Checked;
            Settings.Instance.Preferences.Loop = this.radioButtonOrdinary.Checked ? Loop.Ordinary : Loop.Alternate;

            Settings.Save();
        }

        /// <summary>
        /// The update check runs only while the preference allows it. The notification form loads
        /// its info in the background and is shown only when that info says this is not the latest
        /// version. On OK, the inverse of its do-not-show-again box is stored in NotifyUpdate. The
        /// form is disposed after its info loads, whether or not it was shown.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            var update = Settings.Instance.Preferences.NotifyUpdate;
            if (!update)
            {
                return;
            }

            var form = new Garveria.Common.UpdateChecker.UpdateNotificationForm();
            // update is true at this point, so the box starts unchecked.
            form.DoNotShowAgain = !update;
            form.OnUpdateInfoLoad += (s, ev) =>
            {
                if (!form.IsLatest)
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        Settings.Instance.Preferences.NotifyUpdate = !form.DoNotShowAgain;
                    }
                }
                form.Dispose();
            };
            // The address comes from the UpdateInfoUrl app setting, with a built-in fallback when
            // that setting is missing.
            form.LoadUpdateInfoAsync(System.Configuration.ConfigurationManager.AppSettings["UpdateInfoUrl"] ?? "https://audio-tools.example/materials/audio-loop-maker/");
        }
    }
}
