namespace Garveria.Common.UpdateChecker
{
	partial class UpdateNotificationForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateNotificationForm));
			this.labelMessage = new System.Windows.Forms.Label();
			this.labelVersionCaption = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.textBoxChangelog = new System.Windows.Forms.TextBox();
			this.checkBoxDoNotShowAgain = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			resources.ApplyResources(this.labelMessage, "labelMessage");
			this.labelMessage.Name = "labelMessage";
			// 
			// labelVersionCaption
			// 
			resources.ApplyResources(this.labelVersionCaption, "labelVersionCaption");
			this.labelVersionCaption.Name = "labelVersionCaption";
			// 
			// labelVersion
			// 
			resources.ApplyResources(this.labelVersion, "labelVersion");
			this.labelVersion.Name = "labelVersion";
			// 
			// textBoxChangelog
			// 
			resources.ApplyResources(this.textBoxChangelog, "textBoxChangelog");
			this.textBoxChangelog.Multiline = true;
			this.textBoxChangelog.Name = "textBoxChangelog";
			this.textBoxChangelog.ReadOnly = true;
			this.textBoxChangelog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// checkBoxDoNotShowAgain
			// 
			resources.ApplyResources(this.checkBoxDoNotShowAgain, "checkBoxDoNotShowAgain");
			this.checkBoxDoNotShowAgain.Name = "checkBoxDoNotShowAgain";
			this.checkBoxDoNotShowAgain.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// UpdateNotificationForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxDoNotShowAgain);
			this.Controls.Add(this.textBoxChangelog);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelVersionCaption);
			this.Controls.Add(this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateNotificationForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Label labelVersionCaption;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.TextBox textBoxChangelog;
		private System.Windows.Forms.CheckBox checkBoxDoNotShowAgain;
		private System.Windows.Forms.Button buttonOK;
	}
}
