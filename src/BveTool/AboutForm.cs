using System;
using System.Windows.Forms;

namespace BveTool
{
    /// <summary>
    /// Shows the product name, its version and the licence text.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the form modal over owner. A non-null additionalText is shown under the licence.
        /// </summary>
        public void ShowVersionInfoWithLicense(IWin32Window owner, string license, string additionalText)
        {
            this.labelProductName.Text = Application.ProductName;
            this.labelVersion.Text = Application.ProductVersion;
            this.textBoxLicense.Text = additionalText == null ?
                license :
                license + Environment.NewLine + Environment.NewLine + additionalText;

            this.ShowDialog(owner);
        }
    }
}
