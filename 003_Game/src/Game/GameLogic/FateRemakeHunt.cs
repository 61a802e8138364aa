/*
 * Runs the fate hunt page: a row of NPC slots with their costs, one active NPC that can be
 * visited, and single or automatic hunts. A single hunt only starts by tapping the active NPC,
 * after optional client prechecks, and sends RequestVisitNPC. Automatic hunting runs in Update. It
 * sends one visit at a time, waits for OnHuntRequestRespone or a two-second timeout, and asks for
 * an automatic fate sale with each visit. When money is short, PreCheckHuntNPC starts AutoBuyMoney
 * with a nested listener that resumes the hunt once the purchase finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TELNERIO.Proto;
using Engine.Utility;
using PKit;
using Module;
using Engine;

namespace Game.GameLogic
{
    /// <summary>
    /// The class implements the fate bag listener, and its constructor registers it with
    /// FateBagManager.
    /// </summary>
    public class FateRemakeHunt : FateRemakeCoreBase, World.IFateBagListener
    {
        /// <summary>
        /// Number of NPC slots that OnInit fills. Templates beyond this count are ignored, and
        /// slots beyond the hunt list's length are left untouched.
        /// </summary>
        public const int MAX_NPC_COUNT = 5;
        /// <summary>
        /// -1 means no NPC is active; SetActiveNPC changes icons only for indices of 0 or above.
        /// </summary>
        const int INVALID_NPC_INDEX = -1;
        /// <summary>
        /// Seconds that auto hunting waits for a visit response before it drops the wait and sends
        /// again.
        /// </summary>
        const float RESPONE_TIME_OUT = 2.0f;

        private Game.UI.FateHuntPage _huntPage;

        //autobuy 
        private AutoBuyAutoFateHunt _autoFateHunt = null;
        private AutoBuyOneFateHunt _oneFateHunt = null;

        //auto hunt 
        private bool _isAutoFateHunt = false;
        /// <summary>
        /// Set when an auto visit is sent. OnHuntRequestRespone clears it, or the timeout in Update
        /// does; while it is set, Update sends nothing.
        /// </summary>
        private bool _isWaitRespone = false;
        private float _waitResponeRemainTime = 0;

        /// <summary>
        /// Index of the only NPC that can be visited. SetActiveNPC changes it, and
        /// OnHuntActiveNPCChange forwards to SetActiveNPC.
        /// </summary>
        private int _activeNPCIndex = INVALID_NPC_INDEX;

        public FateRemakeHunt()
            : base()
        {
            World.FateBagManager.Instance().SetFateBagListener(this);

            _autoFateHunt = new AutoBuyAutoFateHunt(this);
            _oneFateHunt = new AutoBuyOneFateHunt(this);
        }

        //------------------------------------------------------------------------------
        public void SetFateHuntPage(Game.UI.FateHuntPage huntPage)
        {
            SetFateBasePage(huntPage);
            _huntPage = huntPage;
        }

        //------------------------------------------------------------------------------
        public override void OnEnter()
        {
            base.OnEnter();
            UpdateRemainFreeCount();
        }

        //------------------------------------------------------------------------------
        public override void OnInit()
        {
            base.OnInit();

            List<Data.FateHuntTemplate> huntList = Data.FateHuntData.Instance().huntList;
            Data.FateHuntTemplate templateItem = null;
            String moneyStr;
            // For example, with 3 hunt templates, slots 0 to 2 get their cost text, gray picture
            // and name, and slots 3 and 4 are skipped.
            for (int i = 0; i < MAX_NPC_COUNT; ++i)
            {
                if (i >= huntList.Count)
                {
                    continue;
                }

                templateItem = huntList[i];
                if (templateItem == null)
                {
                    continue;
                }

                //description
                moneyStr = String.Format(Data.GlobalStringData.MONEY_CONSUME, templateItem.HuntConsumeMoney);
                _huntPage.SetConsume(i, moneyStr);

                // Every slot starts with its gray picture; SetActiveNPC switches only the active
                // slot to its head picture.
                _huntPage.SetNPCInfo(i, templateItem.GrayPicture, templateItem.Name);
            }

            _huntPage.SetCallNPCIndex(Data.GlobalValueData.FATE_CALL_NPC_INDEX);
            // The active index kept in this object is pushed to the page, so the page matches it
            // after an init.
            _huntPage.SetActiveNPCIndex(_activeNPCIndex);
        }

        //------------------------------------------------------------------------------
        public override void OnTriggerFateBagItem(ushort globalIndex)
        {
            World.FateInst fateInst = World.FateBagManager.Instance().GetFateInstByGlobalIndex(globalIndex);
            if (fateInst == null)
            {
                return;
            }

            // On the hunt page, tapping a bag fate only opens its detail view, with 0 as the
            // second argument.
            FateDetailLogic.Instance().ShowFateDetail(fateInst, 0);
        }

        //------------------------------------------------------------------------------
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            if (_isAutoFateHunt)
            {
                // The check runs silently with isShowReason false. It still passes _autoFateHunt,
                // so a money shortfall both turns auto hunting off and starts an auto purchase
                // whose finish toggles auto hunting again.
                if (!CanAutoFateHunt(false))
                {
                    OpenAutoFateHunt(false);
                    return;
                }

                if (_isWaitRespone)
                {
                    // When the timeout expires, the wait flag is dropped and an error is logged,
                    // and the next frame sends a new visit.
                    _waitResponeRemainTime -= deltaTime;
                    if (_waitResponeRemainTime < 0)
                    {
                        _isWaitRespone = false;
                        Module.Log.Error("FateRemakeHunt.Update waiting respone time out:" + RESPONE_TIME_OUT);
                    }
                    // While a response is pending, nothing else is sent, so there is at most one
                    // visit in flight.
                    return;
                }

                // The visit is sent for the active NPC and the two-second wait starts; an
                // automatic sale request goes out with every visit.
                FateLogic.Instance().RequestVisitNPC(_activeNPCIndex);
                _isWaitRespone = true;
                _waitResponeRemainTime = RESPONE_TIME_OUT;

                FateBagLogic.Instance().RequestAutoSaleFate();
            }
        }

        //------------------------------------------------------------------------------
        public void OnHuntRequestRespone()
        {
            // Clearing the flag lets the next Update send the following auto visit.
            _isWaitRespone = false;
        }

        //------------------------------------------------------------------------------
        public void OnTriggerAutoHunt()
        {
            // Switching auto hunting on requires CheckIsMemberOrVisaCard; switching it off always
            // works.
            if (!_isAutoFateHunt)
            {
                if (!CheckIsMemberOrVisaCard())
                {
                    return;
                }

                OpenAutoFateHunt(true);
            }
            else
            {
                OpenAutoFateHunt(false);
            }
        }

        //------------------------------------------------------------------------------
        private bool CheckIsMemberOrVisaCard()
        {
            // When the game config flag is false, VIP privilege 46 or a level of at least
            // AUTO_HUNT_FREE_LEVEL allows auto hunting, and otherwise message 8608 is shown. When
            // the flag is true, this always returns true.
            if (!GameConfig.REVIEW)
            {
                if (World.VIPDataManager.Instance().HasPrivilege(46))            //member
                {
                    return true;
                }

                if (World.AoI.MainPlayer.Instance().GetLevel() >= Data.GlobalValueData.AUTO_HUNT_FREE_LEVEL)
                {
                    return true;
                }

                SystemInfoManager.Instance().ShowSystemInfo(8608);
                return false;
            }

            return true;
        }

        //------------------------------------------------------------------------------
        private void OnHuntRespone()
        {
            OpenAutoFateHunt(true);
        }

        //------------------------------------------------------------------------------
        private void OpenAutoFateHunt(bool value)
        {
            // Only the flag is stored; Update reads it each frame to decide whether to hunt.
            if (_isAutoFateHunt == value)
            {
                return;
            }

            _isAutoFateHunt = value;
        }

        //------------------------------------------------------------------------------
        public void SetActiveNPC(int npcIndex)
        {
            // Without a bound page, the call is ignored and the active index keeps its old value.
            if (_huntPage == null)
            {
                return;
            }

            //deactive old one
            if (_activeNPCIndex >= 0)
            {
                Data.FateHuntTemplate tmplItem = Data.FateHuntData.Instance().GetFateHuntTemplateByIndex(_activeNPCIndex);
                if (tmplItem != null)
                {
                    _huntPage.SetNPCIcon(_activeNPCIndex, tmplItem.GrayPicture);
                }
                _activeNPCIndex = INVALID_NPC_INDEX;
            }

            // A negative index leaves every slot gray and tells the page that no NPC is active.
            _activeNPCIndex = npcIndex;
            _huntPage.SetActiveNPCIndex(_activeNPCIndex);

            //active new one
            if (_activeNPCIndex >= 0)
            {
                Data.FateHuntTemplate tmplItem = Data.FateHuntData.Instance().GetFateHuntTemplateByIndex(_activeNPCIndex);
                if (tmplItem != null)
                {
                    _huntPage.SetNPCIcon(_activeNPCIndex, tmplItem.HeadPicture);
                }
            }
        }

        //------------------------------------------------------------------------------
        public void UpdateRemainFreeCount()
        {
            if (!IsShowRemake())
            {
                return;
            }

            // The remaining free count is read from role limit 123 and formatted into the page
            // text.
            int remainCount = World.RoleLimitManager.Instance().GetRoleLimitData(123);
            string remainCountStr = String.Format(Data.GlobalStringData.FATE_HUNT_REMAIN_COUNT, remainCount);
            _huntPage.SetRemainCount(remainCountStr);
        }

        //------------------------------------------------------------------------------
        public void OnTriggerNPC(int NPCIndex)
        {
            // Only the active NPC reacts to a tap; taps on other slots are ignored. When both
            // values are -1, the check below logs an error instead.
            if (NPCIndex != _activeNPCIndex)
            {
                return;
            }

            if (_activeNPCIndex == INVALID_NPC_INDEX)
            {
                Module.Log.Error("FateRemakeHunt.OnTriggerNPC no any npc???");
                return;
            }

            if (DebugLogic.Instance().GetClientPreCheck())
            {
                // Passing _oneFateHunt means a money shortfall starts an auto purchase that taps
                // the active NPC again once the purchase finishes.
                if (!PreCheckHuntNPC(true, _oneFateHunt))
                {
                    return;
                }
            }

            FateLogic.Instance().RequestVisitNPC(_activeNPCIndex);
        }

        //------------------------------------------------------------------------------
        public bool CanAutoFateHunt(bool isShowReason = true)
        {
            if (!PreCheckHuntNPC(isShowReason, _autoFateHunt))
            {
                return false;
            }

            //max one is the last
            if (_activeNPCIndex >= Data.FateHuntData.Instance().huntList.Count - 1)
            {
                return false;
            }

            return true;
        }

        //------------------------------------------------------------------------------
        private bool PreCheckHuntNPC(bool isShowReason = true, IAutoBuyListener withBuyListener = null)
        {
            // The checks run in this order: dead, level, free bag slot, hunt template, money.
            // Messages are shown only when isShowReason is true, and a missing template fails
            // without any message.
            if (World.AoI.MainPlayer.Instance().IsDead())
            {
                if (isShowReason)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8301);
                }
                return false;
            }

            if (World.AoI.MainPlayer.Instance().GetLevel() < Data.GlobalValueData.FATE_HUNT_MIN_LEVEL)
            {
                if (isShowReason)
                {
                    RoleDataLogic.ShowLevelLimit((ushort)Data.GlobalValueData.FATE_HUNT_MIN_LEVEL);
                }
                return false;
            }

            if (World.FateBagManager.Instance().GetEmptySlotCount() <= 0)
            {
                if (isShowReason)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8602);
                }
                return false;
            }

            Data.FateHuntTemplate huntTemplate = Data.FateHuntData.Instance().GetFateHuntTemplateByIndex(_activeNPCIndex);
            if (huntTemplate == null)
            {
                return false;
            }

            // For example, a cost of 1000 with a total of 700 asks AutoBuyMoney for 300 when a
            // listener is given. The method returns false either way, and the purchase result
            // comes back through the listener.
            if (huntTemplate.HuntConsumeMoney > World.AoI.MainPlayer.Instance().GetTotalMoney())
            {
                if (withBuyListener != null)
                {
                    int lackValue = (int)(huntTemplate.HuntConsumeMoney - World.AoI.MainPlayer.Instance().GetTotalMoney());
                    AutoBuyLogic.Instance().AutoBuyMoney((int)lackValue, withBuyListener);
                }
                return false;
            }

            return true;
        }

        //------------------------------------------------------------------------------
        public void OnHuntActiveNPCChange(int activeNPCIndex)
        {
            SetActiveNPC(activeNPCIndex);
        }

        //------------------------------------------------------------------------------
        public void OnHuntFailed()
        {
            // A failed hunt always switches automatic hunting off.
            OpenAutoFateHunt(false);
        }

        //------------------------------------------------------------------------------
        private class AutoBuyAutoFateHunt : IAutoBuyListener
        {
            private FateRemakeHunt _owner;
            //---------------------------------------------------------------------------
            public AutoBuyAutoFateHunt(FateRemakeHunt owner)
            {
                _owner = owner;
            }

            //---------------------------------------------------------------------------
            public void OnBuyFinish()
            {
                if (_owner != null)
                {
                    _owner.OnTriggerAutoHunt();
                }
            }
        }

        /// <summary>
        /// After a purchase, the visit is retried at the NPC that is active at that moment, which
        /// may differ from the one that was tapped.
        /// </summary>
        private class AutoBuyOneFateHunt : IAutoBuyListener
        {
            private FateRemakeHunt _owner;
            //---------------------------------------------------------------------------
            public AutoBuyOneFateHunt(FateRemakeHunt owner)
            {
                _owner = owner;
            }

            //---------------------------------------------------------------------------
            public void OnBuyFinish()
            {
                if (_owner != null)
                {
                    _owner.OnTriggerNPC(_owner._activeNPCIndex);
                }
            }
        }
    }
}
