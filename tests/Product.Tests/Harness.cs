using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using GameServer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Product.Tests
{
    /// <summary>
    /// Starts the program as the Player does, in a fresh data folder, and drives it. Each start loads the
    /// game and the engine stand-in afresh, as a new process would, so no static state carries over.
    /// </summary>
    public static class Harness
    {
        static readonly string[] GameAssemblies = { "Product", "UnityEngine", "GoKit", "LogNCrash" };

        sealed class GameContext : AssemblyLoadContext
        {
            public GameContext() : base("game", isCollectible: true) { }

            protected override Assembly Load(AssemblyName name)
            {
                return GameAssemblies.Contains(name.Name)
                    ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"))
                    : null;
            }
        }

        static GameContext context;
        static Type host;

        static object Call(string method, params object[] args)
        {
            try
            {
                return host.GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Starts the game (env local) in <paramref name="dataFolder"/>, or a new one; returns the folder.</summary>
        public static string Start(string dataFolder = null)
        {
            dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "product-tests-" + Guid.NewGuid().ToString("N"));
            context?.Unload();
            context = new GameContext();
            var product = context.LoadFromAssemblyName(new AssemblyName("Product"));
            var config = product.GetType("Product.DM.AppConfig");
            config.GetField("Env").SetValue(null, Enum.Parse(config.GetNestedType("EnvEnum"), "local"));
            host = context.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.EngineHost");
            host.GetProperty("LogWriter").SetValue(null, null);
            Call("Start", dataFolder);
            Call("LoadScene", "Opening");
            return dataFolder;
        }

        public static void Tap(string path) { Call("Tap", path); }
        public static void Type(string path, string text) { Call("Type", path, text); }
        public static void Drag(string path, float dx, float dy) { Call("Drag", path, dx, dy); }
        public static void Hold(string path, int frames) { Call("Hold", path, frames); }
        public static void Drop(string path, string target) { Call("Drop", path, target); }
        public static void Event(string path, string method) { Call("Event", path, method); }
        public static void Frames(int count) { Call("Frames", count); }
        public static void Quit() { Call("Quit"); }
        public static void Pause(bool paused) { Call("Pause", paused); }
        public static string Tree() { return (string)Call("Tree"); }
        public static string[] Texts() { return (string[])Call("Texts"); }
        public static string[] Log() { return (string[])host.GetProperty("LogLines").GetValue(null); }
        public static bool Exists(string path) { return Describe(path) != null; }

        /// <summary>What the screen shows of the object at <paramref name="path"/> (its text, its sprite); null when it is not on screen.</summary>
        public static string Describe(string path) { return (string)Call("Describe", path); }

        public static bool RunUntil(Func<bool> done, int maxFrames) { return (bool)Call("RunUntil", done, maxFrames); }

        public static bool Shows(string text) { return Texts().Any(t => t.Contains(text)); }

        static Exception Failure(string what)
        {
            return new Exception(what + ":\n" + Tree() + "\n" + string.Join("\n", Log().Reverse().Take(40).Reverse()));
        }

        /// <summary>Runs frames until the screen shows <paramref name="text"/>; fails the test if it never does.</summary>
        public static void WaitFor(string text, int maxFrames = 3000)
        {
            if (!RunUntil(() => Shows(text), maxFrames)) { throw Failure("screen never showed '" + text + "'"); }
        }

        public static void WaitForObject(string path, int maxFrames = 3000)
        {
            if (!RunUntil(() => Exists(path), maxFrames)) { throw Failure("no object at '" + path + "'"); }
        }

        /// <summary>Starts the server stand-in with its log off, its new accounts past the tutorial or not (and past the easy
        /// tutorials but Home's and the Gacha's). Dispose to stop.</summary>
        public static Server StartServer(bool newAccountsEndTutorial)
        {
            GameServerHost.Log = null;
            var server = GameServerHost.Start();
            server.World.NewAccountsEndTutorial = newAccountsEndTutorial;
            // Easy tutorials other than Home's and the Gacha's are ended, so a test sees only those it asks for.
            server.World.NewAccountsEndedEasyTutorials.UnionWith(Enum.GetValues<Product.DM.EasyTutorialType>()
                .Where(t => t != Product.DM.EasyTutorialType.Home && t != Product.DM.EasyTutorialType.Gacha));
            return server;
        }

        /// <summary>Starts the game in a new data folder and runs it first to Home; returns the folder.</summary>
        public static string StartToHome()
        {
            var dataFolder = Start();
            FirstRunToHome();
            return dataFolder;
        }

        /// <summary>A first run from the terms to Home: agree, tap the title, confirm the first download.</summary>
        public static void FirstRunToHome()
        {
            FirstRunPastDownload();
            WaitForObject("HeaderParts(Clone)");
        }

        /// <summary>A first run from the terms to the new account's first tutorial scene.</summary>
        public static void FirstRunToTutorial()
        {
            FirstRunPastDownload();
            WaitForObject("StoryScreen(Clone)");
        }

        /// <summary>Agrees to the terms, taps the title and confirms the first download.</summary>
        static void FirstRunPastDownload()
        {
            WaitForObject("TermsOfUseParts(Clone)");
            Tap("buttons[1]");
            TapTitle();
            WaitFor("Download");
            Tap("buttons[1]");
        }

        /// <summary>Waits for the object at <paramref name="path"/>, then for the loading cover to go, then 30 frames more.</summary>
        public static void WaitForLoaded(string path)
        {
            WaitForObject(path);
            RunUntil(() => !Exists("SceneLoadingParts(Clone)"), 600);
            Frames(30);
        }

        /// <summary>Pages through the easy tutorial shown and closes it.</summary>
        public static void CloseEasyTutorial()
        {
            WaitForObject("EasyTutorialParts(Clone)");
            for (var i = 0; i < 10 && !Exists("EasyTutorialParts(Clone)/closeGroup/close"); i++)
            {
                Tap("EasyTutorialParts(Clone)/nextGroup/next");
                Frames(30);
            }
            Tap("EasyTutorialParts(Clone)/closeGroup/close");
            Frames(60);
        }

        /// <summary>Waits for the battle's HUD and for its opening to play out (and its easy tutorial, in the tutorial quest).</summary>
        public static void WaitForBattle()
        {
            WaitForObject("QuestHudParts(Clone)");
            RunUntil(() => false, 300);
            if (Exists("EasyTutorialParts(Clone)")) { CloseEasyTutorial(); }
        }

        /// <summary>One battle turn: attack mode, then the hand's first three cards (left to right: no cross points;
        /// right to left, crossing: three).</summary>
        public static void AttackTurn(bool crossing = false)
        {
            Tap("attackButtonComponent");
            RunUntil(() => false, 60);
            if (Exists("EasyTutorialParts(Clone)")) { CloseEasyTutorial(); }
            foreach (var card in crossing ? new[] { 3, 4, 5 } : new[] { 5, 4, 3 })
            {
                Tap("cardParent/QuestEjectedCardParts(Clone)#" + card + "/buttonGroup/button");
                RunUntil(() => false, 30);
            }
        }

        /// <summary>Attack turns until the battle's result (its experience part) is up.</summary>
        public static void WinBattle()
        {
            WaitForBattle();
            for (var turn = 0; turn < 10 && !Exists("QuestResultExpParts(Clone)"); turn++)
            {
                AttackTurn();
                RunUntil(() => Exists("QuestResultExpParts(Clone)") || Exists("EasyTutorialParts(Clone)"), 600);
                if (Exists("EasyTutorialParts(Clone)")) { CloseEasyTutorial(); }
            }
            WaitForObject("QuestResultExpParts(Clone)");
        }

        /// <summary>Opens the battle's menu (it lists the deck's students) and taps its give-up button.</summary>
        public static void TapGiveUpInBattleMenu()
        {
            WaitForBattle();
            Tap("menuButton");
            WaitForObject("QuestMenuStudentParts(Clone)");
            Frames(30);
            Tap("QuestMenuStudentParts(Clone)/giveupButtonGroup/giveupButton");
        }

        /// <summary>Waits for the title screen to be up and taps it to start.</summary>
        public static void TapTitle()
        {
            WaitFor("Ver. ");
            RunUntil(() => !Exists("SceneLoadingParts(Clone)"), 300);
            Tap("TitleScreen(Clone)");
        }
    }
}
