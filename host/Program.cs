// The start: plays Unity's part - loads scene 0 from the scene table, runs the frame loop, quits the way Unity quits.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        // dotnet run --project host [-- --seconds N]: N seconds of game time, else until stopped (Ctrl+C) or Application.Quit.
        public static int Main(string[] args)
        {
            float seconds = -1;
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "--seconds") seconds = float.Parse(args[i + 1], CultureInfo.InvariantCulture);
            bool stop = false;
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop = true; };

            Engine.Reset();
            Scenes.Install();
            Engine.LoadScene(Engine.SceneNames[0]);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!stop && !Engine.QuitRequested && (seconds < 0 || Time.realtimeSinceStartup < seconds - 1e-4f))
            {
                Engine.Step();
                // run forever at the game's pace; a bounded run goes as fast as it can
                if (seconds < 0 && Time.realtimeSinceStartup * 1000 > clock.ElapsedMilliseconds) Thread.Sleep((int)(Time.realtimeSinceStartup * 1000 - clock.ElapsedMilliseconds));
            }
            Engine.Quit();
            Debug.Log("[Host] quit after " + Time.frameCount + " frames, " + Time.realtimeSinceStartup.ToString("0.##", CultureInfo.InvariantCulture) + " s of game time");
            return 0;
        }
    }
}
