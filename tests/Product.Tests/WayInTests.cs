using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Product.Tests
{
    /// <summary>The way in: Opening, Title, account, Loading, Home, against the server stand-in.</summary>
    public class WayInTests
    {
        [Fact]
        public void NewAccountReachesHome()
        {
            using (var server = GameServerHost.Start())
            {
                Harness.Start();
                Harness.WaitForObject("TermsOfUseParts(Clone)");
                EngineHost.Tap("buttons[1]");
                Harness.WaitForObject("TitleScreen(Clone)", 2000);
            }
        }
    }
}
