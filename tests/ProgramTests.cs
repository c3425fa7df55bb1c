/*
 * Drives the example host end to end by redirecting the console to a string, feeding choices as
 * standard input and comparing the printed text. Most tests go through Run, which calls
 * Program.Main with a gold amount. Two call LoadModule and StartGame directly to reach the game
 * type or the shop behaviour. The armoury test builds its expected stock from the mod's own
 * source.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using SpecialGears.Example;
using TaleWorlds.CampaignSystem;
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
            // Carriage returns are stripped so the expected strings can use \n on any platform.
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
            // With 10000 gold both recruit options are enabled, so neither carries the disabled
            // suffix.
            Assert.EndsWith("\n1. Recruit 5 Veteran Guards (5000{GOLD_ICON})\n2. Recruit 10 Veteran Guards (10000{GOLD_ICON})\n3. Access the Kingdom Armoury\n", Run(10000, ""));
        }

        [Fact]
        public void OtherGameTypeGetsNoBehaviour()
        {
            Assert.Empty(Program.StartGame(Program.LoadModule(), new OtherGame(), 10000).Behaviors);
        }

        [Fact]
        public void Recruit5PaysAndAddsFiveGuards()
        {
            string output = Run(6000, "1\n");
            // Paying 5000 from 6000 leaves 1000, below the 10000 that option 2 needs, so the
            // redrawn menu lists it disabled.
            Assert.Contains("You paid 5000 denars for 5 Veteran Guaurds.\nGold: 1000\nTroops:\n  5 Veteran Guard\n", output);
            Assert.Contains("2. Recruit 10 Veteran Guards (10000{GOLD_ICON}) (disabled)\n", output);
        }

        [Fact]
        public void Recruit10PaysAndAddsTenGuards()
        {
            Assert.Contains("You paid 10000 denars for 10 Veteran Guaurds.\nGold: 0\nTroops:\n  10 Veteran Guard\n", Run(10000, "2\n"));
        }

        [Fact]
        public void DisabledOptionRunsNothing()
        {
            // 6000 is short of 10000, so the refusal is printed, gold stays 6000, no troops are
            // listed and the menu follows.
            Assert.Contains("That option is disabled.\nGold: 6000\nTroops:\n1.", Run(6000, "2\n"));
        }

        // Gold can change between the menu and the click.
        [Fact]
        public void RecruitWithGoldShortPaysNothingAndAddsNoTroop()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            SpecialGears_Shop_Behaviour behaviour = (SpecialGears_Shop_Behaviour)Program.StartGame(Program.LoadModule(), new Campaign(), 9999).Behaviors[0];
            // 9999 is one short of the 10000 for ten guards, so this call refuses.
            behaviour.AddEliteCohort();
            Hero.MainHero.ChangeHeroGold(-5000);
            // After the 5000 taken above, 4999 is one short of the 5000 for five guards.
            behaviour.AddSimpleCohort();
            Assert.Equal("Not enough denars.\nNot enough denars.\n", output.ToString().Replace("\r", ""));
            Assert.Equal(4999, Hero.MainHero.Gold);
            Assert.Empty(MobileParty.MainParty.MemberRoster);
        }

        // The stock is read from the ids in the mod's code, in its order, each named from its id.
        [Fact]
        public void ArmouryTradesTenOfEachItemWithTheCurrentTown()
        {
            string code = File.ReadAllText(Path.Combine(TestsFolder(), "..", "src", "SpecialGears_Shop.cs"));
            // Each matched id becomes a display name: ks_ removed, underscores to spaces, then
            // title case, so an id ks_long_bow would expect "10 Long Bow".
            string[] stock = Regex.Matches(code, @"GetObject<ItemObject>\(""(\w+)""\)")
                .Select(id => "10 " + CultureInfo.InvariantCulture.TextInfo.ToTitleCase(id.Groups[1].Value.Replace("ks_", "").Replace('_', ' ')))
                .ToArray();
            Assert.Equal(46, stock.Length);
            Assert.Contains("\nTrade with Ravenhold\n" + string.Join("\n", stock) + "\nGold: 0\n", Run(0, "3\n"));
        }

        private static string TestsFolder([CallerFilePath] string path = "")
        {
            // CallerFilePath is filled in at compile time, so this is the folder of the test
            // source, not of the running binary.
            return Path.GetDirectoryName(path);
        }

        private class OtherGame : GameType
        {
        }
    }
}
