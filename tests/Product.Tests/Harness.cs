using System;
using System.IO;
using System.Linq;
using Product.DM;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Product.Tests
{
    /// <summary>Starts the program as the Player does, in a fresh data folder, and drives it.</summary>
    public static class Harness
    {
        public static string Start(string dataFolder = null)
        {
            dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "product-tests-" + Guid.NewGuid().ToString("N"));
            AppConfig.Env = AppConfig.EnvEnum.local;
            EngineHost.LogWriter = null;
            EngineHost.Start(dataFolder);
            EngineHost.LoadScene("Opening");
            return dataFolder;
        }

        public static bool Shows(string text)
        {
            return EngineHost.Texts().Any(t => t.Contains(text));
        }

        /// <summary>Runs frames until the screen shows <paramref name="text"/>; fails the test if it never does.</summary>
        public static void WaitFor(string text, int maxFrames = 3000)
        {
            if (!EngineHost.RunUntil(() => Shows(text), maxFrames))
            {
                throw new Exception("screen never showed '" + text + "':\n" + EngineHost.Tree() + "\n" + string.Join("\n", EngineHost.LogLines.Reverse().Take(40).Reverse()));
            }
        }

        public static void WaitForObject(string path, int maxFrames = 3000)
        {
            if (!EngineHost.RunUntil(() => EngineHost.Find(path) != null, maxFrames))
            {
                throw new Exception("no object at '" + path + "':\n" + EngineHost.Tree() + "\n" + string.Join("\n", EngineHost.LogLines.Reverse().Take(40).Reverse()));
            }
        }
    }
}
