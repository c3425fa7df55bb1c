/*
 * Adds a small shop to campaign towns: two options in the town keep menu spend gold to add veteran
 * guard troops to the player's party, and a third opens a trade screen stocked with a fixed list
 * of items. The module class shows a version message on the main menu and attaches the behaviour
 * only when a campaign starts. The behaviour listens for session launch and registers the menu
 * options there. Their click handlers call the purchase methods, which check the hero's gold,
 * deduct the cost and then add troops through AddTroopById. Nothing is saved: both prices are
 * fields set when the behaviour is constructed.
 */
using TaleWorlds.MountAndBlade;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.Core;
using TaleWorlds.ObjectSystem;

namespace SpecialGears
{
    //This is the main class, adds the shop behaviour in campaign games
    public class SpecialGears_Shop : MBSubModuleBase
    {
        /// <summary>
        /// Only defers to the base class; the module needs no setup at load time.
        /// </summary>
        protected override void OnSubModuleLoad()
        {
            base.OnSubModuleLoad();
        }

        protected override void OnBeforeInitialModuleScreenSetAsRoot()
        {
            base.OnBeforeInitialModuleScreenSetAsRoot();
            // Shown once when the main menu is prepared, so the player can see the mod is loaded
            // and which version it reports.
            InformationManager.DisplayMessage(new InformationMessage("Special Gears [v1.13]"));
        }

        /// <summary>
        /// Runs for every game type, but the shop is attached only to campaigns, because the keep
        /// menu and the party and gold APIs it uses belong to the campaign layer.
        /// </summary>
        protected override void OnGameStart(Game game, IGameStarter gameStarterObject)
        {
            if (game.GameType is Campaign)
            {
                // This cast is safe only inside the Campaign check: for a campaign, the starter
                // passed in is a CampaignGameStarter.
                CampaignGameStarter campaignGameStarter = (CampaignGameStarter)gameStarterObject;
                // A new behaviour instance is created per campaign start, so its cost fields reset
                // to their initial values each time.
                campaignGameStarter.AddBehavior(new SpecialGears_Shop_Behaviour());
            }
        }
    }

    //Actual shop behaviour
    public class SpecialGears_Shop_Behaviour : CampaignBehaviorBase
    {
        //Gold cost
        private int retinueCost = 5000;
        /// <summary>
        /// Prices in denars, read both by the menu conditions that grey out options and by the
        /// purchase methods that deduct gold; changing one number changes both.
        /// </summary>
        private int cohortCost = 10000;

        //Give troops
        public void AddTroopById(string id, int amount)
        {
            // Looks up the troop template by its string id and adds that many members to the
            // player's main party roster.
            MobileParty.MainParty.AddElementToMemberRoster(CharacterObject.Find(id), amount);
        }
        /// <summary>
        /// Grants 10 ks_veteran_guard to the main party; it does no gold check itself, so callers
        /// must charge first, as AddEliteCohort does.
        /// </summary>
        public void AddEliteImperialRetinue()
        {
            AddTroopById("ks_veteran_guard", 10);
            AddTroopById("", 0);
            AddTroopById("", 0);
            AddTroopById("", 0);
            AddTroopById("", 0);
            AddTroopById("", 0);
            AddTroopById("", 0);
            AddTroopById("", 0);
        }
        /// <summary>
        /// Grants 5 ks_veteran_guard with no payment of its own; AddSimpleCohort charges before
        /// calling it.
        /// </summary>
        public void AddImperialRetinue()
        {
            AddTroopById("ks_veteran_guard", 5);
            AddTroopById("", 0);
            AddTroopById("", 0);
            AddTroopById("", 0);
            AddTroopById("", 0);
            AddTroopById("", 0);
        }
        /// <summary>
        /// Charges cohortCost and then adds the 10-guard retinue. The gold check is repeated here
        /// even though the menu option is greyed out below the same amount, so the purchase never
        /// runs on too little gold if it is reached some other way.
        /// </summary>
        public void AddEliteCohort()
        {
            // With 12000 gold the test passes and the hero is left with 2000; with 9999 it fails
            // and only the warning is shown.
            if (Hero.MainHero.Gold >= cohortCost)
            {
                InformationManager.DisplayMessage(new InformationMessage("You paid 10000 denars for 10 Veteran Guaurds."));
                // Gold is taken before the troops are added, using the negative of the cost field.
                Hero.MainHero.ChangeHeroGold(-cohortCost);
                AddEliteImperialRetinue();

            }
            else
            {
                InformationManager.DisplayMessage(new InformationMessage("Not enough denars."));
            }
        }
        /// <summary>
        /// Same flow as AddEliteCohort but with retinueCost and the 5-guard retinue: check gold,
        /// show the message, deduct, add troops.
        /// </summary>
        public void AddSimpleCohort()
        {
            // Example: with 7000 gold this passes and leaves 2000, which is then too little for
            // the 10000 option.
            if (Hero.MainHero.Gold >= retinueCost)
            {
                InformationManager.DisplayMessage(new InformationMessage("You paid 5000 denars for 5 Veteran Guaurds."));
                Hero.MainHero.ChangeHeroGold(-retinueCost);
                AddImperialRetinue();
            }
            else
            {
                InformationManager.DisplayMessage(new InformationMessage("Not enough denars."));
            }
        }

        //Build menu options
        private void OnSessionLaunched(CampaignGameStarter campaignGameStarter)
        {
            // Adds an option to the town_keep menu. The first lambda runs when the menu is shown
            // and decides visibility and enabled state, the second runs on click, false marks it
            // as not a leave option, and 4 is its position in the list.
            campaignGameStarter.AddGameMenuOption(
                "town_keep",
                "town_enter_entr_option",
                "Recruit 5 Veteran Guards (5000{GOLD_ICON})",
                args =>
                {
                    args.optionLeaveType = GameMenuOption.LeaveType.Bribe;
                    // Returning true always shows the option; IsEnabled only greys it out when the
                    // hero has less than retinueCost gold.
                    args.IsEnabled = Hero.MainHero.Gold >= retinueCost;
                    return true;
                },
                args =>
                {
                    AddSimpleCohort();
                }, false, 4);

            // The 10-guard option, placed at index 5 so it is listed right after the 5-guard one,
            // with its enabled state tied to cohortCost.
            campaignGameStarter.AddGameMenuOption(
                "town_keep",
                "town_enter_entr_option",
                "Recruit 10 Veteran Guards (10000{GOLD_ICON})",
                args =>
                {
                    args.optionLeaveType = GameMenuOption.LeaveType.Bribe;
                    args.IsEnabled = Hero.MainHero.Gold >= cohortCost;
                    return true;
                },
                args =>
                {
                    AddEliteCohort();
                }, false, 5);

            // Uses named methods rather than lambdas. Index 99 places the armoury after the
            // recruit options.
            campaignGameStarter.AddGameMenuOption(
                "town_keep",
                "armoury",
                "Access the Kingdom Armoury",
                generic_access_on_condition,
                shop_on_consequence,
                false, 99);

        }


        /// <summary>
        /// Always shows the armoury option and sets its icon to the trade style; there is no cost
        /// or other requirement to open it.
        /// </summary>
        private bool generic_access_on_condition(MenuCallbackArgs args)
        {
            args.optionLeaveType = GameMenuOption.LeaveType.Trade;
            return true;
        }

        //Add items and open window
        private void shop_on_consequence(MenuCallbackArgs args)
        {
            // A fresh roster is built on every click, so the shop restocks to 10 of each item each
            // time the armoury is opened.
            ItemRoster itemRoster = new ItemRoster();

            // Each item is looked up by string id in the object manager and added with a count of
            // 10; the list is grouped in blocks by blank lines.
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_sturgian_helmet_b_open"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_rough_bearskin"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_imperial_lamellar_shoulders"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_ranger_mail"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_battania_warlord_armor"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_imperial_scale_armor"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_sturgian_lamellar_fortified"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_battania_noble_bracers"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_lamellar_plate_gauntlets"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_strapped_mail_chausses"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_lamellar_plate_boots"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_chain_barding"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("noble_horse"), 10, true);

            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_sturgian_lord_helmet_a"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_western_crowned_plated_helmet"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_invisible_helmet"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_rough_bearskin_b"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_imperial_lamellar_shoulders_b"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_lamellar_with_scale_skirt"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_decorated_imperial_gauntlets"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_decorated_imperial_boots"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_beagalltach"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_moralltach"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_gae_buidhe"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_noble_bow"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_noble_long_bow"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_crossbow_f"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_piercing_arrows"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_bolt_d"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_heavy_round_shield"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_bracketed_heater_shield"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_chain_horse_harness"), 10, true);

            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_invisible_helmet_b"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_scarf"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_wrapped_scarf"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_desert_fabric_shoulderpad"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_leather_scale_armor"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_guarded_padded_vambrace"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_leather_cavalier_boots"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_zweihander"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_crossbow_f_b"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_chain_horse_harness_b"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_inevitable_retribution"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_executioner"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_explosive_arrows"), 10, true);
            itemRoster.AddToCounts(MBObjectManager.Instance.GetObject<ItemObject>("ks_explosive_bolt"), 10, true);


            // Opens the trade screen with this roster as the other side's stock, tied to the
            // current settlement's town. This relies on being called from the town keep menu,
            // where a current settlement with a town exists.
            InventoryManager.OpenScreenAsTrade(itemRoster, Settlement.CurrentSettlement.Town);
        }

        //Enable events
        public override void RegisterEvents()
        {
            // Menu options are registered on session launch, when the campaign starter is
            // available. The listener is non-serialized, so it is attached again on every load
            // instead of being saved with the game.
            CampaignEvents.OnSessionLaunchedEvent.AddNonSerializedListener(this, OnSessionLaunched);
        }

        //Not needed
        public override void SyncData(IDataStore dataStore)
        {
        }

    }
}
