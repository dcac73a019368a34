// Stand-in for UnityEngine.Application, Debug, Time and Screen (Unity is not rebuilt): the desktop player's answers.
using System;
using StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17,
        LinuxEditor = 16
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// It is always WindowsPlayer, whatever machine runs it, while Unity reports the real
        /// platform.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsPlayer; }
        }

        /// <summary>
        /// It is always true, while Unity gives false in the Editor outside play mode.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static string dataPath
        {
            get { return Settings.DataPath + "/CC_Data"; }
        }

        public static string persistentDataPath
        {
            get { return Settings.DataPath; }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        public static NetworkReachability internetReachability
        {
            get { return Settings.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        // The URL's receiver is another program: the player prints it.
        public static void OpenURL(string url)
        {
            Engine.Print("OpenURL " + url);
        }

        /// <summary>
        /// This only sets Engine.QuitRequested, while Unity's Quit closes the player.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message == null ? "Null" : message.ToString());
        }

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        /// <summary>
        /// Warnings and errors become plain lines with a prefix, while Unity logs them at their own
        /// log type.
        /// </summary>
        public static void LogWarning(object message)
        {
            Log("Warning: " + message);
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Log("Error: " + message);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Log("Exception: " + exception);
        }
    }

    public static class Time
    {
        public static float time
        {
            get { return Engine.TimeNow; }
        }

        public static float deltaTime
        {
            get { return Engine.DeltaTime; }
        }

        public static float unscaledTime
        {
            get { return Engine.UnscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return Engine.UnscaledDelta; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float realtimeSinceStartup
        {
            get { return Engine.RealTime; }
        }

        public static int frameCount
        {
            get { return Engine.FrameCount; }
        }

        public static float timeScale
        {
            get { return Engine.TimeScale; }
            set { Engine.TimeScale = value; }
        }
    }

    public static class Screen
    {
        public static int width
        {
            // The screen is fixed at 1920x1080 and 96 dpi, while Unity reports the real display.
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }

        public static float dpi
        {
            get { return 96; }
        }
    }
}
