using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using StandIn;
using UnityEngine;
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
            // No tool armed, as in a fresh program (a tool clicked in an earlier test stays armed in this static).
            Assets.Scripts.Comm.VirtualCCHelper.CmdType = Assets.Scripts.Comm.CommandType.None;
            seed?.Invoke();
            Player.Program.Start(scene);
            return folder;
        }

        // A stand-in server on a fresh folder; `hosts` sends the sign-in's address and every other host to it.
        public static StandInServer.Server Server(out string hosts)
        {
            var server = new StandInServer.Server(Path.Combine(Path.GetTempPath(), "cc-server-" + Guid.NewGuid().ToString("N"))).Start();
            hosts = "127.0.0.1:8089=" + server.Address + ",*=" + server.Address;
            return server;
        }

        // The sign-in's statics go back to their start values, as the next test's program starts.
        public static void SignOut()
        {
            VirtualCCHelper.Role = null;
            VirtualCCHelper.AgencyId = 0;
            VirtualCCHelper.IsFactoryUser = false;
            VirtualCCHelper.Access_token = string.Empty;
        }

        // The seeded shop account signs in at scene 0 on the default space and ends at the licence
        // check's "expired" notice; `scene N` then loads what lies behind it, with what the sign-in set.
        public static string SignIn(string hosts, Action seed = null)
        {
            string folder = Start(0, hosts, seed: () =>
            {
                PlayerPrefs.SetString("ServerIP", "127.0.0.1");
                PlayerPrefs.SetString("ServerName", "Wincc_zhucekongjian024");
                seed?.Invoke();
            });
            Do("type LoginBtn/User shop");
            Do("type LoginBtn/Password shop123");
            Do("click Login/LoginBtn");
            Assert.True(Until(() => UnityEngine.Object.FindObjectsOfType<IdentifyConfirmManager>().Any(p => p.label.text.Contains("当前账户已过期")), 60),
                string.Join("\n", Engine.Log));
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
