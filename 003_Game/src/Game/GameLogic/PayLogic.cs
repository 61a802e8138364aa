/*
 * Coordinates the in-game payment flow as a singleton. Its constructor registers with
 * PayDataManager and subscribes to four server messages, and Init asks the server for the role's
 * recharge data. OpenPayDialog checks whether payment is enabled, prefers the external SDK center,
 * and otherwise lazily loads PayDialog from "PayPanel.dat". Showing the dialog rebuilds one row
 * per listed pay template and refreshes the VIP header. First-pay state and purchase cooldowns
 * live in PayDataManager and are read back when rows are built. Purchases go to a sandbox path for
 * internal accounts and to the SDK Pay call for all others.
 */
using System;
using Data;
using Engine;
using Engine.Utility;
using Game.External;
using Game.UI;
using PKit;
using TELNERIO.Proto;
using VFS;

namespace Game.GameLogic
{
    public class PayLogic : LogicBase, World.IPayDataListener
    {

        public const float PAY_CD = 60f;
        static PayLogic mInstance = null;

        public PayDialog _payDialog = null;
        /// <summary>
        /// Callers set this before OpenPayDialog. It is read once when the dialog is shown and then
        /// reset, so it only affects the next showing.
        /// </summary>
        public bool payByMall = false;

        public PayLogic()
        {
            // Building the instance also wires all message handlers, so they are registered on the
            // first Instance() call.
            World.WorldSingleton<World.PayDataManager>.Instance().SetListener(this);

            MessageCenter.Instance().Register<SS2C_Common.NotifyPayRechargeData>(NotifyPayRechargeData);
            MessageCenter.Instance().Register<SS2C_Common.ReplyRolePayRechargeData>(ReplyRolePayRechargeData);

            MessageCenter.Instance().Register<SS2C_Common.NotifyFirstBuyGoodsID>(NotifyFirstBuyGoodsID);

            MessageCenter.Instance().Register<WS2C_Common.NotifyPaySuccess>(OnRecvNotifyPaySucess);

        }

        public static PayLogic Instance()
        {
            if (mInstance == null)
            {
                mInstance = new PayLogic();
            }
            return mInstance;
        }

        public override void Init()
        {
            base.Init(); 
            // The reply arrives through ReplyRolePayRechargeData, which stores it as the first-pay
            // flag.
            RequestRolePayRechargeData();
        }

        public override void Clear()
        {
            base.Clear();
            // Shared PayDataManager state is cleared after the base cleanup.
            World.WorldSingleton<World.PayDataManager>.Instance().Clear();
        }

        private void RequestRolePayRechargeData()
        {
            C2SS_Common.RequestRolePayRechargeData msg = new C2SS_Common.RequestRolePayRechargeData();
            World.CommManager.Instance().Send(msg);
        }

        private void NotifyFirstBuyGoodsID(SS2C_Common.NotifyFirstBuyGoodsID msg)
        {
            // A single goods id is passed to SetFirstPayFlag here, while ReplyRolePayRechargeData
            // passes the whole recharge value. The affected row is then refreshed in place.
            World.WorldSingleton<World.PayDataManager>.Instance().SetFirstPayFlag(msg.goods_id);
            SwitchItemVisible(msg.goods_id);
        }

        private void ReplyRolePayRechargeData(SS2C_Common.ReplyRolePayRechargeData rep)
        {
            World.WorldSingleton<World.PayDataManager>.Instance().SetFirstPayFlag(rep.role_pay_recharge_data);
        }

        public void OpenPayDialog()
        {
            // With payment disabled, system info is shown and neither the SDK center nor the
            // in-game dialog opens.
            if (GlobalValueData.PAYMENT_IS_OPEN == false)
            {
                SystemInfoManager.Instance().ShowSystemInfo(306);
                return;
            }

            // If the SDK provides a payment center, it replaces the in-game dialog entirely.
            if (ExtSDK.YAP().HasCenter())
            {
                ExtSDK.YAP().ShowCenter();
                return;
            }
      
       
            ShowPayDialog();
        }

        public void Purchase(ushort payID)
        {
            PayTemplate template = PayData.Instance().GetPayInstByID(payID);
            Purchase(template);
        }

        private void Purchase( PayTemplate template )
        {
            if( template == null )
            {
                return;
            }

            // Internal accounts take the sandbox path, which skips the PAYMENT_IS_OPEN check. The
            // other branch repeats that check because Purchase can be reached through
            // OnTriggerButton without OpenPayDialog.
            if (ExtSDK.User().UseInternalAccount())
            {
                PayForProduct4Sandbox(template);
            }
            else
            {
                if (GlobalValueData.PAYMENT_IS_OPEN == false)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(306);
                    return;
                }
                // The SDK receives the goods id as a string, together with the template's name and
                // price.
                ExtSDK.YAP().Pay(template.GoodsID.ToString(), template.Name, template.Price); 
            }
        }
 
        private void NotifyPayRechargeData(SS2C_Common.NotifyPayRechargeData data)
        {
            // Each goods id in the notification has its cooldown cleared and is recorded as a paid
            // instance.
            foreach (ushort goodID in data.goods_id_list)
            {
                World.WorldSingleton<World.PayDataManager>.Instance().ClearPayCD(goodID);
                World.WorldSingleton<World.PayDataManager>.Instance().AddPayInstID(goodID);
            }
        }


        private void PayForProduct4Sandbox(PayTemplate inst)
        {
            if (inst == null)
            {
                return;
            }
            // A negative price stops the sandbox purchase before any dialog.
            if (inst.Price < 0)
            {
                return;
            }
            ShowSandboxPayDialog(inst);
        }

        void ShowSandboxPayDialog(PayTemplate inst)
        {
        }

        public void OnTriggerButton(ushort payID)
        {
            PayTemplate inst = PayData.Instance().GetPayInstByID(payID);
            // An unknown id is logged here. Purchase(ushort) instead returns silently through the
            // template null check.
            if (inst == null)
            {
                Module.Log.Error("PayForProduct invalid ID=" + payID);
                return;
            }
            Purchase(inst);
        }

        public void OnVIPLevelChange()
        {
            if (IsShowPayDialog() )
            {
                UpdateVIPLevel();
                UpdateRechargeSchedule();
                ForEachUpdateItem();
            }
        }

        public void OnTotalExchangeChange()
        {
            if (IsShowPayDialog())
            {
                UpdateVIPLevel();
                UpdateRechargeSchedule();
                ForEachUpdateItem();
            }
        }

        public void OnPay(ushort payID)
        {
            // Only the one-yuan gift and the growth fund clear the pay cooldown. The growth fund
            // also re-enters GrowthFundLogic when that logic is current. Any other payID only
            // refreshes its row.
            bool update = false;

            if (payID == PayData.Instance().GetOneYuanGift())
            {
                update = true;
            }
            else if (payID == PayData.Instance().GetGrowthFund())
            {
                update = true;

                if (GrowthFundLogic.Instance().IsCurLogic())
                {
                    GrowthFundLogic.Instance().OnEnter();
                }
            }

            //清除购买间隔时间
            if (update)
            {
                World.WorldSingleton<World.PayDataManager>.Instance().ClearPayCD(payID);
            }

            if (IsShowPayDialog())
            {
                // The existing row is updated (isNew false) rather than a new one being added.
                SwitchItemVisible(payID);
            }
        }

        public void OnInvestPlanTimeChange(int dayCount)
        {
            WelfareLogic.Instance().OnInvestPlanChange();
        }

        void ShowPayDialog()
        {
            if( _payDialog == null )
            {
                // Same lazy pattern as the first-pay dialog: load the panel, then finish in the
                // progress callback once loading reports 1.0.
                UIAssets.LoadUIPanel( "PayPanel.dat", OnOpenPayDialogPanelProgress );
                return;
            }
            OnOpenPayDialogPanelCompleted();
        }
        void OnOpenPayDialogPanelProgress( float progress )
        {
            if (progress < 1.0f)
                return;
            OnOpenPayDialogPanelCompleted();
        }

        void OnOpenPayDialogPanelCompleted()
        {
            if( _payDialog == null )
            {
                _payDialog = UIAssets.CreateDialog<PayDialog>( "PayPanel.dat", "PayDialog" );
                if( _payDialog == null )
                {
                    return;
                }
                _payDialog.disposeHandle += OnDisposed;
                AddDialog( _payDialog );
            }
            // The second argument is the inverse of payByMall, so an opening from FirstPayLogic
            // passes false. The flag is cleared right after.
            GUIDialogManager.Instance().AddDialog( _payDialog, !payByMall );
            payByMall = false;
            // Show must come before the data request, because ReqPayRechargeData returns early
            // unless the dialog is showing.
            _payDialog.Show();
            //请求商店支付数据
            ReqPayRechargeData();
        }


        private void OnDisposed()
        {
            _payDialog = null;
        }

        private void ReqPayRechargeData()
        {
            if (!IsShowPayDialog())
            {
                return;
            }
            // Rows are rebuilt from scratch: all are removed, and each template with
            // IsShowOnPayList is added as new. The VIP header is refreshed afterwards.
            _payDialog.RemoveAllPayTypeItem();
            for (int i = 0; i < PayData.templateList.Count; i++)
            {
                PayTemplate inst = PayData.templateList[i];
                if (inst == null)
                {
                    return;
                }

                if(!inst.IsShowOnPayList())
                {
                    continue;
                }
                UpdateItem(inst, true);
            }
            UpdateVIPLevel();
            UpdateRechargeSchedule();
            ForEachUpdateItem();
        }

        void SwitchItemVisible(UInt16 payID)
        {                    
            PayTemplate inst = PayData.Instance().GetPayInstByID(payID);
            if (inst == null)
            {
                return;
            }
            if (!inst.IsShowOnPayList())
            {
                return;
            }
            UpdateItem(inst, false);
        }

        public void UpdateItem(PayTemplate inst, bool isNew = true)
        {
            if (_payDialog == null)
            {
                return;
            }

            // Item data comes from a pool, and every field used is assigned below.
            PayItemData data = Engine.Pool.SimplePool<PayItemData>.FromPool();
            data.name = inst.Name ;
            data.item = inst.Icon;
            data.payID = inst.GoodsID;
            data.info = inst.FirstDisc;
            // limit flags rows whose first-pay offer is still active.
            data.limit = IsShowFirstPay(inst.GoodsID); 

            // info keeps FirstDisc only while the first-pay offer applies and FirstDisc is not the
            // literal "null". Otherwise it falls back to Disc, and a Disc of "null" becomes empty.
            // Example: offer inactive and Disc "null" gives empty info.
            if (!IsShowFirstPay(inst.GoodsID) || inst.FirstDisc == "null")
            {
                if( inst.Disc == "null")
                {

                    data.info = string.Empty;
                }
                else
                {
                    data.info = inst.Disc;

                }

            }
            data.price = string.Format("{0}", inst.Price);
            // isNew picks between appending a row and updating the row with the same payID.
            if (isNew)
            {
                _payDialog.AddPayTypeItem(data);
            }
            else
            {
                _payDialog.UpdatePayTypeItem(data);
            }
        }

        /// <summary>
        /// Returns true only if the template exists, FirstRewardType is non-zero, its first-pay bit
        /// is not set, and PayDataManager reports IsFirstPay for the id.
        /// </summary>
        bool IsShowFirstPay(UInt16 payID)
        {
            PayTemplate inst = Data.PayData.Instance().GetPayInstByID(payID);
            if (inst == null)
            {
                return false;
            }
            if (inst.FirstRewardType == 0)
            {
                return false;
            }
            //首次充值活动过期(物品充值)
            if (IsGiftItemGot(payID))
            {
                return false;
            }

            //检查是否已经购买过商品
            if (World.WorldSingleton<World.PayDataManager>.Instance().IsFirstPay(payID))
            {
                return true;
            }
            return false;
        }

        //物品首次充值领取情况
        bool IsGiftItemGot(UInt16 goodID)
        {
            UInt64 ItemSwitch = World.WorldSingleton<World.PayDataManager>.Instance().GetFirstPayFlag();
            // The bit index is goodID minus one, so goods 1 checks bit 0 and goods 5 checks bit 4
            // of the 64-bit flag.
            return BitHelper.CheckBitIndex(ItemSwitch, goodID - 1) != 0;
        }

        public bool IsShowPayDialog()
        {
            if (_payDialog != null && _payDialog.IsShow())
            {
                return true;
            }
            return false;
        }

        //vip
        void UpdateVIPLevel()
        {
            UInt16 level = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPLevel();
            // The VIP level indexes the icon array directly.
            string icon = GlobalStringData.VIP_LEVEL_ICON[level];
            _payDialog.SetCurLevel(icon);
        }

        private void UpdateRechargeSchedule()
        {
            UInt16 vipLevel = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPLevel();
            // Levels at or above GetVIPCount count as maximum. VIPLogic uses its own computed cap
            // instead.
            if (vipLevel >= VIPLevelData.Instance().GetVIPCount())
            {
                SetPayInfoVisible(true);
                SetMaxLevelInfo(true);
            }
            else
            {
                SetCountNextLevel(vipLevel);
                SetPayInfoVisible(false); 
                SetMaxLevelInfo(false);
            }
        }

        private void SetMaxLevelInfo(bool status)
        {
            // When the GameConfig flag tested here is set, the max-level info is always hidden,
            // and SetPayInfoVisible always passes true.
            if (GameConfig.REVIEW)
            {
                status = false;
            }
            _payDialog.SetMaxLevel(GlobalStringData.FATE_MAX_LEVEL, status);
        }

        private void SetPayInfoVisible(bool state)
        {
            if (GameConfig.REVIEW)
            {
                state = true; 
            }
            _payDialog.SetHidePayInfo(state);
        }

        private void SetCountNextLevel(ushort vipLevel)
        {
            // Adds one before indexing titles. It is only reached when vipLevel is below the VIP
            // count.
            int nextVIPLevel = vipLevel + 1;
            _payDialog.SetNextLevel(GlobalStringData.VIP_LEVEL_TITLE[nextVIPLevel]);
        }


        void ForEachUpdateItem()
        {
            if (IsShowPayDialog())
            {
                // The -1 starting values are overwritten on both branches.
                int totalCost = -1;
                int spending = -1;

                UInt32 vipLevel = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPLevel();
                // Below the top level, progress is total recharge against the next level's
                // requirement. Example: total 300 and next requirement 500 give bar 0.6, remainder
                // "200" and title "300/500". At the top level both values are the top requirement,
                // giving bar 1 and "0".
                if (vipLevel < VIPLevelData.Instance().GetVIPCount())
                {
                    totalCost = VIPLevelData.Instance().GetVIPRechargeValue((ushort)(vipLevel + 1));
                    spending = World.WorldSingleton<World.VIPDataManager>.Instance().GetVIPTotalRechargeValue();
                }
                else
                {
                    totalCost = VIPLevelData.Instance().GetVIPRechargeValue((ushort)VIPLevelData.Instance().GetVIPCount());
                    spending = totalCost;
                }
                float barValue = spending / (float)totalCost;
                string diffSMoney = string.Format("{0}", totalCost - spending);
                string countTitle = string.Format("{0}/{1}", spending, totalCost);
                _payDialog.SetVipBar(barValue);
                _payDialog.SetRechargeValue(diffSMoney);
                _payDialog.SetVipExpBarTitle(countTitle);
            }
        }

        private void OnRecvNotifyPaySucess(TELNERIO.Proto.WS2C_Common.NotifyPaySuccess data)
        {
            Module.Log.Info("NotifyPaySuccess: ORDER=" + data.order_id + " GOOD=" + data.goods_id + " MONEY=" + data.money + " TIME=" + data.pay_time);
            // The server amount is divided by 100 before tracking, so 1234 becomes 12.34.
            float money = ((float)data.money) / ((float)100);

            ExtSDK.AdTrack().onYap(data.order_id, data.goods_id.ToString(), money, data.pay_time);
        }

    }
}
