namespace AudioLoopMaker
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.japaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBoxLoop = new System.Windows.Forms.GroupBox();
            this.radioButtonAlternate = new System.Windows.Forms.RadioButton();
            this.radioButtonOrdinary = new System.Windows.Forms.RadioButton();
            this.groupBoxSection = new System.Windows.Forms.GroupBox();
            this.radioButtonEnd = new System.Windows.Forms.RadioButton();
            this.radioButtonStart = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonListen = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.buttonSaveAs = new System.Windows.Forms.Button();
            this.comboBoxZoom = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxAddSuffix = new System.Windows.Forms.CheckBox();
            this.pictureBoxWaveRight = new AudioLoopMaker.PictureBoxWaveDetail();
            this.pictureBoxWaveLeft = new AudioLoopMaker.PictureBoxWaveDetail();
            this.pictureBoxWaveSummary = new AudioLoopMaker.PictureBoxWaveSummary();
            this.nudPosition = new AudioLoopMaker.NumericUpDownPosition();
            this.menuStrip.SuspendLayout();
            this.groupBoxLoop.SuspendLayout();
            this.groupBoxSection.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaveRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaveLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaveSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPosition)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.languageToolStripMenuItem});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripSeparator2,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            resources.ApplyResources(this.preferencesToolStripMenuItem, "preferencesToolStripMenuItem");
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showHelpToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // showHelpToolStripMenuItem
            // 
            this.showHelpToolStripMenuItem.Name = "showHelpToolStripMenuItem";
            resources.ApplyResources(this.showHelpToolStripMenuItem, "showHelpToolStripMenuItem");
            this.showHelpToolStripMenuItem.Click += new System.EventHandler(this.showHelpToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.japaneseToolStripMenuItem,
            this.englishToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            // 
            // japaneseToolStripMenuItem
            // 
            this.japaneseToolStripMenuItem.Name = "japaneseToolStripMenuItem";
            resources.ApplyResources(this.japaneseToolStripMenuItem, "japaneseToolStripMenuItem");
            this.japaneseToolStripMenuItem.Click += new System.EventHandler(this.japaneseToolStripMenuItem_Click);
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Checked = true;
            this.englishToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBoxLoop
            // 
            this.groupBoxLoop.Controls.Add(this.radioButtonAlternate);
            this.groupBoxLoop.Controls.Add(this.radioButtonOrdinary);
            resources.ApplyResources(this.groupBoxLoop, "groupBoxLoop");
            this.groupBoxLoop.Name = "groupBoxLoop";
            this.groupBoxLoop.TabStop = false;
            // 
            // radioButtonAlternate
            // 
            resources.ApplyResources(this.radioButtonAlternate, "radioButtonAlternate");
            this.radioButtonAlternate.Name = "radioButtonAlternate";
            this.radioButtonAlternate.UseVisualStyleBackColor = true;
            this.radioButtonAlternate.CheckedChanged += new System.EventHandler(this.radioButtonLoopType_CheckedChanged);
            // 
            // radioButtonOrdinary
            // 
            resources.ApplyResources(this.radioButtonOrdinary, "radioButtonOrdinary");
            this.radioButtonOrdinary.Checked = true;
            this.radioButtonOrdinary.Name = "radioButtonOrdinary";
            this.radioButtonOrdinary.TabStop = true;
            this.radioButtonOrdinary.UseVisualStyleBackColor = true;
            this.radioButtonOrdinary.CheckedChanged += new System.EventHandler(this.radioButtonLoopType_CheckedChanged);
            // 
            // groupBoxSection
            // 
            this.groupBoxSection.Controls.Add(this.radioButtonEnd);
            this.groupBoxSection.Controls.Add(this.radioButtonStart);
            resources.ApplyResources(this.groupBoxSection, "groupBoxSection");
            this.groupBoxSection.Name = "groupBoxSection";
            this.groupBoxSection.TabStop = false;
            // 
            // radioButtonEnd
            // 
            resources.ApplyResources(this.radioButtonEnd, "radioButtonEnd");
            this.radioButtonEnd.Name = "radioButtonEnd";
            this.radioButtonEnd.UseVisualStyleBackColor = true;
            this.radioButtonEnd.CheckedChanged += new System.EventHandler(this.radioButtonEnd_CheckedChanged);
            // 
            // radioButtonStart
            // 
            resources.ApplyResources(this.radioButtonStart, "radioButtonStart");
            this.radioButtonStart.Checked = true;
            this.radioButtonStart.Name = "radioButtonStart";
            this.radioButtonStart.TabStop = true;
            this.radioButtonStart.UseVisualStyleBackColor = true;
            this.radioButtonStart.CheckedChanged += new System.EventHandler(this.radioButtonStart_CheckedChanged);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.pictureBoxWaveRight, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.pictureBoxWaveLeft, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.pictureBoxWaveSummary, 0, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // buttonListen
            // 
            resources.ApplyResources(this.buttonListen, "buttonListen");
            this.buttonListen.Name = "buttonListen";
            this.buttonListen.UseVisualStyleBackColor = true;
            this.buttonListen.Click += new System.EventHandler(this.buttonListen_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "wav";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "wav";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // buttonSaveAs
            // 
            resources.ApplyResources(this.buttonSaveAs, "buttonSaveAs");
            this.buttonSaveAs.Name = "buttonSaveAs";
            this.buttonSaveAs.UseVisualStyleBackColor = true;
            this.buttonSaveAs.Click += new System.EventHandler(this.buttonSaveAs_Click);
            // 
            // comboBoxZoom
            // 
            this.comboBoxZoom.FormattingEnabled = true;
            this.comboBoxZoom.Items.AddRange(new object[] {
            resources.GetString("comboBoxZoom.Items"),
            resources.GetString("comboBoxZoom.Items1"),
            resources.GetString("comboBoxZoom.Items2"),
            resources.GetString("comboBoxZoom.Items3"),
            resources.GetString("comboBoxZoom.Items4"),
            resources.GetString("comboBoxZoom.Items5"),
            resources.GetString("comboBoxZoom.Items6"),
            resources.GetString("comboBoxZoom.Items7")});
            resources.ApplyResources(this.comboBoxZoom, "comboBoxZoom");
            this.comboBoxZoom.Name = "comboBoxZoom";
            this.comboBoxZoom.SelectedIndexChanged += new System.EventHandler(this.comboBoxZoom_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBoxAddSuffix
            // 
            resources.ApplyResources(this.checkBoxAddSuffix, "checkBoxAddSuffix");
            this.checkBoxAddSuffix.Name = "checkBoxAddSuffix";
            this.checkBoxAddSuffix.UseVisualStyleBackColor = true;
            // 
            // pictureBoxWaveRight
            // 
            resources.ApplyResources(this.pictureBoxWaveRight, "pictureBoxWaveRight");
            this.pictureBoxWaveRight.BackColor = System.Drawing.Color.Black;
            this.pictureBoxWaveRight.Buffer = new float[0];
            this.pictureBoxWaveRight.EndPosition = 0;
            this.pictureBoxWaveRight.MaxAmplitude = 0F;
            this.pictureBoxWaveRight.Name = "pictureBoxWaveRight";
            this.pictureBoxWaveRight.StartPosition = 0;
            this.pictureBoxWaveRight.TabStop = false;
            this.pictureBoxWaveRight.ZoomOutExponent = 0;
            // 
            // pictureBoxWaveLeft
            // 
            resources.ApplyResources(this.pictureBoxWaveLeft, "pictureBoxWaveLeft");
            this.pictureBoxWaveLeft.BackColor = System.Drawing.Color.Black;
            this.pictureBoxWaveLeft.Buffer = new float[0];
            this.pictureBoxWaveLeft.EndPosition = 0;
            this.pictureBoxWaveLeft.MaxAmplitude = 0F;
            this.pictureBoxWaveLeft.Name = "pictureBoxWaveLeft";
            this.pictureBoxWaveLeft.StartPosition = 0;
            this.pictureBoxWaveLeft.TabStop = false;
            this.pictureBoxWaveLeft.ZoomOutExponent = 0;
            // 
            // pictureBoxWaveSummary
            // 
            resources.ApplyResources(this.pictureBoxWaveSummary, "pictureBoxWaveSummary");
            this.pictureBoxWaveSummary.BackColor = System.Drawing.Color.Black;
            this.pictureBoxWaveSummary.Buffer = new float[0];
            this.pictureBoxWaveSummary.CursorPosition = 0;
            this.pictureBoxWaveSummary.EndPosition = 0;
            this.pictureBoxWaveSummary.Name = "pictureBoxWaveSummary";
            this.pictureBoxWaveSummary.StartPosition = 0;
            this.pictureBoxWaveSummary.TabStop = false;
            this.pictureBoxWaveSummary.SectionStartChanged += new System.EventHandler(this.pictureBoxWaveSummary_SectionStartChanged);
            this.pictureBoxWaveSummary.SectionEndChanged += new System.EventHandler(this.pictureBoxWaveSummary_SectionEndChanged);
            // 
            // nudPosition
            // 
            resources.ApplyResources(this.nudPosition, "nudPosition");
            this.nudPosition.Name = "nudPosition";
            this.nudPosition.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudPosition.ValueChanged += new System.EventHandler(this.nudPosition_ValueChanged);
            // 
            // FormMain
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxAddSuffix);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxZoom);
            this.Controls.Add(this.buttonSaveAs);
            this.Controls.Add(this.buttonListen);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.nudPosition);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.groupBoxLoop);
            this.Controls.Add(this.groupBoxSection);
            this.Controls.Add(this.menuStrip);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "FormMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.groupBoxLoop.ResumeLayout(false);
            this.groupBoxLoop.PerformLayout();
            this.groupBoxSection.ResumeLayout(false);
            this.groupBoxSection.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaveRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaveLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaveSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPosition)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBoxLoop;
        private System.Windows.Forms.RadioButton radioButtonAlternate;
        private System.Windows.Forms.RadioButton radioButtonOrdinary;
        private System.Windows.Forms.GroupBox groupBoxSection;
        private System.Windows.Forms.RadioButton radioButtonEnd;
        private System.Windows.Forms.RadioButton radioButtonStart;
        private NumericUpDownPosition nudPosition;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private PictureBoxWaveDetail pictureBoxWaveRight;
        private PictureBoxWaveDetail pictureBoxWaveLeft;
        private PictureBoxWaveSummary pictureBoxWaveSummary;
        private System.Windows.Forms.Button buttonListen;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button buttonSaveAs;
        private System.Windows.Forms.ComboBox comboBoxZoom;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem japaneseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxAddSuffix;
    }
}
