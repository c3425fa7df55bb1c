// Stands in for the game's TaleWorlds.CampaignSystem.GameMenus: menu options and their callbacks.
namespace TaleWorlds.CampaignSystem.GameMenus
{
    public class GameMenuOption
    {
        public delegate bool OnConditionDelegate(MenuCallbackArgs args);

        public delegate void OnConsequenceDelegate(MenuCallbackArgs args);

        /// <summary>
        /// This stub has only two of the game's leave types.
        /// </summary>
        public enum LeaveType
        {
            Trade,
            Bribe
        }

        internal GameMenuOption(string menuId, string text, OnConditionDelegate condition, OnConsequenceDelegate consequence, int index)
        {
            MenuId = menuId;
            Text = text;
            Condition = condition;
            Consequence = consequence;
            Index = index;
        }

        internal string MenuId { get; }
        internal string Text { get; }
        internal OnConditionDelegate Condition { get; }
        internal OnConsequenceDelegate Consequence { get; }
        internal int Index { get; }
    }

    public class MenuCallbackArgs
    {
        public GameMenuOption.LeaveType optionLeaveType;

        public bool IsEnabled = true;
    }
}
