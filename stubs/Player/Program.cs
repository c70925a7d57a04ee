// Stand-in for the Unity player: sets the environment a build would bake in, loads the first scene
// and runs frames (about 30 a second), reading the user's commands from standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using Product.DM;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var env = Environment.GetEnvironmentVariable("APP_ENV");
            if (!string.IsNullOrEmpty(env))
            {
                AppConfig.Env = (AppConfig.EnvEnum)Enum.Parse(typeof(AppConfig.EnvEnum), env);
            }
            EngineHost.Start(args.Length > 0 ? args[0] : ".player");
            EngineHost.LoadScene("Opening");

            var commands = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) { commands.Add(line); }
                commands.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();

            var clock = Stopwatch.StartNew();
            long frame = 0;
            while (true)
            {
                // A command is run before the frame is stepped, so each line takes one 30-a-second
                // frame; a Unity player takes no commands from standard input.
                if (commands.TryTake(out var command))
                {
                    if (!Run(command.Trim())) { break; }
                }
                else if (commands.IsCompleted)
                {
                    // Standard input has ended and every queued command has run, so the player
                    // quits; a Unity player does not stop when its input ends.
                    break;
                }
                EngineHost.Frame();
                frame++;
                var wait = frame * 1000 / 30 - clock.ElapsedMilliseconds;
                if (wait > 0) { Thread.Sleep((int)wait); }
            }
            EngineHost.Quit();
            return 0;
        }

        /// <summary>Runs one command; false on quit.</summary>
        static bool Run(string command)
        {
            if (command.Length == 0) { return true; }
            var parts = command.Split(new[] { ' ' }, 2);
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            try
            {
                switch (parts[0])
                {
                    case "quit":
                        return false;
                    case "frames":
                        EngineHost.Frames(int.Parse(rest));
                        break;
                    case "tree":
                        Console.Out.Write(EngineHost.Tree());
                        Console.Out.Flush();
                        break;
                    case "tap":
                        EngineHost.Tap(rest);
                        break;
                    case "type":
                        var typed = rest.Split(new[] { ' ' }, 2);
                        EngineHost.Type(typed[0], typed.Length > 1 ? typed[1] : "");
                        break;
                    case "drag":
                        var d = rest.Split(' ');
                        EngineHost.Drag(d[0], float.Parse(d[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(d[2], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "hold":
                        var held = rest.Split(' ');
                        EngineHost.Hold(held[0], int.Parse(held[1]));
                        break;
                    case "drop":
                        var dropped = rest.Split(' ');
                        EngineHost.Drop(dropped[0], dropped[1]);
                        break;
                    case "event":
                        var ev = rest.Split(' ');
                        EngineHost.Event(ev[0], ev[1]);
                        break;
                    default:
                        Console.Error.WriteLine("unknown command: " + parts[0] + " (frames N, tree, tap PATH, type PATH TEXT, drag PATH DX DY, hold PATH FRAMES, drop PATH TARGET, event PATH METHOD, quit)");
                        break;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(command + ": " + e.Message);
            }
            return true;
        }
    }
}
