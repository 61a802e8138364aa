/*
 * Runs the exchange panel, where the player spends a priced action, or a free use when one is
 * left, to receive the gains of an action template. ExchangeConsumeCore handles one exchange kind,
 * identified by its action type and two role-limit properties for paid and free uses. It builds
 * that kind's panel entry, prices the next use and sends buy requests through CommercialLogic.
 * ExchangeLogic owns three such cores in fixed slots, creates and disposes the dialog, and
 * rebuilds the entry list and red point after each use-count change. It also exposes an auto-buy
 * path on the EXCHANGE_FIRECLOTH slot that sends one request per OnExchangeUseCountChange callback
 * until the requested count is reached.
 */
using System.Text;
using System.Collections.Generic;
using Module;
using Engine;
using Data;
using World;
using World.AoI;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// One exchange kind; the field defaults below are replaced by the constructor arguments.
    /// </summary>
    class ExchangeConsumeCore
    {
        protected ushort _actionType = (ushort)ActionType.ACTION_EXCHANGE_PLATE;

        protected ushort _limitProperty = (ushort)RoleDef.LimitPropertyType.EXCHANGE_1_COUNT;

        protected ushort _limitFreeProperty = (ushort)RoleDef.LimitPropertyType.EXCHANGE_FREE_COUNT_1;

        protected ExchangeDialog _exchangeDialog;

        /// <summary>
        /// Slot index in ExchangeLogic, also used to pick the background icon and as the entry's
        /// exchangeType.
        /// </summary>
        protected int _exchangeIndex = 0;

        /// <summary>
        /// Automatic purchases still to complete; it is non-zero only while an AutoExchange run is
        /// in progress, and _autoBuyEndCallback runs when it reaches zero.
        /// </summary>
        private int _autoBuyCount = 0;
        private Callback _autoBuyEndCallback;

        public ExchangeConsumeCore(int index, ushort actionType,ushort limitPropType, ushort limitFreeType)
        {
            _exchangeIndex = index;
            _actionType = actionType;
            _limitProperty = limitPropType;
            _limitFreeProperty = limitFreeType;
        }

        /// <summary>
        /// Shared by every instance and cleared before each use in GetRewardInfo; its text is
        /// copied out with ToString before returning.
        /// </summary>
        static StringBuilder _sTempBuilder = new StringBuilder();

        public int GetExchangeIndex()
        {
            return _exchangeIndex;
        }

        public void SetExchangeDialog(ExchangeDialog dialog)
        {
            _exchangeDialog = dialog;
        }

        public void UpdateExchange(bool isModify)
        {
            // The entry data comes from SimplePool and is handed to the dialog, so _exchangeDialog
            // must be set through SetExchangeDialog first.
            ExchangeItemData exchangeRes = Engine.Pool.SimplePool<ExchangeItemData>.FromPool();            
            exchangeRes.exchangeType = (ushort)_exchangeIndex;
            exchangeRes.exchangeBackground = GlobalStringData.EXCHANGE_TYPE_ICON[_exchangeIndex];
            exchangeRes.rewardInfo = GetRewardInfo();
            exchangeRes.exchangeConsume = GetExchangeConsume();
            // A free use replaces the price text and hides the currency icon. The count shows paid
            // plus free uses, so 2 paid and 1 free shows 3.
            if(IsFreeExchange())
            {
                exchangeRes.exchangeConsume = GlobalStringData.EXCHANGE_FREE;
            }
            exchangeRes.isShowConsumeIcon = !IsFreeExchange();
            exchangeRes.remainCount = string.Format(GlobalStringData.EXCHANGE_CAN_USE_COUNT, GetRemainCount() + GetFreeRemainCount());
            exchangeRes.consumeIcon = GetConsumeIcon();           
            // With isModify an existing entry is updated; otherwise a new entry is appended, as
            // UpdateExchangeList does after clearing the list.
            if (isModify)
            {
                _exchangeDialog.UpdateExchangeItem(exchangeRes);
            }
            else
            {
                _exchangeDialog.AddExchangeItem(exchangeRes);   
            }
        }

        private bool IsFreeExchange()
        {
            // With client pre-checks off, every exchange counts as free, which also makes
            // BuyAction and OnRequestExchange skip the paid checks.
            if (DebugLogic.Instance().GetClientPreCheck() == false)
            {
                return true;
            }
            int freeRemainCount = GetFreeRemainCount();
            return (freeRemainCount > 0);
        }

        private int GetFreeRemainCount()
        {
            return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitRemainCount(_limitFreeProperty);
        }

        private string GetExchangeConsume()
        {
            // Prices the next use: the limit data holds the uses already made, so with 2 used the
            // price tier for use 3 is looked up.
            int useCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(_limitProperty);
            return CommercialLogic.Instance().GetActionConsumeValueText(_actionType, useCount + 1);
        }

        private int GetNextExchangeConsume()
        {
            int useCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(_limitProperty);
            return CommercialLogic.Instance().GetActionConsumeValue(_actionType, useCount + 1);
        }

        private string GetConsumeIcon()
        {
            string consumeIcon;
            string consumeType;
            // Only the icon output is used; the consume type is discarded.
            CommercialLogic.Instance().GetActionConsumeDetail(_actionType, MainPlayer.Instance().GetLevel(), out consumeIcon, out consumeType);
            return consumeIcon;
        }

        public int GetRemainCount()
        {
            return WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitRemainCount(_limitProperty);
        }

        /// <summary>
        /// Counts how many paid uses, starting from the next one, are needed for their gold gain to
        /// reach needGold, and sums their prices into giveMoney. For example, with 3 uses left, 100
        /// gold per use and needGold 250, it returns true with needCount 3 and the prices of uses
        /// used+1 to used+3. With needGold 400 the loop runs out and returns false. Free uses are
        /// not counted.
        /// </summary>
        public bool CanAutoBuyMoney(int needGold,out int needCount,out int giveMoney)
        {
            needCount = 0;
            giveMoney = 0;
            ActionGainTemplate gainData = ActionGainData.Instance().GetActionGain(_actionType, MainPlayer.Instance().GetLevel());
            // Without a gain template for this action at the player's level, nothing can be
            // bought.
            if(gainData == null)
            {
                return false;
            }
            int[] reward = gainData.GetAllGain();
            int remainCount = GetRemainCount();
            if(remainCount == 0)
            {
                return false;
            }
            int usedCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(_limitProperty);
            int curGold = 0;
            while (remainCount > 0)
            {
                needCount++;
                giveMoney += CommercialLogic.Instance().GetActionConsumeValue(_actionType, usedCount + needCount);
                // Each use adds the same gold gain, read from the template for the player's
                // current level.
                curGold += reward[(int)ItemGainType.GAIN_GOLD];
                if(curGold >= needGold)
                {
                    return true;
                }
                remainCount--;
            }
            return false;
        }

        /// <summary>
        /// Called after each completed exchange; outside an auto-buy run it does nothing.
        /// </summary>
        public void OnExchangeSuccess()
        {
            if(_autoBuyCount > 0)
            {
                _autoBuyCount--;
                // The end callback runs once the last requested exchange has succeeded. Otherwise
                // the next request is sent, and a refused request cancels the run without calling
                // the callback.
                if(_autoBuyCount == 0)
                {
                    if (_autoBuyEndCallback != null)
                        _autoBuyEndCallback();
                }
                else if (BuyAction() == false)
                {
                    Log.Error("ExchangeConsumeCore.OnExchangeSuccess error");
                    _autoBuyCount = 0;
                    _autoBuyEndCallback = null;
                }
            }
        }

        /// <summary>
        /// Free uses are spent first and need no further checks; paid uses need a remaining count
        /// and a passed consume check before the request is sent.
        /// </summary>
        private bool BuyAction()
        {
            //先判断是否存在免费次数
            if(IsFreeExchange())
            {
                CommercialLogic.Instance().RequestBuyAction(_actionType);
                return true;
            }
            //判断收费次数
            if (HasRemainCount() == false)
            {
                return false;
            }
            if (DoActionCheck() == false)
            {
                return false;
            }
            CommercialLogic.Instance().RequestBuyAction(_actionType);
            return true;
        }

        /// <summary>
        /// 自动使用指定数量的金猪兑换
        /// </summary>
        public bool AutoExchange(int count,Callback onEndCallback)
        {
            // Refused when no paid uses remain, even if free uses exist.
            if(HasRemainCount() == false)
            {
                return false;
            }
            // A call during a running auto-buy clears that run as well as refusing the new one.
            if(_autoBuyCount != 0)
            {
                _autoBuyCount = 0;
                _autoBuyEndCallback = null;
                Log.Error("ExchangeConsumeCore.AutoExchange already autobuy");
                return false;
            }
            // The first request is sent here and the rest are chained from OnExchangeSuccess. For
            // example, count 3 sends one request now and one after each of the first two
            // successes, then calls onEndCallback after the third.
            _autoBuyCount = count;
            _autoBuyEndCallback = onEndCallback;
            if(BuyAction() == false)
            {
                _autoBuyCount = 0;
                _autoBuyEndCallback = null;
                return false;
            }
            return true;
        }

        public bool HasRemainCount()
        {
            if (DebugLogic.Instance().GetClientPreCheck() == false)
            {
                return true;
            }
            // When pre-checks are on and no paid uses remain, system message 1015 is shown before
            // returning false.
            int remainCount = GetRemainCount();
            if (remainCount <= 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(1015);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Free uses and the EXCHANGE_OATCAKE kind buy without confirmation; the other kinds show a
        /// consume notice with the next price and OnExchangeConfirm as its callback.
        /// </summary>
        public void OnRequestExchange()
        {
            if(IsFreeExchange())
            {
                OnExchangeConfirm();
                return;
            }
            if (HasRemainCount() == false)
            {
                return;
            }
            if(_actionType == (int)ActionType.ACTION_EXCHANGE_OATCAKE)
            {
                OnExchangeConfirm();
                return;
            }
            int systemInfoID = GetSystemInfoIDByActionType();
            // A kind without a message id (-1) does nothing here.
            if (systemInfoID == -1)
                return;
            SystemInfoArgs systemInfoArgs = new SystemInfoArgs(1);
            string consume = GetExchangeConsume();
            systemInfoArgs.SetValue(0, consume);
            int useCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(_limitProperty);
            // The consume check result is passed to the notice together with the message id and
            // the price text.
            bool checkReturn = CommercialLogic.Instance().CheckActionConsume(_actionType, useCount, false);
            ConsumeNoticeLogic.Instance().ShowConsumeNotice(15, checkReturn, systemInfoID, systemInfoArgs, OnExchangeConfirm);
        }

        public int GetSystemInfoIDByActionType()
        {
            if(_actionType == (int)ActionType.ACTION_EXCHANGE_PLATE)
            {
                return 8701;
            }
            else if(_actionType == (int)ActionType.ACTION_EXCHANGE_FIRECLOTH)
            {
                return 8702;
            }
            return -1;
        }

        private bool DoActionCheck()
        {
            int useCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(_limitProperty);
            // Checks the price of the next use. For the two kinds that have a money log code it
            // also records the action event; any other kind returns true without logging.
            bool checkRet = CommercialLogic.Instance().CheckActionConsume(_actionType, useCount + 1, true);
            if (checkRet == false)
            {
                return false;
            }
            int logCode = 0;
            switch (_actionType)
            {
                case (int)ActionType.ACTION_EXCHANGE_PLATE:
                    logCode = Game.External.SMoneyActionID.EXCHANGE1;
                    break;
                case (int)ActionType.ACTION_EXCHANGE_FIRECLOTH:
                    logCode = Game.External.SMoneyActionID.EXCHANGE2;
                    break;
            }
            if (logCode != 0)
            {
                CommercialLogic.Instance().LogActionEvent(logCode, _actionType, useCount + 1);
            }
            return true;
        }

        private void OnExchangeConfirm()
        {
            BuyAction();
        }

        private string GetRewardInfo()
        {
            // Builds one line per non-zero gain type from the template for the player's level,
            // formatting gold with TextParser.FormatMoney and other gains as plain numbers.
            // Returns an empty string when there is no template.
            ActionGainTemplate gainData = ActionGainData.Instance().GetActionGain(_actionType, MainPlayer.Instance().GetLevel());
            if (gainData == null)
            {
                return string.Empty;
            }
            int[] reward = gainData.GetAllGain();
            int value = 0;
            string rewardInfo = string.Empty;
            _sTempBuilder.Remove(0, _sTempBuilder.Length);
            for (int i = 0; i < (int)ItemGainType.GAIN_COUNT; i++)
            {
                value = reward[i];
                if(value == 0)
                {
                    continue;
                }
                string text = string.Format("{0}", value);
                if(i == (int)ItemGainType.GAIN_GOLD)
                {
                    text = TextParser.FormatMoney(value);
                }
                rewardInfo = string.Format(GlobalStringData.COLON_CONNECT, GlobalStringData.ACTION_GAIN_TYPE[i], text);
                _sTempBuilder.AppendLine(rewardInfo);
            }
            return _sTempBuilder.ToString();
        }
    }

    public class ExchangeLogic : LogicBase
    {
        private static ExchangeLogic _instance;

        /// <summary>
        /// Slot indices into _consumeCore; EXCHANGE_MAX_COUNT is the array size.
        /// </summary>
        private static int EXCHANGE_PLATE = 0;
        private static int EXCHANGE_FIRECLOTH = 1;
        private static int EXCHANGE_OATCAKE = 2;
        private static int EXCHANGE_MAX_COUNT = 3;

        private ExchangeDialog _exchangeDialog = null;

        private ExchangeConsumeCore[] _consumeCore = new ExchangeConsumeCore[EXCHANGE_MAX_COUNT];
        
        /// <summary>
        /// Starts as true, so the red point shows before the first UpdateExchangeRedPoint.
        /// </summary>
        private bool _isExchangeRedPointValid = true;

        public ExchangeLogic()
        {
            // Each slot pairs an action type with its paid and free limit properties, and each
            // core's index matches its slot.
            _consumeCore[EXCHANGE_PLATE] = new ExchangeConsumeCore(EXCHANGE_PLATE,(ushort)ActionType.ACTION_EXCHANGE_PLATE,(int)RoleDef.LimitPropertyType.EXCHANGE_1_COUNT,(int)RoleDef.LimitPropertyType.EXCHANGE_FREE_COUNT_1);
            _consumeCore[EXCHANGE_FIRECLOTH] = new ExchangeConsumeCore(EXCHANGE_FIRECLOTH,(ushort)ActionType.ACTION_EXCHANGE_FIRECLOTH,(int)RoleDef.LimitPropertyType.EXCHANGE_2_COUNT,(int)RoleDef.LimitPropertyType.EXCHANGE_FREE_COUNT_2);
            _consumeCore[EXCHANGE_OATCAKE] = new ExchangeConsumeCore(EXCHANGE_OATCAKE, (ushort)ActionType.ACTION_EXCHANGE_OATCAKE, (int)RoleDef.LimitPropertyType.EXCHANGE_3_COUNT, (int)RoleDef.LimitPropertyType.EXCHANGE_FREE_COUNT_3);
        }

        public static new ExchangeLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new ExchangeLogic();
            }
            return _instance;
        }

        public void OpenExchangeDialog()
        {
            if(_exchangeDialog == null)
            {
                // The first open loads the panel asynchronously and continues in
                // OnLoadDialogResourceProgress once progress reaches 1.
                UIAssets.LoadUIPanel("ExchangePanel.dat", OnLoadDialogResourceProgress);
            }
            else
            {
                OpenExchangeDialogInternal();
            }
        }

        public void CloseExchangeDialog()
        {
            if(_exchangeDialog != null)
            {
                _exchangeDialog.Close();
            }
        }

        private void OnLoadDialogResourceProgress(float progress)
        {
            if (progress >= 1.0f)
            {
                OpenExchangeDialogInternal();
            }
        }

        private void OpenExchangeDialogInternal()
        {
            if (_exchangeDialog == null)
            {
                _exchangeDialog = UIAssets.CreateDialog<ExchangeDialog>("ExchangePanel.dat", "ExchangeDialog");
                if (_exchangeDialog == null)
                {
                    return;
                }
                // The cores get the dialog reference only after creation succeeds, and
                // OnExchangeDialogDispose takes it away again.
                _exchangeDialog.disposeHandle += OnExchangeDialogDispose;
                AddDialog(_exchangeDialog);
                foreach(ExchangeConsumeCore consumeCore in _consumeCore)
                {
                    if(consumeCore != null)
                    {
                        consumeCore.SetExchangeDialog(_exchangeDialog);
                    }
                }
            }
            _exchangeDialog.Show();
            GUIDialogManager.Instance().AddDialog(_exchangeDialog, true);
            // The list is rebuilt on every open so prices and counts reflect the current limits.
            UpdateExchangeList();
        }

        private void OnExchangeDialogDispose()
        {
            foreach (ExchangeConsumeCore consumeCore in _consumeCore)
            {
                if (consumeCore != null)
                {
                    consumeCore.SetExchangeDialog(null);
                }
            }
            _exchangeDialog = null;
        }

        private void UpdateExchangeList()
        {
            // Skipped while the dialog is absent or hidden; the next open rebuilds the list
            // anyway.
            if(IsExchangeDialogOpen() == false)
            {
                return;
            }
            // The list is cleared and every entry re-added; when IsHideExchange is set, only the
            // EXCHANGE_PLATE entry is kept.
            _exchangeDialog.RemoveAllExchangeItem();
            foreach (ExchangeConsumeCore consumeCore in _consumeCore)
            {
                if (consumeCore != null)
                {
                    if (SystemParamLogic.Instance().IsHideExchange() && consumeCore.GetExchangeIndex() != EXCHANGE_PLATE)
                    {
                        continue;
                    }
                    consumeCore.UpdateExchange(false);
                }
            }
        }

        public bool GetExchanegRedPoint()
        {
            return _isExchangeRedPointValid;
        }

        private void SetExchangeRedPoint(bool ok)
        {
            // Only a change in state notifies ActivityNoticeLogic, so repeated updates with the
            // same result do nothing.
            if (GetExchanegRedPoint() == ok)
            {
                return;
            }
            _isExchangeRedPointValid = ok;
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(ActivityNoticeLogic.NOTICE_EXCHANGE);
        }

        public void UpdateExchangeRedPoint()
        {
            bool isValid = CheckExchangeRedPoint();
            SetExchangeRedPoint(isValid);
        }

        private bool CheckExchangeRedPoint()
        {
            // Only paid uses decide the red point: any slot with a non-zero remaining paid count
            // turns it on.
            for (int i = 0; i < EXCHANGE_MAX_COUNT; ++i)
            {
                int remainCount = 0;
				remainCount = _consumeCore[i].GetRemainCount();
				if (remainCount != 0) {
					return true;
				}
            }

            return false;
        }

        private bool IsExchangeDialogOpen()
        {
            if (_exchangeDialog == null || _exchangeDialog.IsShow() == false)
            {
                return false;
            }
            return true;
        }

        public void OnClickExchangeItemButton(ushort index)
        {
            ExchangeConsumeCore consumeLogic = _consumeCore[index];
            if(consumeLogic == null)
            {
                return;
            }
            consumeLogic.OnRequestExchange();
        }

        private ExchangeConsumeCore GetExchangeCoreLogic(int index)
        {
            if (index >= _consumeCore.Length)
            {
                Log.Error("ExchangeLogic.GetExchangeCoreLogic index out of range:" + index);
                return null;
            }
            return _consumeCore[index];
        }

        /// <summary>
        /// Runs after a slot's use count has changed. It first advances any auto-buy run, then
        /// refreshes the list and red point from the new limits.
        /// </summary>
        public void OnExchangeUseCountChange(int index)
        {
            ExchangeConsumeCore consumeLogic = _consumeCore[index];
            if(consumeLogic != null)
            {
                consumeLogic.OnExchangeSuccess();
            }
            UpdateExchangeList();
            UpdateExchangeRedPoint();
        }

        public void OnRoleLevelChange()
        {
            // Prices, icons and rewards depend on the player's level, so the list is rebuilt.
            UpdateExchangeList();
        }

        /// <summary>
        /// Auto money buying always uses the EXCHANGE_FIRECLOTH slot;
        /// ExchangeConsumeCore.CanAutoBuyMoney finds the count.
        /// </summary>
        public bool CanAutoBuyMoney(int needMoney, out int needCount, out int giveMoney)
        {
            needCount = 0;
            giveMoney = 0;
            ExchangeConsumeCore consumeLogic = _consumeCore[EXCHANGE_FIRECLOTH];
            if(consumeLogic == null)
            {
                return false;
            }
            return consumeLogic.CanAutoBuyMoney(needMoney, out needCount, out giveMoney);
        }

        /// <summary>
        /// The bool result of AutoExchange is discarded, so a refused start gives the caller no
        /// feedback and onEnd is not called.
        /// </summary>
        public void AutoBuyMoney(int needCount,Callback onEnd)
        {
            ExchangeConsumeCore consumeLogic = _consumeCore[EXCHANGE_FIRECLOTH];
            if (consumeLogic == null)
            {
                return;
            }
            consumeLogic.AutoExchange(needCount, onEnd);
        }
    }
}
