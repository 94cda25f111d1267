/*
 * Finds the per-user application data folder for the running version and the folder of the version
 * before it. PreviousVersion lists the sibling folders under the parent of CurrentVersion and
 * sorts them by version. It then returns the one just before the current folder's name, or
 * CurrentVersion itself when there is nothing earlier.
 */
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
                // The parent is reached by combining with "..\\", and only the folder names are
                // kept so they can be compared with the current folder's name.
                var dirs = System.IO.
                    Directory.
                    GetDirectories(System.IO.Path.Combine(CurrentVersion, "..\\")).
                    Select(d => System.IO.Path.GetFileName(d)).
                    ToList();
                // Ordering is by version number, so 0.9.0 comes before 0.10.0; a name that is not
                // a version counts as 0.0.
                dirs = dirs.OrderBy(d => Version.TryParse(d, out var version) ? version : new Version()).ToList();
                var currentDirName = System.IO.Path.GetFileName(CurrentVersion);
                var index = dirs.IndexOf(currentDirName);
                // Example: siblings 0.9.0, 0.10.0 and 1.0.0 with current 1.0.0 give index 2, so
                // 0.10.0 is returned; index 0, or -1 when the name is absent, returns the current
                // path.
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
