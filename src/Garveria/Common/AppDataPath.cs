using System;
using System.Linq;

namespace Garveria.Common
{
    /// <summary>
    /// Helps to find AppData Path
    /// </summary>
    static class AppDataPath
    {
        public static string CurrentVersion
        {
            get { return System.Windows.Forms.Application.UserAppDataPath; }
        }

        public static string PreviousVersion
        {
            get
            {
                // Every sibling folder under the same parent is listed by name, one per version.
                var dirs = System.IO.
                    Directory.
                    GetDirectories(System.IO.Path.Combine(CurrentVersion, "..\\")).
                    Select(d => System.IO.Path.GetFileName(d)).
                    ToList();
                // Ordering is by ordinal string comparison, not by numeric version.
                dirs.Sort();
                var currentDirName = System.IO.Path.GetFileName(CurrentVersion);
                var index = dirs.IndexOf(currentDirName);
                // If there is no earlier folder, or the current one is missing, the current path
                // is returned.
                return
                    index <= 0 ?
                    CurrentVersion :
                    System.IO.Path.Combine(
                        new System.IO.DirectoryInfo(
                            System.IO.Path.Combine(CurrentVersion, "..\\")).FullName,
                        dirs[index - 1]);
            }
        }
    }
}
