/*
 * Runs the fate compose page, where an equipped fate gains experience by consuming a fate from the
 * bag. OnEnter lists the equipped fates on the base page, makes the first non-null one the target,
 * and then lists the eligible bag fates on the compose page. Picking a bag fate stores it, asks
 * for confirmation when its quality is high, and then sends RequestComposeFate with both global
 * indices. The server-side results arrive through OnFateExpChange and OnFateLevelChange, which
 * refresh the exp bar, level and property texts and play effects for the selected target.
 * SetFateComposePage must run before OnInit, because OnInit writes to _composePage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine.Utility;
using TELNERIO.Proto;

namespace Game.GameLogic
{
    //buid main user interface 
    public class FateRemakeCompose : FateRemakeCoreBase
    {
        /// <summary>
        /// Quality threshold for consuming fates. A fate at or above it, whether picked singly or
        /// found in the bag during auto compose, first shows a confirmation message, and the
        /// compose continues only through that message's callback.
        /// </summary>
        const ushort FATE_MAX_QUALITY = 5;
        /// <summary>
        /// SetFateComposePage also registers this same page as the base page, so the base class
        /// sees it through _basePage. This typed reference gives access to the members that only
        /// the compose page has.
        /// </summary>
        private Game.UI.FateComposePage _composePage;

        /// <summary>
        /// Global index of the bag fate chosen to be consumed. OnTriggerFateBagItem sets it, and
        /// OnExpChangedCallback reads it, possibly later after a confirmation dialog, so it has to
        /// keep its value between the two calls.
        /// </summary>
        private ushort _eatFateInBag = 0;
        /// <summary>
        /// Global index of the equipped fate that receives the experience. 65535 means nothing is
        /// selected, and OnTriggerFateBagItem, OnTriggerAutoCompose, SetEquipSlot and both combat
        /// template getters all test for that value.
        /// </summary>
        private ushort _equipFateIndex = 65535;

        //------------------------------------------------------------------------------
        public FateRemakeCompose()
            : base()
        {

        }

        //------------------------------------------------------------------------------
        public void SetFateComposePage(Game.UI.FateComposePage composePage)
        {
            // Registering with the base class makes _basePage point at this page, and
            // FillEquipItems and AddItem write the equipped list through _basePage.
            SetFateBasePage(composePage);
            _composePage = composePage;
        }

        //------------------------------------------------------------------------------
        public override void OnInit()
        {
            base.OnInit();
            
            // The rule text is set once at init and is not refreshed on each enter.
            _composePage.SetComposeRule(Data.GlobalStringData.FATE_COMPOSE_RULE);
        }

        //------------------------------------------------------------------------------
        public override void OnEnter()
        {
            base.OnEnter();
            // The equipped list is filled before the bag, so a target is already selected by the
            // time the player can pick a bag fate.
            FillEquipItems();
            FillFateBag();
        }

        //------------------------------------------------------------------------------
        public override void OnLeave()
        {
            base.OnLeave();
            // Setting 65535 clears the selected-fate panel through ClearSelectEquipFate, so a
            // stale target cannot be used later. The next OnEnter selects the first equipped fate
            // again.
            SetEquipSlot(65535);
        }

        //------------------------------------------------------------------------------
        private void FillFateBag()
        {
            // The bag list is rebuilt from scratch on every enter, because removals are forwarded
            // while the page is hidden but additions are not.
            _composePage.RemoveAllFateBag();

            List<World.FateInst> fateMap = World.FateBagManager.Instance().FateInstList;
            ushort curJob = World.AoI.MainPlayer.Instance().GetJob();
            // Null slots are skipped here, and AddFateBagItem also drops fates without a template
            // and low-level fates.
            foreach (World.FateInst fateInst in fateMap)
            {
                if (fateInst == null)
                {
                    continue;
                }

                AddFateBagItem(fateInst);
            }
        }

        //--------------------------------------------------------------------------
        private void AddFateBagItem(World.FateInst fateInst, bool isUpdate = false)
        {
            if (fateInst == null)
            {
                return;
            }

            if (fateInst.fateTemplate == null)
            {
                return;
            }

            // Fates that IsLowLevelFate rates as low against the sell quality are never listed, so
            // they cannot be picked for compose on this page.
            if (fateInst.fateTemplate.IsLowLevelFate(Data.GlobalValueData.FATE_SELL_QUALITY))
            {
                return;
            }

            // The row data is taken from SimplePool and then filled field by field; the bag list
            // reads the global index, template id and template.
            UI.FateBagListItemData fateNodeData = Engine.Pool.SimplePool<UI.FateBagListItemData>.FromPool();
            fateNodeData.globalIndex = fateInst.globalIndex;
            fateNodeData.slotOpen = true;
            fateNodeData.fateTemplateID = fateInst.fateTemplateID;
            fateNodeData.fateTemplate = fateInst.fateTemplate;
            // When isUpdate is set, the existing row is updated through UpdateFateBagItem;
            // otherwise AddFateBag appends a new row.
            if (isUpdate)
            {
                _composePage.UpdateFateBagItem(fateNodeData);
            }
            else
            {
                _composePage.AddFateBag(fateNodeData);
            }
        }

        //--------------------------------------------------------------------------
        public override void OnFateInstRemove(ushort fateGlobalIndex)
        {
            // Removals are forwarded even while the page is hidden, unlike OnFateInstAdd, which
            // ignores additions until FillFateBag runs on the next enter.
            _composePage.RemoveFateBag(fateGlobalIndex);
        }

        //--------------------------------------------------------------------------
        public override void OnFateInstAdd(World.FateInst fateInst)
        {
            // Fates added while the remake page is not shown are dropped here; the next OnEnter
            // rebuilds the whole bag list and picks them up.
            if (!IsShowRemake())
            {
                return;
            }

            AddFateBagItem(fateInst);
        }

        //--------------------------------------------------------------------------
        private void FillEquipItems()
        {
            if (!IsShowRemake())
            {
                return;
            }

            // Every row is removed first, so a second OnEnter does not duplicate the equipped
            // rows.
            _basePage.RemoveAllFate();

            World.FateInst firstFateInst = null;
            List<World.FateInst> fateStoreMap = World.FateEquipManager.Instance().FateInstList;
            // AddItem skips null entries, but the loop still records the first non-null fate as
            // the default compose target.
            foreach (World.FateInst fateInst in fateStoreMap)
            {
                AddItem(fateInst);
                if (fateInst != null && firstFateInst == null)
                {
                    firstFateInst = fateInst;
                }
            }

            // For example, with the list [null, A, B], AddItem skips the null, so A becomes row 0
            // and is the row selected on the base page. A is also set as the target. A list
            // holding only nulls selects row 0 but sets no target.
            if (fateStoreMap.Count > 0)
            {
                _basePage.SetSelectFate(0);
                if (firstFateInst != null)
                {
                    SetEquipSlot(firstFateInst.globalIndex);
                }
            }
        }

        //--------------------------------------------------------------------------
        private void AddItem(World.FateInst fateInst, bool isUpdate = false)
        {
            if (fateInst == null)
            {
                return;
            }

            // Each row for an equipped fate shows its name, a formatted level and property text
            // for the main player's current job. The name stays unset when the fate has no
            // template.
            UI.FateListItemData nodeData = Engine.Pool.SimplePool<UI.FateListItemData>.FromPool();
            nodeData.globalIndex = fateInst.globalIndex;
            nodeData.fateTemplate = fateInst.fateTemplate;
            if (fateInst.fateTemplate != null)
            {
                nodeData.fateName = fateInst.fateTemplate.Name;
            }

            //on the right text 
            nodeData.fateLevel = String.Format(Data.GlobalStringData.LEVEL_FORMAT, fateInst.fateLevel); ;
            // The property text comes from the combat template for the fate's template id at its
            // current level. No property text is set when FateLogic finds no such template.
            Data.CombatTemplate combatTemplate = FateLogic.GetFateCombatTemplate(fateInst.fateTemplateID, fateInst.fateLevel);
            ushort curJob = World.AoI.MainPlayer.Instance().GetJob();
            if (combatTemplate != null)
            {
                nodeData.fateProperty = combatTemplate.GetCombatPropertyText(curJob);
            }

            // OnFateLevelChange passes isUpdate so that the existing row is refreshed in place
            // instead of being added a second time.
            if (isUpdate)
            {
                _basePage.UpdateFateItem(nodeData);
            }
            else
            {
                _basePage.AddFateItem(nodeData);
            }
        }

        //------------------------------------------------------------------------------
        public override void OnTriggerFateItem(ushort fateGlobalIndex)
        {
            // Tapping an equipped row makes that fate the compose target and refreshes its info
            // and exp panel.
            SetEquipSlot(fateGlobalIndex);
        }

        //------------------------------------------------------------------------------
        public override void OnTriggerFateBagItem(ushort globalIndex)
        {
            // Consuming a bag fate needs a target first; without one, system message 8605 is shown
            // and nothing is stored.
            if (_equipFateIndex == 65535)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8605);
                return;
            }

            World.FateInst fateInst = World.FateBagManager.Instance().GetFateInstByGlobalIndex(globalIndex);
            if (fateInst == null)
            {
                return;
            }

            // The index is stored before any confirmation, because the confirmation callback takes
            // no arguments and reads it from this field.
            _eatFateInBag = (ushort)globalIndex;

            //显示提示信息 
            if (fateInst.fateTemplate.Quality >= FATE_MAX_QUALITY)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8607, OnExpChangedCallback); 
            }
            else
            {
                OnExpChangedCallback();
            }
        }

        //------------------------------------------------------------------------------
        private void OnExpChangedCallback()
        {
            // These client-side checks run only when the debug toggle GetClientPreCheck is on. A
            // dead player gets message 8301, and a target already at full exp gets message 8606;
            // when the toggle is off, only the bag fate's existence is checked before sending.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (World.AoI.MainPlayer.Instance().IsDead())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8301);
                    return;
                }

                World.FateInst equipInst = World.FateEquipManager.Instance().GetFateInstByGlobalIndex(_equipFateIndex);
                if (equipInst == null)
                {
                    return;
                }

                if (FateLogic.IsFullExp(equipInst))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8606);
                    return;
                }
            }

            // The bag fate is looked up again because it may have been removed while the
            // confirmation message was open.
            World.FateInst fateInst = World.FateBagManager.Instance().GetFateInstByGlobalIndex(_eatFateInBag);
            if (fateInst == null)
            {
                return;
            }

            // The request carries the target's equipped global index and the consumed bag fate's
            // global index.
            FateLogic.Instance().RequestComposeFate(_equipFateIndex, _eatFateInBag);
        }

        //------------------------------------------------------------------------------
        public void SetEquipSlot(ushort fateGlobalIndex)
        {
            // Any value other than 65535 counts as a selection, and the info and the exp display
            // are both refreshed for it.
            _equipFateIndex = fateGlobalIndex;
            if (_equipFateIndex != 65535)
            {
                UpdateSelEquipInfo();
                UpdateSelEquipExp();
            }
            else
            {
                _composePage.ClearSelectEquipFate();
            }
        }

        //------------------------------------------------------------------------------
        public override void OnFateExpChange(World.FateInst fateInst)
        {
            // Only exp changes to the current target refresh the bar. The exp-change effect plays
            // only while the remake page is shown.
            if (_equipFateIndex == fateInst.globalIndex)
            {
                UpdateSelEquipExp();
                if (IsShowRemake())
                {
                    DoExpChangedNotify();
                }
            }
        }

        //------------------------------------------------------------------------------
        public override void OnFateLevelChange(World.FateInst fateInst)
        {
            // For the selected target, the level-up effect plays first and then the info and exp
            // panels are refreshed. A row for any equipped fate is updated whether or not it is
            // the selected one.
            if (_equipFateIndex == fateInst.globalIndex)
            {
                if (IsShowRemake())
                {
                    DoFateLevelChangeNotify();
                }

                //update page
                UpdateSelEquipInfo();
                UpdateSelEquipExp();
            }

            //update equip fate item
            if (fateInst.IsFateEquip())
            {
                AddItem(fateInst, true);
            }
        }

        //------------------------------------------------------------------------------
        private void DoFateLevelChangeNotify()
        {
            if (_composePage != null)
            {
                _composePage.ShowLevelUpFX();
            }
        }

        //------------------------------------------------------------------------------
        private void DoExpChangedNotify()
        {
            if (_composePage != null)
            {
                _composePage.ShowExpChangeFE();
            }
        }

        //------------------------------------------------------------------------------
        public void UpdateSelEquipInfo()
        {
            if (!IsShowRemake())
            {
                return;
            }

            // An index of 65535 or an index not found among the equipped fates gives null, and the
            // panel is left as it is.
            World.FateInst equipInst = World.FateEquipManager.Instance().GetFateInstByGlobalIndex(_equipFateIndex);
            if (equipInst == null || equipInst.fateTemplate == null)
            {
                return;
            }

            //set name 
            string levelName = String.Format(Data.GlobalStringData.FATE_CUR_LEVEL, equipInst.fateLevel);
            _composePage.SetCurLevel(levelName);

            //set property 
            ushort curJob = World.AoI.MainPlayer.Instance().GetJob();
            // The current-level and next-level properties come from the two getters below. When no
            // template exists for the next level, SetNextProperty is not called and the previous
            // text stays on screen.
            Data.CombatTemplate combatTemplate = GetCurEquipCombatTemplate();
            if (combatTemplate != null)
            {
                levelName = String.Format(Data.GlobalStringData.FATE_CUR_PROPERTY, combatTemplate.GetCombatPropertyText(curJob));
                _composePage.SetCurProperty(levelName);
            }

            //set for next
            combatTemplate = GetNextEquipCombatTemplate();
            if (combatTemplate != null)
            {
                levelName = String.Format(Data.GlobalStringData.FATE_NEXT_PROPERTY, combatTemplate.GetCombatPropertyText(curJob));
                _composePage.SetNextProperty(levelName);
            }

            //update equip fate slot icon
            _composePage.SetFateInfo(
                equipInst.fateTemplate.Icon,
                Data.GlobalStringData.ITEM_QUALITY_SPRITE[equipInst.fateTemplate.Quality]);
        }

        //------------------------------------------------------------------------------
        public void UpdateSelEquipExp()
        {
            if (!IsShowRemake())
            {
                return;
            }

            World.FateInst equipInst = World.FateEquipManager.Instance().GetFateInstByGlobalIndex(_equipFateIndex);
            if (equipInst == null || equipInst.fateTemplate == null)
            {
                return;
            }

            //set current exp and the gap
            Data.FateLevelExpTemplate templateItem = Data.FateLevelExpData.Instance().GetFateLevelExp(
                equipInst.fateTemplate.Quality, equipInst.fateLevel, true);
            if (templateItem == null)
            {
                return;
            }

            String strExp = String.Format(Data.GlobalStringData.FATE_EXP_FORMAT,
                equipInst.fateExp, templateItem.UpperExp);
            _composePage.SetFateExp(strExp);

            //set exp bar 
            float expPercent = (float)equipInst.fateExp / (float)templateItem.UpperExp;
            _composePage.SetFateExpBar(expPercent);
        }


        //------------------------------------------------------------------------------
        public void OnTriggerAutoCompose()
        {
            //check vip privilege
            if (World.VIPDataManager.Instance().GetVIPPrivilegeTemplate(47) == null)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8608);
                return;
            }

            if (_equipFateIndex == 65535)
            {
                Module.Log.Error("FateRemakeCompose.OnTriggerAutoCompose no sel equip");
                return;
            }

            // The whole bag is scanned, not one chosen fate, and the scan stops at the first fate
            // that reaches the quality threshold. Any such fate leads to the confirmation message
            // before the request is sent.
            bool hasHighQualityFate = false;
            List<World.FateInst> fateMap = World.FateBagManager.Instance().FateInstList;
            foreach (World.FateInst fateInst in fateMap)
            {
                if (fateInst == null || fateInst.fateTemplate == null)
                {
                    continue;
                }

                if (fateInst.fateTemplate.Quality >= FATE_MAX_QUALITY)
                {
                    hasHighQualityFate = true;
                    break;
                }
            }

            if (hasHighQualityFate)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8607, OnAutoComposeCallback);
            }
            else
            {
                OnAutoComposeCallback();
            }
        }

        //------------------------------------------------------------------------------
        private void OnAutoComposeCallback()
        {
            // Only the target is sent, so the client does not choose which bag fates are consumed.
            FateLogic.Instance().RequestAutoCompose(_equipFateIndex);
        }

        //------------------------------------------------------------------------------
        private Data.CombatTemplate GetCurEquipCombatTemplate()
        {
            // Without a selection, or when the index is not among the equipped fates, this returns
            // null and UpdateSelEquipInfo skips the current-property text.
            if (_equipFateIndex == 65535)
            {
                return null;
            }

            World.FateInst fateInst = World.FateEquipManager.Instance().GetFateInstByGlobalIndex(_equipFateIndex);
            if (fateInst == null)
            {
                return null;
            }

            // The combat template is looked up by the constant 12, the fate template id and the
            // current level; GetNextEquipCombatTemplate uses the same call with the level plus
            // one.
            return Data.CombatTemplateData.Instance().GetCombatTemplate
                (
                12,
                fateInst.fateTemplateID,
                fateInst.fateLevel,
                true
                );
        }

        //------------------------------------------------------------------------------
        private Data.CombatTemplate GetNextEquipCombatTemplate()
        {
            if (_equipFateIndex == 65535)
            {
                return null;
            }

            World.FateInst fateInst = World.FateEquipManager.Instance().GetFateInstByGlobalIndex(_equipFateIndex);
            if (fateInst == null)
            {
                return null;
            }

            // Level plus one is cast back to ushort, so for a fate at level 7 this asks for the
            // level 8 template.
            return Data.CombatTemplateData.Instance().GetCombatTemplate
                (
                12,
                fateInst.fateTemplateID,
                (ushort)(fateInst.fateLevel + 1),
                true
                );
        }
    }
}
