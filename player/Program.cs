// The player: builds a scene's root objects, runs frames and takes the user's actions typed on standard input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using StandIn;

namespace Player
{
    /// <summary>
    /// Runs the player as a console loop. Main takes the last --scene value, prepares Engine,
    /// builds the starting state with Start, and then handles at most one typed line per frame
    /// until quit is requested or input ends. A background thread copies Console.ReadLine lines
    /// into a BlockingCollection, so the loop waits at most Engine.FrameSleep milliseconds for a
    /// line and keeps running frames while nothing is typed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int scene = 0;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--scene")
                {
                    // int.Parse throws on a non-number before anything is built, and a later
                    // --scene overrides an earlier one.
                    scene = int.Parse(args[i + 1]);
                }
            }
            Engine.Echo = true;
            Engine.FrameSleep = 16;
            Engine.Reset();
            Start(scene);

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            while (!Engine.QuitRequested && !lines.IsCompleted)
            {
                string line;
                if (lines.TryTake(out line, Engine.FrameSleep))
                {
                    try
                    {
                        string output = Actions.Run(line);
                        if (output.Length > 0)
                        {
                            Console.WriteLine(output);
                        }
                    }
                    catch (Exception e)
                    {
                        // Usage errors (ArgumentException) print only their message, other
                        // exceptions print with their stack trace, and the loop goes on in both
                        // cases.
                        Console.WriteLine("error: " + (e is ArgumentException ? e.Message : e.ToString()));
                    }
                }
                Engine.Frame();
            }
            return 0;
        }

        // Starts at a scene: scene 0 runs one frame (paths and server settings), then N loads as the login loads it.
        public static void Start(int scene)
        {
            Scene0.Fill();
            Scene1.Fill();
            Scene2.Fill();
            Scene3.Fill();
            Prefabs.Fill();
            Engine.LoadScene(0);
            Engine.Frame();
            if (scene != 0)
            {
                // Any other scene is loaded through the same scene action as a typed line, after
                // scene 0 has had its frame.
                Actions.Run("scene " + scene);
            }
        }
    }
}
