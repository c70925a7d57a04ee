using System.Linq;
using UnityEngine;
using Xunit;

namespace Product.Tests
{
    /// <summary>The program's start with no server: the connection error and the restart it offers.</summary>
    public class StartTests
    {
        [Fact]
        public void NoServerShowsConnectionErrorAndOkRestartsTheGame()
        {
            Harness.Start();
            Harness.WaitFor("通信エラー");
            Assert.Contains(EngineHost.LogLines, l => l.StartsWith("[LogNCrash]"));
            Assert.Contains(EngineHost.LogLines, l => l.StartsWith("[Android]"));

            EngineHost.Tap("buttons[0]");
            Assert.True(EngineHost.RunUntil(() => !Harness.Shows("通信エラー"), 300));
            Harness.WaitFor("通信エラー");
        }
    }
}
