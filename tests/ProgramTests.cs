using System;
using System.IO;
using SpecialGears.Example;
using TaleWorlds.Core;
using Xunit;

namespace SpecialGears.Tests
{
    // One class, since the program's console is shared.
    public class ProgramTests
    {
        // Runs the program as a person does: a gold amount, then one choice a line.
        private static string Run(int gold, string choices)
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader(choices));
            Program.Main(new[] { gold.ToString() });
            return output.ToString().Replace("\r", "");
        }

        [Fact]
        public void LoadShowsVersionOnMainMenu()
        {
            Assert.StartsWith("Special Gears [v1.13]\n", Run(0, ""));
        }

        [Fact]
        public void CampaignGetsTheThreeTownKeepOptionsInOrder()
        {
            Assert.EndsWith("\n1. Recruit 5 Veteran Guards (5000{GOLD_ICON})\n2. Recruit 10 Veteran Guards (10000{GOLD_ICON})\n3. Access the Kingdom Armoury\n", Run(10000, ""));
        }

        [Fact]
        public void OtherGameTypeGetsNoBehaviour()
        {
            Assert.Empty(Program.StartGame(Program.LoadModule(), new OtherGame(), 10000).Behaviors);
        }

        private class OtherGame : GameType
        {
        }
    }
}
