/*
 * Sets the current thread's UI culture to Japanese or English and wires a pair of menu items to
 * switch between them. Every entry point reduces a name to "ja" when it starts with "ja" and to
 * "en" otherwise, so "ja-JP" gives "ja" and "fr-FR" gives "en". Load with no argument reads the
 * name from Language.txt under AppDataPath.CurrentVersion. Switching from the menu changes the
 * culture, asks whether to relaunch, and on yes sets Relaunch and closes the owner form.
 */
using System;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Garveria.Common
{
	static class LanguageSettingManager
	{
		static readonly string path = Path.Combine(AppDataPath.CurrentVersion, "Language.txt");
		static string language = string.Empty;
		static bool languageChanged = false;

		public static bool Relaunch
		{
			get { return languageChanged; }
			set { languageChanged = value; }
		}

		public static bool IsJapanese
		{
			get
			{
				return Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja");
			}
		}

		public static string CurrentLanguage
		{
			get
			{
				return Thread.CurrentThread.CurrentUICulture.Name;
			}
		}

		public static void Load()
		{
			try
			{
				language = File.ReadAllText(path);
			}
			catch
			{
				// Any read failure, such as a missing file, falls back to the culture the thread
				// already has.
				language = Thread.CurrentThread.CurrentUICulture.Name;
			}

			if (language.StartsWith("ja"))
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja");
			}
			else
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
			}
		}


		public static void Load(string language)
		{
			// Null or empty keeps the thread's own culture, still narrowed to "ja" or "en".
			if (string.IsNullOrEmpty(language))
			{
				if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ja"))
				{
					Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja");
				}
				else
				{
					Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
				}
				return;
			}

			if (language.StartsWith("ja"))
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja");
			}
			else
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
			}
		}

		public static void Save(string language)
		{
			if (language.StartsWith("ja"))
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja");
			}
			else
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
			}
		}

		public static void SetUpLanguageSettingToolStripMenuItems(Form owner, ToolStripMenuItem ja, ToolStripMenuItem en)
		{
			// When the culture is not Japanese, both check states are left unchanged.
			if (IsJapanese)
			{
				ja.Checked = true;
				en.Checked = false;
			}

			ja.Click += (s, e) =>
			{
				// Clicking an already checked item skips the culture change and the prompt; either
				// way the check marks end up on this item.
				if (!ja.Checked)
				{
					Save("ja");
					if (MessageBox.Show(Resources.MessegeReLaunchApp, Resources.TextConfirm, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						LanguageSettingManager.Relaunch = true;
						owner.Close();
					}
				}
				ja.Checked = true;
				en.Checked = false;
			};

			en.Click += (s, e) =>
			{
				if (!en.Checked)
				{
					Save("en");
					if (MessageBox.Show(Resources.MessegeReLaunchApp, Resources.TextConfirm, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						LanguageSettingManager.Relaunch = true;
						owner.Close();
					}
				}
				ja.Checked = false;
				en.Checked = true;
			};
		}
	}
}
