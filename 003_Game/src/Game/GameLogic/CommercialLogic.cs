/*
 * Client-side cost logic for paid actions. It looks up an action's cost at the main player's level
 * in ActionConsumeData, compares that cost with the player's currencies, builds cost text for the
 * UI and sends RequestPublicAction to the server. Role-limit checks read the used and maximum
 * purchase counts from RoleLimitManager and price the next purchase as count + 1. RequestBuyAction
 * can check limits and affordability on the client before it sends. The server's answer comes back
 * through sc_ReplyPublicAction, which the constructor registers, and is turned into system
 * messages; LogActionEvent and LogConsumeEvent pass spending to the analytics SDK.
 */
namespace Game.GameLogic
{
	using World;
	using PKit;
	using Data;
	using TELNERIO.Proto;
	using C2SS_Common = TELNERIO.Proto.C2SS_Common;
	using AoI = World.AoI;

	/// <summary>
	/// 逻辑:商业化
	/// </summary>
	public class CommercialLogic : LogicBase
	{
		/// <summary>
		/// Return codes of checkActionConsumeByRoleLimit: free use still left, a paid purchase
		/// still possible, or no purchases left.
		/// </summary>
		public const int CHECK_COUNT_FREE = 1;
		public const int CHECK_COUNT_PAY = 2;
		public const int CHECK_COUNT_USEOUT = 3;

		//
		// 资源货币不足
		//
		public const uint ACTION_CANT_SMONEY = 0x01;
		/// <summary>
		/// Each of these is a distinct single bit, so several shortages can be combined in one
		/// mask.
		/// </summary>
		public const uint ACTION_CANT_MONEY = 0x02;
		public const uint ACTION_CANT_BIND_SMONEY = 0x04;

		#region REGION: singleton

		private static CommercialLogic _instance = null;

		public CommercialLogic()
		{
			// Every construction registers another reply handler, so the class relies on
			// Instance() building it only once.
			MessageCenter.Instance().Register<SS2C_Common.ReplyPublicAction>(sc_ReplyPublicAction);
		}

		public static CommercialLogic Instance()
		{
			if (_instance == null)
			{
				_instance = new CommercialLogic();
			}

			return _instance;
		}

		#endregion

		/// <summary>
		/// 检查行为是否可消耗
		/// </summary>
		private int checkActionConsumeByRoleLimit(ushort type, ushort consumeType, ushort group, ushort curCountId,
			ushort maxCountId, out int consume)
		{
			consume = 0;

			int remainCount = 0;
			int count = 0;
			int max = 0;
			int min = 0;
			int total = 0;
			// result says whether free uses are left, while count and max are the purchases
			// already made and the purchase cap for this group and counter pair.
			int result = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount(group, curCountId, maxCountId,
				out remainCount, out count, out max, out min, out total);

			
			int checkCount = CHECK_COUNT_USEOUT;
			
			if (result > 0)
			{
				checkCount = CHECK_COUNT_FREE;
			}
			
			// Worked case: with result 0, count 2 and max 5, consume becomes the price of the 3rd
			// purchase and PAY is returned. With result 1 and count equal to max, FREE is returned
			// and consume stays 0.
			if (count < max)
			{
				consume = GetActionConsumeValue(type, count + 1);
				
				if(checkCount != CHECK_COUNT_FREE)
				{
					checkCount = CHECK_COUNT_PAY;
				}
			}

			return checkCount;
		}

		/// <summary>
		/// 获取任务完成消耗
		/// </summary>
		/// <returns></returns>
		public int GetFinsihQuestConsume()
		{
			// This is the price of the first use of action type 27 at the player's current level.
			return GetActionConsumeValue(27, 1);
		}

		/// <summary>
		/// 检查行为是否消耗元宝
		/// </summary>
		private int checkActionConsumeSMoney(ushort type, ushort group, ushort curCountId, ushort maxCountId,
			out int ret)
		{
			// The three wrappers differ only in the consume-type constant they pass through.
			return checkActionConsumeByRoleLimit((ushort) type, ActionConsumeTemplate.ACT_TYPE_SMONEY, group, curCountId, maxCountId,
				out ret);
		}

		/// <summary>
		///  检查行为是否消耗铜币
		/// </summary>
		private int checkActionConsumeMoney(ushort type, ushort group, ushort curCountId, ushort maxCountId,
			out int ret)
		{
			return checkActionConsumeByRoleLimit((ushort) type, ActionConsumeTemplate.ACT_TYPE_MONEY, group, curCountId, maxCountId,
				out ret);
		}

		/// <summary>
		///     检查行为是否消耗绑定元宝
		/// </summary>
		private int checkActionConsumeBindSMoney(ushort type, ushort group, ushort curCountId, ushort maxCountId,
			out int ret)
		{
			return checkActionConsumeByRoleLimit((ushort) type, ActionConsumeTemplate.ACT_TYPE_BIND_SMONEY, group, curCountId, maxCountId,
				out ret);
		}

		/// <summary>
		///     检查消耗元宝类型行为是否已消耗
		/// </summary>
		public int CheckChallengeConsumeSMoney(out int consume)
		{
			// The challenge checks and checkChallengeConsumeMoney share group 93 and counters
			// 101/111, so they read the same purchase count; the secret-land pair shares
			// 78/100/110 in the same way.
			return checkActionConsumeSMoney(22, 
											93, 
											101, 
											111,
											out consume);
		}

		/// <summary>
		///     检查消耗铜币类型行为是否已消耗
		/// </summary>
		private int checkChallengeConsumeMoney(out int consume)
		{
			int result = checkActionConsumeMoney(23, 93, 101, 111, out consume);
			// The multiplication runs before the integer division to keep precision. For example,
			// a cost of 500 at level 37 gives 500 * 37 / 10 = 1850.
			consume = consume * AoI.MainPlayer.Instance().GetLevel() / 10;
			return result;
		}

		private int checkSecretLandConsumeMoney(out int consume)
		{

			return checkActionConsumeMoney(21, 
											78, 
											100,
											110,
											out consume);
		}

		public int CheckSecretLandConsumeSMoney(out int consume)
		{
			return checkActionConsumeSMoney(20,
											78,
											100,
											110,
											out consume);
		}

        /// <summary>
        /// 请求购买行动：请求
        /// </summary>
        /// <param name="type">行动类型</param>
        /// <param name="consumeType">消耗类型</param>
        /// <param name="roleLimitType">角色限制类型</param>
        public void RequestBuyAction(ushort type, ushort consumeType, ushort roleLimitType, ushort roleLimitExType)
        {
            // With the pre-check off, the request is always sent and only the server decides. With
            // it on, the request is sent when the main limit still has a count left; otherwise the
            // extra limit must have a count left and the (exCount + 1)th purchase must be
            // affordable.
            if (DebugLogic.Instance().GetClientPreCheck())
			{
				int roleLimitCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(roleLimitType);
				RoleLimitTemplate rlTemplate = RoleLimitData.Instance().GetRoleLimitProperty(roleLimitType);
				
				if( (rlTemplate == null) || (!rlTemplate.HasLeftCount(roleLimitCount)))
				{
					rlTemplate = RoleLimitData.Instance().GetRoleLimitProperty(roleLimitExType);
					if (rlTemplate == null)
					{
						// When neither limit template exists, the method returns without sending
						// anything and without showing a message.
						return;
					}
					
					int exCount = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(roleLimitExType);
					

					if (!rlTemplate.HasLeftCount(exCount))
					{
						Module.Log.Error("CommercialLogic.RequestBuyAction no buy count:" + exCount);
						return;
					}
					
					// CheckActionConsume shows the shortage message itself, so this path only
					// needs to return.
					if(!CheckActionConsume(type, exCount+1))
					{
						return;
					}
				}
			}

            RequestBuyAction(type, consumeType);
        }

		/// <summary>
		/// 请求购买行动：请求
		/// </summary>
		/// <param name="type">行动类型</param>
		/// <param name="consumeType">消耗类型</param>
		public void RequestBuyAction(ushort type, ushort consumeType)
		{
			C2SS_Common.RequestPublicAction req = new C2SS_Common.RequestPublicAction();
			req.public_action_type = type;
			req.public_consume_type = consumeType;
			// The answer arrives asynchronously in sc_ReplyPublicAction; nothing is returned to
			// the caller here.
			CommManager.Instance().Send(req);
		}

		/// <summary>
		/// 请求购买行动：请求
		/// </summary>
		/// <param name="type">行动类型</param>
		public void RequestBuyAction(ushort type)
		{
			ushort roleLevel = AoI.MainPlayer.Instance().GetLevel();
			ActionConsumeTemplate tt = ActionConsumeData.Instance().AutoGetConsumeTemplate(type, roleLevel);
			// When no consume template exists for this action at the player's level, no request is
			// sent.
			if (tt == null)
			{
				return;
			}

			RequestBuyAction(type, tt.ConsumeType);
		}

		//--------------------------------------------------------------------------------

		private void sc_ReplyPublicAction(SS2C_Common.ReplyPublicAction ss)
		{
			switch (ss.public_action_result_code)
			{
				// Code 0 is the success case and shows nothing. Codes 1, 2 and 5 show the same
				// messages (1004, 1005, 1014) that CheckActionConsume shows for smoney, money and
				// bind smoney shortages.
				case 0:
					break;
				case 1:
					SystemInfoManager.Instance().ShowSystemInfo(1004);
					break;
				case 2:
					SystemInfoManager.Instance().ShowSystemInfo(1005);
					break;
				case 3:
					SystemInfoManager.Instance().ShowSystemInfo(21);
					break;
				case 4:
					// Code 4 is only logged and nothing is shown to the player.
					Module.Log.Error("超过WTech捐赠次数上限");
					break;
				case 5:
					SystemInfoManager.Instance().ShowSystemInfo(1014);
					break;
				case 6:
					SystemInfoManager.Instance().ShowSystemInfo(9101);
					break;
				case 7:
					SystemInfoManager.Instance().ShowSystemInfo(7003);
					break;
				default:
					Module.Log.Error("失败");
					break;
			}
		}

		/// <summary>
		/// 获得行为消费文本：格式型
		/// </summary>
		public string GetActionConsumeWithFormat(ushort type, int count, string format = "{0}")
		{
			string cost = GetActionConsumeSimple(type, count);
			return string.Format(format, cost);
		}

		///  <summary>
		/// 获得行为消费文本：
		/// </summary>
		public string GetActionConsumeSimple(ushort type, int count)
		{
			ushort consumeType;
			int consumeValue;
			ActionConsumeData.Instance().AutoGetConsumeValue(type, AoI.MainPlayer.Instance().GetLevel(), count,
				out consumeType, out consumeValue);

			string str;
			// A cost of 0 shows the "free" text in place of an own/required pair.
			if (consumeValue == 0)
			{
				str = GlobalStringData.BATTLEFIELD_REWARD_FREE;
			}
			else
			{
				// Passing true makes the bind smoney case read only the bound balance, whereas
				// getActionConsumeDetail passes false and reads the total smoney.
				int self = getOwnValue(consumeType, true);
				string consume = string.Format("{0}", self);
				if (consumeValue > self)
				{
					// format color
					consume = GlobalStringData.FormatColorText(consume, GlobalStringData.COLOR_RED);
				}

				// Example: with a cost of 100 and 60 owned, "60" is coloured red and both values
				// go into TWO_VALUE_FORMAT.
				str = string.Format(GlobalStringData.TWO_VALUE_FORMAT, consume, consumeValue);
			}
			return str;
		}

		/// <summary>
		/// 获得行为消费文本：XX铜币、XX元宝等等
		/// </summary>
		public string GetActionConsumeValueText(ushort type, int count)
		{
			ushort consumeType;
			int consumeValue;
			ActionConsumeData.Instance().AutoGetConsumeValue(type, AoI.MainPlayer.Instance().GetLevel(), count,
				out consumeType, out consumeValue);

			string str;
			if (consumeValue == 0)
			{
				str = GlobalStringData.BATTLEFIELD_REWARD_FREE;
			}
			else if (consumeType == ActionConsumeTemplate.ACT_TYPE_MONEY)
			{
				// Only money goes through FormatMoney; every other consume type is printed as a
				// plain number.
				str = TextParser.FormatMoney(consumeValue);
			}
			else
			{
				str = string.Format("{0}", consumeValue);
			}

			return str;
		}

		/// <summary>
		/// 获得行为消费文本：XX铜币、XX元宝等等
		/// </summary>
		public string GetActionConsumeUnitText(ushort type, int count)
		{
			ushort consumeType;
			int consumeValue;
			ActionConsumeData.Instance().AutoGetConsumeValue(type, AoI.MainPlayer.Instance().GetLevel(), count,
				out consumeType, out consumeValue);

			string str;
			if (consumeValue == 0)
			{
				str = GlobalStringData.BATTLEFIELD_REWARD_FREE;
			}
			else
			{
				// This plain number stays as the result when the consume type matches none of the
				// cases below.
				str = string.Format("{0}", consumeValue);
				switch (consumeType)
				{
					case ActionConsumeTemplate.ACT_TYPE_MONEY:
						str = string.Format(GlobalStringData.PUBLIC_ACTION_CONSUME_MONEY_FORMAT,
							TextParser.FormatMoney(consumeValue));
						break;
					case ActionConsumeTemplate.ACT_TYPE_SMONEY:
						str = string.Format(GlobalStringData.PUBLIC_ACTION_CONSUME_SMONEY_FORMAT, consumeValue);
						break;
					case ActionConsumeTemplate.ACT_TYPE_BIND_SMONEY:
						str = string.Format(GlobalStringData.PUBLIC_ACTION_CONSUME_BIND_SMONEY_FORMAT,
							TextParser.FormatMoney(consumeValue));
						break;
					default:
						Module.Log.Error("CommercialLogic.GetActionConsumeUnitText unhandle type:" + consumeType);
						break;
				}
			}

			return str;
		}

		/// <summary>
		/// 获取消耗：用于牢骚提示
		/// </summary>
		/// <returns></returns>
		public bool GetActionConsume(ushort type, int count, MoneyInfo info)
		{
			if (info == null)
			{
				return false;
			}

			// Reset runs before anything else, so a caller that gets false back from an unknown
			// type still holds a cleared info object.
			info.Reset();

			ushort consumeType;
			int consumeValue;
			ActionConsumeData.Instance().AutoGetConsumeValue(type, AoI.MainPlayer.Instance().GetLevel(), count,
				out consumeType, out consumeValue);

			if (consumeValue == 0)
			{
				info.info = GlobalStringData.BATTLEFIELD_REWARD_FREE;
			}
			else
			{
				switch (consumeType)
				{
					case ActionConsumeTemplate.ACT_TYPE_MONEY:
						// info.type is 1 for money, 2 for smoney and 3 for bind smoney. For a free
						// action it keeps whatever value Reset gave it.
						info.type = 1;
						info.info = string.Format(GlobalStringData.BATTLEFIELD_REWARD_MONEY,
							TextParser.FormatMoney(consumeValue));
						break;
					case ActionConsumeTemplate.ACT_TYPE_SMONEY:
						info.type = 2;
						info.info = string.Format(GlobalStringData.BATTLEFIELD_REWARD_SMONEY, consumeValue);
						break;
					case ActionConsumeTemplate.ACT_TYPE_BIND_SMONEY:
						info.type = 3;
						info.info = string.Format(GlobalStringData.BATTLEFIELD_REWARD_BIND_SMONEY,
							TextParser.FormatMoney(consumeValue));
						break;
					default:
						Module.Log.Error("CommercialLogic.GetActionConsumeUnitText unhandle type:" + consumeType);
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 获得行为消费文本：XX铜币、XX元宝等等
		/// </summary>
		public bool GetActionConsumeDetail(ushort type, int count, out string outType, out string outInfo)
		{
			// The method returns true in every case; outType stays empty when the action is free
			// or the consume type is unknown.
			outType = string.Empty;
			outInfo = string.Empty;

			ushort consumeType;
			int consumeValue;
			ActionConsumeData.Instance().AutoGetConsumeValue(type, AoI.MainPlayer.Instance().GetLevel(), count,
				out consumeType, out consumeValue);

			if (consumeValue == 0)
			{
				outInfo = GlobalStringData.BATTLEFIELD_REWARD_FREE;
			}
			else
			{
				string value = string.Format("{0}", consumeValue);
				switch (consumeType)
				{
					case ActionConsumeTemplate.ACT_TYPE_MONEY:
						outType = "money";
						outInfo = string.Format(GlobalStringData.BATTLEFIELD_REWARD_MONEY,
							TextParser.FormatMoney(consumeValue));
						break;
					case ActionConsumeTemplate.ACT_TYPE_SMONEY:
						outType = "smoney";
						outInfo = string.Format(GlobalStringData.BATTLEFIELD_REWARD_SMONEY, consumeValue);
						break;
					case ActionConsumeTemplate.ACT_TYPE_BIND_SMONEY:
						outType = "bind_smoney";
						outInfo = string.Format(GlobalStringData.BATTLEFIELD_REWARD_BIND_SMONEY,
							TextParser.FormatMoney(consumeValue));
						break;
					default:
						Module.Log.Error("CommercialLogic.GetActionConsumeUnitText unhandle type:" + consumeType);
						break;
				}
			}

			return true;
		}

		/// <summary>
		/// 获得行为消费详细信息
		/// </summary>
		private uint getActionConsumeDetail(ushort type, int count)
		{
			ActionConsumeTemplate template;
			int consume = 0;
			int self = 0;
			uint flags = 0;
			// Consume types 1 to 3 are each tried as a separate template. When a type has no
			// template, or its formula gives no positive cost, it adds no bit.
			for (int i = 1; i <= 3; i++)
			{
				template = ActionConsumeData.Instance().GetActionConsume(type, AoI.MainPlayer.Instance().GetLevel(),
					(ushort) i, false);
				if (template == null)
				{
					continue;
				}

				consume = ActionFormulaData.Instance().GetFormulaResult(template.FormulaID, count);
				if (consume > 0)
				{
					self = getOwnValue(i);
					if (consume > self)
					{
						// Bit i-1 marks a shortage in type i. For example, type 2 costing 300 with
						// 100 owned sets bit 1, which has the value 2.
						BitHelper.SetBit(ref flags, (uint) (1 << (i - 1)));
					}
				}
			}

			return flags;
		}

		/// <summary>
		/// 检查行为是否消耗资源才可进行
		/// </summary>
		public bool CheckActionConsume(ushort type, int count, bool warning = true)
		{
			uint flags = getActionConsumeDetail(type, count);
			// Any shortage returns false, whether or not a warning is shown. With warnings on,
			// only the first shortage found is shown, checked in the order money, then smoney,
			// then bind smoney.
			if (flags != 0)
			{
				if (warning)
				{
					// This test uses the same type-to-bit mapping (type minus 1) as
					// getActionConsumeDetail.
					if (BitHelper.CheckBit(flags, (uint) (0x01 << (ActionConsumeTemplate.ACT_TYPE_MONEY - 1))) != 0)
					{
						SystemInfoManager.Instance().ShowSystemInfo(1005);
						return false;
					}
					else if (BitHelper.CheckBit(flags, (uint) (0x01 << (ActionConsumeTemplate.ACT_TYPE_SMONEY - 1))) != 0)
					{
						SystemInfoManager.Instance().ShowSystemInfo(1004);
						return false;
					}
					else if (BitHelper.CheckBit(flags, (uint) (0x01 << (ActionConsumeTemplate.ACT_TYPE_BIND_SMONEY - 1))) != 0)
					{
						SystemInfoManager.Instance().ShowSystemInfo(1014);
						return false;
					}
				}
				return false;
			}

			// Only reached when flags is 0, so this always yields true.
			return flags == 0;
		}

		/// <summary>
		/// 获得消费
		/// </summary>
		public int GetActionConsumeValue(ushort type, int count = 0)
		{
			// count defaults to 0 and is passed to AutoGetConsumeValue unchanged.
			ushort consumeType = 0;
			int consumeValue = 0;
			ActionConsumeData.Instance().AutoGetConsumeValue(type, AoI.MainPlayer.Instance().GetLevel(), count,
				out consumeType, out consumeValue);

			return consumeValue;
		}

		/// <summary>
		/// 获得消费
		/// </summary>
		public int GetActionConsumeValue(ushort type, out ushort consumeType, int count = 0)
		{
			int consumeValue = 0;
			ActionConsumeData.Instance().AutoGetConsumeValue(type, AoI.MainPlayer.Instance().GetLevel(), count,
				out consumeType, out consumeValue);

			return consumeValue;
		}

		/// <summary>
		/// 获得消费
		/// </summary>
		public int GetActionConsumeValue(ushort type, out ushort consumeType, out string consumeIcon, int count = 0)
		{
			int consumeValue = GetActionConsumeValue(type, out consumeType, count);
			// The consume type is used directly as the index into the icon table.
			consumeIcon = GlobalStringData.PUBLIC_ACTION_CONSUME_ICON[consumeType];

			return consumeValue;
		}

		/// <summary>
		/// 获取自身资源
		/// </summary>
		private int getOwnValue(int type, bool isTotal = false)
		{
			switch (type)
			{
				case ActionConsumeTemplate.ACT_TYPE_SMONEY:
					return AoI.MainPlayer.Instance().GetSMoney();
				case ActionConsumeTemplate.ACT_TYPE_MONEY:
					// Money is read as the total amount and cast to int.
					return (int) AoI.MainPlayer.Instance().GetTotalMoney();
				case ActionConsumeTemplate.ACT_TYPE_BIND_SMONEY:
					int ret;
					// isTotal true returns only the bound balance, and false returns the total
					// smoney; the results are the reverse of what the flag's name suggests.
					if (isTotal)
					{
						ret = AoI.MainPlayer.Instance().GetBindingSMoney();
					}
					else
					{
						ret = (int)AoI.MainPlayer.Instance().GetTotalSMoney();
					}
					return ret;
				default:
					// Unknown types are logged and count as 0 owned.
					Module.Log.Error("CommercialLogic.GetOwnValue unhandle type:" + type);
					break;
			}
			return 0;
		}

		public void LogActionEvent(int actionID, ushort type, int count = 0)
		{
			ushort consumeType = 0;
			int consumeValue = GetActionConsumeValue(type, out consumeType, count);

			// Only smoney and bind smoney are reported. Money and every other type are logged as
			// errors and return without an analytics call.
			int currencyType = 2; // 1=返现点卡；2=元宝；3=绑定元宝
			switch (consumeType)
			{
				case ActionConsumeTemplate.ACT_TYPE_SMONEY:
					currencyType = 2;
					break;
				case ActionConsumeTemplate.ACT_TYPE_BIND_SMONEY:
					currencyType = 3;
					break;
				default:
					Module.Log.Error("CommercialLogic.LogActionEvent unknown type:" + consumeType);
					return;
			}
			if(consumeValue == 0)
			{
				// A zero cost is logged but still reported to analytics.
				Module.Log.Error("CommercialLogic.LogActionEvent consume is zero:" + consumeValue);
			}
			External.ExtSDK.Analytics().onConsume(actionID, consumeValue, currencyType);
		}

		public void LogConsumeEvent(int actionID, int itemID, int itemCount)
		{
			// The item id and item count are passed in the same argument slots that LogActionEvent
			// fills with the cost value and the currency type.
			External.ExtSDK.Analytics().onConsume(actionID, itemID, itemCount);
		}
	}
}
