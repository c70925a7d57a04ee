// Stand-in for the game's server: the console entry. `dotnet run --project stubs/GameServer`
// starts it on http://127.0.0.1:80/ and serves until Ctrl+C / SIGTERM (or `quit`).
// Options: --master PATH (default data/master.sql), --prefix URL, --skip-tutorial (new accounts
// have ended the tutorial instead of starting it; --tutorial, the default, starts it).
// Commands on standard input: maintenance MESSAGE | open | notice TITLE | accounts | quit.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Unknown arguments print usage and return 2. After starting the host and setting whether new
    /// accounts end the tutorial, Main blocks on one event that Ctrl+C, SIGTERM and the quit
    /// command each set, then returns 0. Standard input is read on a background thread, so it
    /// cannot keep the process alive.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string master = null, prefix = GameServerHost.DefaultPrefix;
            var tutorial = true;
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--master": master = args[++i]; break;
                    case "--prefix": prefix = args[++i]; break;
                    case "--tutorial": tutorial = true; break;
                    case "--skip-tutorial": tutorial = false; break;
                    default: Console.Error.WriteLine("usage: GameServer [--master PATH] [--prefix URL] [--tutorial|--skip-tutorial]"); return 2;
                }
            }

            using var server = GameServerHost.Start(master, prefix);
            server.World.NewAccountsEndTutorial = !tutorial;
            Console.Error.WriteLine("[server] listening on " + prefix + ": master version " + server.Master.Version + ", "
                + server.Master.Table("m_asset_bundle").Count + " bundles, " + server.Api.Paths.Count() + " API paths");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
            using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });
            new Thread(() =>
            {
                string line;
                while (!stop.IsSet && (line = Console.In.ReadLine()) != null)
                {
                    var parts = line.Trim().Split(' ', 2);
                    switch (parts[0])
                    {
                        case "quit": stop.Set(); break;
                        case "maintenance": server.World.MaintenanceMessage = parts.Length > 1 ? parts[1] : "Under maintenance."; break;
                        case "open": server.World.MaintenanceMessage = null; break;
                        case "notice": server.World.AddNotification(parts.Length > 1 ? parts[1] : "Notice", parts.Length > 1 ? parts[1] : "Notice"); break;
                        case "accounts":
                            foreach (var a in server.World.Accounts)
                            {
                                Console.WriteLine(a.UserId + " " + a.Name + " lv" + a.Level + " money " + a.Money + " coin " + a.Coin + " tutorial " + (a.IsEndTutorial ? "ended" : "running"));
                            }
                            break;
                    }
                }
            }) { IsBackground = true }.Start();

            stop.Wait();
            return 0;
        }
    }
}
