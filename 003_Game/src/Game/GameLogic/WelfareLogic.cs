/*
 * Runs the welfare (rewards) screen and all of its tabs. Server messages come in through the
 * handlers registered in the constructor. They update MainPlayer, GiftDataManager and
 * PayDataManager. They then refresh one tab or all tabs through UpdateOneWelfareType, which also
 * raises _onDayPassFlag so that the next Update recomputes the main red point. Each tab type has a
 * WelfareBaseCore object in _allWelfareLogic, indexed by the WELFARE_* constants; the open dialog
 * shows one of them at a time as _curWelfareLogic. Redeem codes are checked on the client, then
 * sent as an HTTP query, and the final result comes back through socket messages.
 */
using System;
using System.Collections;
using Ark4;
using Engine;
using Engine.Audio;
using Engine.Pool;
using Math = System.Math;
using Object = UnityEngine.Object;
using Game.UI;
using Utils_Macro = Utils;
using Utils;
using LitJson;
using Module;
using PKit;
using TELNERIO.Common;
using TELNERIO.Proto;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.OS2C_Common;
using TELNERIO.Proto.OS2C_RedeemCode;
using TELNERIO.Proto.S2C_Common;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.SS2C_RedeemCode;
using VFS;
using WDB;
using World;
using World.AoI;

using Data;
using Game.External;
using Game.GameLogic;
using System.Text.RegularExpressions;
using System.IO;

namespace Game.GameLogic
{
    /// <summary>
    /// Singleton coordinator that acts as a game-time, daily-goal and gift-data listener and owns
    /// the welfare dialog together with its per-tab logic objects.
    /// </summary>
    public class WelfareLogic : LogicBase, IGameTimeListener, IDailyGoalDataListener, IGiftDataListener
    {
        #region Enum

        /// <summary>
        /// Tab identifiers. They must stay contiguous from 0 up to WELFARE_TYPE_COUNT - 1, because
        /// they index _allWelfareLogic and _redPointCache, and every refresh loop runs from 0 up to
        /// the count.
        /// </summary>
        public const int WELFARE_GAME_NOTICE = 0;//游戏公告
        public const int WELFARE_SIGN_GIFT = 1;//签到
        public const int WELFARE_ONE_YUAN = 2;//1元礼包
        public const int WELFARE_MONTH_CARD = 3;//月卡
        public const int WELFARE_GROWTH_FUND = 4;//成长基金
        public const int WELFARE_INVEST_PLAN = 5; //投资计划
        public const int WELFARE_ONLINE_GIFT = 6; //在线礼包
        public const int WELFARE_LEVEL_GIFT = 7; //等级礼包
        public const int WELFARE_SEVEN_DAY_GIFT = 8; //每日礼包
        public const int WELFARE_EXCHANGE_CODE = 9; //兑换码
        public const int WELFARE_TYPE_COUNT = 10;//福利类型总数

        #endregion

        #region Member

        /// <summary>
        /// Created lazily by Instance(); creating it also registers every message handler below.
        /// </summary>
        private static WelfareLogic _instance = null;

        /// <summary>
        /// Stays -1 until SetCurWelfarePage accepts an in-range tab; it is re-sent to the dialog
        /// each time a single list item is updated.
        /// </summary>
        private int _curWelfarePage = -1; //当前界面
        /// <summary>
        /// The tab logic that is currently on screen; SetCurWelfareLogic keeps OnLeave/OnEnter
        /// paired on it.
        /// </summary>
        private WelfareBaseCore _curWelfareLogic = null;

        /// <summary>
        /// Filled completely in the constructor; the red-point loops read every slot with no null
        /// check.
        /// </summary>
        private WelfareBaseCore[] _allWelfareLogic = new WelfareBaseCore[WELFARE_TYPE_COUNT]; //每个福利类型的逻辑

        /// <summary>
        /// Starts true, so the entry button shows a red point until the first Update computes the
        /// real value.
        /// </summary>
        private bool _mainRedPoint = true;//小红点

        /// <summary>
        /// Despite its name, this is a "recompute the main red point" request: ClearDayPassFlag
        /// sets it, and Update consumes it once, so many changes within one frame cost a single
        /// check.
        /// </summary>
        private bool _onDayPassFlag = true; //每天更新背包

        /// <summary>
        /// Red-point value of each tab as it was last drawn; CheckWelfareTypeRedPoint compares
        /// against it to skip redraws that would change nothing.
        /// </summary>
        private bool[] _redPointCache = new bool[WELFARE_TYPE_COUNT];//缓存各类别的红点

        /// <summary>
        /// Null until the panel asset has loaded and the dialog is created, and null again after
        /// the dialog is disposed.
        /// </summary>
        private WelfareDialog _dialog = null;

				private SignGiftLogic _signGiftLogic = null;//签到
				private LoginGiftLogic _loginGiftLogic = null;//登录礼包
				private LevelGiftLogic _levelGiftLogic = null;//等级礼包
				private OnlineGiftLogic _onlineGiftLogic = null;//在线礼包
				private ExchangeCodeLogic _exchangeCodeLogic = null;//兑换码
				private GameNoticeLogic _gameNotice = null;	//游戏公告
				private OneYuanGiftLogic _oneYuanGiftLogic = null;//1元礼包
        #endregion

        /// <summary>
        /// Registers this object with the time, gift and daily-goal data managers and with
        /// MessageCenter for every protocol it handles, then builds the tab table.
        /// </summary>
        public WelfareLogic()
        {
            WorldSingleton<ServerTime>.Instance().PluginListener(this);
            WorldSingleton<GiftDataManager>.Instance().SetListener(this);
            WorldSingleton<DailyGoalDataManager>.Instance().SetListener(this);
            MessageCenter.Instance().Register<ReplySignIn>(OnReplySignIn);
            MessageCenter.Instance().Register<NotifySignInDataReset>(OnNotifySignInDataReset);//登录和跨天获取到的消息一样
            MessageCenter.Instance().Register<NotifySevenLoinData>(OnReplySeverLoginData);
            MessageCenter.Instance().Register<ReplyTakeRewardGift>(OnReplyTakeRewardGift);
            MessageCenter.Instance().Register<NotifyRewardGiftData>(OnReplyRewardGiftData);
            MessageCenter.Instance().Register<NotifyUseRedeemCode>(OnReplyUseRedeemCode);
            MessageCenter.Instance().Register<ReplyUseRedeemCode>(OnReplySSUseRedeemCode);
            MessageCenter.Instance().Register<NotifyDailyGoalData>(OnNotifyDailyGoalData);
            MessageCenter.Instance().Register<NotifyResetDailyGoalData>(OnNotifyResetDailyGoalData);
            MessageCenter.Instance().Register<NotifySendInGameNotice>(OnReplySendInGameNotice);
            MessageCenter.Instance().Register<NotifyCloseInGameNotice>(OnReplyCloseInGameNotice);
            MessageCenter.Instance().Register<NotifyInvestPlanBuyTime>(OnNotifyInvestPlanBuyTime);

            // Some tabs get fresh objects and some reuse other singletons; the typed fields keep
            // direct references so that dialog pages can be bound to them.
            _allWelfareLogic[WELFARE_GAME_NOTICE] = _gameNotice = new GameNoticeLogic();
            _allWelfareLogic[WELFARE_SIGN_GIFT] = _signGiftLogic = new SignGiftLogic();
            _allWelfareLogic[WELFARE_ONE_YUAN] = _oneYuanGiftLogic = OneYuanGiftLogic.Instance();
            _allWelfareLogic[WELFARE_MONTH_CARD] = MonthCardLogic.Instance();
            _allWelfareLogic[WELFARE_GROWTH_FUND] = GrowthFundLogic.Instance();
            _allWelfareLogic[WELFARE_INVEST_PLAN] = InvestPlanLogic.Instance();
            _allWelfareLogic[WELFARE_ONLINE_GIFT] = _onlineGiftLogic = new OnlineGiftLogic();
            _allWelfareLogic[WELFARE_LEVEL_GIFT] = _levelGiftLogic = new LevelGiftLogic();
            _allWelfareLogic[WELFARE_SEVEN_DAY_GIFT] = _loginGiftLogic = new LoginGiftLogic();
            _allWelfareLogic[WELFARE_EXCHANGE_CODE] = _exchangeCodeLogic = new ExchangeCodeLogic();
        }

        #region Static Func

        /// <summary>
        /// Not guarded for concurrent callers; the first call runs the constructor and its
        /// registrations.
        /// </summary>
        public static WelfareLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new WelfareLogic();
            }
            return _instance;
        }

        #endregion

        #region Override Func

        /// <summary>
        /// Advances the gift manager's online timer by the frame's dt, then at most once per frame
        /// recomputes the main red point if a change was flagged.
        /// </summary>
        public override void Update(float dt)
        {
            base.Update(dt);
            WorldSingleton<GiftDataManager>.Instance().UpdateOnlineTime(dt);
            if (_onDayPassFlag)
            {
                _onDayPassFlag = false;
                CheckMainRedPoint();
            }
        }

        /// <summary>
        /// Asks the server for reward data of each listed gift type; each reply arrives in
        /// OnReplyRewardGiftData.
        /// </summary>
        public override void Init()
        {
            base.Init();
						RequestAllType(2u); //2：首充礼包
						RequestAllType(1u); //1：签到福利
						RequestAllType(10u);
						RequestAllType(12u); //12：月卡
						RequestAllType(11u); //11：月卡
						RequestAllType(14u);//14：月卡
						RequestAllType(15u);//15：成长
						RequestAllType(16u);//16：投资计划
        }

		/// <summary>
		/// Stores the invest-plan purchase time, narrowing the protocol value to int.
		/// </summary>
		private void OnNotifyInvestPlanBuyTime(NotifyInvestPlanBuyTime protocol)
		{
			WorldSingleton<PayDataManager>.Instance().SetBuyInvestPlanTime((int)protocol.buy_time);
		}

        /// <summary>
        /// Adds each daily-goal entry to the manager and skips entries that equal the default value
        /// of TargetData.
        /// </summary>
        private void OnNotifyDailyGoalData(NotifyDailyGoalData protocol)
        {
            foreach (DailyGoalDef.TargetData data in protocol.datum)
            {
                if (default(DailyGoalDef.TargetData) == data)
                {
                    continue;
                }
                WorldSingleton<DailyGoalDataManager>.Instance().AddDailyGoalInst(data);
            }
        }

        private void OnNotifyResetDailyGoalData(NotifyResetDailyGoalData protocol)
        {
            WorldSingleton<DailyGoalDataManager>.Instance().ResetDailyGoalInst();
        }

        /// <summary>
        /// Here result_code 1 means success, unlike the gift replies, which use 0. On success the
        /// player's sign data is stored, and the sign tab is redrawn only when it is the tab being
        /// shown.
        /// </summary>
        private void OnReplySignIn(ReplySignIn protocol)
        {
            if (protocol.result_code == 1)
            {
                MainPlayer.Instance().SetMonthSign(protocol.month_sign);
                MainPlayer.Instance().SetSignTime(protocol.last_sign_time);
                MainPlayer.Instance().SetAddSignCount(protocol.add_sign_count);
                if (_curWelfareLogic == _signGiftLogic)
                {
                    _signGiftLogic.UpdateOneSignGift(protocol.month_sign);
                    UpdateWelfareTypeRedPoint(WELFARE_SIGN_GIFT, false);
                }
            }
            else if (protocol.result_code == 5 || protocol.result_code == 6)
            {
                // Codes 5 and 6 share one system message; any other failure code is ignored.
                SystemInfoManager.Instance().ShowSystemInfo(7003);
            }
        }

        /// <summary>
        /// Compares the previous seven-login bitmask with the new one to find bits that turned on,
        /// so that newly earned rewards can be announced exactly once.
        /// </summary>
        private void OnReplySeverLoginData(NotifySevenLoinData protocol)
        {
            //保存默认的七日福利数据
            uint oldSevenLoginData = MainPlayer.Instance().GetLoginData();
            MainPlayer.Instance().SetLoginData(protocol.seven_login_data);
            MainPlayer.Instance().SetCreateRole(protocol.last_effect_time);

            if (TimeScrollLogic.Instance().IsOpenTimeScroll())
            {
                TimeScrollLogic.Instance().UpdateAllItem();
            }

            // Checks bits 16 through 22 (index 16, loopCount 23). Each bit that goes from clear to
            // set plays sound 61 and opens the reward dialog, so two newly set bits open it twice.
            int index = 16;
            int loopCount = index + 7;
            for (int i = index; i < loopCount; i++)
            {
                //从0 激活->有效
                if ((BitHelper.CheckBitIndex(oldSevenLoginData, i) == 0)
                  && (BitHelper.CheckBitIndex(protocol.seven_login_data, i) != 0))
                {
                    //播放音效；
                    AudioSystem.Instance().PlaySoundByID(0, 61, 1);
                    WeekGiftLogic.Instance().OpenReciveRewardDialog();
                }
            }
            // A second pass over bits 1 through 7 only records whether any of them became set; the
            // week gift dialog is opened once after the loop.
            bool isCanReceiveWeek = false;
            index = 1;
            loopCount = index + 7;
            for (int i = index; i < loopCount; i++)
            {
                //激活
                if ((BitHelper.CheckBitIndex(oldSevenLoginData, i) == 0)
                  && (BitHelper.CheckBitIndex(protocol.seven_login_data, i) != 0))
                {
                    isCanReceiveWeek = true;
                }
            }

            // Done after MainPlayer has been updated, so the seven-day tab and WeekGiftLogic read
            // the new mask.
            UpdateOneWelfareType(WELFARE_SEVEN_DAY_GIFT);
            WeekGiftLogic.Instance().OnWeekSignDataChange();
            if (isCanReceiveWeek)
            {
                WeekGiftLogic.Instance().AutoOpenWeekGiftDialog();
            }

            ClearDayPassFlag();

            //替换周礼包
            SystemPredictLogic.Instance().RefreshSystemPredict();

        }

        /// <summary>
        /// Clears the month sign and the add-sign count, then lets each tab redraw only where its
        /// red point changed.
        /// </summary>
        private void OnNotifySignInDataReset(NotifySignInDataReset protocol)
        {
            MainPlayer.Instance().SetMonthSign(0);
            MainPlayer.Instance().SetAddSignCount(0u);
            // A single int argument binds to the one-parameter overload, which compares against
            // the cache, not to the overload with the optional isCreate.
            for (int i = 0; i < WELFARE_TYPE_COUNT; i++)
            {
                UpdateWelfareTypeRedPoint(i);
            }
            if (_curWelfareLogic == _signGiftLogic)
            {
                _signGiftLogic.UpdataAllGiftItem();
            }
        }

        #endregion

        #region Sign Gift

        /// <summary>
        /// 请求登录
        /// </summary>
        public void RequestSignIn()
        {
            // Fire-and-forget; the answer is handled by OnReplySignIn.
            RequestSignIn msg = new RequestSignIn();
            CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// 请求补签
        /// </summary>
        public void RequestAddSingIn()
        {
            // Always asks for exactly one make-up sign-in per request.
            RequestAddSingInCount msg = new RequestAddSingInCount();
            msg.add_count = 1;
            CommManager.Instance().Send(msg);
        }

        #endregion

        #region Exchange Code

        /// <summary>
        /// Both redeem-code reply protocols feed the same result mapping, so users see the same
        /// messages whichever path answers.
        /// </summary>
        private void OnReplyUseRedeemCode(NotifyUseRedeemCode protocol)
        {
            RedeemCodeUseResult((ushort)protocol.result_code);
        }

        private void OnReplySSUseRedeemCode(ReplyUseRedeemCode protocol)
        {
            RedeemCodeUseResult((ushort)protocol.result_code);
        }

        /// <summary>
        /// Validates a redeem code and then sends it. Null, empty or all-whitespace input shows
        /// message 6903. Codes consumed by ProcessBackDoor stop here. Anything that is not purely
        /// ASCII letters and digits is rejected locally with result 1.
        /// </summary>
        public void RequestExchangeCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                SystemInfoManager.Instance().ShowSystemInfo(6903);
                return;
            }
            
            // Trimming and upper-casing first means that " ab12 " is sent as "AB12" and that
            // whitespace-only input is caught by the next check.
            string finalCode = code.Trim().ToUpperInvariant();
            if (string.IsNullOrEmpty(finalCode))
            {
                SystemInfoManager.Instance().ShowSystemInfo(6903);
                return;
            }

						// 后门
			if (ProcessBackDoor(finalCode)) return;

			// 特殊处理玩家输入, 如果包含非英文单词，阻止继续
			// 因为礼品码是批量生成, 即便兑换分区处理好,
			// 目前服务器上玩家输错仍然要送, 还是拦截掉
			if (!Regex.IsMatch (finalCode, "^[0-9a-zA-Z]+$")) {
				// Uses the same result code as the server's wrong-code reply, so local and remote
				// rejections look the same. For example, "AB-12" fails the pattern because of the
				// hyphen.
				RedeemCodeUseResult (1); // "礼品码错误"
				return;
			}

            // DebugLogic serves only as the coroutine host; DoExchangeCode yields nothing, so its
            // whole body runs when it is started.
            DebugLogic.Instance().StartCoroutine(DoExchangeCode(finalCode));
        }

				/// <summary>
				/// Returns true, so the caller stops, only for the exact codes PORTAL1 and PORTAL0.
				/// PORTAL1 creates portal.txt under GameConfig.PERSISTENT_PATH if it is missing;
				/// PORTAL0 deletes it if it is present. Any file exception returns false, and the
				/// code then goes on to normal validation.
				/// </summary>
				private bool ProcessBackDoor(string code)
				{
	            try
					{
						if (code == "PORTAL1")
						{
							string path = GameConfig.PERSISTENT_PATH + "portal.txt";
							if (!File.Exists(path))
							{
								File.WriteAllText(path, "1");
							}
							return true;	
						} 
						else if (code == "PORTAL0")
						{
							string path = GameConfig.PERSISTENT_PATH + "portal.txt";
							if (File.Exists(path))
							{
								File.Delete(path);
							}
							return true;	
						}
					} 
					catch (Exception) 
					{
						return false;
					}
					return false;
		}

		/// <summary>
		/// Quietly does nothing when the player, the account, or the account's sid or user is
		/// missing, so in that case no message is shown.
		/// </summary>
		private IEnumerator DoExchangeCode(string finalCode)
		{
			MainPlayer main = MainPlayer.Instance();
            if (main == null)
            {
				yield break;
            }
 
			AccountInfo account = LoginLogic.Instance().GetAccountInfo();
            if (account == null) 
            {
				yield break;
            }

            if (string.IsNullOrEmpty(account.sid) || string.IsNullOrEmpty(account.user))
            {
				yield break;
            }

			// Builds the GET query from the code, the account fields, the platform and the hex
			// role ID, and adds the sign parameter last.
			HttpQueryBuilder query = new HttpQueryBuilder();
			query.SetBase(GameConfig.GIFT_CODE_URL);
			query.AddParam("code", finalCode);
			query.AddParam("user", account.user);
			query.AddParam("channel", account.channel);
			query.AddParam("platform", GameConfig.PLATFORM);
			query.AddParam("sid", account.sid);
			query.AddParamHex("role", main.GetRoleID());
			query.AddParamSign("sign", "YOUR_GIFT_CODE_SIGN_KEY");

			// The response text goes to OnExchangeCodeResult; the reward itself is delivered
			// through socket messages.
			ExtHelper.GetURL(query.Build(), false, OnExchangeCodeResult, 1);
			yield break;
		}

		/// <summary>
		/// Only the exact reply "invalid code", compared after trimming and ignoring case, is acted
		/// on; null or any other reply is ignored.
		/// </summary>
		private void OnExchangeCodeResult(object result)
		{
			if (result == null)
			{
				return;
			}
			string err = (string)result;
			if (err == null) return;
			err = err.Trim().ToLowerInvariant();

			if (err.ToLowerInvariant() == "invalid code")
			{
				RedeemCodeUseResult (1); // "礼品码错误"
				return;
			}
			// 礼包不在这里处理了，兑换结果走Socket返回
		}

		#endregion

		#region Gift

		/// <summary>
		/// The ushort cast truncates values above 65535; all callers here pass small constants.
		/// </summary>
		private void RequestAllType(uint gift_type)
        {
            RequestRewardGiftData req = new RequestRewardGiftData();
            req.get_gift_type = (ushort)gift_type;
            CommManager.Instance().Send(req);
        }

        public void RequestLoginGift(uint day)
        {
            RequestSevenLoginReward req = new RequestSevenLoginReward();
            req.day = (ushort)day;
            CommManager.Instance().Send(req);
        }

        /// <summary>
        /// Sends the same message as RequestTakeGift, only with the parameters in the opposite
        /// order.
        /// </summary>
        public void RequestLivenessGift(uint condition, ushort gift_type)
        {
            RequestTakeRewardGift req = new RequestTakeRewardGift();
            req.condition = condition;
            req.get_gift_type = gift_type;
            CommManager.Instance().Send(req);
        }

        public void RequestTakeGift(ushort gift_type, uint condition)
        {
            RequestTakeRewardGift req = new RequestTakeRewardGift();
            req.condition = condition;
            req.get_gift_type = gift_type;
            CommManager.Instance().Send(req);
        }

        /// <summary>
        /// result_code 0 is success; it records the claimed condition and flags a main red-point
        /// recheck. Failures are ignored.
        /// </summary>
        private void OnReplyTakeRewardGift(ReplyTakeRewardGift protocol)
        {
            if (protocol.result_code == 0)
            {
                WorldSingleton<GiftDataManager>.Instance().AddOneGainGiftCondition(protocol.get_gift_type, protocol.condition);
                ClearDayPassFlag();
            }
        }

        /// <summary>
        /// Stores the full gift data for the type first, so that the tab refreshes in the switch
        /// read the new state.
        /// </summary>
        private void OnReplyRewardGiftData(NotifyRewardGiftData protocol)
        {
            WorldSingleton<GiftDataManager>.Instance().AddAllGainGiftCondition(protocol);
            ClearDayPassFlag();

            switch (protocol.get_gift_type)
            {
                // For these month-card gift types, the pay cooldown of the matching goods ID is
                // cleared before the month-card tab is refreshed.
                case 11:
                case 12:
                case 14:
                    ushort id = MonthCardLogic.GetGoodsIDByGiftType(protocol.get_gift_type);
                    WorldSingleton<PayDataManager>.Instance().ClearPayCD(id);
                    OnMonthCardDataChange();
                    break;
                case 15:
                    UpdateWelfareTypeRedPoint(WELFARE_GROWTH_FUND);
                    GrowthFundLogic.Instance().UpdateAllGiftContent();
                    break;
                case 16:
                    UpdateWelfareTypeRedPoint(WELFARE_INVEST_PLAN);
                    InvestPlanLogic.Instance().UpdateAllGiftContent();
                    break;
                // Gift type 10 is not a welfare tab; it only refreshes the activity red point.
                case 10:
                    ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Logic Call Back

        /// <summary>
        /// A new day can change any tab, so every tab is refreshed.
        /// </summary>
        public void OnDayPass()
        {
            UpdateAllWelfareType();
        }

        public void OnLivenessValueChange()
        {
            ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
        }

        public void OnMonthCardDataChange()
        {
            UpdateOneWelfareType(WELFARE_MONTH_CARD);
        }

        public void OnResetDailyGoalInst()
        {
            OnDailyGoalInstDataChange();
        }

        public void OnRoleLevelChange()
        {
            OnDailyGoalInstDataChange();
            UpdateAllWelfareType();
        }

        public void OnBuyOneYuanGift()
        {
            WorldSingleton<PayDataManager>.Instance().ClearPayCD(PayData.Instance().GetOneYuanGift());
            UpdateOneWelfareType(WELFARE_ONE_YUAN);
        }

        public void OnQuestChange()
        {
            OnDailyGoalInstDataChange();
        }

        /// <summary>
        /// The activity red point is always refreshed, but the liveness page is redrawn only while
        /// it is visible.
        /// </summary>
        private void OnDailyGoalInstDataChange()
        {
            //活跃日常红点
            ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
            if (LivenessLogic.Instance().IsShowLivenessPage())
            {
                LivenessLogic.Instance().UpdateAllItem();
            }
        }

        /// <summary>
        /// A goal counts as finished once cur_count reaches the template's TargetCount; for example
        /// 3 of 3 gives true and 2 of 3 gives false. A null instance or an unknown template is
        /// skipped.
        /// </summary>
        public void OnCompletionCountChange(DailyGoalInst inst)
        {
            if (inst == null)
            {
                return;
            }

            DailyGoalTemplate temp = DailyGoalData.Instance().GetDailyGoalTemplateByType(inst.target_type);
            if (temp == null)
            {
                return;
            }

            bool finished = inst.cur_count >= temp.TargetCount;
            QuestLogic.Instance().OnDailyGoalChange(temp.TargetID, finished);
        }

        /// <summary>
        /// Refreshes whichever tab the gift type maps to (types with no tab return -1 and are
        /// skipped), then applies the extra refreshes for gift types 9, 2 and 10 and for month
        /// cards.
        /// </summary>
        public void OnAddGainGiftCondition(GainGiftInst inst, uint condition)
        {
            // inst is read without a null check, so callers must pass an instance.
            int type = GetWelfareTypeByGiftType(inst.get_gift_type);
            if (type >= 0)
            {
                UpdateOneWelfareType(type);
            }

            //替换周礼包
            if (inst.get_gift_type == 9 || inst.get_gift_type == 2)
            {
                SystemPredictLogic.Instance().RefreshSystemPredict();
            }

            if (inst.get_gift_type == 10)
            {
                ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
                WelfareRewardLogic.Instance().CloseWelfareRewardDialog();
                if (LivenessLogic.Instance().IsShowLivenessPage())
                {
                    LivenessLogic.Instance().UpdateLiveness();
                }
            }

            if (inst.IsMonthCard())
            {
                OnMonthCardDataChange();
            }

            ClearDayPassFlag();
        }

        public void OnPayGrowthFund()
        {
            WorldSingleton<PayDataManager>.Instance().ClearPayCD(PayData.Instance().GetGrowthFund());
            UpdateOneWelfareType(WELFARE_GROWTH_FUND);
        }

        /// <summary>
        /// Maps server gift types to tabs, for example 9 to WELFARE_SEVEN_DAY_GIFT; every unlisted
        /// type returns -1.
        /// </summary>
        private int GetWelfareTypeByGiftType(ushort gift_type)
        {
            switch (gift_type)
            {
                case 2:
                    return WELFARE_LEVEL_GIFT;
                case 1:
                    return WELFARE_ONLINE_GIFT;
                case 9:
                    return WELFARE_SEVEN_DAY_GIFT;
                case 15:
                    return WELFARE_GROWTH_FUND;
                case 16:
                    return WELFARE_INVEST_PLAN;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Passes the pay trigger only to the tab on screen; nothing happens when no tab is active.
        /// </summary>
        public void OnTriggerPay()
        {
            if (_curWelfareLogic != null)
            {
                _curWelfareLogic.OnTriggerPay();
            }
        }

        /// <summary>
        /// The liveness page is redrawn for any gift type, but the activity red point only for type
        /// 10.
        /// </summary>
        public void OnResetGainGiftCondition(ushort gift_type)
        {
            if (gift_type == 10)
            {
                ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
            }
            if (LivenessLogic.Instance().IsShowLivenessPage())
            {
                LivenessLogic.Instance().UpdateLiveness();
            }
        }

        public void OnMonthPass()
        { }

        /// <summary>
        /// Each minute the online-gift tab is redrawn, so its timers and red point stay current.
        /// </summary>
        public void OnMinutePass()
        {
            UpdateOneWelfareType(WELFARE_ONLINE_GIFT);
        }

        #endregion

        #region Welfare Dialog

        /// <summary>
        /// On the first call the panel asset is loaded asynchronously and the dialog is created
        /// when loading finishes; later calls reuse the existing dialog.
        /// </summary>
        public void OpenWelfareDialog()
        {
            if (_dialog == null)
            {
                UIAssets.LoadUIPanel("WelfarePanel.dat", LoadUIPanelProcess);
            }
            else
            {
                ProcessOpenWelfareDialog();
            }
        }

        /// <summary>
        /// Tab requested through OpenWelfarePage, used once the dialog opens; close and dispose
        /// reset it to -1, which means "choose automatically".
        /// </summary>
        private int _cachedWelfareTab = -1;

        public void OpenWelfarePage(int tab)
        {
            _cachedWelfareTab = tab;
            OpenWelfareDialog();
        }

        public void CloseWelfareDialog()
        {
            if (_dialog != null)
            {
                _dialog.Close();
            }
        }

        /// <summary>
        /// Waits until progress reaches 1.0; earlier progress callbacks are ignored.
        /// </summary>
        private void LoadUIPanelProcess(float progress)
        {
            if (progress >= 1.0f)
            {
                ProcessOpenWelfareDialog();
            }
        }

        /// <summary>
        /// Creates the dialog once and wires its open, close and dispose events; if creation fails
        /// nothing is shown.
        /// </summary>
        private void ProcessOpenWelfareDialog()
        {
            if (_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<WelfareDialog>("WelfarePanel.dat", "WelfareDialog");
                if (_dialog == null)
                {
                    return;
                }
                _dialog.openDialogHandle += OnOpenDialogHandle;
                _dialog.closeDialogHandle += OnCloseDialogHandle;
                _dialog.disposeHandle += OnDisposeDialogHandle;
                AddDialog(_dialog);
            }
            _dialog.Show();
        }

        /// <summary>
        /// Registers the dialog with the dialog manager, binds pages on the first open only,
        /// rebuilds the tab list, and then selects either the cached tab or an automatic choice.
        /// </summary>
        private void OnOpenDialogHandle()
        {
            GUIDialogManager.Instance().AddDialog(_dialog, true);
            // Level, login and online gifts all share the same gift page; GetPageIndex also routes
            // those three tabs to one page index.
            if (_dialog.IsFirstOpen)
            {
                _signGiftLogic.SetWelfarePage(_dialog.signPage);
                _levelGiftLogic.SetWelfarePage(_dialog.gift);
				_loginGiftLogic.SetWelfarePage(_dialog.gift);
				_onlineGiftLogic.SetWelfarePage (_dialog.gift);
				_exchangeCodeLogic.SetWelfarePage(_dialog.exchange);
				_gameNotice.SetWelfarePage(_dialog.notice);
                _oneYuanGiftLogic.SetWelfarePage(_dialog.oneYuan);
                MonthCardLogic.Instance().SetCurPage(_dialog.monthCard);
                GrowthFundLogic.Instance().SetGiftPage(_dialog.growthFund);
                InvestPlanLogic.Instance().SetGiftPage(_dialog.investPlane);
            }
            // The list must exist before a tab is selected, because selection redraws an item of
            // that list.
            UpdateAllWelfareTypeData();
            // An explicit tab request takes priority over choosing a tab by its red point.
            if (_cachedWelfareTab >= 0)
            {
                _dialog.SetCurWelfarePage(_cachedWelfareTab);
                SetCurWelfarePage(_cachedWelfareTab);
            }
            else
            {
                // Scans tabs in index order for the first one with a red point. When the scan
                // reaches the seven-day tab while the time scroll is open, the handler returns at
                // once.
                for (int i = 0; i < WELFARE_TYPE_COUNT; i++)
                {
                    if (i == WELFARE_SEVEN_DAY_GIFT && TimeScrollLogic.Instance().IsOpenTimeScroll()) return;
                    if (_allWelfareLogic[i].IsShowRedPoint())
                    {
                        _dialog.SetCurWelfarePage(i);
                        SetCurWelfarePage(i);
                        break;
                    }
                    _dialog.SetCurWelfarePage(WELFARE_SIGN_GIFT);
                    SetCurWelfarePage(WELFARE_SIGN_GIFT);
                }
            }
        }

        /// <summary>
        /// Only the tab request is cleared on close; the dialog and its page bindings remain for
        /// the next open.
        /// </summary>
        private void OnCloseDialogHandle()
        {
            _cachedWelfareTab = -1;
        }

        /// <summary>
        /// Unbinds every page so that no tab logic keeps a destroyed page, then drops the dialog;
        /// the next open loads and binds everything again.
        /// </summary>
        private void OnDisposeDialogHandle()
        {
            _cachedWelfareTab = -1;
            _signGiftLogic.SetWelfarePage(null);
						_levelGiftLogic.SetWelfarePage(null);
						_loginGiftLogic.SetWelfarePage (null);
						_onlineGiftLogic.SetWelfarePage (null);
						_exchangeCodeLogic.SetWelfarePage(null);
						_gameNotice.SetWelfarePage(null);
            _oneYuanGiftLogic.SetWelfarePage(null);
            MonthCardLogic.Instance().SetCurPage(null);
            GrowthFundLogic.Instance().SetGiftPage(null);
            InvestPlanLogic.Instance().SetGiftPage(null);
            RemoveDialog(_dialog);
            _dialog = null;
        }

        /// <summary>
        /// True only when the dialog exists and is showing; most refresh paths do nothing
        /// otherwise.
        /// </summary>
        private bool IsOpenDialog()
        {
            if (_dialog != null && _dialog.IsShow())
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Each Welfare Type Function

        /// <summary>
        /// Out-of-range types are ignored. A valid type shows its page and makes its logic current;
        /// the dialog must exist, because ShowWelfarePage uses it.
        /// </summary>
        public void SetCurWelfarePage(int type)
        {
            if (type < 0 || type >= WELFARE_TYPE_COUNT)
            {
                return;
            }
            _curWelfarePage = type;
            ShowWelfarePage(_curWelfarePage);
            SetCurWelfareLogic(_allWelfareLogic[_curWelfarePage]);
        }

        /// <summary>
        /// Converts a tab type to a page index in the dialog. Tabs 6, 7 and 8 (online, level and
        /// seven-day) and any other value fall to 1, the shared gift page.
        /// </summary>
        private int GetPageIndex(int page) {
            switch (page) {
            case WELFARE_SIGN_GIFT: return 0; // 签到
            case WELFARE_ONE_YUAN: return 4; // 首充
            case WELFARE_EXCHANGE_CODE: return 2; // 兑换
            case WELFARE_GAME_NOTICE: return 3; // 公告
            case WELFARE_MONTH_CARD: return 5; // 月卡
            case WELFARE_GROWTH_FUND: return 6;// 成长
            case WELFARE_INVEST_PLAN: return 7; // 投资
            default: return 1;
            }
        }

        /// <summary>
        /// _dialog is used without a null check, so callers must have the dialog created.
        /// </summary>
        private void ShowWelfarePage(int page)
        {
            int pageIndex = GetPageIndex(page);
					_dialog.ShowPage(pageIndex);
        }

        /// <summary>
        /// Always calls OnLeave on the previous logic before OnEnter on the new one, even when the
        /// same logic is selected again.
        /// </summary>
        private void SetCurWelfareLogic(WelfareBaseCore logic)
        {
            if (_curWelfareLogic != null)
            {
                _curWelfareLogic.OnLeave();
                _curWelfareLogic = null;
            }
            _curWelfareLogic = logic;
            if (_curWelfareLogic != null)
            {
                _curWelfareLogic.OnEnter();
            }
        }

        #endregion  

        #region Welfare List Type Item

        /// <summary>
        /// Clears the list and re-adds every tab in index order; tabs that the per-type filters
        /// skip are left out of the list.
        /// </summary>
        public void UpdateAllWelfareTypeData()
        {
            if (IsOpenDialog())
            {
                _dialog.RemoveAllWelfareType();
                for (int i = 0; i < WELFARE_TYPE_COUNT; i++)
                {
                    UpdateWelfareTypeRedPoint(i, true);
                }
            }
        }

        /// <summary>
        /// Builds a list item for one tab, adding it (isCreate) or updating it. Hidden tabs return
        /// early: exchange code when GameConfig's flag in the first check is set, seven-day while
        /// the time scroll is open, month card when it is turned off, and the notice tab when it
        /// has no label.
        /// </summary>
        private void UpdateWelfareTypeRedPoint(int type, bool isCreate = false)
        {
            if (IsOpenDialog() == false)
            {
                return;
            }

						// These filters run before the cache update, so hidden tabs keep their old
						// cached red point.
						if (type == WELFARE_EXCHANGE_CODE && GameConfig.REVIEW)
				            return;
								
						if (type == WELFARE_SEVEN_DAY_GIFT && TimeScrollLogic.Instance().IsOpenTimeScroll()) return;

            if (type == WELFARE_MONTH_CARD && SystemParamLogic.Instance().IsShowMonthCard() == false)
                return;

            // The item data comes from SimplePool instead of being newly allocated.
            WelfareItemData data = SimplePool<WelfareItemData>.FromPool();
            data.welfareTypeID = type;
            // The cache records the red point at draw time; the one-parameter overload later
            // compares against it.
            CacheOneWelfareTypeRedPoint(type);
            if (type >= 0 && type < GlobalStringData.WELFARE_TYPE.Length)
            {
                data.welfareType = GlobalStringData.WELFARE_TYPE[type];
            }

            // The notice tab uses the server label as its title; with no label it is never listed.
            if (type == WELFARE_GAME_NOTICE && _gameNotice != null)
            {
                string name = _gameNotice.GetNoticeLabel();
                if (string.IsNullOrEmpty(name))
                {
                    return;//没有添加游戏公告标签页
                }
                data.welfareType = name;
            }

            // Red point and status are read fresh from the tab logic each time.
            data.redPoint = _allWelfareLogic[type].IsShowRedPoint();
            data.status = _allWelfareLogic[type].GetStatus();
            if (isCreate)
            {
                _dialog.AddWelfareType(data);
            }
            else
            {
                _dialog.UpdateWelfareItem(data);
            }
            // Updating an item re-selects the current page so the dialog's selection stays on it.
            if (isCreate == false)
            {
                _dialog.SetCurWelfarePage(_curWelfarePage);
            }
        }

        #endregion

        #region Trigger Button

        public void OnRequestRetroactiveButton()
        {
            if (IsOpenDialog() && _curWelfareLogic == _signGiftLogic)
            {
                _signGiftLogic.RequestRetroactive();
            }
        }

        public void OnRequestSignButton()
        {
            if (IsOpenDialog())
            {
                WelfareLogic.Instance().RequestSignIn();
            }
        }

        public void OnTriggerGainLoginGift(uint condition)
        {
            if (_curWelfareLogic != null)
            {
                _curWelfareLogic.OnGainGiftButton(condition);
            }
        }

        public void OnTriggerExchangeCodeButton()
        {
            if (IsOpenDialog() && _curWelfareLogic == _exchangeCodeLogic)
            {
                _exchangeCodeLogic.OnTriggerExchangeCode();
            }
        }

        #endregion

        #region Redeem Code Result

        /// <summary>
        /// Maps redeem result codes to system messages (0 to 304, 1 to 301, 2 to 302, 3 to 303, 8
        /// to 305).
        /// </summary>
        private void RedeemCodeUseResult(ushort result)
        {
            switch (result)
            {
                case 1:
                    SystemInfoManager.Instance().ShowSystemInfo(301);
                    break;
                case 0:
                    SystemInfoManager.Instance().ShowSystemInfo(304);
                    break;
                case 3:
                    SystemInfoManager.Instance().ShowSystemInfo(303);
                    break;
                case 8:
                    SystemInfoManager.Instance().ShowSystemInfo(305);
                    break;
                case 2:
                    SystemInfoManager.Instance().ShowSystemInfo(302);
                    break;
                // Unmapped codes show nothing to the player and are only logged.
                default:
                    Log.Error("WelfareLogic.RedeemCodeUseResult can not find result code :" + result);
                    break;
            }
        }

        #endregion

        #region Red Point

        /// <summary>
        /// Returns true as soon as any tab reports a red point; it is false without a MainPlayer.
        /// </summary>
        private bool CheckAllWelfareRedPoint()
        {
            if (MainPlayer.Instance() == null)
            {
                return false;
            }
            for (int i = 0; i < WELFARE_TYPE_COUNT; i++)
            {
                // Same exclusion as in the list builder, so a hidden seven-day tab cannot light
                // the main red point.
                if (i == WELFARE_SEVEN_DAY_GIFT && TimeScrollLogic.Instance().IsOpenTimeScroll())
                    continue;

                if (_allWelfareLogic[i].IsShowRedPoint())
                {
                    return true;
                }
            }
            return false;
        }

        public bool GetMainRedPoint()
        {
            return _mainRedPoint;
        }

        /// <summary>
        /// Notifies the activity button only when the value actually changes, so repeated checks in
        /// Update cost no UI work.
        /// </summary>
        private void UpdateMainRedPoint(bool show)
        {
            if (_mainRedPoint == show)
            {
                return;
            }
            _mainRedPoint = show;
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(3);
        }

        /// <summary>
        /// Used by every data handler, so the main red point is recomputed in the next Update even
        /// while the dialog is closed.
        /// </summary>
        private void ClearDayPassFlag()
        {
            _onDayPassFlag = true;
        }

        private void CheckMainRedPoint()
        {
            bool show = CheckAllWelfareRedPoint();
            UpdateMainRedPoint(show);
        }

        /// <summary>
        /// type must be in range, because it indexes both arrays directly.
        /// </summary>
        private void CacheOneWelfareTypeRedPoint(int type)
        {
            _redPointCache[type] = _allWelfareLogic[type].IsShowRedPoint();
        }

        /// <summary>
        /// Redraws one tab only when the dialog is open and the tab's red point differs from the
        /// cached value.
        /// </summary>
        private void UpdateWelfareTypeRedPoint(int welfareType)
        {
            if (CheckWelfareTypeRedPoint(welfareType) && IsOpenDialog())
            {
                UpdateWelfareTypeRedPoint(welfareType, false);
            }
        }

        /// <summary>
        /// True when the current red point differs from the value cached at the last draw.
        /// </summary>
        private bool CheckWelfareTypeRedPoint(int type)
        {
            if (_redPointCache[type] == _allWelfareLogic[type].IsShowRedPoint())
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// 领取礼包
        /// </summary>
        /// <param name="sign"></param>
        public void OnOpenGiftButton(int sign)
        {
            LivenessLogic.Instance().OnTriggerOpenGiftButton(sign);
        }

        public void OpenActivityDialog(ushort type)
        {
            LivenessLogic.Instance().OnTriggerOpenActivityDialog(type);
        }

        public LoginGiftLogic GetLoginGiftLogic()
        {
            return _loginGiftLogic;
        }

        public LevelGiftLogic GetLevelGiftLogic()
        {
            return _levelGiftLogic;
        }

        /// <summary>
        /// True only when GlobalValueData.TIME_SCROLL_IS_OPEN equals 0.
        /// </summary>
        public bool IsOpenLogin()
        {
            if (GlobalValueData.TIME_SCROLL_IS_OPEN == 0)
                return true;

            return false;
        }

        #region GameNotice


        /// <summary>
        /// 收到游戏广播公告信息
        /// </summary>
        private void OnReplySendInGameNotice(NotifySendInGameNotice protocol)
        {
            // Stores the notice text and then refreshes its tab, titled by the protocol's label.
            if (_gameNotice != null)
            {
                _gameNotice.SetNotice(protocol.title, protocol.label, protocol.content);
                _gameNotice.SetTitle(protocol.title);
                _gameNotice.SetContent(protocol.content);
                UpdateGameNoticeItem(protocol.label);
            }
        }

        /// <summary>
        /// 收到游戏公告关闭信息
        /// </summary>
        private void OnReplyCloseInGameNotice(NotifyCloseInGameNotice protocol)
        {
        }

        /// <summary>
        /// 更新公告标签页
        /// </summary>
        public void UpdateGameNoticeItem(string label)
        {
            // Needs only an existing dialog, not a visible one, unlike the other tab refreshes.
            if (_gameNotice == null) return;
            if (null != _dialog)
            {
                WelfareItemData data = SimplePool<WelfareItemData>.FromPool();
                data.welfareTypeID = WELFARE_GAME_NOTICE;
                CacheOneWelfareTypeRedPoint(WELFARE_GAME_NOTICE);
                data.welfareType = label;
                data.redPoint = _gameNotice.IsShowRedPoint();
                _dialog.UpdateWelfareItem(data);
            }
        }

        #endregion

        //投资计划红点刷新
        public void OnInvestPlanChange()
        {
            UpdateOneWelfareType(WELFARE_INVEST_PLAN);
        }

        /// <summary>
        /// Refreshes one tab and always flags a main red-point recheck. While the dialog is open it
        /// redraws the item and re-enters the tab's logic if that logic is the current one, so its
        /// page shows the new data.
        /// </summary>
        private void UpdateOneWelfareType(int welfareType)
        {
            ClearDayPassFlag();
            if (IsOpenDialog())
            {
                UpdateWelfareTypeRedPoint(welfareType);
                UpdateWelfareTypeRedPoint(welfareType, false);
                if (welfareType >= 0 && welfareType < WELFARE_TYPE_COUNT)
                {
                    WelfareBaseCore logic = _allWelfareLogic[welfareType];
                    // Skips a null entry, and also a tab that is not the current one, so hidden
                    // tabs are not re-entered.
                    if (logic != null && logic.IsCurLogic())
                    {
                        logic.OnEnter();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes tabs 0 through 9 in order; each call flags the recheck again, but Update still
        /// acts only once.
        /// </summary>
        private void UpdateAllWelfareType()
        {
            for(int i=0; i<WELFARE_TYPE_COUNT; ++i)
            {
                UpdateOneWelfareType(i);
            }
        }

        /// <summary>
        /// Reference comparison against the tab logic currently on screen.
        /// </summary>
        public bool IsCurLogic(WelfareBaseCore logic)
        {
            return logic == _curWelfareLogic;
        }
    }
}
