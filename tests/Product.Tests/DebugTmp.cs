using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Product.Tests
{
    public class DebugTmp
    {
        readonly ITestOutputHelper o;
        public DebugTmp(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Dbg()
        {
            GameServerHost.Log = null;
            using (var server = GameServerHost.Start())
            {
                Harness.Start();
                Harness.WaitForObject("TermsOfUseParts(Clone)");
                EngineHost.Tap("buttons[1]");
                Harness.WaitForObject("TitleScreen(Clone)", 2000);
                EngineHost.RunUntil(() => false, 60);
                var steps = (Environment.GetEnvironmentVariable("DBG_STEPS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries);
                foreach (var s in steps)
                {
                    if (s.StartsWith("tap ")) EngineHost.Tap(s.Substring(4));
                    else if (s.StartsWith("wait ")) Harness.WaitForObject(s.Substring(5), 3000);
                    else if (s.StartsWith("frames ")) EngineHost.RunUntil(() => false, int.Parse(s.Substring(7)));
                }
                o.WriteLine(EngineHost.Tree());
                var all = (System.Collections.Generic.List<GameObject>)typeof(GameObject).Assembly.GetType("UnityEngine.World").GetMethod("AllObjects", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
                foreach (var g in all.Where(g => g.name.Contains("Screen(Clone)"))) o.WriteLine("OBJ " + g.name + " active=" + g.activeSelf + " parent=" + g.transform.parent?.name);
                o.WriteLine(string.Join("\n", EngineHost.LogLines.Where(l => !l.StartsWith("[Android]") && !l.StartsWith("[LogNCrash]")).Take(60)));
                o.WriteLine("REQ " + string.Join(" ", server.World.RequestLog));
            }
        }
    }
}
