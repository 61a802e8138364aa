/*
 * Runs the god weapon info page on top of GodWeaponCoreBase. It works in star product mode and
 * lists every weapon, not only activated ones. On entry it selects the first weapon. Picking a
 * weapon stores the selection, loads its model, skill text and star properties, refreshes the
 * activation red points, and then shows either the level panel or the unmet activation conditions.
 * Button actions check activation locally and send activate, enable or visibility requests to the
 * server.
 */
using System;
using System.Collections.Generic;
using Engine.Utility;
using Game.UI;
using World;
using TELNERIO.Proto;
using UnityEngine;
using Game.GameLogic;
using AoI = World.AoI;

namespace Game.GameLogic
{
    /// <summary>
    /// Info page variant of the base. It keeps a typed reference to the same page object that the
    /// base holds as _basePage.
    /// </summary>
    class GodWeaponInfoLogic : GodWeaponCoreBase
    {
        /// <summary>
        /// Set by SetInfoPage, which also binds the base page, so the two references always point
        /// to the same page.
        /// </summary>
        GodWeaponInfoPage _infoPage;

        public GodWeaponInfoLogic()
        {
        }

        // 设置页面
        public void SetInfoPage(GodWeaponInfoPage page)
        {
            _infoPage = page;

            // 同时基类的page也是它
            SetPage(page);
        }

        /// <summary>
        /// _productType is set before base.InitItem so that later cost and required-level lookups
        /// use the star table.
        /// </summary>
        public override void InitItem()
        {
            _productType = (int)GodWeaponConstValue.GOD_WEAPON_PRODUCT_TYPE_STAR;

            base.InitItem();

            int n = WorldSingleton<GodWeaponManager>.Instance().GetGodWeaponCount();
            if (n > 0)
            {
                // Row 0 is highlighted, and the first weapon from the manager is selected. This
                // assumes the manager's first weapon is the weapon in the first list row.
                SetSelectGodWeapon(0);
                GodWeaponInst godWeaponInst = WorldSingleton<GodWeaponManager>.Instance().GetFirsetGodWeapon();

                _selectGodWeaponID = godWeaponInst.id;
                OnTriggerGodWeaponItem(godWeaponInst.id);
            }

            // Shows or hides the weapon from the player's current visibility flag.
            _infoPage.ShowGodWeapon(WorldSingleton<GodWeaponManager>.Instance().GetGodWeaponVisible());
        }

        /// <summary>
        /// Unlike the base list, inactive weapons get rows too, which matches
        /// UpdateActivateRedPoint visiting every weapon. Weapons that are null or have no template
        /// are skipped.
        /// </summary>
        protected override void InitWeaponList()
        {
            Dictionary<UInt16, GodWeaponInst> instList = WorldSingleton<GodWeaponManager>.Instance().GetAllGodWeapon();
            foreach (KeyValuePair<UInt16, GodWeaponInst> iter in instList)
            {
                GodWeaponListItemData itemData = Engine.Pool.SimplePool<GodWeaponListItemData>.FromPool();
                GodWeaponInst godWeaponInst = iter.Value;
                if (godWeaponInst == null)
                {
                    continue;
                }

                Data.GodWeaponTemplate temp = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate(godWeaponInst.id, true);
                if (temp == null)
                {
                    continue;
                }

                itemData.godWeaponID = godWeaponInst.id;
                itemData.itemName = temp.Name;
                itemData.icon = temp.Picture;

                _godWeaponCount++;

                if (null != _basePage)
                {
                    _basePage.AddGodWeaponItem(itemData);
                }
            }
        }


        // 更新某个神兵的等级
        public override void UpdateLevel(GodWeaponInst godWeaponInst)
        {
            // 更新等级
            GodWeaponLogic.Instance().SetLevelUpPageEnble(true);

            // 更新技能
            GodWeaponLogic.Instance().SetSpellPageEnble(true);

            // 更新介绍
            UpdateLevelShow(GetExplainByLevel(godWeaponInst.starLevel), godWeaponInst.starLevel);

            // 更新列表
            UpdateActivateRedPoint();
        }

        //  启用某个神兵
        public void EnableGodWeapon(GodWeaponInst godWeaponInst)
        {
            // 启用某个神兵
            if (godWeaponInst != null)
            {
                // With a weapon, the level panel is shown through the private UpdateLevel overload
                // and the main UI gets the weapon's id. With null, the main UI gets 0.
                UpdateLevel(WorldSingleton<GodWeaponManager>.Instance().GetGodWeaponVisible(), GetExplainByLevel(godWeaponInst.starLevel), godWeaponInst.starLevel);

                // 主界面也更新
                MainUILogic.Instance().ShowGodWeaponSkillAndSwitch(godWeaponInst.id);
            }
            else
            {
                // 主界面也更新
                MainUILogic.Instance().ShowGodWeaponSkillAndSwitch(0);
            }
        }

        /// <summary>
        /// Uses star combat type 20 at the given level for the selected weapon. When there is no
        /// template it returns before clearing, so the previous property rows stay.
        /// </summary>
        protected override void UpdateProperty(UInt16 level)
        {
            if (null == _infoPage)
            {
                return;
            }

            Data.CombatTemplate propertyData = GetPropertyTemplate(20, _selectGodWeaponID, level);
            if (null == propertyData)
            {
                return;
            }

            _basePage.RemoveAllProperty();
            CombatPropertyHelper.UpdateProperty(AoI.MainPlayer.Instance().GetJob(), _basePage, propertyData);
        }

        /// <summary>
        /// The base call stores the id first, because UpdateProperty, UpdateGodWeaponActivateInfo
        /// and the cost helpers all read _selectGodWeaponID.
        /// </summary>
        public override void OnTriggerGodWeaponItem(UInt16 godWeaponID)
        {
            base.OnTriggerGodWeaponItem(godWeaponID);

            GodWeaponManager godWeaponMan = WorldSingleton<GodWeaponManager>.Instance();
            GodWeaponInst godWeaponInst = WorldSingleton<GodWeaponManager>.Instance().GetGodWeaponByID(godWeaponID);
            if (godWeaponInst == null)
            {
                return;
            }

            if (null != _infoPage)
            {
                // 加载神兵的模型
                SetGodWeaponAvatar(godWeaponInst);

                // The model is placed at the page's anchor right after loading, so a new selection
                // does not show up at the old position.
                SetGodWeaponAvatarPos(_infoPage.GetGodWeaponModel());
            }

            // 神兵信息更新
            UpdateGodWeaponInfo(godWeaponInst);

            // 属性更新
            UpdateProperty(godWeaponInst.starLevel);

            // 神兵列表更新
            UpdateActivateRedPoint();

            // 此处显示激活信息
            UpdateGodWeaponActivateInfo();

        }

        /// <summary>
        /// Chooses the lower panel for the selected weapon. The enabled weapon shows the level
        /// panel, an inactive weapon shows its activation conditions, and an activated weapon that
        /// is not enabled shows the level display with the job-based level-up button.
        /// </summary>
        public void UpdateGodWeaponActivateInfo()
        {
            GodWeaponManager godWeaponMan = WorldSingleton<GodWeaponManager>.Instance();

            GodWeaponInst godWeaponInst = WorldSingleton<GodWeaponManager>.Instance().GetGodWeaponByID(_selectGodWeaponID);
            if (godWeaponInst == null)
            {
                return;
            }

            Data.GodWeaponTemplate temp = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate(godWeaponInst.id, true);
            if (temp == null)
            {
                return;
            }

            // 显示职业
            if ((int)temp.Job >= 0 && (int)temp.Job < Data.GlobalStringData.ROLE_JOB_NAME.Length)
            {
                string explain = Data.GlobalStringData.ROLE_JOB_NAME[(int)temp.Job];
                _infoPage.SetExclusive(string.Format(Data.GlobalStringData.EXCLUSIVE_GOD_WEAPON, explain));
            }
            else
            {
                _infoPage.SetExclusive(string.Empty);
            }

            if (godWeaponInst.id == godWeaponMan.GetEnableGodWeapon())
            {
                bool isVisible = godWeaponMan.GetGodWeaponVisible();
                UpdateLevel(isVisible, GetExplainByLevel(godWeaponInst.starLevel), godWeaponInst.starLevel);                
            }
            else
            {
                // 没有激活
                if (!godWeaponInst.isActivate)
                {
                    string curCount = string.Empty;
                    string arriveString = string.Empty;
                    string countText = string.Empty;

                    uint terminalValue = 0;
                    uint problemResult = 0;

                    switch ((Data.E_GOD_WEAPON_ACTIVATE_TYPE)temp.ActivateType1)
                    {
                        case Data.E_GOD_WEAPON_ACTIVATE_TYPE.E_ACTIVATE_ONLINE_TIME:
                            // Divides the online time by 60 twice with integer math, so 7199
                            // becomes 1. The check itself uses the raw value.
                            terminalValue = AoI.MainPlayer.Instance().GetOnlineTime() / 60 / 60;
                            problemResult = World.GodWeaponRemakeHelper.CheckOnlineTime(AoI.MainPlayer.Instance().GetOnlineTime(), temp.ActivateTargetCount1);
                            break;
                        case Data.E_GOD_WEAPON_ACTIVATE_TYPE.E_ACTIVATE_LOGIN_DAYS:
                            terminalValue = (uint)AoI.MainPlayer.Instance().GetRoleData().login_day_count;                        
                            problemResult = World.GodWeaponRemakeHelper.CheckLoginDays(AoI.MainPlayer.Instance().GetRoleData().login_day_count, temp.ActivateTargetCount1);
                            break;   
                        case Data.E_GOD_WEAPON_ACTIVATE_TYPE.E_ACTIVATE_ROLE_LEVEL:
                            terminalValue = (uint)AoI.MainPlayer.Instance().GetRoleData().level;                            
                            problemResult = World.GodWeaponRemakeHelper.CheckRoleLevel(terminalValue, temp.ActivateTargetCount1);
                            break;                
                    }

                    // A nonzero ActivateTargetCount2 adds a VIP condition. It shows ActivateDesc2,
                    // and it adds the arrive text only when the VIP problem bit is clear.
                    if (temp.ActivateTargetCount2 != 0)
                    {
                        uint vipProblem = World.GodWeaponRemakeHelper.CheckVipLevel(World.WorldSingleton<VIPDataManager>.Instance().GetVIPLevel(), temp.ActivateTargetCount2);
                        if (BitHelper.CheckBit(vipProblem, (uint)Data.E_PRODUCE_PROBLEM.NOT_ENOUGH_VIP_LEVEL) == 0u)
                        {
                            arriveString = Data.GlobalStringData.GOD_WEAPON_ACTIVATE_ARRIVE;
                        }

                        countText = temp.ActivateDesc2;
                        curCount = string.Empty;
                    }

                    // The format gets six arguments in order: the first description, the current
                    // value, the first target, the current count, the second description and the
                    // arrive text. An activation type not handled by the switch shows 0 as the
                    // current value.
                    string temValue = string.Format(Data.GlobalStringData.GOD_WEAPON_ACTIVATE_CONDITION, 
                                                    temp.ActivateDesc1, terminalValue, temp.ActivateTargetCount1, curCount, countText , arriveString);
                    ShowActivateCondition(godWeaponInst.id, temValue);
                }
                else
                {// 激活状态
                    UpdateLevelShow(GetExplainByLevel(godWeaponInst.starLevel), godWeaponInst.starLevel);
                }
            }
        }

        /// <summary>
        /// Level panel for the enabled weapon. It shows the star level and explanation and turns on
        /// the weapon toggle, while it hides the activate button, the conditions and the level-up
        /// button.
        /// </summary>
        private void UpdateLevel(bool visible, string explain, int starLevel)
        {
            if (null == _infoPage)
            {
                return;
            }

            _infoPage.SetLevelsVisible(true);
            _infoPage.SetLevel(starLevel);
            _infoPage.SetLevelUpExplain(explain);
            _infoPage.SetLevelUpExplainVisible(true);

            _infoPage.SetGodWeaponIsVisible(true);

            _infoPage.SetActivateButtonVisible(false);

            _infoPage.SetActivateConditionDescVisible(false);
            _infoPage.SetLevelUpButtonVisible(false);

        } 

        /// <summary>
        /// The reverse of the level panel. The activate button and the condition text are shown,
        /// and the level, explanation, visibility toggle and level-up button are hidden.
        /// </summary>
        private void ShowActivateCondition(UInt16 godWeaponID, string interpret)
        {
            if (null == _infoPage)
            {
                return;
            }

            _infoPage.SetActivateButtonVisible(true);

            _infoPage.SetActivateConditionDesc(interpret);
            _infoPage.SetActivateConditionDescVisible(true);
            
            _infoPage.SetLevelsVisible(false);

            _infoPage.SetLevelUpExplainVisible(false);

            _infoPage.SetGodWeaponIsVisible(false);

            // 隐藏升级按钮
            _infoPage.SetLevelUpButtonVisible(false);
        }

        /// <summary>
        /// Level panel for a weapon that is activated but not enabled. The level-up button shows
        /// only when the weapon's job equals the player's job.
        /// </summary>
        private void UpdateLevelShow(String explain, int starLevel)
        {
            if (null == _infoPage)
            {
                return;
            }

            _infoPage.SetLevelsVisible(true);
            _infoPage.SetLevel(starLevel);
            _infoPage.SetLevelUpExplain(explain);
            _infoPage.SetLevelUpExplainVisible(true);

            // 显示升级
            Data.GodWeaponTemplate godWeapontemp = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate(_selectGodWeaponID, true);
            if (null == godWeapontemp)
            {
                return;
            }

            _infoPage.SetLevelUpButtonVisible(godWeapontemp.Job == World.AoI.MainPlayer.Instance().GetJob());

            // An out-of-range job clears the exclusive text and returns before the activate
            // controls are hidden.
            if (godWeapontemp.Job < 0 || godWeapontemp.Job >= Data.GlobalStringData.ROLE_JOB_NAME.Length)
            {
                _infoPage.SetExclusive(string.Empty);
                return;
            }

            // 隐藏激活按钮
            _infoPage.SetActivateButtonVisible(false);
            _infoPage.SetActivateConditionDescVisible(false);
        }

        /// <summary>
        /// The skill id is the template's SkillID plus the star level. For example, 1000 with 3
        /// stars looks up skill 1003. If there is no skill, the name, introduction and icon are
        /// cleared.
        /// </summary>
        private void UpdateGodWeaponInfo(GodWeaponInst godWeaponInst)
        {
            Data.GodWeaponTemplate temp = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate(godWeaponInst.id, true);
            if (null == temp)
            {
                return;
            }

            // 技能1
            UInt16 skillID = (UInt16)(temp.SkillID + godWeaponInst.starLevel);
            Data.SkillTemplate skillTemp = Data.SkillTemplateData.Instance().GetSkillTemplate(skillID, true);
            if (skillTemp == null)
            {
                _infoPage.SetExplainContentUp(string.Empty);
                _infoPage.SetExplainContentDown(string.Empty);
                _infoPage.SetSkillIcon(string.Empty);

                return;
            }

            _infoPage.SetExplainContentUp(skillTemp.Name);
            _infoPage.SetExplainContentDown(skillTemp.Introduction);

            _infoPage.SetSkillIcon(skillTemp.Icon);
        }

        /// <summary>
        /// Checks four problem bits in a fixed order. The first bit found set shows a system
        /// message and returns false. If none of these bits is set it returns true, even when other
        /// bits are set.
        /// </summary>
        public bool CheckActivateResult(uint activateProblem)
        {    
            //该神兵专属职业与角色不符
            if (BitHelper.CheckBit(activateProblem, (uint)Data.E_PRODUCE_PROBLEM.NOT_MATCH_ROLE_JOB) != 0u)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13301);
                return false;
            }

            //不是符合条件的武将,不能激活
            if (BitHelper.CheckBit(activateProblem, (uint)Data.E_PRODUCE_PROBLEM.NOT_FIT_GODWEAPON_ACTIVATE_GENERAL) != 0u)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13301);
                return false;
            }

            //不是符合条件的神兵,不能激活
            if (BitHelper.CheckBit(activateProblem, (uint)Data.E_PRODUCE_PROBLEM.NOT_FIT_GODWEAPON_ACTIVATE_GODWEAPON) != 0u)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13301);
                return false;
            }

            //VIP等级过低
            if (BitHelper.CheckBit(activateProblem, (uint)Data.E_PRODUCE_PROBLEM.NOT_ENOUGH_VIP_LEVEL) != 0u)
            {
                SystemInfoManager.Instance().ShowSystemInfo(13301);
                return false;
            }

            return true;
        }

        // 充送进激活接口
        public override void Activate()
        {
            UInt16 goldWeaponId = _selectGodWeaponID;
            GodWeaponInst godWeaponInst = WorldSingleton<GodWeaponManager>.Instance().GetGodWeaponByID(goldWeaponId);
            uint activateProblem = World.GodWeaponRemakeHelper.CheckActivate(godWeaponInst);

            if (CheckActivateResult(activateProblem))
            {
                SendActivateMessage();

                if (null != _infoPage)
                {
                    _infoPage.ShowGodWeapon(true);
                }
            }
        }

        public override void LevelUp()
        {
            SendLevelUpMessage();
        }

        /// <summary>
        /// A request is sent only when the wanted visibility differs from the manager's current
        /// flag.
        /// </summary>
        public void OnShowGodWeaponChange(bool visible)
        {
            if (visible == WorldSingleton<GodWeaponManager>.Instance().GetGodWeaponVisible())
            {
                return;
            }

            // 显示/隐藏神兵，发送消息
            SendGodWeaponVisible(visible);
        }

        #region MessageManager
        /// <summary>
        /// Sends an activate request for the selected weapon. It does nothing while no info page is
        /// bound.
        /// </summary>
        protected override void SendActivateMessage()
        {
            if (null == _infoPage)
            {
                return;
            }
            C2SS_GodWeapon.RequestActiveGodWeapon info = new C2SS_GodWeapon.RequestActiveGodWeapon();
            info.god_weapon_id = _selectGodWeaponID;

            CommManager.Instance().Send(info);
        }

        /// <summary>
        /// Sends an enable request for the given id, with no page check and no selection check.
        /// </summary>
        public void SendEnableGodWeapon(UInt16 godWeaponID)
        {
            C2SS_GodWeapon.RequestEnableGodWeapon info = new C2SS_GodWeapon.RequestEnableGodWeapon();
            info.god_weapon_id = godWeaponID;

            CommManager.Instance().Send(info);
        }

        // 启用当前选择的神兵
        public void UseGodWeapon()
        {
            SendLevelUpMessage();
        }

        // 发送启用神兵消息
        protected override void SendLevelUpMessage()
        {
            if (null == _infoPage)
            {
                return;
            }
            C2SS_GodWeapon.RequestEnableGodWeapon info = new C2SS_GodWeapon.RequestEnableGodWeapon();
            info.god_weapon_id = _selectGodWeaponID;

            CommManager.Instance().Send(info);
        }

        // 设置显示/隐藏
        private void SendGodWeaponVisible(bool visible)
        {
            C2SS_GodWeapon.RequestSetGodWeaponVisible info = new C2SS_GodWeapon.RequestSetGodWeaponVisible();
            info.is_visible = visible;

            CommManager.Instance().Send(info);
        }
        #endregion
    }
}
