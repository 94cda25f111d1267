/*
 * Holds the application's persisted settings as one shared instance, read from and written to an
 * XML file in the current version's app-data folder. Load replaces the shared instance with the
 * deserialized file, or with defaults if reading fails. Save writes the instance back and ignores
 * any error. Upgrade moves every file from the previous version's folder into the current one,
 * reloads, and marks the result as upgraded. It does not call Save, so a later Save is needed for
 * the flag to reach disk.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using Garveria.Common;
using Garveria.Wave;

namespace AudioLoopMaker
{
    public sealed class Settings
    {
        static Settings instance = new Settings();
        public static Settings Instance
        {
            get { return instance; }
        }

        public bool Upgraded { get; set; }
        public string Language { get; set; }


        Preferences preferences = new Preferences();
        public Preferences Preferences
        {
            get { return preferences; }
            set
            {
                // Null is replaced with defaults, so callers never see a null Preferences.
                preferences = value ?? new Preferences();
            }
        }

        WaveViewOptions waveViewOptions = new WaveViewOptions();
        public WaveViewOptions WaveViewOptions
        {
            get { return waveViewOptions; }
            set
            {
                waveViewOptions = value ?? new WaveViewOptions();
            }
        }

        Settings() { }

        public static void Load()
        {
            try
            {
                var serializer = new XmlSerializer(typeof(Settings));
                using (var sr = new StreamReader(Path.Combine(AppDataPath.CurrentVersion, "Settings.xml")))
                {
                    instance = (Settings)serializer.Deserialize(sr);
                }
            }
            catch (Exception)
            {
                // Any read or parse failure, including a missing file, resets to a fresh default
                // instance.
                instance = new Settings();
            }
        }
        public static void Save()
        {
            try
            {
                var serializer = new XmlSerializer(typeof(Settings));
                using (var sw = new StreamWriter(Path.Combine(AppDataPath.CurrentVersion, "Settings.xml")))
                {
                    serializer.Serialize(sw, instance);
                }
            }
            catch
            { }
        }
        public static void Upgrade()
        {
            // Runs only when no earlier upgrade was recorded and this version's folder differs
            // from the previous one.
            if (!Instance.Upgraded && AppDataPath.CurrentVersion != AppDataPath.PreviousVersion)
            {
                string[] prevFiles = Directory.GetFiles(AppDataPath.PreviousVersion);
                string[] newFiles = prevFiles.Select(p => Path.Combine(AppDataPath.CurrentVersion, Path.GetFileName(p))).ToArray();
                for (int i = 0; i < prevFiles.Length; i++)
                {
                    File.Move(prevFiles[i], newFiles[i]);
                }
                // The flag is set after Load has replaced the instance with the moved file's
                // contents, so it is saved with them.
                Load();
                Instance.Upgraded = true;
            }
        }
    }
}
