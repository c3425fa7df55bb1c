// The host's part: loads the module as the game does, starts a campaign and lets a person choose town keep options.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;
using TaleWorlds.ObjectSystem;

namespace SpecialGears.Example
{
    public static class Program
    {
        // Usage: GOLD, then one option number a line on standard input.
        public static void Main(string[] args)
        {
            // Hooks run in the game's order: load, main menu, then game start, so text the
            // main-menu hook prints comes before any menu.
            MBSubModuleBase module = LoadModule();
            module.OnSubModuleLoad();
            // The main menu.
            module.OnBeforeInitialModuleScreenSetAsRoot();
            // A missing or non-numeric args[0] throws here, after the module has loaded.
            CampaignGameStarter starter = StartGame(module, new Campaign(), int.Parse(args[0]));
            List<(GameMenuOption Option, MenuCallbackArgs Args)> shown = ShowTownKeep(starter);
            // The loop ends at end of input, so empty input just prints the first menu and stops.
            for (string line; (line = Console.ReadLine()) != null;)
            {
                // Numbers count only the options shown last time: if just the options with indexes
                // 0 and 2 are shown, 2 picks index 2.
                if (!int.TryParse(line, out int choice) || choice < 1 || choice > shown.Count)
                {
                    Console.WriteLine("No such option.");
                    continue;
                }
                (GameMenuOption option, MenuCallbackArgs menuArgs) = shown[choice - 1];
                // IsEnabled is what the condition set when the list was built; the same args then
                // go to the consequence.
                if (menuArgs.IsEnabled)
                {
                    option.Consequence(menuArgs);
                }
                else
                {
                    Console.WriteLine("That option is disabled.");
                }
                Console.WriteLine("Gold: " + Hero.MainHero.Gold);
                Console.WriteLine("Troops:");
                foreach (KeyValuePair<CharacterObject, int> troop in MobileParty.MainParty.MemberRoster)
                {
                    Console.WriteLine("  " + troop.Value + " " + troop.Key.Name);
                }
                // Conditions run again on fresh args, so options that depend on gold reflect what
                // the last consequence spent.
                shown = ShowTownKeep(starter);
            }
        }

        // Reads SubModule.xml, loads the game's data and then the module's, and creates the module's class.
        internal static MBSubModuleBase LoadModule()
        {
            string folder = AppContext.BaseDirectory;
            XElement module = XDocument.Load(Path.Combine(folder, "SubModule.xml")).Root;
            // A new manager drops objects of any earlier load; GetObject returns the first match,
            // so game items, read first, win over module objects with the same id.
            MBObjectManager.Instance = new MBObjectManager();
            MBObjectManager.Instance.LoadXml(Path.Combine(folder, "game_items.xml"));
            // Each path attribute names a file under ModuleData without its .xml extension; an
            // XmlName without one throws.
            foreach (XElement xmlName in module.Descendants("XmlName"))
            {
                MBObjectManager.Instance.LoadXml(Path.Combine(folder, "ModuleData", xmlName.Attribute("path").Value + ".xml"));
            }
            XElement subModule = module.Element("SubModules").Element("SubModule");
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, subModule.Element("DLLName").Attribute("value").Value));
            // The named type must derive from MBSubModuleBase and have a public parameterless
            // constructor, or creation or the cast throws.
            return (MBSubModuleBase)Activator.CreateInstance(assembly.GetType(subModule.Element("SubModuleClassType").Attribute("value").Value));
        }

        // Starts a game of the given type from a clean campaign: hero, party, town and listeners are new.
        internal static CampaignGameStarter StartGame(MBSubModuleBase module, GameType gameType, int gold)
        {
            // Statics are replaced each call, so games started one after another in one process
            // share no hero, party, town or listeners.
            Hero.MainHero = new Hero { Gold = gold };
            MobileParty.MainParty = new MobileParty();
            Settlement.CurrentSettlement = new Settlement { Town = new Town("Ravenhold") };
            CampaignEvents.OnSessionLaunchedEvent = new CampaignEvent<CampaignGameStarter>();
            CampaignGameStarter starter = new CampaignGameStarter();
            module.OnGameStart(new Game(gameType), starter);
            // RegisterEvents must run before the event fires below, since listeners added later
            // would miss its only firing here.
            foreach (CampaignBehaviorBase behavior in starter.Behaviors)
            {
                behavior.RegisterEvents();
            }
            CampaignEvents.OnSessionLaunchedEvent.Invoke(starter);
            return starter;
        }

        // Prints the town keep options in index order, numbered, and returns those shown with what their conditions set.
        private static List<(GameMenuOption Option, MenuCallbackArgs Args)> ShowTownKeep(CampaignGameStarter starter)
        {
            List<(GameMenuOption Option, MenuCallbackArgs Args)> shown = new List<(GameMenuOption Option, MenuCallbackArgs Args)>();
            // Options of other menus are skipped; OrderBy is stable, so options with equal indexes
            // keep the order they were added.
            foreach (GameMenuOption option in starter.MenuOptions.Where(option => option.MenuId == "town_keep").OrderBy(option => option.Index))
            {
                // Each option gets fresh args, enabled by default; a false condition hides the
                // option, while clearing IsEnabled only marks it disabled.
                MenuCallbackArgs args = new MenuCallbackArgs();
                if (option.Condition(args))
                {
                    shown.Add((option, args));
                    Console.WriteLine(shown.Count + ". " + option.Text + (args.IsEnabled ? "" : " (disabled)"));
                }
            }
            return shown;
        }
    }
}
