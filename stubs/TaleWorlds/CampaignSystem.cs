// Stands in for the game's TaleWorlds.CampaignSystem: the campaign, its hero, party, town and trade screen.
using System;
using System.Collections.Generic;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.Core;
using TaleWorlds.ObjectSystem;

namespace TaleWorlds.CampaignSystem
{
    public class Campaign : GameType
    {
    }

    public class CampaignGameStarter : IGameStarter
    {
        internal readonly List<CampaignBehaviorBase> Behaviors = new List<CampaignBehaviorBase>();
        internal readonly List<GameMenuOption> MenuOptions = new List<GameMenuOption>();

        public void AddBehavior(CampaignBehaviorBase campaignBehavior)
        {
            Behaviors.Add(campaignBehavior);
        }

        /// <summary>
        /// This stub drops optionId and isLeave, while the game keeps both on the option it builds.
        /// </summary>
        public void AddGameMenuOption(string menuId, string optionId, string optionText, GameMenuOption.OnConditionDelegate condition, GameMenuOption.OnConsequenceDelegate consequence, bool isLeave, int index)
        {
            MenuOptions.Add(new GameMenuOption(menuId, optionText, condition, consequence, index));
        }
    }

    public interface IDataStore
    {
    }

    public abstract class CampaignBehaviorBase
    {
        public abstract void RegisterEvents();

        public abstract void SyncData(IDataStore dataStore);
    }

    public class CampaignEvent<T>
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>();

        /// <summary>
        /// The owner is ignored in this stub; the game records it so that listeners can later be
        /// cleared per owner.
        /// </summary>
        public void AddNonSerializedListener(object owner, Action<T> action)
        {
            listeners.Add(action);
        }

        internal void Invoke(T argument)
        {
            foreach (Action<T> listener in listeners)
            {
                listener(argument);
            }
        }
    }

    public static class CampaignEvents
    {
        public static CampaignEvent<CampaignGameStarter> OnSessionLaunchedEvent { get; internal set; }
    }

    public class Hero
    {
        public static Hero MainHero { get; internal set; }

        public int Gold { get; internal set; }

        public void ChangeHeroGold(int goldChange)
        {
            Gold += goldChange;
        }
    }

    public class CharacterObject : MBObjectBase
    {
        public static CharacterObject Find(string id)
        {
            return MBObjectManager.Instance.GetObject<CharacterObject>(id);
        }
    }

    public class MobileParty
    {
        public static MobileParty MainParty { get; internal set; }

        // Troop counts, in the order each troop first joined.
        internal readonly List<KeyValuePair<CharacterObject, int>> MemberRoster = new List<KeyValuePair<CharacterObject, int>>();

        public void AddElementToMemberRoster(CharacterObject element, int numberToAdd)
        {
            ItemRoster.AddTo(MemberRoster, element, numberToAdd);
        }
    }

    public class Town
    {
        internal Town(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Settlement
    {
        public static Settlement CurrentSettlement { get; internal set; }

        public Town Town { get; internal set; }
    }

    public static class InventoryManager
    {
        // There is no trade screen: it prints the trading town, then the stock.
        public static void OpenScreenAsTrade(ItemRoster leftRoster, Town town)
        {
            Console.WriteLine("Trade with " + town.Name);
            foreach (KeyValuePair<ItemObject, int> count in leftRoster.Counts)
            {
                Console.WriteLine(count.Value + " " + count.Key.Name);
            }
        }
    }
}
