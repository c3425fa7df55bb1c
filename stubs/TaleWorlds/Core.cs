// Stands in for the game's TaleWorlds.Core: games, messages and items.
using System;
using System.Collections.Generic;
using TaleWorlds.ObjectSystem;

namespace TaleWorlds.Core
{
    public abstract class GameType
    {
    }

    public class Game
    {
        internal Game(GameType gameType)
        {
            GameType = gameType;
        }

        public GameType GameType { get; }
    }

    public interface IGameStarter
    {
    }

    public class InformationMessage
    {
        public InformationMessage(string information)
        {
            Information = information;
        }

        public string Information { get; }
    }

    public static class InformationManager
    {
        // There is no screen: each message is a line on the console.
        public static void DisplayMessage(InformationMessage message)
        {
            Console.WriteLine(message.Information);
        }
    }

    public class ItemObject : MBObjectBase
    {
    }

    public class ItemRoster
    {
        // Counts per item, in the order each item was first added.
        internal readonly List<KeyValuePair<ItemObject, int>> Counts = new List<KeyValuePair<ItemObject, int>>();

        public void AddToCounts(ItemObject item, int number, bool removeDepleted)
        {
            AddTo(Counts, item, number);
        }

        internal static void AddTo<T>(List<KeyValuePair<T, int>> counts, T element, int number)
        {
            // Adding none leaves the roster as it was.
            if (number == 0)
            {
                return;
            }
            int index = counts.FindIndex(count => Equals(count.Key, element));
            if (index < 0)
            {
                counts.Add(new KeyValuePair<T, int>(element, number));
            }
            else
            {
                counts[index] = new KeyValuePair<T, int>(element, counts[index].Value + number);
            }
        }
    }
}
