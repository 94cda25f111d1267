using System;
using System.Windows.Forms;

namespace Garveria.Common.UpdateChecker
{
	/// <summary>
	/// Tells of a newer version, with its change log in the UI language.
	/// </summary>
	partial class UpdateNotificationForm : Form
	{
		readonly UpdateInfo updateInfo = new UpdateInfo();

		/// <summary>
		/// Raised once the update information has been read and shown in the form.
		/// </summary>
		public event EventHandler OnUpdateInfoLoad = (a, b) => { };

		public UpdateNotificationForm()
		{
			InitializeComponent();

			updateInfo.OnUpdateInfoLoad += (s, e) =>
			{
				this.labelMessage.Text = Resources.TextNewerVersionIsAvailable;
				this.labelVersion.Text = updateInfo.LatestAppVersion;
				this.textBoxChangelog.Text = updateInfo.LatestChangelogMap[LanguageSettingManager.IsJapanese ? "ja" : "en"];
				OnUpdateInfoLoad(this, EventArgs.Empty);
			};
		}

		public bool DoNotShowAgain
		{
			get { return checkBoxDoNotShowAgain.Checked; }
			set { checkBoxDoNotShowAgain.Checked = value; }
		}

		public bool IsLatest
		{
			get { return updateInfo.IsLatest; }
		}

		public void LoadUpdateInfoAsync(string versionInfoUrl)
		{
			updateInfo.LoadUpdateInfoAsync(versionInfoUrl);
		}
	}
}
