/*
 * Tab kind of the function-open flow, plus the tab unlock pass. RefreshAllTab walks every tab-open
 * template, decides from player level and quests whether each tab may open, and passes the result
 * to a per-UI handler. For a single new tab, the function id names a template whose UI value picks
 * one of five TabOpenCoreBase handlers. UpdateFunctionButton, HandleButtonFly and
 * OnFlyTargetComplete all forward to that handler.
 */
using Data;
using System.Collections.Generic;
using World;
using World.AoI;

namespace Game.GameLogic
{
    public class FunctionOpen_Tab : FunctionOpenCore
    {
        private const int TAB_UI_ITEMREMAKE = 1;
        private const int TAB_UI_WING = 2;
        private const int TAB_UI_ACTIVITY = 3;
        private const int TAB_UI_GAMELEVEL = 4;
        private const int TAB_UI_SPELL = 5;
        private const int TAB_UI_COUNT = 6;

        /// <summary>
        /// Template for the current function id, looked up on first need and reused until
        /// OnFlyTargetComplete clears it.
        /// </summary>
        private TabOpenTemplate _curTabTemplate;
        private TabOpenCoreBase[] _coreLogicArray = new TabOpenCoreBase[6];

        public FunctionOpen_Tab()
        {
            _coreLogicArray[1] = new TabOpen_Strengthen();
            _coreLogicArray[2] = new TabOpen_Wing();
            _coreLogicArray[3] = new TabOpen_Activity();
            _coreLogicArray[4] = new TabOpen_Dungeon();
            _coreLogicArray[5] = new TabOpen_MartialArt();
            // Slot 0 is never returned by GetCoreLogic(int), which rejects 0, but
            // SetFunctionDialog visits every slot, so filling it keeps that loop from hitting a
            // null element.
            _coreLogicArray[0] = _coreLogicArray[1];
        }

        public void RefreshAllTab()
        {
            Dictionary<ushort, TabOpenTemplate> dictionary = TabOpenData.Instance().datasheet;
            bool canOpen = false;
            foreach (KeyValuePair<ushort, TabOpenTemplate> keyValuePair in dictionary)
            {
                TabOpenTemplate tabOpenTemplate = keyValuePair.Value;
                if (tabOpenTemplate == null)
                {
                    continue;
                }
                // Example: at level 30 with ActiveLevel 20 and a quest list of {101, 102} where
                // only 102 is finished, the result is true. The same tab at level 15 gives false,
                // and the quest loop is skipped.
                canOpen = (MainPlayer.Instance().GetLevel() >= tabOpenTemplate.ActiveLevel);
                if (canOpen)
                {
                    if (!tabOpenTemplate.IsSplit)
                    {
                        // The quest id list is built only while the template reports itself
                        // unsplit.
                        tabOpenTemplate.SplitActiveQuestIDList();
                    }
                    // A non-empty quest list needs at least one finished quest or a 0 entry, which
                    // counts as met; an empty list keeps the level result.
                    if (tabOpenTemplate.QuestIDList.Count > 0)
                    {
                        canOpen = false;
                    }
                    foreach (ushort qid in tabOpenTemplate.QuestIDList)
                    {
                        if (qid == 0)
                        {
                            canOpen = true;
                        }
                        if (WorldSingleton<QuestDataManager>.Instance().IsQuestFinish(qid))
                        {
                            canOpen = true;
                        }
                    }
                }
                TabOpenCoreBase coreLogic = GetCoreLogic(tabOpenTemplate.UI);
                if (coreLogic == null)
                {
                    continue;
                }
                // Locked tabs are reported too, so each handler hears false as well as true.
                coreLogic.DoExecute(tabOpenTemplate.TagID, canOpen);
            }
        }

        public override void SetFunctionDialog(Game.UI.FunctionOpenDialog dialog)
        {
            base.SetFunctionDialog(dialog);
            foreach (TabOpenCoreBase tabOpenCoreBase in _coreLogicArray)
            {
                tabOpenCoreBase.SetFunctionOpenDialog(dialog);
            }
        }

        public override void UpdateFunctionButton()
        {
            base.UpdateFunctionButton();
            TabOpenCoreBase coreLogic = GetCoreLogic();
            if (coreLogic == null)
            {
                return;
            }
            coreLogic.SetTabTemplate(_curTabTemplate);
            coreLogic.UpdateFunctionButton();
        }

        protected override void HandleButtonFly()
        {
            base.HandleButtonFly();
            TabOpenCoreBase coreLogic = GetCoreLogic();
            if (coreLogic == null)
            {
                return;
            }
            coreLogic.HandleButtonFly();
        }

        public override void OnFlyTargetComplete()
        {
            base.OnFlyTargetComplete();
            TabOpenCoreBase coreLogic = GetCoreLogic();
            if (coreLogic == null)
            {
                return;
            }
            coreLogic.OnFlyTargetTemplate();
            // Clearing here makes the next function id look up its own template; on an early
            // return the cached template stays.
            _curTabTemplate = null;
        }

        private TabOpenCoreBase GetCoreLogic()
        {
            if (_curTabTemplate == null)
            {
                _curTabTemplate = TabOpenData.Instance().GetTabTemplate((ushort)_functionID);
            }
            if (_curTabTemplate == null)
            {
                return null;
            }
            TabOpenCoreBase coreLogic = GetCoreLogic(_curTabTemplate.UI);
            return coreLogic;
        }

        private TabOpenCoreBase GetCoreLogic(int ui)
        {
            // Valid UI values are 1 to 5.
            if (ui <= 0 || ui >= 6)
            {
                Module.Log.Error("FunctionOpen_Tab.GetCoreLogic index out of range:" + ui);
                return null;
            }
            return _coreLogicArray[ui];
        }
    }
}
