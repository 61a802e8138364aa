/*
 * Runs the VIP info dialog as a singleton that listens to VIPDataManager and two server messages.
 * It keeps a selected VIP level, browsed with the left and right buttons between 1 and
 * mMaxVipLevel. SetMaxVipLevel recomputes that cap from the level templates, the player's level
 * and the player's VIP level. UpdateAllComponent first recomputes the cap, then refreshes the
 * progress header, the browse buttons and the selected level's privileges and rewards. Claiming a
 * gift is checked locally before a request is sent. VIP level changes also push refreshes to the
 * pay, role, exchange and god-weapon logic.
 */
using System.Collections.Generic;
using Engine.Utility;
using LuaInterface;
using PKit;
using Game.UI;
using Engine;
using System.Text;
using System;

using VFS;
using World;
using Data;
using TELNERIO.Proto;

namespace Game.GameLogic
{
    public class VIPLogic : LogicBase, World.IVIPDataListener
    {

        static VIPLogic mInstance = null;

        private VIPInfoDialog mVIPInfoDialog = null;
        /// <summary>
        /// Browsed level, starting at 1. It is not reset when the dialog is disposed, so it carries
        /// over between openings.
        /// </summary>
        private UInt16 mSelectVipLevel = 1;
        /// <summary>
        /// Sent as the gift type on claim requests and compared against replies. Replies of any
        /// other type are ignored.
        /// </summary>
        private const int VIP_GIFT_TYPE_GIFT_ITEM = 1;
        /// <summary>
        /// Value type passed to GiftTemplateData when looking up a level's gift pack.
        /// </summary>
        private const int VALUE_TYPE_VIP = 3;
        /// <summary>
        /// Stays 0 until the first full refresh runs SetMaxVipLevel. Browsing and progress both use
        /// it as the upper bound.
        /// </summary>
        private int mMaxVipLevel = 0;
        /// <summary>
        /// Static shared buffer used by GetLevelText, which empties it on each call.
        /// </summary>
        private static StringBuilder mBuilderText = new StringBuilder();

        const string VIP_INFO_DIALOG_PANEL = "VIPInfoPanel.dat";
        const string VIP_INFO_DIALOG_OBJECT = "VIPInfoDailog";

        public VIPLogic()
        {
            World.WorldSingleton<World.VIPDataManager>.Instance().SetListener(this);

            MessageCenter.Instance().Register<SS2C_Common.NotifyVIPLevel>(NotifyVIPData);

            MessageCenter.Instance().Register<SS2C_Common.ReplyGetVIPGift>(ReplyGetVIPGift);
        }

        public static VIPLogic Instance()
        {
            if (mInstance == null)
            {
                mInstance = new VIPLogic();
            }
            return mInstance;
        }

        public override void Clear()
        {
            base.Clear();
            World.WorldSingleton<World.VIPDataManager>.Instance().Clear();
        }

        void ReplyGetVIPGift(SS2C_Common.ReplyGetVIPGift data)
        {
            if (data.vip_gift_type == VIP_GIFT_TYPE_GIFT_ITEM)
            {
                // Only the gift-get flag is updated here. The dialog refresh depends on the
                // OnGiftGetFlagChange callback.
                World.WorldSingleton<World.VIPDataManager>.Instance().SetGiftGetFlag(data.vip_gift_get_value);
            }
        }

        void NotifyVIPData(SS2C_Common.NotifyVIPLevel data)
        {
            World.WorldSingleton<World.VIPDataManager>.Instance().SetVIPLevel(data.vip_level);
            World.WorldSingleton<World.VIPDataManager>.Instance().SetTotalExchangeValue(data.total_exchange_value);
            World.WorldSingleton<World.VIPDataManager>.Instance().SetGiftGetFlag(data.vip_gift_get_value);

            // The god-weapon red point is refreshed on every VIP notification, not only on level
            // changes.
            GodWeaponLogic.Instance().UpdateShowRedPoint();            
        }

        void ChangePayUserMoney(SS2C_Common.NotifyPayUserMoney data)
        {
            World.AoI.MainPlayer.Instance().SetUserMoney(data.user_money);
        }

        public void OnVIPLevelChange(UInt16 vipLevel)
        {
            // The dialog's own refresh runs first, then the other logics are updated.
            UpdateAllComponent();

            PayLogic.Instance().OnVIPLevelChange();
            RoleDataLogic.Instance().UpdateVIPLevel();

            ExchangeLogic.Instance().UpdateExchangeRedPoint();

            GodWeaponLogic.Instance().UpdateShowRedPoint();
        }

        private void GainDailyGift()
        {
            C2SS_Common.RequestGetVIPGift msg = new C2SS_Common.RequestGetVIPGift();
            msg.vip_gift_type = VIP_GIFT_TYPE_GIFT_ITEM;
            // The request names the browsed level, not the player's current VIP level.
            msg.vip_level = mSelectVipLevel;
            World.CommManager.Instance().Send(msg);
        }

        public void OnGiftGetFlagChange(uint flag)
        {
            if (IsShowDaliog())
            {
                UpdateGainRewardButton();
            }
        }

        public void OnTotalExchangeChange(int value)
        {
            PayLogic.Instance().OnTotalExchangeChange();
            UpdateRechargeSchedule();
        }

        public void OpenVIPInfoDialog()
        {
            if (mVIPInfoDialog == null)
            {
                // Same lazy pattern as the pay dialogs: load the panel, then finish in the
                // progress callback once loading reports 1.0.
                Game.UI.UIAssets.LoadUIPanel(VIP_INFO_DIALOG_PANEL, LoadVIPInfoDialogPanelProgress); return;
            }
            OnOpenVIPInfoDialogCompleted();
        }
        void LoadVIPInfoDialogPanelProgress(float progress)
        {
            if (progress < 1.0f )
                return;
            OnOpenVIPInfoDialogCompleted();
        }

        void OnOpenVIPInfoDialogCompleted()
        {
            if (mVIPInfoDialog == null)
            {
                mVIPInfoDialog = Game.UI.UIAssets.CreateDialog<VIPInfoDialog>(VIP_INFO_DIALOG_PANEL, VIP_INFO_DIALOG_OBJECT);
                if (mVIPInfoDialog == null)
                {
                    return;
                }
                // Unlike the pay dialogs, registration with GUIDialogManager and the refresh
                // happen in the open handler, not before Show.
                mVIPInfoDialog.openDialogHandle += IDialogOpen;
                mVIPInfoDialog.disposeHandle += IDialogDispose;
                AddDialog(mVIPInfoDialog);
            }
            mVIPInfoDialog.Show();
        }

        void IDialogOpen()
        {
            GUIDialogManager.Instance().AddDialog(mVIPInfoDialog, true);
            UpdateAllComponent();
        }

        public void OnRoleLevelChange()
        {
            UpdateAllComponent();
        }

        bool IsShowDaliog()
        {
            return mVIPInfoDialog != null && mVIPInfoDialog.IsShow();
        }

        private void UpdateAllComponent()
        {
            if (!IsShowDaliog())
            {
                return;
            }

            // The cap must be computed first, because the schedule and button visibility compare
            // against mMaxVipLevel.
            SetMaxVipLevel();

            UpdateLevelSchedule();

            UpdateChooseButtonVisible(); 
            
            UpdateInfo();
        }

        private void IDialogDispose()
        {
            mVIPInfoDialog = null;
        }

        private void SetMaxVipLevel()
        {
            List<VIPLevelTemplate> templateList = VIPLevelData.Instance().vipLevels;
            int count = templateList.Count;
            int level = 0;
            // Templates are read in list order, and the loop stops at the first one whose required
            // player level or VIP level exceeds the player's. Null entries are skipped. Example:
            // required VIP levels 0, 1, 3 for levels 1, 2, 3 with player VIP 2 stop at level 3 and
            // give a cap of 2.
            for (int i = 0; i < count; ++i)
            {
                VIPLevelTemplate inst = templateList[i];
                if( inst == null )
                {
                    continue;
                }
                if (inst.RequiredLevel > World.AoI.MainPlayer.Instance().GetLevel())
                {
                    break;
                }
                if (inst.RequiredVIPLevel > World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPLevel())
                {
                    break;
                }
                level = inst.Level;
            }
            mMaxVipLevel = level;
        }

        private void CloseVIPInfoDialog()
        {
            if (mVIPInfoDialog != null)
            {
                mVIPInfoDialog.Close();
            }
        }

        private void UpdateInfo()
        {
            if (IsShowDaliog())
            {
                // Old reward items are cleared before the selected level's content is filled in
                // again.
                ClearItem();
                UpdateVIPPrivilege();
                UpdateLevelDesc();
                UpdateRewardItemContainer();
                UpdateGainRewardButton();
            }
        }

        private void UpdateLevelDesc()
        {
            string text = GetLevelText(mSelectVipLevel);
            if (mVIPInfoDialog != null)
            {
                mVIPInfoDialog.SetVipInfo(text);
            }
        }

        private void UpdateRewardItemContainer()
        {
            if( mVIPInfoDialog == null )
            {
                return;
            }
            // When the system parameter hides VIP gains, the container and button are hidden, the
            // description is emptied, and the gift lookup is skipped.
            if( SystemParamLogic.Instance().IsShowVIPGain())
            {
                mVIPInfoDialog.SetRewardItemContainer(true);
                mVIPInfoDialog.SetGainButtonVisible(true);
                VIPLevelTemplate inst = VIPLevelData.Instance().GetVIPTemplate(mSelectVipLevel);
                if( inst != null )
                {
                    mVIPInfoDialog.SetDesc(inst.Desc); 
                }
            }
            else
            {
                mVIPInfoDialog.SetRewardItemContainer(false);
                mVIPInfoDialog.SetGainButtonVisible(false);
                mVIPInfoDialog.SetDesc(string.Empty);
                return;
            }
            // No gift pack for the level leaves the reward list empty after the earlier clear.
            ItemGiftTemplate giftTemplate = GetGiftPackTemplate(mSelectVipLevel);
            if (giftTemplate == null)
            {
                return;
            }
            GiftLogic.GetItemGiftContent(giftTemplate, mVIPInfoDialog);
        }

        private void UpdateVIPPrivilege()
        {
            string text = string.Format(GlobalStringData.VIP_LEVEL_PERIVILEGE, mSelectVipLevel);
            if (mVIPInfoDialog != null)
            {
                mVIPInfoDialog.SetLevelPrivilege(text);
            }
        }

        private void UpdateGainRewardButton()
        {
            // If the gift is unclaimed, the button is visible with the gain title. If it was
            // claimed, the button is hidden with the complete title.
            bool status = !IsGot();
            SetGainRewardButtonVisible(status);
        }

        private void SetGainRewardButtonVisible(bool isValid)
        {
            if (isValid)
            {
                mVIPInfoDialog.SetGainRewardButtonTitle(GlobalStringData.VIP_GAIN_GIFT);
            }
            else
            {
                mVIPInfoDialog.SetGainRewardButtonTitle(GlobalStringData.VIP_GAIN_GIFT_COMPLETE);
            }
            mVIPInfoDialog.SetGainRewardButtonVisible(isValid);
        }

        private void ClearItem()
        {
            if (IsShowDaliog())
            {
                mVIPInfoDialog.ClearRewardItem();
            }
        }

        private void UpdateLevelSchedule()
        {
            if (IsShowDaliog())
            {
                UpdateVIPLevel();
                UpdateVIPSchedule();
                UpdateRechargeSchedule();
            }
        }

        private void UpdateVIPLevel()
        {
            UInt16 level = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPLevel();
            string icon = GlobalStringData.VIP_LEVEL_ICON[level];
            if (mVIPInfoDialog != null)
            {
                mVIPInfoDialog.SetCurLevel(icon);
            }
        }

        private void UpdateVIPSchedule()
        {
            UInt16 vipLevel = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPLevel();
            // The computed cap, not the template count, decides the max-level state here.
            if (vipLevel >= mMaxVipLevel)
            {
                SetPayInfoVisble(true);
                SetMaxLevelInfo(true);
            }
            else
            {
                // One is added before the call here. SetCountNextLevel indexes titles by its
                // argument as given, unlike PayLogic's version, which adds one itself.
                SetCountNextLevel((ushort)(vipLevel + 1));
                SetPayInfoVisble(false);
                SetMaxLevelInfo(false); 
            }
        }

        private void SetMaxLevelInfo(bool status)
        {
            if (mVIPInfoDialog != null)
            {
                mVIPInfoDialog.SetMaxLevel(GlobalStringData.FATE_MAX_LEVEL, status);
            }
        }

        private void SetPayInfoVisble(bool state)
        {
            if (mVIPInfoDialog != null)
            {
                mVIPInfoDialog.SetHidePayInfo(state);
            }
        }

        private void SetCountNextLevel(ushort vipLevel)
        {
            if (mVIPInfoDialog != null)
            {
                mVIPInfoDialog.SetNextLevel(GlobalStringData.VIP_LEVEL_TITLE[vipLevel]);
            }
        }

        public void OnTriggerLeftButton()
        {
            if (IsShowDaliog())
            {
                // Browsing stops at 1 on the left and at mMaxVipLevel on the right. The arrows are
                // refreshed even when the level does not change.
                if (mSelectVipLevel > 1)
                {
                    mSelectVipLevel--;
                    UpdateInfo();
                }
                UpdateChooseButtonVisible();
            }
        }

        public void OnTriggerRightButton()
        {
            if (IsShowDaliog())
            {
                if (mSelectVipLevel < mMaxVipLevel)
                {
                    mSelectVipLevel++;
                    UpdateInfo();
                }
                UpdateChooseButtonVisible();
            }
        }

        void UpdateLeftButton(bool state)
        {
            if (mVIPInfoDialog != null)
            {
                mVIPInfoDialog.SetLefeButtonVisible(state);
            }
        }

        void UpdateRightButton(bool state)
        {
            if (mVIPInfoDialog != null)
            {
                mVIPInfoDialog.SetRightButtonVisible(state);
            }
        }

        public void UpdateChooseButtonVisible()
        {
            UpdateLeftButton(mSelectVipLevel > 1);
            UpdateRightButton(mSelectVipLevel < mMaxVipLevel);
        }

        private void UpdateRechargeSchedule()
        {
            if (IsShowDaliog())
            {

                int totalCost = -1;
                int spending = -1;

                UInt32 vipLevel = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPLevel();
                // Same arithmetic as PayLogic's bar, but capped at mMaxVipLevel. Example: level 1,
                // cap 3, next requirement 100 and total 40 give bar 0.4, "60" and "40/100".
                if (vipLevel < mMaxVipLevel)
                {
                    totalCost = VIPLevelData.Instance().GetVIPRechargeValue((ushort)(vipLevel + 1));
                    spending = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPTotalRechargeValue();
                }
                else
                {
                    totalCost = VIPLevelData.Instance().GetVIPRechargeValue((ushort)mMaxVipLevel);
                    spending = totalCost;
                }
                float barValue = spending / (float)totalCost;
                string diffSMoney = string.Format("{0}", totalCost - spending);

                string countTitle = string.Format("{0}/{1}", spending, totalCost);
                mVIPInfoDialog.SetVipBar(barValue);
                mVIPInfoDialog.SetRechargeValue(diffSMoney);
                mVIPInfoDialog.SetVipExpBarTitle(countTitle);
            }
        }

        string GetLevelText(ushort vipLevel)
        {
            mBuilderText.Remove(0, mBuilderText.Length);
            VIPPrivilegeGroup group = VIPPrivilegeData.Instance().GetVIPPrivilegeGroup(vipLevel);
            string text = string.Empty;
            string returnText = string.Empty;
            int value = VIPLevelData.Instance().GetVIPRechargeValue(vipLevel);
            // The first line is the level's recharge requirement. Each privilege text follows,
            // skipping null entries and the literal "null".
            mBuilderText.AppendLine(string.Format(GlobalStringData.TOP_UP_SMONEY, value));
            foreach (VIPPrivilegeTemplate aTemplate in group.datas)
            {
                if (aTemplate.PrivilegeText != null)
                {
                    text = aTemplate.PrivilegeText;

                    if (text != "null")
                    {
                        mBuilderText.AppendLine(text);
                    }
                }
            }
            returnText = mBuilderText.ToString();
            return returnText;
        }

        private ItemGiftTemplate GetGiftPackTemplate(UInt32 vipLevel)
        {
            int packID = GiftTemplateData.Instance().GetGiftID(VALUE_TYPE_VIP, vipLevel);
            // -1 means the level has no gift pack.
            if (packID == -1)
            {
                return null;
            }
            UInt32 petID = (uint)packID;
            ItemGiftTemplate data = ItemGiftTemplateData.Instance().GetItemGiftTemplate(petID, World.AoI.MainPlayer.Instance().GetJob());
            return data;
        }

        private bool IsGot()
        {
            UInt32 ItemSwitch = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPGiftGetFlag();
            UInt32 notZeroBitIndex = mSelectVipLevel;
            // The bit index is the selected level itself, so level 3 checks bit 3. This differs
            // from PayLogic's goodID minus one.
            return BitHelper.CheckBitIndex(ItemSwitch, (int)notZeroBitIndex) != 0;
        }

        bool IsValid()
        {
            UInt32 vipLevel = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPLevel();
            // Claiming above the current VIP level shows system info with the selected level as
            // its argument and refuses the claim.
            if (mSelectVipLevel > vipLevel)
            {
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, mSelectVipLevel);
                SystemInfoManager.Instance().ShowSystemInfo(6801, args);
                return false;
            }
            if (IsGot())
            {
                return false;
            }
            return true;
        }

        public void OnTriggerGainGift()
        {
            if (IsShowDaliog())
            {
                // The DebugLogic pre-check must pass before any validation or request.
                if (!DebugLogic.Instance().GetClientPreCheck())
                    return;


                if (!IsValid())
                {
                    return;
                }
                GainDailyGift();
            }
        }

        public void OnTriggerPayButton()
        {
            // Opens the pay dialog without setting payByMall, so the dialog is registered with the
            // flag's default of false, giving a second argument of true.
            PayLogic.Instance().OpenPayDialog();
        }
    }
}
