/*
 * Opens the local HTML help for the UI language. When that file is missing, it asks the user
 * whether to browse the given download page instead. Japanese UI cultures choose the ja folder and
 * Japanese text, and every other culture chooses en and English.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace Garveria.Common
{
    static class HelpManager
    {
        public static void ShowHelp(string downloadUrl)
        {
            // StartsWith matches both "ja" and regional names such as "ja-JP".
            var isJapanese = Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja");
            var messageText =
                isJapanese ?
                "ヘルプファイルが見つかりません。ヘルプが記載されているダウンロードページを表示しますか？" :
                "The help file was not found. Do you want to browse the download page containing help?" ;
            var captionText = isJapanese ? "確認" : "Confirm";

            // Example: an English UI looks for <startup folder>\help\en\index.html.
            var helpPath = Path.Combine(Application.StartupPath, "help");
            helpPath = Path.Combine(helpPath, isJapanese ? "ja" : "en");
            helpPath = Path.Combine(helpPath, "index.html");
            if (File.Exists(helpPath))
            {
                Process.Start(helpPath);
                return;
            }
            // The download page is opened only on Yes; No leaves nothing open.
            if (MessageBox.Show(messageText, captionText,
                 MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Process.Start(downloadUrl);
            }
        }
    }
}
