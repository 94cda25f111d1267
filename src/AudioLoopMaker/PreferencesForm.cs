using System;
using System.Windows.Forms;

namespace AudioLoopMaker
{
    /// <summary>
    /// Edits the preferences that no control of the main window edits; only OK stores them.
    /// </summary>
    public partial class PreferencesForm : Form
    {
        public PreferencesForm()
        {
            InitializeComponent();

            this.checkBoxShowFileNameInTitle.Checked = Settings.Instance.Preferences.ShowFileNameInTitle;
            this.checkBoxNotifyUpdate.Checked = Settings.Instance.Preferences.NotifyUpdate;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Settings.Instance.Preferences.ShowFileNameInTitle = this.checkBoxShowFileNameInTitle.Checked;
            Settings.Instance.Preferences.NotifyUpdate = this.checkBoxNotifyUpdate.Checked;
        }
    }
}
