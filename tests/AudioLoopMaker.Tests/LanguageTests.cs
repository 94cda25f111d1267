using System.Windows.Forms;
using Garveria.Common;
using Xunit;

namespace AudioLoopMaker.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void LanguageMenuItems_SwitchCultureAndChecksEvenWhenTheRelaunchIsDeclined()
        {
            Ui.FreshStart();
            using (var owner = new Form())
            using (var dialogs = new Dialogs(Dialogs.Click("No")))
            {
                var ja = new ToolStripMenuItem();
                var en = new ToolStripMenuItem { Checked = true };
                LanguageSettingManager.SetUpLanguageSettingToolStripMenuItems(owner, ja, en);
                owner.Show();

                // The relaunch is declined with No, yet the culture and checks still switch.
                ja.PerformClick();

                Assert.Single(dialogs.Captions);
                Assert.True(LanguageSettingManager.IsJapanese);
                Assert.True(ja.Checked);
                Assert.False(en.Checked);
                Assert.False(LanguageSettingManager.Relaunch);
                Assert.True(owner.Visible);
            }
            // Language state is static, so English is restored for other tests.
            LanguageSettingManager.Load("en");
        }
    }
}
