using System;
using System.Windows.Forms;

using Garveria.Common;

namespace AudioLoopMaker
{
    static class Program
    {
        /// <summary>
        /// Settings and the UI language are loaded before the window is made; a language change
        /// asks for a relaunch, done here once the window has closed.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Settings.Load();
            Settings.Upgrade();
            LanguageSettingManager.Load(Settings.Instance.Language);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain(args));

            if (LanguageSettingManager.Relaunch)
            {
                Application.Restart();
            }
        }
    }
}
