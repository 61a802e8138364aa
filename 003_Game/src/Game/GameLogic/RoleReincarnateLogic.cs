/*
 * Decides whether the main player can reincarnate, sends the request and shows the reincarnation
 * dialog. CheckRoleReincarnate caches the decision in m_bCanReincarnate and tells the auto-bot
 * logic only when it changes. OnTriggerReincarnate reads that cache, checks the consume template
 * through the auto-buy logic and then asks AoILogic for a manual level-up, and the server's answer
 * arrives in OnNotifyReincarnationResult. The dialog is loaded from a UI package, kept until it is
 * disposed, and filled by UpdateRoleReincarnateDialog from the player's level, the reincarnation
 * tables and the bag.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;
using World;
using AoI = World.AoI;
using World.Item;
using PKit;
using TELNERIO.Common;
using TELNERIO.Proto;
using PMessage;
using Game.UI;
using TELNERIO.Common.PublicConsumeDef;

namespace Game.GameLogic
{
    /// <summary>
    /// 角色转生输入逻辑
    /// </summary>
    public class RoleReincarnateLogic : LogicBase, IAutoBuyListener
    {
        private static RoleReincarnateLogic _instance;

        public RoleReincarnateLogic()
            : base()
        {
            MessageCenter.Instance().Register<SS2C_Common.NotifyReincarnationResult>(OnNotifyReincarnationResult);
        }

        public static new RoleReincarnateLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new RoleReincarnateLogic();
            }
            return _instance;
        }

        /// <summary>
        /// Clears the cached flag with the base state; it stays false until CheckRoleReincarnate
        /// runs again.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            m_bCanReincarnate = false;
        }

        /// <summary>
        /// Cached result of _NeedReincarnate; only CheckRoleReincarnate sets it to true.
        /// </summary>
        private bool m_bCanReincarnate;//是否可以转生

        #region 判断
        public bool GetCanReincarnate()
        {
            return m_bCanReincarnate;
        }

        public void CheckRoleReincarnate()
        {
            // Only a change is forwarded to AuxBotLogic, so repeated checks with the same answer
            // send nothing.
            bool canReincarnate = _NeedReincarnate();
            if (m_bCanReincarnate == canReincarnate)
            {
                return;
            }

            m_bCanReincarnate = canReincarnate;
            AuxBotLogic.Instance().SetCanRoleReincarnate(canReincarnate);
        }

        /// <summary>
        /// 玩家转生
        /// </summary>
        private bool _NeedReincarnate()
        {
            // With the client pre-check off, reincarnation is allowed without any of the checks
            // below.
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }

            if (!AoI.MainPlayer.isValid)
            {
                return false;
            }
            bool need = true;
            ushort level = (ushort)AoI.MainPlayer.Instance().GetRoleData().level;
            ushort step = RoleDataLogic.GetCurReincarnateStep(level);
            if (RoleDataLogic.IsMaxReincarnateLevel(step))
            {
                return false;
            }

            // Only whole multiples of ROLE_REINCARNATE_LEVEL qualify: with a constant of N, levels
            // N and 2N pass and N+1 does not; a missing level row below still returns false.
            if (level % GlobalValueData.ROLE_REINCARNATE_LEVEL != 0)
            {
                need = false;
            }

            RoleLevelExp levelInfo = RoleLevelExpData.Instance().GetRoleLevelExp(level);
            if (levelInfo == null)
            {
                return false;
            }

            return need;
        }

        /// <summary>
        /// 转生结果
        /// </summary>
        private void OnNotifyReincarnationResult(SS2C_Common.NotifyReincarnationResult msg)
        {
            // Zero means success and closes the dialog; other codes are logged, and the item and
            // money shortage codes also show a system message.
            if (msg.result == 0)
            {
                CloseReincarnateDialog();
            }
            else
            {
                Module.Log.Error("RoleReincarnateLogic.OnNetNotifyReincarnationResult errorCode:" + msg.result);
                switch (msg.result)
                {
                    case RoleDef.ReincarnationResultType.ITEM_LIMIT:
                    case RoleDef.ReincarnationResultType.MONEY_LIMIT:
                        //弹出数量不足对话界面
                        SystemInfoManager.Instance().ShowSystemInfo(6402);
                        break;
                }
            }
        }

        /// <summary>
        /// 触发转生(转生请求)
        /// </summary>
        public void OnTriggerReincarnate()
        {
            short level = AoI.MainPlayer.Instance().GetRoleData().level;
            // With the flag false a message appears only for a level that is not a multiple; other
            // refusals, such as the top step, return without one.
            if (!m_bCanReincarnate )
            {
                //弹出不能转生的界面
                if (level % GlobalValueData.ROLE_REINCARNATE_LEVEL != 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(6401);
                }
                return;
            }

            // The cost template is looked up by the current level; a missing one stops the request
            // with no message.
            ConsumeTemplate consumeTemplate = ConsumeTemplateData.Instance().GetConsumeTemplate(_.REINCARNATION_CONSUME, (ushort)level);
            
            if (consumeTemplate == null)
            {
                return;
            }

            // CanConsume gets this object as its listener, and the listener's OnBuyFinish runs
            // this method again after a purchase.
            if (!AutoBuyLogic.Instance().CanConsume(consumeTemplate, this))
            {
                return;
            }
            // The request itself goes out as a manual level-up through AoILogic.
            AoILogic.Instance().ManualRequestLevelUp();
        }
        #endregion
        #region for UI
        private RoleReincarnateDialog _reincarnateDialog;

        /// <summary>
        /// The first open loads the UI package and shows the dialog from the load callback; later
        /// opens reuse the created dialog.
        /// </summary>
        public void OpenReincarnateDialog()
        {
            if (_reincarnateDialog == null)
            {
                UIAssets.LoadUIPanel("CommonInfoPanel.dat", _ex_OnLoadReincarnate);
            }
            else
            {
                _ex_ShowDialog();
            }
        }

        public void CloseReincarnateDialog()
        {
            if (_reincarnateDialog != null)
            {
                _reincarnateDialog.Close();
            }
        }

        private void _ex_OnLoadReincarnate(float percent)
        {
            // Called with load progress; the dialog is shown only once progress reaches 1.
            if (percent >= 1f)
            {
                _ex_ShowDialog();
            }
        }

        private void _ex_ShowDialog()
        {
            if (_reincarnateDialog == null)
            {
                // Created once and registered with the base class; disposal clears the reference,
                // so the next open loads the package again.
                _reincarnateDialog = UIAssets.CreateDialog<RoleReincarnateDialog>("CommonInfoPanel.dat", "RoleReincarnateDialog");
                AddDialog(_reincarnateDialog);
                _reincarnateDialog.disposeHandle += _OnDialogDispose;
            }
            _reincarnateDialog.Show();
            // Each show adds the dialog to GUIDialogManager again and refills it, which works
            // because the update requires the dialog to be showing.
            GUIDialogManager.Instance().AddDialog(_reincarnateDialog);
            UpdateRoleReincarnateDialog();
        }

        private void _OnDialogDispose()
        {
            _reincarnateDialog = null;
        }

        private bool _IsShowReincarnateDialog()
        {
            return _reincarnateDialog != null && _reincarnateDialog.IsShow();
        }

        /// <summary>
        /// 更新转生界面
        /// </summary>
        public void UpdateRoleReincarnateDialog()
        {
            // Returns unless the dialog exists and is showing, so callers can call it on any data
            // change without opening the dialog.
            if (!_IsShowReincarnateDialog())
            {
                return;
            }

            _reincarnateDialog.ClearContent();

            _reincarnateDialog.SetDesc(GlobalStringData.ROLE_REINCARNATE_DESC);

            //显示当前转生阶数
            ushort level = (ushort)AoI.MainPlayer.Instance().GetRoleData().level;
            ushort curStep = RoleDataLogic.GetCurReincarnateStep(level);
            _reincarnateDialog.SetCurLevelDigit(curStep);

            //显示下一转生阶数
            _reincarnateDialog.SetNextLevelDigit(curStep + 1);

            //设置满阶数提示文本
            bool isMaxStep = RoleDataLogic.IsMaxReincarnateLevel(curStep);
            _reincarnateDialog.SetMaxLevelVisible(isMaxStep);
            _reincarnateDialog.SetMaxLevel(GlobalStringData.PET_MAX_LEVEL);

            //当前转生阶段
            string desc = string.Format(GlobalStringData.PET_CUR_LEVEL, curStep);
            _reincarnateDialog.SetLevel(desc);

            //当前阶数名称
            desc = string.Format(GlobalStringData.REINCARNATE_STEP, GlobalStringData.REINCARNATE_TITLE[curStep]);
            _reincarnateDialog.SetLevelName(desc);

            //达阶数
            _reincarnateDialog.SetNextLevelVisible(!isMaxStep);
            if (!isMaxStep)
            {
                //下一阶段
                desc = string.Format(GlobalStringData.PET_NEXT_LEVEL, curStep + 1);
                _reincarnateDialog.SetNextLevel(desc);

                //下一阶段名称
                desc = string.Format(GlobalStringData.REINCARNATE_STEP, GlobalStringData.REINCARNATE_TITLE[curStep + 1]);
                _reincarnateDialog.SetNextLevelName(desc);
            }

            //获得提升属性值
            CombatTemplate cmbTemplate = CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.REINCARNATE, AoI.MainPlayer.Instance().GetJob(), (ushort)(curStep + 1));
            if (cmbTemplate != null)
            {
                string text = cmbTemplate.GetCombatPropertyText(AoI.MainPlayer.Instance().GetJob(), null);
                _reincarnateDialog.SetCurProperty(text);
            }
            else
            {
                _reincarnateDialog.SetCurProperty(string.Empty);
            }

            //转生消耗信息
            ConsumeTemplate consumeTemplate = ConsumeTemplateData.Instance().GetConsumeTemplate(_.REINCARNATION_CONSUME, level);
            if (consumeTemplate != null)
            {
                string text = string.Format("{0}%", consumeTemplate.SuccessRate);
                _reincarnateDialog.SetSuccessRate(text);
                uint cantConsume = consumeTemplate.CantConsume();
                List<PublicConsumeInfo> consumeList = consumeTemplate.GetAllConsume();
                PublicConsumeInfo consumeInfo;
                // Item costs fill dialog slots in order regardless of where money entries sit, so
                // a list of item, money, item fills slots 0 and 1.
                int consumeIndex = 0;
                for (int i = 0; i < consumeList.Count; ++i)
                {
                    consumeInfo = consumeList[i];
                    switch (consumeInfo.ConsumeType)
                    {
                        case (int)ConsumeType.ITEM:
                            string itemIcon;
                            string itemQuality;
                            string itemCount;
                            uint itemTemplateID;
                            GetConsumeInfo(consumeInfo, out itemIcon, out itemQuality, out itemCount, out itemTemplateID);
                            _reincarnateDialog.SetConsumeItem(consumeIndex, itemIcon, itemQuality, itemCount, itemTemplateID);
                            consumeIndex++;
                            break;
                        case (int)ConsumeType.MONEY:
                            text = string.Format("{0}", consumeInfo.ConsumeCount);
                            // Bit 1 of the CantConsume mask turns the money text red.
                            if (BitHelper.CheckBit(cantConsume, 1) != 0)
                            {
                                text = GlobalStringData.FormatColorText(text, GlobalStringData.COLOR_RED);
                            }
                            _reincarnateDialog.SetConsumeMoney(text);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 能量石、宝石显示数量
        /// </summary>
        public static void GetConsumeInfo(PublicConsumeInfo consumeInfo, out string icon, out string quality, out string countStr, out uint templateID)
        {
            // Outputs start empty or zero and stay so when the item template is missing or the
            // consume type is not an item.
            icon = string.Empty;
            quality = string.Empty;
            countStr = string.Empty;
            templateID = 0;
            ushort templateType = consumeInfo.ConsumeType;
            int selfCount;
            string strCount;
            if (templateType == (int)ConsumeType.ITEM)
            {
                ItemTemplate itemInfo = ItemTemplateData.Instance().GetItemTemplate(consumeInfo.ConsumeTemplateID);
                if (itemInfo == null)
                {
                    return;
                }
                icon = itemInfo.Icon;
                quality = GlobalStringData.ITEM_QUALITY_SPRITE[itemInfo.Quality];
                selfCount = BagManager.Instance().GetItemCountByTemplateID(consumeInfo.ConsumeTemplateID);
                strCount = string.Format("{0}", selfCount);
                // The owned count turns red when below the required count, then is paired with the
                // required count in TWO_VALUE_FORMAT.
                if (selfCount < consumeInfo.ConsumeCount)
                {
                    strCount = GlobalStringData.FormatColorText(strCount, GlobalStringData.COLOR_RED);
                }
                countStr = string.Format(GlobalStringData.TWO_VALUE_FORMAT, strCount, consumeInfo.ConsumeCount);
                templateID = consumeInfo.ConsumeTemplateID;
            }
            else
            {
                Module.Log.Error("RoleReincarnateLogic.GetConsumeInfo unhandle type:" + consumeInfo.ConsumeType);
            }
        }
        public void OnBuyFinish()
        {
            // Every check in OnTriggerReincarnate, including the cached flag and the cost
            // template, is repeated on this call.
            OnTriggerReincarnate();
        }
        #endregion

    }
}
