using System;
using System.IO;
using StandIn;
using Xunit;

// One engine a process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Starts the player in-process at a scene with a fresh data folder and PlayerPrefs file, and runs its actions.
    public static class Play
    {
        // Answers the data folder. `hosts` is CC_HOSTS; `seed` runs before the first scene (PlayerPrefs, files).
        public static string Start(int scene, string hosts = null, bool offline = false, Action seed = null)
        {
            Engine.Reset();
            string folder = Path.Combine(Path.GetTempPath(), "cc-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Settings.DataPath = folder;
            Settings.PrefsPath = Path.Combine(folder, "PlayerPrefs.json");
            Settings.Hosts = hosts;
            Settings.Offline = offline;
            Settings.Webcam = null;
            seed?.Invoke();
            Player.Program.Start(scene);
            return folder;
        }

        public static string Do(string action)
        {
            return Player.Actions.Run(action);
        }

        // Frames run ahead of the clock, and the server answers in real time: both the frames' and the clock's seconds pass.
        public static bool Until(Func<bool> condition, float seconds = 5)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!Engine.RunUntil(condition, seconds))
            {
                if (clock.Elapsed.TotalSeconds >= seconds)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
