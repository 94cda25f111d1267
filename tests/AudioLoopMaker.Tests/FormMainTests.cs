/*
 * Exercises the main window's loading, saving, settings round trip, markers, zoom and language
 * switch through its controls and private methods. The numbered test file has 4000 frames per
 * channel. The saving test expects the left channel to hold sample value i/32768 at frame i, and
 * the right channel to be 20000/32768 higher. Overview resizes the summary view to 400 pixels so
 * mouse positions map to frames at a fixed rate. SetSection writes both markers through the one
 * position box by switching the Start/End radio buttons.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garveria.Common;
using Garveria.Wave;
using Xunit;

namespace AudioLoopMaker.Tests
{
    public class FormMainTests : IDisposable
    {
        readonly string dir = Ui.TempDir();

        public FormMainTests()
        {
            Ui.FreshStart();
        }

        public void Dispose()
        {
            // Other tests assume English texts, so the language is put back even when a test
            // switched it to Japanese.
            LanguageSettingManager.Load("en");
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Start_WithPath_LoadsFileInSavedLanguage()
        {
            // Saving and then reloading checks that the language survives the settings file before
            // the window is built in it.
            Settings.Instance.Language = "ja";
            Settings.Save();
            Settings.Load();
            LanguageSettingManager.Load(Settings.Instance.Language);
            var path = Wav.Numbered(dir);

            using (var form = new FormMain(null))
            {
                // The first form has no file, so the buttons are already translated before any
                // load.
                Assert.Equal("再生", Ui.Get<Button>(form, "buttonListen").Text);
            }
            using (var form = new FormMain(new[] { path }))
            {
                Assert.Equal(4000, Ui.Get<WaveData>(form, "waveData").Buffers[0].Length);
                Assert.Equal("bell.wav - Audio Loop Maker", form.Text);
                Assert.Equal("名前を付けて保存", Ui.Get<Button>(form, "buttonSaveAs").Text);
                Assert.Equal("再生", Ui.Get<Button>(form, "buttonListen").Text);
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "japaneseToolStripMenuItem").Checked);
            }
        }

        [Fact]
        public void Close_SavesWindowSuffixAndLoopForNextStart()
        {
            using (var form = new FormMain(null))
            {
                form.Show();
                // Size, suffix and loop type are changed on the visible window and then saved by
                // closing it through the Exit menu.
                form.Size = new Size(700, 520);
                Ui.Get<CheckBox>(form, "checkBoxAddSuffix").Checked = true;
                Ui.Get<RadioButton>(form, "radioButtonAlternate").Checked = true;
                Ui.Get<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
            }

            // Reloads the settings file so the second window reads what the first one wrote, not
            // values kept in memory.
            Settings.Load();
            using (var form = new FormMain(null))
            {
                Assert.Equal(new Size(700, 520), form.Size);
                Assert.True(Ui.Get<CheckBox>(form, "checkBoxAddSuffix").Checked);
                Assert.True(Ui.Get<RadioButton>(form, "radioButtonAlternate").Checked);
                Assert.False(Ui.Get<RadioButton>(form, "radioButtonOrdinary").Checked);
            }
        }

        [Fact]
        public void LoadFile_RejectsTextEmptyAndBrokenFilesKeepingTheLoadedOne()
        {
            var path = Wav.Numbered(dir);
            var text = Path.Combine(dir, "notes.txt");
            File.WriteAllText(text, "no sound");
            var empty = Path.Combine(dir, "empty.wav");
            // A valid header with zero frames in each of two channels.
            new WaveDataWriter().Write(empty, Wav.Info(WaveFormatTag.Pcm, 16, 2), new[] { new float[0], new float[0] });
            var broken = Path.Combine(dir, "broken.wav");
            File.WriteAllText(broken, "RIFF but not a wave");

            // Three OK handlers cover the three dialogs that the rejected files raise.
            using (var form = new FormMain(new[] { path }))
            using (var dialogs = new Dialogs(Dialogs.Click("OK"), Dialogs.Click("OK"), Dialogs.Click("OK")))
            {
                var loaded = Ui.Get<WaveData>(form, "waveData");
                foreach (var rejected in new[] { text, empty, broken })
                {
                    Ui.Call(form, "LoadFile", rejected);
                }

                // The text file and the empty wave each give a warning; the broken RIFF gives an
                // error.
                Assert.Equal(new[] { "Warning", "Warning", "Error" }, dialogs.Captions);
                // The same instance is still there, so a failed load never replaces the loaded
                // data.
                Assert.Same(loaded, Ui.Get<WaveData>(form, "waveData"));
                Assert.Equal("bell.wav - Audio Loop Maker", form.Text);
            }
        }

        /// <summary>
        /// End is set before Start. Writing Start first could place it past the old end, for
        /// example 1000 past the default end in the 0 to 100 case.
        /// </summary>
        static void SetSection(FormMain form, int start, int end)
        {
            var position = Ui.Get<NumericUpDown>(form, "nudPosition");
            Ui.Get<RadioButton>(form, "radioButtonEnd").Checked = true;
            position.Value = end;
            Ui.Get<RadioButton>(form, "radioButtonStart").Checked = true;
            position.Value = start;
        }

        [Fact]
        public void Save_WritesTheLoopOverTheOpenedFile()
        {
            var path = Wav.Numbered(dir);
            // Frames 1000 to 1099 of the left channel, matching the section 1000 to 1100. Here End
            // is exclusive, so the section is 100 frames.
            var expectedOrdinary = Enumerable.Range(1000, 100).Select(i => i / 32768f);
            // An alternate loop writes the section forward and then backward: 200 samples for a
            // 100-frame section.
            var expectedAlternate = expectedOrdinary.Concat(expectedOrdinary.Reverse()).ToArray();

            using (var form = new FormMain(new[] { path }))
            using (var dialogs = new Dialogs(Dialogs.Click("OK")))
            {
                SetSection(form, 1000, 1100);
                Ui.Get<ToolStripMenuItem>(form, "saveToolStripMenuItem").PerformClick();
                // No dialog opens, so Save overwrites the opened file without asking.
                Assert.Empty(dialogs.Captions);
                var saved = Wav.Read(path);
                Assert.Equal(expectedOrdinary, saved[0]);
                Assert.Equal(expectedOrdinary.Select(v => v + 20000 / 32768f), saved[1]);

                // Reloads the file just written. The second save therefore loops a slice of the
                // first save's output: its frames 0 to 99 are the original frames 1000 to 1099.
                Ui.Call(form, "LoadFile", path);
                SetSection(form, 0, 100);
                Ui.Get<RadioButton>(form, "radioButtonAlternate").Checked = true;
                Ui.Call(form, "Save");
                Assert.Equal(expectedAlternate, Wav.Read(path)[0]);
            }
        }

        [Fact]
        public void SaveAs_ProposesSuffixedNameInInputFolderAndWritesThere()
        {
            var path = Wav.Numbered(dir);
            string proposedName = null, proposedFolder = null;
            Action<Form> answer = dialog =>
            {
                // The file dialog's combo boxes are found by what they show: the one starting with
                // "bell" is the name, and DirComboBox is the folder.
                var boxes = Dialogs.All(dialog).OfType<ComboBox>().ToList();
                proposedName = boxes.First(b => b.Text.StartsWith("bell")).Text;
                proposedFolder = boxes.First(b => b.GetType().Name == "DirComboBox").Text;
                boxes.First(b => b.Text.StartsWith("bell")).Text = "loop";
                Dialogs.Click("Save")(dialog);
            };

            using (var form = new FormMain(new[] { path }))
            using (new Dialogs(answer))
            {
                form.Show();
                SetSection(form, 10, 20);
                Ui.Get<CheckBox>(form, "checkBoxAddSuffix").Checked = true;
                Ui.Get<Button>(form, "buttonSaveAs").PerformClick();
            }

            // With the suffix box checked, "_l" is appended to the input file's name.
            Assert.Equal("bell_l", proposedName);
            Assert.Equal(Path.GetFileName(dir), proposedFolder);
            // The section from 10 to 20 yields 10 frames, written under the typed name in the
            // proposed folder.
            Assert.Equal(10, Wav.Read(Path.Combine(dir, "loop.wav"))[0].Length);
        }

        [Fact]
        public void ZoomBox_ListsEightLevelsAndSetsTheDetailViewsExponent()
        {
            using (var form = new FormMain(null))
            {
                var zoom = Ui.Get<ComboBox>(form, "comboBoxZoom");
                // Level n is shown as 1/2^n, from n = 0 to 7.
                Assert.Equal(new[] { "1/1", "1/2", "1/4", "1/8", "1/16", "1/32", "1/64", "1/128" }, zoom.Items.Cast<string>());

                // Index 5 (1/32) becomes exponent 5 in both channels' detail views.
                zoom.SelectedIndex = 5;

                Assert.Equal(5, Ui.Get<PictureBoxWaveDetail>(form, "pictureBoxWaveLeft").ZoomOutExponent);
                Assert.Equal(5, Ui.Get<PictureBoxWaveDetail>(form, "pictureBoxWaveRight").ZoomOutExponent);
            }
        }

        /// <summary>
        /// The overview at 400 x 100 pixels, so a pixel spans 10 frames of the numbered file.
        /// </summary>
        static PictureBoxWaveSummary Overview(FormMain form)
        {
            var summary = Ui.Get<PictureBoxWaveSummary>(form, "pictureBoxWaveSummary");
            // Undocking lets the size stick. Otherwise docking would resize the view to the form.
            summary.Dock = DockStyle.None;
            summary.Size = new Size(400, 100);
            return summary;
        }

        [Fact]
        public void DraggingOverviewGrips_MovesMarkersInAllViewsAndTheStream()
        {
            using (var form = new FormMain(new[] { Wav.Numbered(dir) }))
            {
                var summary = Overview(form);
                Action<string, MouseButtons, int, int> mouse = (name, button, x, y) =>
                    Ui.Call(summary, name, new MouseEventArgs(button, 1, x, y, 0));

                // The start grip is grabbed at x = 2 and moved 100 pixels right, which at 10
                // frames per pixel puts Start at 1000.
                mouse("OnMouseDown", MouseButtons.Left, 2, 2);
                mouse("OnMouseMove", MouseButtons.Left, 102, 2);
                mouse("OnMouseUp", MouseButtons.Left, 102, 2);
                // The end grip is grabbed near the bottom right corner and dragged left. The tests
                // then check that Start and End are the same in the stream, both detail views and
                // the position box.
                mouse("OnMouseDown", MouseButtons.Left, 395, 95);
                mouse("OnMouseMove", MouseButtons.Left, 294, 95);
                mouse("OnMouseUp", MouseButtons.Left, 294, 95);

                var stream = Ui.Get<WaveStream>(form, "waveStream");
                Assert.Equal(1000, stream.Start);
                Assert.Equal(3000, stream.End);
                Assert.Equal(3000, Ui.Get<PictureBoxWaveDetail>(form, "pictureBoxWaveLeft").EndPosition);
                Assert.Equal(3000, Ui.Get<PictureBoxWaveDetail>(form, "pictureBoxWaveRight").EndPosition);
                Assert.Equal(1000, Ui.Get<PictureBoxWaveDetail>(form, "pictureBoxWaveRight").StartPosition);
                Assert.Equal(3000m, Ui.Get<NumericUpDown>(form, "nudPosition").Value);
                // The last grip dragged selects its radio button, so the position box now shows
                // the End value.
                Assert.True(Ui.Get<RadioButton>(form, "radioButtonEnd").Checked);
            }
        }

        /// <summary>
        /// A marker typed past the other one is clamped in the overview only, so the box and the
        /// overview differ when the other grip is then dragged.
        /// </summary>
        [Fact]
        public void DraggingAGrip_AfterTheOtherMarkerWasTypedPastIt_KeepsTheDraggedPosition()
        {
            using (var form = new FormMain(new[] { Wav.Numbered(dir) }))
            {
                var summary = Overview(form);
                var position = Ui.Get<NumericUpDown>(form, "nudPosition");
                Action<string, int, int> mouse = (name, x, y) =>
                    Ui.Call(summary, name, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

                SetSection(form, 1000, 3000);
                Ui.Get<RadioButton>(form, "radioButtonEnd").Checked = true;
                // End is typed as 500, before Start (1000). The overview clamps it but the box
                // keeps 500, and dragging the start grip to x = 52 must set Start to 500.
                position.Value = 500;
                mouse("OnMouseDown", 102, 2);
                mouse("OnMouseMove", 52, 2);
                mouse("OnMouseUp", 52, 2);
                Assert.Equal(500, Ui.Get<WaveStream>(form, "waveStream").Start);

                SetSection(form, 1000, 3000);
                // The mirror case: Start is typed as 3500, past End, and the end grip is then
                // dragged to x = 348. The stream's End must come out as 3510.
                position.Value = 3500;
                mouse("OnMouseDown", 298, 95);
                mouse("OnMouseMove", 348, 95);
                mouse("OnMouseUp", 348, 95);
                Assert.Equal(3510, Ui.Get<WaveStream>(form, "waveStream").End);
            }
        }

        [Fact]
        public void Overview_DrawsASilentFileAsAFlatLine()
        {
            var background = new WaveViewOptions().Color.Background.ToArgb();
            // 4000 frames gives several frames per pixel; 50 frames gives fewer frames than the
            // 400 columns. A silent file must leave a non-background line at mid-height in both
            // cases.
            foreach (var frames in new[] { 4000, 50 })
            {
                var path = Path.Combine(dir, "silence.wav");
                new WaveDataWriter().Write(path, Wav.Info(WaveFormatTag.Pcm, 16, 1), new[] { new float[frames] });
                using (var form = new FormMain(new[] { path }))
                using (var bitmap = new Bitmap(400, 100))
                {
                    Overview(form).DrawToBitmap(bitmap, new Rectangle(0, 0, 400, 100));

                    Assert.NotEqual(background, bitmap.GetPixel(200, 50).ToArgb());
                }
            }
        }

        [Fact]
        public void PositionBox_ClampsDragsAndSideButtonSteps()
        {
            using (var box = new NumericUpDownPosition { Maximum = 1000 })
            {
                box.Value = 950;
                // XButton2 steps by +100, but 950 + 100 is clamped to the maximum of 1000.
                // XButton1 then steps down 100 to 900.
                Ui.Call(box, "OnMouseUp", new MouseEventArgs(MouseButtons.XButton2, 1, 0, 0, 0));
                Assert.Equal(1000m, box.Value);
                Ui.Call(box, "OnMouseUp", new MouseEventArgs(MouseButtons.XButton1, 1, 0, 0, 0));
                Assert.Equal(900m, box.Value);

                Ui.Call(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 50, 0));
                // Dragging 5 pixels up from y = 50 adds 10 per pixel, moving 900 to 950. Dragging
                // to y = 500 is 450 pixels down, which gives 900 - 4500 clamped to 0.
                Ui.Call(box, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 5, 45, 0));
                Assert.Equal(950m, box.Value);
                Ui.Call(box, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 5, 500, 0));
                Assert.Equal(0m, box.Value);
            }
        }

        [Fact]
        public void SwitchingLoopType_KeepsTheSectionAndRedrawsTheSeam()
        {
            using (var form = new FormMain(new[] { Wav.Numbered(dir) }))
            {
                SetSection(form, 1000, 1100);
                Ui.Get<RadioButton>(form, "radioButtonAlternate").Checked = true;

                var stream = Ui.Get<WaveStream>(form, "waveStream");
                // Switching the loop type swaps the stream for an alternate-loop one but carries
                // over Start and End.
                Assert.IsType<WaveStreamAlternateLoop>(stream);
                Assert.Equal(1000, stream.Start);
                Assert.Equal(1100, stream.End);
                Assert.Equal(Loop.Alternate, Ui.Get<PictureBoxWaveDetail>(form, "pictureBoxWaveLeft").Loop);
            }
        }

        /// <summary>
        /// The seam is drawn at columns 50 (left of it) and 51 (right of it) of a 101-pixel view.
        /// </summary>
        [Fact]
        public void DetailView_DrawsTheSeamMarkersForTheLoopType()
        {
            var options = new WaveViewOptions();
            // The view holds 400 samples with End at 300. This places the seam at columns 50 and
            // 51 of the 101-pixel view.
            using (var view = new PictureBoxWaveDetail { Size = new Size(101, 40), Buffer = new float[400], EndPosition = 300 })
            using (var bitmap = new Bitmap(101, 40))
            {
                Func<int, Color> column = x =>
                {
                    view.DrawToBitmap(bitmap, new Rectangle(0, 0, 101, 40));
                    return bitmap.GetPixel(x, 5);
                };

                view.Loop = Loop.Ordinary;
                // An ordinary loop joins the end straight to the start, so the end marker is drawn
                // left of the seam and the start marker right of it.
                Assert.Equal(options.Color.SectionEnd.ToArgb(), column(50).ToArgb());
                Assert.Equal(options.Color.SectionStart.ToArgb(), column(51).ToArgb());

                view.Loop = Loop.Alternate;
                view.Position = Position.Start;
                // With an alternate loop and the Start marker selected, both sides of the seam are
                // drawn in the start colour.
                Assert.Equal(options.Color.SectionStart.ToArgb(), column(50).ToArgb());
                Assert.Equal(options.Color.SectionStart.ToArgb(), column(51).ToArgb());
            }
        }

        [Fact]
        public void LanguageMenu_StoresTheChoiceAndClosesForRelaunch()
        {
            using (var form = new FormMain(null))
            using (var dialogs = new Dialogs(Dialogs.Click("Yes")))
            {
                form.Show();
                Ui.Get<ToolStripMenuItem>(form, "japaneseToolStripMenuItem").PerformClick();

                // The confirmation caption is already in Japanese: the menu switches the language
                // before asking.
                Assert.Equal(new[] { "確認" }, dialogs.Captions);
                Assert.True(LanguageSettingManager.Relaunch);
                Assert.True(LanguageSettingManager.IsJapanese);
                // Answering Yes sets the relaunch flag and hides the window, which Main relies on
                // to restart.
                Assert.False(form.Visible);
            }

            // The choice has been written to the settings file, not only held in memory.
            Settings.Load();
            Assert.Equal("ja", Settings.Instance.Language);
        }
    }
}
