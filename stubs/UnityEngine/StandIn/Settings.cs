// Stand-in machinery (not Unity's): the player's settings, read from the environment when the engine resets.
using System;
using System.IO;

namespace StandIn
{
    public static class Settings
    {
        private static string _dataPath;
        private static string _prefsPath;

        // CC_DATA: the data folder (persistentDataPath; dataPath is <it>/CC_Data).
        public static string DataPath
        {
            get { return _dataPath; }
            set { _dataPath = Path.GetFullPath(value).Replace('\\', '/'); }
        }

        // CC_PREFS: the PlayerPrefs file (default <DataPath>/PlayerPrefs.json).
        public static string PrefsPath
        {
            get { return _prefsPath ?? DataPath + "/PlayerPrefs.json"; }
            set { _prefsPath = value == null ? null : Path.GetFullPath(value); }
        }

        // CC_OFFLINE=1: the device has no network.
        public static bool Offline { get; set; }

        // CC_HOSTS: host map of the shared HTTP helper, `name[:port]=127.0.0.1:port,...`.
        public static string Hosts { get; set; }

        // CC_WEBCAM: the image file that the one camera device shows (no device when unset).
        public static string Webcam { get; set; }

        public static void Load()
        {
            DataPath = Env("CC_DATA") ?? "ccdata";
            PrefsPath = Env("CC_PREFS");
            Offline = Env("CC_OFFLINE") == "1";
            Hosts = Env("CC_HOSTS");
            Webcam = Env("CC_WEBCAM");
        }

        private static string Env(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
