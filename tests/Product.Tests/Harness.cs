using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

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
                throw e.InnerException;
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

        /// <summary>A first run from the terms to Home: agree, tap the title, confirm the first download.</summary>
        public static void FirstRunToHome()
        {
            WaitForObject("TermsOfUseParts(Clone)");
            Tap("buttons[1]");
            TapTitle();
            WaitFor("Download");
            Tap("buttons[1]");
            WaitForObject("HeaderParts(Clone)");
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
