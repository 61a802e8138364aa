/*
 * Runs the ladder arena on the client. It sends ladder requests, turns server replies into state
 * in LadderInstManager and LadderReportManager, and drives the ladder dialog. The dialog has three
 * pages, each backed by a LadderBaseCore stored in _ladderLogicArray at the index of its page
 * constant. Only the current core (_curCore) receives updates, clicks and avatar queries. Manager
 * changes come back through the listener callbacks, which refresh the UI only while the dialog is
 * shown. Up to three role avatars are built from the current core's ladder entries and placed in
 * its containers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using World;
using Game.UI;
using Engine.Utility;
using Engine;
using Data;
using PKit;
using TELNERIO.Proto.C2S_Ladder;
using TELNERIO.Proto.S2C_Ladder;
using TELNERIO.Common.LadderInst;
using TELNERIO.Common.ItemBrief;
using Module;
using Game.GameStep;

namespace Game.GameLogic
{
    public class LadderLogic : LogicBase,ILadderInstListener,ILadderReportListener
    {
        /// <summary>
        /// These page indexes select entries in _ladderLogicArray and are the values passed to
        /// SetCurSelPage; LADDER_PAGE_COUNT also sets the size of _avatarList.
        /// </summary>
        public const int LADDER_TARGET_PAGE = 0;
        public const int LADDER_REPORT_PAGE = 1;
        public const int LADDER_KINGS_PAGE = 2;
        public const int LADDER_PAGE_COUNT = 3;

        private static LadderLogic _ladderLogic;

        /// <summary>
        /// Holds the 1-based index of the last target challenged. RequestLadderBattle sets it, and
        /// it is read again when the battle result arrives.
        /// </summary>
        private ushort _ladderReqeseTarget;

        private LadderBaseCore _ladderTargetLogic;
        private LadderReportLogic _ladderReportLogic;
        private LadderKingsLogic _ladderKingsLogic;
        private LadderBaseCore _curCore;
        private LadderBaseCore[] _ladderLogicArray;

        public LadderDialog _ladderDialog;
        /// <summary>
        /// True from dialog creation until its first open, when the dialog pages are bound to their
        /// cores.
        /// </summary>
        private bool _isFirstShowLadderDialog;

        private RoleAvatarShow[] _avatarList;
        /// <summary>
        /// Set to -1 until the dialog first opens and a page is chosen.
        /// </summary>
        private int _curPageIndex = -1;
        /// <summary>
        /// A reused buffer that AvatarHelper.StandardizedAvatarItemList fills for each player
        /// target's equipment.
        /// </summary>
        private List < ushort > _sortEquipList = new List < ushort >();

        public LadderLogic()
        {
            // Instance() builds this object at most once, so each network handler is registered
            // once.
            MessageCenter.Instance().Register < ReplyMatchLadderTarget > ( OnNetReplyMatchLadderTarget );
            MessageCenter.Instance().Register < ReplyLadderKings > ( OnNetReplyLadderKings );
            MessageCenter.Instance().Register < ReplyLadderReport > ( OnNetReplyLadderReport );
            MessageCenter.Instance().Register < NotifyLadderLevel > ( OnNetNotifyLadderLevel );
            MessageCenter.Instance().Register < ReplyLadderBattle > ( OnNetReplyLadderBattle );
            MessageCenter.Instance().Register < NotifyLadderResult > ( OnNetNotifyLadderResult );

            // This object receives the managers' change callbacks through the ILadderInstListener
            // and ILadderReportListener members below.
            WorldSingleton < LadderInstManager >.Instance().SetListener(this);
            WorldSingleton < LadderReportManager >.Instance().SetListener(this);

            _ladderLogicArray = new LadderBaseCore[ LADDER_PAGE_COUNT ];
            // The array slots match LADDER_TARGET_PAGE, LADDER_REPORT_PAGE and LADDER_KINGS_PAGE;
            // the target page uses the plain base core.
            _ladderLogicArray[0] = _ladderTargetLogic = new LadderBaseCore();
            _ladderLogicArray[1] = _ladderReportLogic = new LadderReportLogic();
            _ladderLogicArray[2] = _ladderKingsLogic = new LadderKingsLogic();

            _avatarList = new RoleAvatarShow[ LADDER_PAGE_COUNT ];
            _avatarList[0] = new RoleAvatarShow();
            _avatarList[1] = new RoleAvatarShow();
            _avatarList[2] = new RoleAvatarShow();
        }

        public static LadderLogic Instance()
        {
            if ( _ladderLogic == null )
                _ladderLogic = new LadderLogic();

            return _ladderLogic;

        }

        public override void Init()
        {
            base.Init();

            WorldSingleton < LadderInstManager >.Instance().Init();
        }

        public override void Update(float deltaTime)
        {
            base.Update( deltaTime );

            // Only the core of the visible page is ticked.
            if ( _curCore != null )
            {
                _curCore.Update( deltaTime );
            }


        }

        public override void Clear()
        {
            // The base call clears and closes the registered dialogs before both managers are
            // cleared.
            base.Clear();

            WorldSingleton < LadderInstManager >.Instance().Clear();
            WorldSingleton < LadderReportManager >.Instance().Clear();
        }
        //---------------------------------------//

        //-------OnNetMessage---------------------//


        //服务器通知报名对手

        private void OnNetReplyMatchLadderTarget(ReplyMatchLadderTarget protocol)
        {

            // The first reply after that flag is set also carries the player's own position;
            // array_idx is 0-based, so 0 becomes rank 1.
            if ( WorldSingleton < LadderInstManager >.Instance().IsFirstRequestTargetData() )
            {
                WorldSingleton < LadderInstManager >.Instance().SetFirstRequestTargetData( false );
                WorldSingleton < LadderInstManager >.Instance().SetMyRank( (ushort) ( protocol.array_idx + 1 ) );
            }

            // OnEnterScene sets this flag. If the next reply has no NPC targets and no player
            // targets, a rematch request is sent at once. The empty reply still goes through the
            // clear and refill below.
            if ( WorldSingleton < LadderInstManager >.Instance().IsRequestTargetData() )
            {
                WorldSingleton < LadderInstManager >.Instance().SetRequestTargetData( false );

                if ( protocol.npc_array_idxs.Count == 0 && protocol.insts.Count == 0 )
                {
                    RequestMatchLadderTarget();
                }
            }

            // The target list is replaced, not merged: it is cleared, refilled with NPC and then
            // player entries, and sorted by rank.
            WorldSingleton < LadderInstManager >.Instance().ClearTargetData();

            foreach ( var item in  protocol.npc_array_idxs )
            {
                WorldSingleton < LadderInstManager >.Instance().AddNPCTarget( item );
            }

            foreach ( var item in protocol.insts )
            {
                WorldSingleton < LadderInstManager >.Instance().AddPlayerTarget( item );
            }

            WorldSingleton < LadderInstManager >.Instance().SortTargetRank();
            WorldSingleton < LadderInstManager >.Instance().SetMatchCD( protocol.cd_over_time );

        }

        //服务器通知氏族霸主信息

        private void OnNetReplyLadderKings(ReplyLadderKings protocol)
        {
            // Stores the reply's version code, updates each king in reply order, and then
            // refreshes the open page directly.
            WorldSingleton < LadderInstManager >.Instance().SetVersionCode( protocol.version_code );

            for ( int i = 0; i < protocol.insts.Count; i++ )
            {
                WorldSingleton < LadderInstManager >.Instance().UpdateKing( protocol.insts[i] );
            }
            OnUpdateKing();
        }


        //服务器通知战报列表

        private void OnNetReplyLadderReport(ReplyLadderReport protocol)
        {
            foreach ( var item in protocol.reports )
            {
                // Reports are only appended here; nothing in this handler removes older entries.
                WorldSingleton < LadderReportManager >.Instance().AddReport( item );
            }
        }

        //服务器通知自己排名变化了

        private void OnNetNotifyLadderLevel(NotifyLadderLevel protocol)
        {

            WorldSingleton < LadderInstManager >.Instance().SetMyRank( (ushort) ( protocol.array_idx + 1 ) );
        }

        //服务器通知挑战对手结果

        private void OnNetReplyLadderBattle(ReplyLadderBattle protocol)
        {
            // Maps the known failure codes to system messages; any other result is only written to
            // the error log.
            switch ( (uint) protocol.result )
            {
                case (uint) rld_code_define.rld_LadderChallengeTimesRunOut:
                //挑战次数已满
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8505);
                }
                break;

                case (uint) rld_code_define.rld_SubLadderRuinsFailure:
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8502);
                }
                break;

                case (uint) rld_code_define.rld_OutScoreLimit:
                    //超过积分上限不能进入遗迹
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(8503);
                    }
                    break;

                case (uint) rld_code_define.rld_SubLadderReliveFrequently:
                    //天梯复活太频繁啦，请稍后再试
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(6306);
                    }
                    break;

                default:
                {
                    Log.Error( "LadderLogic.OnNetReplyLadderBattle() result" +
                               protocol.result );
                }
                    break;
            }
        }
        //-------OnNetNotifyLadderResult------------------------//

        private void OnNetNotifyLadderResult(NotifyLadderResult protocol)
        {
            // The reward shown is looked up with _ladderReqeseTarget as the ladder kind, which is
            // the 1-based index stored by the last RequestLadderBattle. Both branches also report
            // the ret_LadderKing battle kind to the level statistics, as a pass or a failure.
            if ( protocol.is_success == true )
            {
                int score;
                int exp;
                GetVictoryAward( _ladderReqeseTarget, out score, out exp );

                SystemInfoArgs args = new SystemInfoArgs( 2 );
                args.SetValue( 0, score );
                args.SetValue( 1, exp );
                SystemInfoManager.Instance().ShowSystemInfo( 8507, args );

                AoILogic.Instance().GetStatisticsLevelData().PassLevel((int)(ladder_battle_kind.ret_LadderKing), false);
            }
            else
            {
                SystemInfoManager.Instance().ShowSystemInfo( 8508 );

                AoILogic.Instance().GetStatisticsLevelData().BattleFail((int)(ladder_battle_kind.ret_LadderKing));
            }
            // ServerTime converts leave_scene_time into the remaining time, which is only logged.
            int remainTime = WorldSingleton < ServerTime >.Instance().GetRemainTime( (int) protocol.leave_scene_time );
            Log.Info( string.Format( "天梯竞技场挑战结果为{0},离开副本的剩余时间为{1}", protocol.is_success, remainTime ) );
        }
        //-------------------------------//

        //-------Request-------//


        //请求对手
        public void RequestLadderTarget()
        {
            RequestMatchLadderTarget protocol = new RequestMatchLadderTarget();

            // need_rematch false asks for the current targets; RequestMatchLadderTarget below
            // sends true to ask for a new match.
            protocol.need_rematch = false;

            CommManager.Instance().Send( protocol );
        }


        public void RequestMatchLadderTarget()
        {
            RequestMatchLadderTarget protocol = new RequestMatchLadderTarget();

            protocol.need_rematch = true;

            CommManager.Instance().Send( protocol );
        }

        //请求氏族霸主
        public void RequestLadderKings(uint versionCode)
        {
            RequestLadderKings protocol = new RequestLadderKings();

            protocol.version_code = versionCode;

            CommManager.Instance().Send( protocol );
        }

        //请求战报
        public void RequestLadderReport()
        {
            RequestLadderReport protocol = new RequestLadderReport();

            // Asks only for reports from the start time kept by LadderReportManager.
            protocol.start_time = WorldSingleton < LadderReportManager >.Instance().GetReportStartTime();

            CommManager.Instance().Send( protocol );
        }

        //请求购买挑战次数
        private void RequestBuyBattleCount()
        {
            RequestBuyLadderBattleCount protocol = new RequestBuyLadderBattleCount();

            CommManager.Instance().Send( protocol );
        }

        public void RequestLadderBattle(ushort index)
        {
            // Kept 1-based for OnNetNotifyLadderResult; for example, index 5 is sent as array_idx
            // 4.
            _ladderReqeseTarget = index;
            RequestLadderBattle protocol = new RequestLadderBattle();

            protocol.array_idx = (ushort) ( index - 1 ); // 服务器的index从0开始而客户端是从1开始

            CommManager.Instance().Send( protocol );
        }

        //-------------Call Back-------------//

        #region LadderReportListener 战报更新

        public void OnAddLadderReportInst(LadderReportInst inst)
        {
            // A report change only sets a change flag on the report core. It does so only while
            // the dialog is shown with the report page current; otherwise the change is not acted
            // on here.
            if ( IsShowLadderDialog() == false )
                return;

            if ( _curCore == _ladderReportLogic )
            {
                _ladderReportLogic.SetLadderReportChange( true );
            }
        }

        public void OnRemoveLadderReportInst(ushort index)
        {
            if ( IsShowLadderDialog() == false )
                return;

            if ( _curCore == _ladderReportLogic )
            {
                _ladderReportLogic.SetLadderReportChange( true );
            }
        }

        #endregion

        #region LadderInstListener LadderInst更新

        //氏族霸主更新
        public void OnUpdateKing()
        {
            // This method and OnRefreshTarget redraw every item on whichever page is current.
            if ( IsShowLadderDialog() == false )
                return;

            if ( _curCore != null )
            {
                _curCore.UpdateAllLadderItem();
            }
        }

        /// 刷新目标
        public void OnRefreshTarget()
        {
            if ( IsShowLadderDialog() == false )
                return;


            if ( _curCore != null )
            {
                _curCore.UpdateAllLadderItem();
            }
        }

        //我的排名更新
        public void OnMyRankChange(ushort rank)
        {
            if ( IsShowLadderDialog() == false )
                return;

            if ( _curCore != null )
            {
                _curCore.UpdateMyRank();
            }
        }

        //匹配CD更新
        public void OnMatchCDChange()
        {
            if ( IsShowLadderDialog() == false )
                return;

            // Only the target page shows the match cooldown, so the other pages ignore this.
            if ( _curCore == _ladderTargetLogic )
            {
                _ladderTargetLogic.UpdateMatchCD();
            }
        }

        //匹配CD结束
        public void OnMatchCDEnd()
        {
            if ( IsShowLadderDialog() == false )
                return;

            if ( _curCore == _ladderTargetLogic )
            {
                _ladderTargetLogic.UpdateMatchCD();
            }
        }

        #endregion

        public void OnEnterScene()
        {
            // Looks up the logic template of the current map; a map with no template does nothing.
            MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate( WorldSingleton < MapManager >.Instance().GetCurrentMap() );
            if ( mapTemplate == null )
            {
                return;
            }
            if ( mapTemplate.IsLadderBattleField() == true )
            {
                //进入到战场时刷新一下数据
                WorldSingleton < LadderInstManager >.Instance().ClearTargetData();
                WorldSingleton < LadderInstManager >.Instance().SortTargetRank();
                WorldSingleton < LadderInstManager >.Instance().SetMatchCD( 0 );
                WorldSingleton < LadderInstManager >.Instance().SetRequestTargetData( true );

                // 进入战场关闭
                if ( IsShowLadderDialog() == true )
                {
                    _ladderDialog.Close();
                }
            }
        }


        //-------Logic--------//

        private bool IsCanBuyChallengeCount()
        {
            // Compares the role's current value for role limit 121 with that limit's upper value
            // from its template. A missing template counts as 0, so buying is refused. For
            // example, current 2 with upper 5 gives true, and current 5 gives false.
            int defBuyCount = WorldSingleton < RoleLimitManager >.Instance().GetRoleLimitData( 121 );
            RoleLimitTemplate roleLimitTemplate = RoleLimitData.Instance().GetRoleLimitProperty( 121 );

            int curTotalCount = roleLimitTemplate == null ? 0 : roleLimitTemplate.GetUpperLimitValue();


            bool ret = curTotalCount > defBuyCount;

            return ret;
        }

        public int GetBuyChallengeCountConsume()
        {
            int curDefTimes = WorldSingleton < RoleLimitManager >.Instance().GetRoleLimitData( 121 );
            // The price asked for is the next use, one more than the current value; a current
            // value of 0 asks for the price of use 1.
            int playTime = curDefTimes + 1;

            return CommercialLogic.Instance().GetActionConsumeValue( (ushort) consume_source.cs_ladder_challenge_count_buy, playTime );
        }

        //获取可以挑战的次数
        public int GetRemainChallengeCount()
        {
            // Remaining challenges are read from role limit 122.
            int ret = WorldSingleton < RoleLimitManager >.Instance().GetRoleLimitData( 122 );

            return ret;
        }

        //获取每日奖励

        public string GetDailyReward(ushort ladderKind)
        {
            // Returns empty text when the kind has no ladder template. Otherwise it formats the
            // daily reward gift for the main player's job as short counts joined by commas.
            LadderTemplate ladderTemplate = LadderTemplateData.Instance().GetLadderTemplate( ladderKind, false );
            if ( ladderTemplate == null )
            {
                return string.Empty;
            }

            ItemGiftTemplate itemGiftTemplateClass =
                ItemGiftTemplateData.Instance().GetItemGiftTemplate( ladderTemplate.DailyReward, World.AoI.MainPlayer.Instance().GetJob() );

            string ret = GiftLogic.GetItemGiftContent( itemGiftTemplateClass, GlobalStringData.GIFT_COUNT_SHORT, GlobalStringData.COMMA, string.Empty );

            return ret;
        }

        private void GetVictoryAward(ushort ladderKind, out int score, out int exp)
        {
            // Both outputs stay 0 when the template, the gift or a matching entry is missing. When
            // several entries share a type, the last one wins.
            score = exp = 0;

            LadderTemplate ladderTemplate = LadderTemplateData.Instance().GetLadderTemplate( ladderKind, false );
            if ( ladderTemplate == null )
            {
                return;
            }

            ItemGiftTemplate itemGiftTemplateClass =
                ItemGiftTemplateData.Instance().GetItemGiftTemplate( ladderTemplate.VictoryReward, World.AoI.MainPlayer.Instance().GetJob() );
            if ( itemGiftTemplateClass == null )
            {
                return;
            }

            List < ItemGiftDetail > _itemGiftDetailList = itemGiftTemplateClass.GetGiftDetail();

            foreach ( var item in _itemGiftDetailList )
            {
                if ( null == item )
                {
                    continue;
                }

                switch ( (gift_type) item.giftType )
                {
                    case gift_type.gt_ladder_score: //天梯积分
                        score = item.giftValue;
                        break;

                    case gift_type.gt_exp: //经验
                        exp = item.giftValue;
                        break;
                }
            }
        }


        #region LadderDialog

        //打开天梯界面
        public void OpenLadderDailog()
        {
            // The first call loads LadderPanel.dat asynchronously and finishes in
            // LadderPanelLoadCallback; later calls show the cached dialog.
            if ( _ladderDialog == null )
            {
                UIAssets.LoadUIPanel( "LadderPanel.dat", LadderPanelLoadCallback );
                return;
            }

            OnLoadLadderDialog();
        }

        //关闭天梯界面
        public void CloseLadderDialog()
        {
            if ( _ladderDialog != null )
            {
                _ladderDialog.Close();
            }
        }

        #endregion

        #region LadderDialog
        private void LadderPanelLoadCallback(float progress)
        {
            // Partial progress reports are ignored; only the final callback at 1.0 builds the
            // dialog.
            if ( progress < 1.0f )
                return;

            OnLoadLadderDialog();
        }

        private void OnLoadLadderDialog()
        {
            if ( _ladderDialog == null )
            {
                // Set before creation so OnOpenDialog binds the pages the first time this new
                // dialog opens.
                _isFirstShowLadderDialog = true;

                _ladderDialog = UI.UIAssets.CreateDialog < LadderDialog > ( "LadderPanel.dat", "LadderDialog" );


                if ( _ladderDialog == null )
                    return;

                // Registering with the base class lets Clear() clear and close this dialog.
                this.AddDialog( _ladderDialog );
                //----------------------------------------------//
                _ladderDialog.openDialogHandle += OnOpenDialog;
                _ladderDialog.closeDialogHandle += OnCloseDialog;
                _ladderDialog.disposeHandle += OnDisposeDialog;
            }

            _ladderDialog.Show();
        }

        private void OnDisposeDialog()
        {
            // Dropping the reference makes the next OpenLadderDailog reload the panel and create a
            // new dialog.
            _ladderDialog = null;
        }

        //选择了某个页签
        private void OnChangeLadderPage(LadderBaseCore logic)
        {
            // The old core leaves before the new one enters, so only one core is active at a time.
            if ( _curCore != null )
            {
                _curCore.OnLeave();
                _curCore = null;
            }
            _curCore = logic;

            if ( _curCore != null )
            {
                _curCore.OnEnter();
            }
        }


        //当打开天梯界面
        private void OnOpenDialog()
        {
            // Every open starts on the target page, whatever page was shown when the dialog last
            // closed. It also refreshes the challenge count and the buy button.
            GUIDialogManager.Instance().AddDialog( _ladderDialog, true );

            if ( _isFirstShowLadderDialog )
            {
                _isFirstShowLadderDialog = false;
                // The dialog's pages exist only after the dialog is created, so the cores are
                // bound to them on the first open.
                _ladderTargetLogic.SetLadderPage( _ladderDialog.RankPage );
                _ladderReportLogic.SetLadderPage( _ladderDialog.CombatReportPage );
                _ladderKingsLogic.SetLadderPage( _ladderDialog.TopThreePage );
            }

            _curPageIndex = LADDER_TARGET_PAGE;
            _ladderDialog.SetCurSelPage( LADDER_TARGET_PAGE );
            OnChangeLadderPage( _ladderLogicArray[ _curPageIndex ] );


            UpdateChallengeCount();
            UpdateAddChallengecount();

        }

        //当关闭天梯界面
        private void OnCloseDialog()
        {
            // Avatars are destroyed on close; UpdateAvatar builds them again.
            DestroyAllAvatar();

        }


        private bool IsShowLadderDialog()
        {
            if ( _ladderDialog != null && _ladderDialog.IsShow() == true )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 更新剩余次数
        /// </summary>
        public void UpdateChallengeCount()
        {
            if ( IsShowLadderDialog() == false )
                return;


            // GlobalStringData.LADDER_CHALLENGE_COUNT is the format string, and the remaining
            // count is its only argument.
            string challengeCountText = string.Format( GlobalStringData.LADDER_CHALLENGE_COUNT, GetRemainChallengeCount() );

            _ladderDialog.SetCanChallengeCount( challengeCountText );
        }

        /// <summary>
        /// 更新增加次数按钮
        /// </summary>
        public void UpdateAddChallengecount()
        {
            if ( IsShowLadderDialog() == false )
                return;

            _ladderDialog.SetAddLimitButtonVisible( IsCanBuyChallengeCount() );
        }

        //响应换页按钮
        public void OnChangeTabIndex(int index)
        {
            if ( index > LADDER_PAGE_COUNT )
                return;

            // Choosing the current page again is ignored, so its core is not left and re-entered.
            if ( _curPageIndex == index )
            {
                return;
            }

            _curPageIndex = index;
            OnChangeLadderPage( _ladderLogicArray[ _curPageIndex ] );
        }

        //购买挑战次数
        public void BuyChallengeCount()
        {
            // Stops when no purchase is allowed or when DebugLogic's client pre-check returns
            // false.
            if ( IsCanBuyChallengeCount() == false )
                return;

            if ( DebugLogic.Instance().GetClientPreCheck() == false )
                return;

            int defBuyCount = WorldSingleton < RoleLimitManager >.Instance().GetRoleLimitData( 121 );
            // This cost is used only for the notice text; it is priced at the same next use as
            // GetBuyChallengeCountConsume.
            int cost = CommercialLogic.Instance().GetActionConsumeValue( (ushort) consume_source.cs_ladder_challenge_count_buy, defBuyCount + 1 );

            World.SystemInfoArgs info = new SystemInfoArgs( 1 );
            info.SetValue( 0, cost );

            // This first pass sets both flags to false and only reports whether the consume check
            // passes. The notice receives that result and later calls BuyChallengeCountCallback,
            // which checks again with both flags true before sending the purchase.
            bool handleConsumeSucc = HandleBuyChallengeCountConsume( false, false );
            ConsumeNoticeLogic.Instance().ShowConsumeNotice( consume_limited_type.clt_ladder_count,
                                                             handleConsumeSucc,
                                                             8504,
                                                             info,
                                                             BuyChallengeCountCallback );
        }

        private bool HandleBuyChallengeCountConsume(bool isHandleSrv, bool isLog)
        {
            int curDefTimes = WorldSingleton < RoleLimitManager >.Instance().GetRoleLimitData( 121 );
            int playTime = curDefTimes + 1;

            // Returns false as soon as the consume check fails; the action is logged only after a
            // passing check with isLog set.
            bool ret = CommercialLogic.Instance().CheckActionConsume( (int) src_type.s_ladder_challenge_count_buy, playTime, isHandleSrv );
            if ( ret == false )
            {
                return false;
            }

            if ( isLog == true )
            {
                CommercialLogic.Instance().LogActionEvent( External.SMoneyActionID.LADDER_BUY, (int) src_type.s_ladder_challenge_count_buy, playTime );
            }

            return true;
        }

        private void BuyChallengeCountCallback()
        {
            // The purchase request is sent only after the second check, made with both flags true,
            // passes.
            if ( HandleBuyChallengeCountConsume( true, true ) == false )
            {
                return;
            }

            RequestBuyBattleCount();
        }

        /// <summary>
        /// 点击了匹配按钮
        /// </summary>
        public void OnClickedMatchButton()
        {
            // Button clicks go to the current page's core and are dropped when no page is active.
            if ( _curCore != null )
            {
                _curCore.OnClickedMatchButton();
            }
        }

        /// <summary>
        /// 点击了积分商店按钮           
        /// </summary>
        public void OnClickedIntegralButton()
        {
            if ( _curCore != null )
            {
                _curCore.OnClickedScoreShop();
            }
        }

        /// <summary>
        /// 点击了挑战按钮
        /// </summary>
        /// <param name="index"></param>
        public void OnClickChallengeButton(ushort index)
        {
            if ( _curCore != null )
            {
                _curCore.OnClickChallengeButton( index  );
            }
        }

        /// <summary>
        /// 点击了排行榜按钮
        /// </summary>
        public void OnClickedBillboardButton()
        {

            // Always goes to the kings core, whatever page is current.
            _ladderKingsLogic.OnClickedBillboardButton();


        }

        public override void OnScreenSizeChange()
        {
            base.OnScreenSizeChange();

            UpdateAvatarPos();

        }
        //--------------------------------------------------//
        private bool IsShowLadderPage()
        {
            if ( IsShowLadderDialog() == false )
                return false;

            // The report page shows no avatars, so only the target and kings pages count.
            if ( _curCore == _ladderReportLogic || _curCore == null )
                return false;

            return true;
        }

        //-----------LadderAvatar---------------------//

        public void UpdateAvatarPos()
        {
            if ( IsShowLadderPage() == false )
                return;

            // Each avatar i is placed on the current core's container i; a missing avatar or
            // container is skipped.
            for ( int i = 0; i < _avatarList.Length; ++i )
            {
                RoleAvatarShow avatar = _avatarList[i];
                if ( avatar == null )
                {
                    continue;
                }

                GameObject gameObject = _curCore.GetAvatarContainer( i );
                if ( gameObject == null )
                {
                    continue;
                }

                avatar.SetTransformByUI( gameObject, 0.6f );
            }
        }

        //刷新模型
        public void UpdateAvatar()
        {
            if ( IsShowLadderPage() == false )
                return;

            List < LadderInst > listInst = _curCore.GetLadderInst();
            // A null or empty entry list only hides the avatars and keeps their models.
            if ( listInst == null || listInst.Count == 0 )
            {
                HideAllAvatar();
                return;
            }

            int count;
            // Caps the count at three, the number of avatars; for example, five entries show the
            // first three.
            if ( listInst.Count < 3 )
            {
                count = listInst.Count;
            }
            else
            {
                count = 3;
            }

            for ( int i = 0; i < count; ++i )
            {
                LadderInst inst = listInst[i];
                RoleAvatarShow avatar = _avatarList[i];
                if ( avatar == null || inst == null )
                {
                    continue;
                }
                // The old model is destroyed before the new one is built from the entry's job, the
                // sex derived from that job, and the entry's avatar URL.
                avatar.DestroyAvatar();
                avatar.SetJob( inst.GetRoleJob() );
                avatar.SetSex( (ushort) ConvertSex( inst.GetRoleJob() ) );
                avatar.CreateAvatar( inst.GetAvatarUrl() );

                // Only player entries get their equipment and wing level applied.
                if ( inst.IsPlayer() )
                {
                    UpdateTargetEquip( avatar, inst.GetEquipItemID() );
                    avatar.ChangeWing( inst.GetWingLevel() );
                }
            }
        }

        //刷新目标模型的装备
        private void UpdateTargetEquip(RoleAvatarShow avatar, List < ushort > equipItemIDList)
        {
            if ( avatar == null )
            {
                return;
            }

            // Equipment IDs are normalized into the shared _sortEquipList, and each position in
            // that list is used as the avatar slot index.
            AvatarHelper.StandardizedAvatarItemList( equipItemIDList, _sortEquipList );

            for ( int i = 0; i < _sortEquipList.Count; ++i )
            {
                avatar.ChangeAvatar( i, _sortEquipList[i] );
            }
        }

        /// <summary>
        /// Hiding keeps the models so they can be shown again; DestroyAllAvatar below removes them.
        /// </summary>
        public void HideAllAvatar()
        {
            for ( int i = 0; i < _avatarList.Length; ++i )
            {
                RoleAvatarShow avatar = _avatarList[i];
                if ( avatar == null )
                {
                    continue;
                }
                avatar.HideAvatar();
            }
        }

        public void DestroyAllAvatar()
        {
            for ( int i = 0; i < _avatarList.Length; ++i )
            {
                RoleAvatarShow avatar = _avatarList[i];
                if ( avatar == null )
                {
                    continue;
                }
                avatar.DestroyAvatar();
            }
        }

        //Client job -> Client Sex
        private int ConvertSex(ushort job)
        {
            int sex = 0;

            // Jobs 1 and 3 give 1, jobs 2, 4 and 5 give 2, and any other job gives 0.
            switch ( job )
            {
                case 1:
                case 3:
                    sex = 1;
                    break;

                case 2:
                case 4:
                case 5:
                    sex = 2;
                    break;
            }

            return sex;
        }
        //--------------------------------------------//

        #endregion


    }
}
