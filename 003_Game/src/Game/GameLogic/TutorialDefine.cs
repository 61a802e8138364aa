/*
 * Numeric codes for tutorial trigger conditions and actions, grouped by the CONDITION_ and ACTION_
 * prefixes.
 */
namespace Game.GameLogic
{
    public class TutorialDefine
    {
        /// <summary>
        /// Condition codes run from 1 to 16, with 99 set apart at the end.
        /// </summary>
        public const int CONDITION_SCENE_COMPLETE = 1;
        public const int CONDITION_QUEST_ACCEPT = 2;
        public const int CONDITION_QUEST_FINISHI = 3;
        public const int CONDITION_ROLE_LEVEL = 4;
        public const int CONDITION_OPEN_DIALOG = 5;
        public const int CONDITION_CLOSE_DIALOG = 6;
        public const int CONDITION_ADD_BUFF = 7;
        public const int CONDITION_NEW_SYSTEM_END = 8;
        public const int CONDITION_NEW_ACTIVITY_END = 9;
        public const int CONDITION_NEW_TAB_END = 10;
        public const int CONDITION_NEW_SKILL_END = 11;
        public const int CONDITION_PET_CAN_REINCARNATE = 12;
        public const int CONDITION_DAILY_GOAL = 13;
        public const int CONDITION_QUEST_CONDITION = 14;
        public const int CONDITION_TITLE_ADD = 15;
        public const int CONDITION_TITLE_USE = 16;
        public const int CONDITION_LAST_TRIGGER = 99;
        /// <summary>
        /// Action codes reuse values that condition codes also use, 1 for example, so a number has
        /// meaning only together with the list it is read against.
        /// </summary>
        public const int ACTION_INVALID = 0;
        public const int ACTION_SCENARIO = 1;
        public const int ACTION_OPEN_TUTORIAL = 2;
        public const int ACTION_CLOSE_TUTORIAL = 3;
        public const int ACTION_OPEN_TRIGGER = 4;
        public const int ACTION_CLOSE_TRIGGER = 5;
        public const int ACTION_NEW_ACTIVITY = 6;
        public const int ACTION_OPEN_SYSTEMBUTTON = 7;
        public const int ACTION_CLOSE_SYSTEMBUTTON = 8;
        /// <summary>
        /// Actions 9 and 10 are not defined, so the action list jumps from 8 to 11.
        /// </summary>
        public const int ACTION_CLOSE_DIALOG = 11;
        public const int ACTION_OPEN_DIALOG = 12;
        public const int ACTION_OPEN_SHORTCUT = 13;
        public const int ACTION_CLOSE_SHORTCUT = 14;
        public const int ACTION_NEW_SYSTEM = 15;
        public const int ACTION_NEW_TAB = 16;
        public const int ACTION_NEW_SKILL = 17;
        public const int ACTION_OPEN_DIALOG4Server = 18;
        public const int ACTION_PLAY_CUTSCENE = 19;
        public const int ACTION_CLICK_NPC = 20;
        public const int ACTION_SCROLL_UI = 21;
        public const int ACTION_AUXBOT_START = 22;
        public const int ACTION_AUXBOT_END = 23;
    }
}
