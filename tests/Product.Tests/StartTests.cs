using System.Linq;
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
            Assert.Contains(Harness.Log(), l => l.StartsWith("[LogNCrash]"));
            Assert.Contains(Harness.Log(), l => l.StartsWith("[Android]"));

            Harness.Tap("buttons[0]");
            Assert.True(Harness.RunUntil(() => !Harness.Shows("通信エラー"), 300));
            Harness.WaitFor("通信エラー");
        }
    }
}
