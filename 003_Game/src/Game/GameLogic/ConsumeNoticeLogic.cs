/*
 * Shows a confirmation dialog before the player spends resources, unless the player has earlier
 * ticked the dialog's "don't warn again" box for that kind of spend. Each CONSUME_* value is a bit
 * index in _noWarningFlag. ShowConsumeNotice either runs the callback at once or fills and shows
 * one CheckConfirmDialog that is created lazily and reused. The dialog's check callback, onCheck,
 * sets the bit, and Clear resets every bit.
 */
namespace Game.GameLogic
{
	using global::System;
	using UnityEngine;
	using PKit;
	using World;
	using Game.UI;

	/// <summary>
	///     逻辑:确认提示
	/// </summary>
	public class ConsumeNoticeLogic : LogicBase
	{
		#region STATIC

		/// <summary>
		/// Mark types, used as bit indices; CONSUME_INVALID (0) is never set by onCheck.
		/// </summary>
		public const int CONSUME_INVALID = 0;
		public const int CONSUME_SPELL_EXP = 1; // 修炼
		public const int CONSUME_BUY_SECRET = 2; // 去铜币副本
		public const int CONSUME_CLEAR_CD = 3; // 清CD
		public const int CONSUME_CLEAR_CD_ENTER = 4; // 清CD
		public const int CONSUME_MALL_BUY = 5; // 商城购买
		public const int CONSUME_MULTIY_SECRET = 6;
		public const int CONSUME_FATE_CALL_NPC = 7; // 缘分召唤NPC
		public const int CONSUME_QUEST_SUBMIT = 8; //任务提交
		public const int CONSUME_ADD_SIGN = 9; //补签
		public const int CONSUME_TREASURE_START = 10; //寻宝开始(男)
		public const int CONSUME_SPE_TREASURE_START = 11; //寻宝开始(女)
		public const int CONSUME_TREASURE_REFRESH = 12; //寻宝刷新(男)
		public const int CONSUME_SPE_TREASURE_REFRESH = 13; //寻宝刷新(女)
		public const int CONSUME_PET_EGG_DRAW = 14; //宠物的蛋抽奖
		public const int CONSUME_EXCHANGE = 15; //元宝兑换铜币
		public const int CONSUME_ADD_LADDER_BATTLE = 16; //竞技场额外挑战次数
		public const int CONSUME_QUEST_REFRSH = 17; //任务刷新
		public const int CONSUME_RANDOM_SHOP_REFRESH = 18; //道具商店刷新
		public const int CONSUME_THINKING = 19; //封魔塔重置
		public const int CONSUME_RANDOM_SHOP_BUY = 20; //道具商店购买
		public const int CONSUME_GUILD_EMPLOY_GUARD = 21; //公会雇佣守卫
		public const int CONSUME_BUY_MATERIAL_GAMELEVEL = 22; //搜刮材料购买
		public const int CONSUME_BUY_RESEARCH = 23; // 研究进度购买
		public const int CONSUME_MULTI_ENTER = 24; // 副本扫荡多个副本
		public const int CONSUME_CLEAR_CD_NULTI_ENTER = 25; // 清除多个副本的CD
		public const int RIDE_IMPROVE = 26; //坐骑提升
		public const int QUEST_TRANSFER = 27; //任务传送
		public const int CALL_TEAM_MEMBER = 28; //召唤队友

        #endregion

		#region singleton

		private static ConsumeNoticeLogic _instance = null;

		public uint _noWarningFlag;
		/// <summary>
		/// The mark type of the dialog currently shown; onCheck reads it when the box is ticked.
		/// </summary>
		private int _markType;
		private CheckConfirmDialog _dialog;
		/// <summary>
		/// True only when the current dialog was opened with warning set, and a tick suppresses
		/// later dialogs only in that case.
		/// </summary>
		private bool _check;

		public ConsumeNoticeLogic()
		{
		}
		
		public static ConsumeNoticeLogic Instance()
		{
			if (_instance == null)
			{
				_instance = new ConsumeNoticeLogic();
			}

			return _instance;
		}

		#endregion

		#region REGION: override

		public override void Clear()
		{
			base.Clear();
			_noWarningFlag = 0;
		}

		#endregion

		private void createDialog()
		{
			// If creation fails, _dialog stays null and the next call tries again;
			// ShowConsumeNotice checks for null.
			if (_dialog == null)
			{
				_dialog = UIAssets.CreateDialog<CheckConfirmDialog>("ConfirmPanel.dat",
					"ConsumeNoticeDialog");
				if (_dialog == null)
				{
					return;
				}
				_dialog.checkHandle = new CheckConfirmDialog.CheckDelegate(onCheck);
				AddDialog(_dialog);
			}
			_dialog.Show();
		}

		public void ShowConsumeNotice(int markType, bool warning, int consumeStringID, SystemInfoArgs args, Callback callback)
		{
			if (!warning)
			{
				// This clears the bit for _markType, which still holds the previous call's type
				// because it is only updated further down.
				BitHelper.ClearBitIndex(ref _noWarningFlag, _markType);
			}
			// A call with warning false always shows the dialog, even when the bit is set.
			if (checkNoWarning(markType) && warning)
			{
				if (callback != null)
				{
					callback();
				}
				return;
			}
			_check = warning;
			string text = SystemInfoManager.Instance().ParseSystemInfo(consumeStringID, args);

			createDialog();
			_markType = markType;

			if (_dialog != null)
			{
				_dialog.SetText(text);
				_dialog.SetOKCallback(callback);
			}
		}

		private void onCheck(bool check)
		{
			if (_markType != CONSUME_INVALID)
			{
				if (check && _check)
				{
					BitHelper.SetBitIndex(ref _noWarningFlag, _markType);
				}
			}
		}

		private bool checkNoWarning(int markType)
		{
			return BitHelper.CheckBitIndex(_noWarningFlag, markType) != 0;
		}
	}
}
