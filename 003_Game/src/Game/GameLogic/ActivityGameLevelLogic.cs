/*
 * Runs the client side of the timed activity levels. It keeps one core object per activity type in
 * a fixed array and routes server messages, world-activity callbacks, UI clicks and per-frame
 * updates to those cores. The constructor subscribes the reply and notify handlers to
 * MessageCenter, so the first Instance() call wires everything up. A single current core, chosen
 * by scene on each map change, gets Update and refreshes the shared dialogs. Every dialog follows
 * one pattern: load its panel asynchronously, create it once, hand it to the cores that use it,
 * then show and refresh it. Its dispose handler clears those references, so the next open loads
 * the panel again.
 */
using System;
using System.Collections.Generic;
using PKit;
using Engine;
using Engine.Utility;
using TELNERIO.Proto;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;
using Data;
using Game.UI;
using World;
using World.AoI;
using UnityEngine;
using Module;
using Game.Language;
using Log = Module.Log;
using Engine.UI;

namespace Game.GameLogic
{
    public class ActivityGameLevelLogic : LogicBase, IUsingTextureListener
    {
        /// <summary>
        /// These are index values into logicArray, and each core is built with its own index.
        /// TYPE_COUNT sizes the array. Activity template IDs and the reward-rate click type are
        /// also compared against these values.
        /// </summary>
        public const int TYPE_EVIL = 0;
        public const int TYPE_BLOOD = 1;
        public const int TYPE_ANCIENT = 2;
        public const int TYPE_FACTION = 3;
        public const int TYPE_PK = 4;
        public const int TYPE_PICKUP_MONEY = 5;
        public const int TYPE_GOLD_BOSS = 6;
        public const int TYPE_LIGHT_MOUNTAIN = 7;
        public const int TYPE_EXAM = 8;
        public const int TYPE_FEAST = 9;
        public const int TYPE_COUNT = 10;

        /// <summary>
        /// Created lazily by Instance(); nothing in this class resets it.
        /// </summary>
        private static ActivityGameLevelLogic mInstance = null;

        /// <summary>
        /// Each typed field points to the same object stored in logicArray, so typed calls and
        /// array loops reach the same core.
        /// </summary>
        private ActivityGameLevelEvil mEvil = null;
        private ActivityGameLevelBlood mBlood = null;
        private ActivityGameLevelAncient mAncient = null;
        private ActivityGameLevelFaction mFaction = null;
        private ActivityGameLevelPK mPK = null;
        private ActivityPickUpMoney mPickUpMoney = null;
        private ActivityGoldBoss mGoldBoss = null;
        private ActivityGameLevelLightMountain mLightMountain = null;
        private ActivityGameLevelExam mExam = null;
        private ActivityGameLevelFeast mFeast = null;

        /// <summary>
        /// The core for the activity scene the player is in now, or null. It changes only through
        /// SetCurLogic, and it is the only core that gets Update and dialog refreshes.
        /// </summary>
        private ActivityGameLevelCore mLogicCore = null;

        private ActivityScoreDialog mActivityScoreDialog = null;
        private ActivityBaseScoreDialog mActivityProfileScoreDialog = null;
        private ActivityDetailScoreDialog mActivityDetailScoreDialog = null;
        private ActivitySpecialResultDialog mActivitySpecialResultDialog = null;
        private ActivityResultDialog mActivityResultDialog = null;

        /// <summary>
        /// The core whose countdown the shared countdown dialog shows. While it is null the dialog
        /// can stay up with its content hidden.
        /// </summary>
        private ActivityGameLevelCore mCoreCountDownLogic = null;
        private ActivityCountDownDialog mActivityCountDownDialog = null;

        private AncientCDDialog mAncientCDDialog = null;

        private AncientGameLevelDialog mAncientGameLevelDialog = null;

        /// <summary>
        /// The activity info template behind the entrance dialog. Its ID picks the evil or blood
        /// core for entrance refresh, enter clicks and item count changes.
        /// </summary>
        private ActivityInfoTemplate mCurActivityTemplate = null;
        private WorldActivityEntranceDialog mWorldActivityEntranceDialog = null;

        /// <summary>
        /// The constructor fills all ten slots, yet the loops over the array still skip null
        /// entries.
        /// </summary>
        ActivityGameLevelCore[] logicArray = new ActivityGameLevelCore[TYPE_COUNT];

        public ActivityGameLevelLogic()
        {
            // This fill order is the iteration order. It settles ties in OnMapChange,
            // CheckNeedShowCDDialogActivity and ActivityTypeExchangeToType: the lowest index wins.
            logicArray[TYPE_EVIL] = mEvil = new ActivityGameLevelEvil(TYPE_EVIL);
            logicArray[TYPE_BLOOD] = mBlood = new ActivityGameLevelBlood(TYPE_BLOOD);
            logicArray[TYPE_ANCIENT] = mAncient = new ActivityGameLevelAncient(TYPE_ANCIENT);
            logicArray[TYPE_FACTION] = mFaction = new ActivityGameLevelFaction(TYPE_FACTION);
            logicArray[TYPE_PK] = mPK = new ActivityGameLevelPK(TYPE_PK);
            logicArray[TYPE_PICKUP_MONEY] = mPickUpMoney = new ActivityPickUpMoney(TYPE_PICKUP_MONEY);
            logicArray[TYPE_GOLD_BOSS] = mGoldBoss = new ActivityGoldBoss(TYPE_GOLD_BOSS); 
            logicArray[TYPE_LIGHT_MOUNTAIN] = mLightMountain = new ActivityGameLevelLightMountain(TYPE_LIGHT_MOUNTAIN);
            logicArray[TYPE_EXAM] = mExam = new ActivityGameLevelExam(TYPE_EXAM);
            logicArray[TYPE_FEAST] = mFeast = new ActivityGameLevelFeast(TYPE_FEAST);
            

            // The handlers are registered once here and nothing in this class unregisters them, so
            // they live as long as the singleton.
            MessageCenter.Instance().Register<NotifyAncientGameTime>(OnNetNotifyAncientGameTime);
            MessageCenter.Instance().Register<NotifyEvilFightData>(OnNetNotifyEvilFightData);
            MessageCenter.Instance().Register<NotifyBloodFightData>(OnNetNotifyBloodFightData);
            MessageCenter.Instance().Register<NotifyEvilFightCalc>(OnNetNotifyEvilFightCalc);
            MessageCenter.Instance().Register<NotifyBloodFightCalc>(OnNetNotifyBloodFightCalc);
            MessageCenter.Instance().Register<ReplyTakeEvilReward>(OnNetReplyTakeEvilReward);
            MessageCenter.Instance().Register<ReplyTakeBloodReward>(OnNetReplyTakeBloodReward);
            MessageCenter.Instance().Register<NotifyEvilFightScore>(OnNetNotifyEvilFightScore);
            MessageCenter.Instance().Register<NotifyBloodFightScore>(OnNetNotifyBloodFightScore);
            MessageCenter.Instance().Register<ReplyBuyEnterEvilMapCount>(OnNetReplyBuyEnterEvilMapCount);
            MessageCenter.Instance().Register<ReplyBuyEnterBloodMapCount>(OnNetReplyBuyEnterBloodMapCount);
            MessageCenter.Instance().Register<NotifyPKKingCalc>(OnNetNotifyPKKingCalc);
            MessageCenter.Instance().Register<ReplyTakePKKingReward>(OnNetReplyTakePKKingReward);
            MessageCenter.Instance().Register<NotifyPKKingPlayerData>(OnNetNotifyPKKingPlayerData);
            MessageCenter.Instance().Register<ReplyPKKingMyRank>(OnNetReplyPKKingMyRank);
            MessageCenter.Instance().Register<ReplyPKKingTopRank>(OnNetReplyPKKingTopRank);

            // Registers this object so the scene manager calls AppendUsingTexture when it gathers
            // the textures in use.
            SceneManager.Instance().AppendUsingTexuterListener(this);
        }

        /// <summary>
        /// The new keyword hides LogicBase's Instance. The first call runs the constructor with its
        /// message registrations.
        /// </summary>
        public static new ActivityGameLevelLogic Instance()
        {
            if ( null == mInstance )
            {
                mInstance = new ActivityGameLevelLogic();
            }
            return mInstance;
        }

        public override void Init()
        {
            base.Init();

            // Passing null creates the countdown dialog early with its content hidden, because
            // CreateActivityCountDownDialog calls ShowContent(false) when no core is set.
            OpenActivityCountDownDialog(null);

            // Each core loads its own activity info template.
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                if (logic == null)
                    continue;
                logic.InitActivityInfoTemplate();
            }
            return;
        }

        public override void Clear()
        {
            base.Clear();

            // Besides the base clear, only the world activity and PK managers are reset. The
            // current core and the dialog fields are left as they are.
            WorldActivityManager.Instance().Clear();
            PKManager.Instance().Clear();
            return;
        }

        public override void Update(float dt)
        {
            base.Update(dt);

            // Only the current core ticks; the other cores get no per-frame update.
            if (mLogicCore != null)
            {
                mLogicCore.Update(dt);
            }
            return;
        }

        /// <summary>
        /// remain_time is not read here. The refresh calls below take no argument.
        /// </summary>
        public void OnAncientRemainTimeChange(int remain_time)
        {
            GameLevelLogic.Instance().UpdateTabRedPoint(2);

            if (mAncient != null)
            {
                mAncient.UpdateAncientRemainTime();

                mAncient.UpdateAncientCDDialog();
            }
            return;
        }

        void OnNetReplyBuyEnterEvilMapCount(ReplyBuyEnterEvilMapCount recv)
        {
            // result_code 0 records the level start and requests the transfer. 1 shows a system
            // message. 2, and any code not listed, does nothing.
            switch (recv.result_code)
            {
                case 2: break;
                case 1: SystemInfoManager.Instance().ShowSystemInfo(1004); break;
                case 0: 
                    AoILogic.Instance().GetStatisticsLevelData().StartLevel(9, 4, 0);
                    // Instance() returns this same singleton, so this sends the evil transfer
                    // request from this object.
                    Instance().RequestTransferEvil(); 
                    break;
            }
            return;
        }

        void OnNetReplyBuyEnterBloodMapCount(ReplyBuyEnterBloodMapCount recv)
        {
            // Same code handling as the evil purchase reply, but it records statistics for the
            // blood level and requests the blood transfer.
            switch (recv.result_code)
            {
                case 2: break;
                case 1: SystemInfoManager.Instance().ShowSystemInfo(1004); break;
                case 0: 
                    AoILogic.Instance().GetStatisticsLevelData().StartLevel(9, 5, 0);
                    Instance().RequestTransferBlood(); 
                    break;
            }
            return;
        }

        void OnNetNotifyAncientGameTime(NotifyAncientGameTime recv)
        {
            // Remaining time is the configured activity length minus the elapsed time reported by
            // the server, clamped at zero. With a length of 3600 and 4000 reported, 3600 - 4000 =
            // -400, which becomes 0.
            int remain_time = GlobalValueData.ACTIVITY_GAMELEVEL_ACTIVITY_TIME - (int)recv.ancient_game_time;
            if ( remain_time < 0 )
                remain_time = 0;
            MainPlayer.Instance().SetAncientRemainTime(remain_time);
            return;
        }

        void OnNetNotifyEvilFightData(NotifyEvilFightData data)
        {
            // Copies round progress onto the evil core, then redraws. The score arrives separately
            // in OnNetNotifyEvilFightScore, and both paths end in ShowActivityScore.
            mEvil.curRound = data.cur_round;
            mEvil.totalRound = data.total_rounds;
            mEvil.leftNpcCount = data.left_npc_count;

            mEvil.ShowActivityScore();

            return;
        }

        void OnNetNotifyEvilFightScore(NotifyEvilFightScore data)
        {
            mEvil.myScore = data.score;
            mEvil.ShowActivityScore();
        }

        void OnNetNotifyBloodFightData(NotifyBloodFightData data)
        {
            // Copies the quest, NPC and kill count onto the blood core. The score comes separately
            // in OnNetNotifyBloodFightScore, and both paths redraw through ShowActivityScore.
            mBlood.questID = data.quest_id;
            mBlood.npcID = data.npc_id;
            mBlood.killNpcCount = data.kill_npc_count;

            mBlood.ShowActivityScore();

            return;
        }

        void OnNetNotifyBloodFightScore(NotifyBloodFightScore data)
        {
            mBlood.myScore = data.score;
            mBlood.ShowActivityScore();
        }

        void OnNetNotifyEvilFightCalc(NotifyEvilFightCalc recv)
        {
            // Both calc notifications open the same special result dialog. Its open handler then
            // asks the current core to fill it in.
            OpenSpecialResultDialog();
            return;
        }

        void OnNetNotifyBloodFightCalc(NotifyBloodFightCalc recv)
        {
            OpenSpecialResultDialog();
            return;
        }

        void OnNetReplyTakeEvilReward(ReplyTakeEvilReward recv)
        {
            // Only result_code 1 counts as success: it records the pass in statistics and lets the
            // core handle the reward. Any other code is logged and passed to
            // ReplyAcceptRewardProcess for a message.
            if (recv.result_code == 1)
            {
                AoILogic.Instance().GetStatisticsLevelData().PassLevel(9, false);
                mEvil.OnGetRewardSuccess();
            }
            else
            {
                Log.Info("ActivityGameLevelLogic.OnNetReplyTakeEvilReward() result code" + recv.result_code);
                ReplyAcceptRewardProcess(recv.result_code);
            }
            return;
        }

        void OnNetReplyTakeBloodReward(ReplyTakeBloodReward recv)
        {
            if (recv.result_code == 1)
            {
                // Same success and failure split as the evil reward reply, applied to the blood
                // core.
                AoILogic.Instance().GetStatisticsLevelData().PassLevel(9, false);
                mBlood.OnGetRewardSuccess();
            }
            else
            {
                Log.Info("ActivityGameLevelLogic.OnNetReplyTakeBloodReward() result code" + recv.result_code);
                ReplyAcceptRewardProcess(recv.result_code);
            }
            return;
        }

        void OnNetNotifyPKKingCalc(NotifyPKKingCalc recv)
        {
            // Rank and score are stored on the reward singleton before the reward view is opened.
            ActivityReward_King.Instance().SetRank(recv.your_rank);
            ActivityReward_King.Instance().SetScore(recv.your_score);
            ActivityRewardLogic.Instance().OpenActivityReward(2);
        }

        void OnNetReplyTakePKKingReward(ReplyTakePKKingReward recv)
        {
            Log.Info("答复领取pk奖励");
            if (recv.result_code == 1)
            {
                // Same split as the other reward replies: code 1 records the pass and notifies the
                // PK core, and other codes go to ReplyAcceptRewardProcess.
                AoILogic.Instance().GetStatisticsLevelData().PassLevel(9, false);
                mPK.OnGetRewardSuccess();
            }
            else
            {
                Log.Info("ActivityGameLevelLogic.OnNetReplyTakePKKingReward() result code" + recv.result_code);
                ReplyAcceptRewardProcess(recv.result_code);
            }
        }

        void OnNetNotifyPKKingPlayerData(NotifyPKKingPlayerData recv)
        {
            Log.Info("pk副本我的成绩和连杀数:" + recv.score + "&&" + recv.combo_kill);
            // Only stores the PK score and combo count on PKManager; this handler triggers no UI
            // refresh itself.
            PKManager.Instance().SetMyScore(recv.score);
            PKManager.Instance().SetMyComboCount(recv.combo_kill);
        }

        void OnNetReplyPKKingMyRank(ReplyPKKingMyRank recv)
        {
            PKManager.Instance().SetMyRank(recv.your_rank);
        }

        void OnNetReplyPKKingTopRank(ReplyPKKingTopRank recv)
        {
            Log.Info("pk副本前五名个数:" + recv.top_5_roles.Count);
            // Clearing first means a shorter or empty reply leaves no stale entries. Ranks are
            // 1-based, so list entry 0 is stored as rank 1.
            PKManager.Instance().ClearPkPlayerScore();
            int count = recv.top_5_roles.Count;
            for(int i = 0; i < count; i++)
            {
                PKManager.Instance().AddPKPlayerScore(i+1, recv.top_5_roles[i]);
            }
        }

        void ReplyAcceptRewardProcess(int result_code)
        {
            // Failure codes 2, 3 and 4 each show a system message. Any other code shows nothing;
            // the shown callers never pass code 1, because they treat it as success.
            switch (result_code)
            {
                case 2: SystemInfoManager.Instance().ShowSystemInfo(1005); break;
                case 3: SystemInfoManager.Instance().ShowSystemInfo(1004); break;
                case 4: SystemInfoManager.Instance().ShowSystemInfo(1014); break;
                default:
                    break;
            }
        }

        //进入远古战场
        public void RequestTransferAncient()
        {
            CommManager.Instance().Send(new RequestTransferAncient());
        }

        //进入邪魔虚影
        public void RequestTransferEvil()
        {
            CommManager.Instance().Send(new RequestTransferEvil());
        }

        //进入墨者谷
        public void RequestTransferBlood()
        {
            CommManager.Instance().Send(new RequestTransferBlood());
        }

        //邪魔虚影--请求领取奖励
        public void RequestTakeEvilReward(ushort multiType)
        {
            // Sends multiType unchanged as reward_multi_type. The answer arrives in
            // OnNetReplyTakeEvilReward.
            RequestTakeEvilReward msg = new RequestTakeEvilReward();
            msg.reward_multi_type = multiType;
            CommManager.Instance().Send(msg);
        }

        //墨者谷--请求领取奖励
        public void RequestTakeBloodReward(ushort multiType)
        {
            // Sends multiType unchanged. The answer arrives in OnNetReplyTakeBloodReward.
            RequestTakeBloodReward msg = new RequestTakeBloodReward();
            msg.reward_multi_type = multiType;
            CommManager.Instance().Send(msg);
        }

        //进入pk之王副本
        public void RequestTransferPKKing()
        {
            CommManager.Instance().Send(new RequestTransferPKKing());
        }

        //进入撤粉战场
        public void RequestTransferPickUpMoney()
        {
            CommManager.Instance().Send(new RequestTransferPickUpMoney());
        }

        //进入盛宴降临
        public void RequestTransferFeast()
        {
            CommManager.Instance().Send(new RequestTransferFeast());
        }

        //进入金币副本
        public void RequestTransferGoldBoss()
        {
            // The gold boss request type lives in the C2SS_BattleField namespace, which is not
            // imported, hence the fully qualified name.
            CommManager.Instance().Send(new TELNERIO.Proto.C2SS_BattleField.RequestTransferGoldBoss());
        }

        //请求pk之王我的积分排行
        public void RequestPKKingMyRank()
        {
            // The answer arrives in OnNetReplyPKKingMyRank and ends up in PKManager.
            CommManager.Instance().Send(new RequestPKKingMyRank());
        }

        //请求pk之王前5名的信息
        public void RequestPKKingTopRank()
        {
            // The answer arrives in OnNetReplyPKKingTopRank, which rebuilds PKManager's top list.
            CommManager.Instance().Send(new RequestPKKingTopRank());
        }

        //请求领取pk之王副本的奖励
        public void RequestTakePKKingReward(ushort multiType)
        {
            Log.Info("请求领取pk奖励" + multiType);
            // The answer arrives in OnNetReplyTakePKKingReward.
            RequestTakePKKingReward request = new RequestTakePKKingReward();
            request.reward_multi_type = multiType;
            CommManager.Instance().Send(request);
        }

        public void OnMapChange()
        {
            // The first core in array order that reports being in its activity scene becomes
            // current. If none does, the current core is cleared, which still calls OnLeave on the
            // previous one.
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                if (logic == null)
                    continue;

                if (logic.IsInActivityScene())
                {
                    SetCurLogic(logic);
                    return;
                }
            }

            SetCurLogic(null);
        }

        public void OnRoleLevelChange(ushort roleLevel, int itemTempCount)
        {
            // The int difference is cast to ushort, so a negative result wraps to a large value
            // and fails the first test. The check runs only when roleLevel is at or above the
            // threshold while roleLevel minus itemTempCount is below it. With a threshold of 20,
            // roleLevel 21 and itemTempCount 3 give 18, so it runs; with itemTempCount 0 it never
            // can.
            ushort deltaLevel = (ushort)(roleLevel - itemTempCount);
            if (deltaLevel < GlobalValueData.ACTIVITY_SHOW_CD_MIN_LEVEL && roleLevel >= GlobalValueData.ACTIVITY_SHOW_CD_MIN_LEVEL)
            {
                CheckNeedShowCDDialogActivity();
            }
        }
        
        public void OnItemCountChange(ushort itemID)
        {
            if (mCurActivityTemplate != null )
            {
                // Template ID 7 (TYPE_LIGHT_MOUNTAIN) forwards to the evil core and ID 8
                // (TYPE_EXAM) to the blood core. With no entrance template, or any other ID, the
                // change is ignored.
                switch ( mCurActivityTemplate.ID )
                {
                    case TYPE_LIGHT_MOUNTAIN:
                        mEvil.OnItemCountChange(itemID);
                        break;
                    case TYPE_EXAM:
                        mBlood.OnItemCountChange(itemID);
                        break;
                }
            }
            return;
        }

        public void OnWuLingActivityCountChange()
        {
            // Forwards straight to the evil core with no check. The field is set in the
            // constructor and never cleared in this class.
            mEvil.UpdateActivityRemainCount();
        }

        public void OnMohistsActivityCountChange()
        {
            mBlood.UpdateActivityRemainCount();
        }

        //世界活动各类回调
        public void OnWorldActivityPhaseChange(WorldActivityTimeInst actInst, ushort actPhaseID)
        {
            // Each world activity callback maps the activity's world type to an array index and
            // forwards to that core. An unknown type is logged inside ActivityTypeExchangeToType
            // and then dropped here.
            int type = ActivityTypeExchangeToType(actInst.GetActivityType());
            // The -1 check has to come before GetCoreLogic, which only rejects indexes at or above
            // TYPE_COUNT.
            if (type == -1)
                return;

            ActivityGameLevelCore logic = GetCoreLogic(type);
            if (logic == null)
                return;

            logic.OnActivityPhaseChange(actInst, actPhaseID);
            return;
        }

        public void OnWorldActivityTimeAdd(WorldActivityTimeInst actInst)
        {
            int type = ActivityTypeExchangeToType(actInst.GetActivityType());
            if (type == -1)
                return;
            ActivityGameLevelCore logic = GetCoreLogic(type);
            if (logic == null)
                return;

            // Same lookup as the phase callback; it forwards the newly added time instance to the
            // owning core.
            logic.OnActivityTimeInstAdd(actInst);
        }

        public void OnWorldActivityTimeUpdate(WorldActivityTimeInst actInst)
        {
            int type = ActivityTypeExchangeToType(actInst.GetActivityType());
            if (type == -1)
                return;
            ActivityGameLevelCore logic = GetCoreLogic(type);
            if (logic == null)
                return;

            // Same lookup again; it forwards an updated time instance to the owning core.
            logic.OnActivityTimeInstUpdate(actInst);
        }

        public bool IsActivityGameLevelType(ushort worldActType)
        {
            // Returns true as soon as any core reports this world activity type. Unlike
            // ActivityTypeExchangeToType, a miss logs nothing.
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                if (logic != null)
                {
                    if (logic.GetWorldActivityType() == worldActType)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The activity info ID of the core that claims the world activity type, or 0.
        /// </summary>
        public ushort GetUIActivityInfoID(ushort worldActType)
        {
            // Checking membership first keeps ActivityTypeExchangeToType from logging an error for
            // types no core owns. A hit means that slot holds a non-null core, so the lookup below
            // needs no null check.
            int type = IsActivityGameLevelType(worldActType) ? ActivityTypeExchangeToType(worldActType) : -1;
            return type < 0 ? (ushort)0 : logicArray[type].GetUIActivityInfoID();
        }

        private int ActivityTypeExchangeToType(ushort type)
        {
            // Linear scan that returns the first index whose core reports the world type, or -1
            // with an error log.
            for (int i = 0 ; i < TYPE_COUNT ; ++i)
            {
                ActivityGameLevelCore logic = logicArray[i];
                if (logic != null)
                {
                    if (logic.GetWorldActivityType() == type)
                        return i;
                }
            }
            Log.Error("ActivityGameLevelLogic.ActivityTypeExchangeToType unhandle type:" + type);
            return -1;
        }

        public void CheckNeedShowCDDialogActivity()
        {
            // Only the first core in array order that needs a CD dialog gets its countdown shown,
            // with false passed. The loop stops there, so later cores are not asked.
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                if ( logic == null )
                    continue;

                if ( logic.NeedShowCDDialog())
                {
                    logic.ShowActivityCountDown(false);
                    break;
                }
            }
        }

        ActivityGameLevelCore GetCoreLogic(int index)
        {
            // The shown callers filter out -1 before calling, so only the upper bound is checked
            // here. A null slot is logged but still returned, and callers test for it.
            if ( index >= TYPE_COUNT )
            {
                Log.Error( "ActivityGameLevelLogic.GetCoreLogic index out of range:" + index);
                return null;
            }

            ActivityGameLevelCore logic = logicArray[index];

            if (logic == null)
            {
                Log.Error("ActivityGameLevelLogic.GetCoreLogic null logic:" + index);
            }
            return logic;
        }

        public void SetCurLogic(ActivityGameLevelCore logic)
        {
            // OnLeave runs on the old core before OnEnter on the new one. Passing the current core
            // again runs both hooks on that same core.
            if ( mLogicCore != null )
            {
                mLogicCore.OnLeave();
            }
            mLogicCore = logic;
            if (mLogicCore != null)
            {
                mLogicCore.OnEnter();
            }
            return;
        }

        public void OpenActivityScoreDialog()
        {
            // On the first open the panel is loaded and the dialog is created in the load
            // callback. Later opens skip loading and go straight to Create, which then only shows
            // and refreshes.
            if (mActivityScoreDialog == null)
            {
                UIAssets.LoadUIPanel("ActivityGameLevelPanel.dat", OnOpenActivityScoreDialogPanelLoaded);
                return;
            }

            CreateActivityScoreDialog();
        }

        void OnOpenActivityScoreDialogPanelLoaded(float progress)
        {
            // Load progress is reported repeatedly; creation waits until it reaches 1.0 or more.
            // Every panel callback in this class follows this rule.
            if (progress >= 1.0f)
            {
                CreateActivityScoreDialog();
            }
        }

        void CreateActivityScoreDialog()
        {
            // If two opens happen before the panel finishes loading and both callbacks fire, the
            // second finds the dialog already created and only shows it.
            if (mActivityScoreDialog == null)
            {
                mActivityScoreDialog = UIAssets.CreateDialog<ActivityScoreDialog>("ActivityGameLevelPanel.dat", "ActivityScoreDialog");
                // If creation fails the field stays null, so the next open tries the load again.
                if (mActivityScoreDialog == null)
                {
                    return;
                }
                mActivityScoreDialog.disposeHandle += OnScoreDialogDisposeHandle;
                AddDialog(mActivityScoreDialog);

                // Every core gets the dialog reference, so whichever core becomes current can draw
                // into it.
                foreach (ActivityGameLevelCore logic in logicArray)
                {
                    if (logic == null)
                        continue;
                    logic.SetActivityScoreDialog(mActivityScoreDialog);
                }
            }
            mActivityScoreDialog.Show();

            // Only the current core refreshes the content; with no current core no refresh runs.
            if ( mLogicCore != null )
            {
                mLogicCore.UpdateActivityScoreDialog();
            }
        }

        void OnScoreDialogDisposeHandle()
        {
            // Runs when the dialog is disposed. The cores drop their reference and the field is
            // nulled, so the next open loads and creates a fresh dialog.
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                if (logic == null)
                    continue;
                logic.SetActivityScoreDialog(null);
            }
            mActivityScoreDialog = null;
        }

        public bool IsShowActivityScoreDialog()
        {
            // False both when the dialog was never created and when it exists but is hidden.
            return mActivityScoreDialog != null && mActivityScoreDialog.IsShow();
        }

        public void CloseActivityScoreDialog()
        {
            if ( mActivityScoreDialog != null)
            {
                // Close leaves the field set; only the dispose handler clears it.
                mActivityScoreDialog.Close();
            }
        }

        public void OnClickedScoreDialog()
        {
            // Only the blood core reacts to a click on the score dialog, through its
            // QuestFindPath.
            if ( mLogicCore == mBlood )
            {
                mBlood.QuestFindPath();
            }
        }

        public void OpenActivityProfileScoreDialog()
        {
            if (mActivityProfileScoreDialog == null)
            {
                UIAssets.LoadUIPanel("ActivityGameLevelPanel.dat", OnOpenActivityProfileScoreDialogPanelLoaded);
                return;
            }

            CreateActivityProfileScoreDialog();
        }

        void OnOpenActivityProfileScoreDialogPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateActivityProfileScoreDialog();
            }
        }

        void CreateActivityProfileScoreDialog()
        {
            if (mActivityProfileScoreDialog == null)
            {
                mActivityProfileScoreDialog = UIAssets.CreateDialog<ActivityBaseScoreDialog>("ActivityGameLevelPanel.dat", "ActivityProfileScoreDialog");
                if (mActivityProfileScoreDialog == null)
                {
                    return;
                }
                AddDialog(mActivityProfileScoreDialog);

                mActivityProfileScoreDialog.disposeHandle += OnActivityProfileScoreDialogDisposeHandle;

                foreach (ActivityGameLevelCore logic in logicArray)
                {
                    // Only cores that are ActivityGameLevelDetailScore receive this dialog. The as
                    // cast gives null both for other core types and for empty slots.
                    ActivityGameLevelDetailScore detailScoreLogic = logic as ActivityGameLevelDetailScore;
                    if (detailScoreLogic == null)
                        continue;
                    detailScoreLogic.SetProfileScoreDialog(mActivityProfileScoreDialog);
                }
            }
            mActivityProfileScoreDialog.Show();

            // The refresh runs only when the current core is a detail-score core.
            ActivityGameLevelDetailScore core = mLogicCore as ActivityGameLevelDetailScore;
            if (core != null)
            {
                core.UpdateProfileScoreDialog();
            }
        }

        /// <summary>
        /// Mirrors the creation loop: only detail-score cores had the reference, so only they are
        /// cleared before the field is nulled.
        /// </summary>
        void OnActivityProfileScoreDialogDisposeHandle()
        {
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                ActivityGameLevelDetailScore detailScoreLogic = logic as ActivityGameLevelDetailScore;
                if (detailScoreLogic == null)
                    continue;
                detailScoreLogic.SetProfileScoreDialog(null);
            }
            mActivityProfileScoreDialog = null;
        }

        public bool IsShowActivityProfileScoreDialog()
        {
            return mActivityProfileScoreDialog != null && mActivityProfileScoreDialog.IsShow();
        }

        public void CloseActivityProfileScoreDialog()
        {
            if ( mActivityProfileScoreDialog != null )
            {
                mActivityProfileScoreDialog.Close();
            }
        }

        public void OpenActivityDetailScoreDialog()
        {
            if (mActivityDetailScoreDialog == null)
            {
                UIAssets.LoadUIPanel("ActivityGameLevelPanel.dat", OnOpenActivityDetailScoreDialogPanelLoaded);
                return;
            }

            CreateActivityDetailScoreDialog();
        }

        void OnOpenActivityDetailScoreDialogPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateActivityDetailScoreDialog();
            }
        }

        void CreateActivityDetailScoreDialog()
        {
            if (mActivityDetailScoreDialog == null)
            {
                mActivityDetailScoreDialog = UIAssets.CreateDialog<ActivityDetailScoreDialog>("ActivityGameLevelPanel.dat", "ActivityDetailScoreDialog");
                if (mActivityDetailScoreDialog == null)
                {
                    return;
                }
                mActivityDetailScoreDialog.disposeHandle += OnActivityDetailScoreDialogDisposeHandle;
                AddDialog(mActivityDetailScoreDialog);

                foreach (ActivityGameLevelCore logic in logicArray)
                {
                    // Same filtering as the profile dialog, but the cores get this one through
                    // SetDetailScoreDialog.
                    ActivityGameLevelDetailScore detailScoreLogic = logic as ActivityGameLevelDetailScore;
                    if (detailScoreLogic == null)
                        continue;
                    detailScoreLogic.SetDetailScoreDialog(mActivityDetailScoreDialog);
                }
            }
            mActivityDetailScoreDialog.Show();

            ActivityGameLevelDetailScore core = mLogicCore as ActivityGameLevelDetailScore;
            if (core != null)
            {
                core.UpdateDetailScoreDialog();
            }
        }

        void OnActivityDetailScoreDialogDisposeHandle()
        {
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                ActivityGameLevelDetailScore detailScoreLogic = logic as ActivityGameLevelDetailScore;
                if (detailScoreLogic == null)
                    continue;
                detailScoreLogic.SetDetailScoreDialog(null);
            }
            mActivityDetailScoreDialog = null;
        }

        public bool IsShowActivityDetailScoreDialog()
        {
            return mActivityDetailScoreDialog != null && mActivityDetailScoreDialog.IsShow();
        }

        public void CloseActivityDetailScoreDialog()
        {
            if (mActivityDetailScoreDialog != null)
            {
                mActivityDetailScoreDialog.Close();
            }
        }

        public void OnClickExpandButton(bool bExpand)
        {
            // Expand clicks reach only a current detail-score core; otherwise they are ignored.
            ActivityGameLevelDetailScore logic = mLogicCore as ActivityGameLevelDetailScore;
            if (logic != null)
            {
                logic.OnClickExpandButton(bExpand);
            }
        }

        public void OpenSpecialResultDialog()
        {
            if (mActivitySpecialResultDialog == null)
            {
                UIAssets.LoadUIPanel("ResultPanel.dat", OnOpenSpecialResultDialogPanelLoaded);
                return;
            }

            CreateSpecialResultDialog();
        }

        void OnOpenSpecialResultDialogPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateSpecialResultDialog();
            }
        }

        void CreateSpecialResultDialog()
        {
            if (mActivitySpecialResultDialog == null)
            {
                mActivitySpecialResultDialog = UIAssets.CreateDialog<ActivitySpecialResultDialog>("ResultPanel.dat", "ActivitySpecialResultDialog");
                if (mActivitySpecialResultDialog == null)
                {
                    return;
                }
                // The open handler fills the dialog from the current core. It is attached once,
                // when the dialog is created.
                mActivitySpecialResultDialog.openDialogHandle += OnSpecialResultDialogOpen;
                mActivitySpecialResultDialog.disposeHandle += OnSpecialResultDialogDisposeHandle;
                AddDialog(mActivitySpecialResultDialog);

                foreach (ActivityGameLevelCore logic in logicArray)
                {
                    // Only world-activity cores receive the special result dialog.
                    WorldActivityGameLevelCore worldActLogic = logic as WorldActivityGameLevelCore;
                    if (worldActLogic == null)
                        continue;

                    worldActLogic.SetSpecialResultDialog(mActivitySpecialResultDialog);
                }
            }

            mActivitySpecialResultDialog.Show();
        }

        void OnSpecialResultDialogOpen()
        {
            if (mLogicCore != null)
            {
                // Uses the same UpdateActivityResultDialog call as the normal result dialog.
                mLogicCore.UpdateActivityResultDialog();
            }
        }

        void OnSpecialResultDialogDisposeHandle()
        {
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                WorldActivityGameLevelCore worldActLogic = logic as WorldActivityGameLevelCore;
                if (worldActLogic == null)
                    continue;

                worldActLogic.SetSpecialResultDialog(null);
            }
            mActivitySpecialResultDialog = null;
        }

        public bool IsShowSpecialResultDialog()
        {
            return mActivitySpecialResultDialog != null && mActivitySpecialResultDialog.IsShow();
        }

        public void CloseSpecialResultDialog()
        {
            if (mActivitySpecialResultDialog != null)
            {
                mActivitySpecialResultDialog.Close();
            }
        }

        public void OpenActivityResultDialog()
        {
            if (mActivityResultDialog == null)
            {
                UIAssets.LoadUIPanel("ResultPanel.dat", OnOpenActivityResultDialogPanelLoaded);
                return;
            }

            CreateActivityResultDialog();
        }

        void OnOpenActivityResultDialogPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateActivityResultDialog();
            }
        }

        void CreateActivityResultDialog()
        {
            if (mActivityResultDialog == null)
            {
                mActivityResultDialog = UIAssets.CreateDialog<ActivityResultDialog>("ResultPanel.dat", "ActivityResultDialog");
                if (mActivityResultDialog == null)
                {
                    return;
                }
                mActivityResultDialog.openDialogHandle += OnActivityResultDialogOpen;
                mActivityResultDialog.disposeHandle += OnActivityResultDialogDisposeHandle;
                AddDialog(mActivityResultDialog);

                // Unlike the special result dialog, every core gets this one.
                foreach (ActivityGameLevelCore logic in logicArray)
                {
                    if (logic == null)
                        continue;
                    logic.SetActivityResultDialog(mActivityResultDialog);
                }
            }

            mActivityResultDialog.Show();
        }

        void OnActivityResultDialogOpen()
        {
            // For PVP results the three reward-rate texts are filled first, then the current core
            // updates the rest.
            if ( mActivityResultDialog.isPVP )
            {
                UpdatePVPResultDialogInfo();
            }

            if (mLogicCore != null)
            {
                mLogicCore.UpdateActivityResultDialog();
            }
        }

        void OnActivityResultDialogDisposeHandle()
        {
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                if (logic == null)
                    continue;
                logic.SetActivityResultDialog(null);
            }
            mActivityResultDialog = null;
        }

        void UpdatePVPResultDialogInfo()
        {
            int i = 0;
            string text;
            // Always three rows: row i formats FACTION_BATTLEFIELD_RATE[i] into the
            // PVP_REWARD_RATE string, so the rate table needs at least three entries.
            for (; i < 3; i++)
            {
                text = string.Format(GlobalStringData.PVP_REWARD_RATE, GlobalValueData.FACTION_BATTLEFIELD_RATE[i]);
                mActivityResultDialog.SetRewardRateText(i, text);
            }
        }

        public bool IsShowActivityResultDialog()
        {
            return mActivityResultDialog != null && mActivityResultDialog.IsShow();
        }

        public void CloseActivityResultDialog()
        {
            if ( mActivityResultDialog != null)
            {
                mActivityResultDialog.Close();
            }
        }

        public void OpenActivityCountDownDialog(ActivityGameLevelCore core)
        {
            // The core is stored before any async load, so the create step shows this core's
            // countdown whenever it runs. A later call made before loading ends replaces it.
            mCoreCountDownLogic = core;

            if (mActivityCountDownDialog == null)
            {
                UIAssets.LoadUIPanel("MainUIPanel.dat", OnOpenActivityCountDownDialogPanelLoaded);
                return;
            }

            CreateActivityCountDownDialog();
        }

        void OnOpenActivityCountDownDialogPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateActivityCountDownDialog();
            }
        }

        void CreateActivityCountDownDialog()
        {
            if (mActivityCountDownDialog == null)
            {
                mActivityCountDownDialog = UIAssets.CreateDialog<ActivityCountDownDialog>("MainUIPanel.dat", "ActivityCountDownDialog");
                if (mActivityCountDownDialog == null)
                {
                    return;
                }
                mActivityCountDownDialog.disposeHandle += OnActivityCountDownDialogDisposeHandle;
                AddDialog(mActivityCountDownDialog);

                // Every core gets the countdown dialog, although only mCoreCountDownLogic is
                // refreshed into it.
                foreach (ActivityGameLevelCore logic in logicArray)
                {
                    if (logic == null)
                        continue;
                    logic.SetActivityCountDownDialog(mActivityCountDownDialog);
                }
            }
            mActivityCountDownDialog.Show();

            // The content is visible only while a core is set; the dialog itself stays shown
            // either way.
            mActivityCountDownDialog.ShowContent(mCoreCountDownLogic != null);

            if ( mCoreCountDownLogic != null )
            {
                mCoreCountDownLogic.UpdateActivityCountDownDialog();
            }
        }

        void OnActivityCountDownDialogDisposeHandle()
        {
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                if (logic == null)
                    continue;
                logic.SetActivityCountDownDialog(null);
            }
            mActivityCountDownDialog = null;
        }

        public bool IsShowActivityCountDownDialog()
        {
            // Counts as shown only while a core is set, because the dialog can stay visible with
            // its content hidden.
            return mActivityCountDownDialog != null && mActivityCountDownDialog.IsShow() && mCoreCountDownLogic != null;
        }

        public void CloseActivityCountDownDialog()
        {
            if (mActivityCountDownDialog != null)
            {
                // This does not close the dialog. It clears the core and hides the content,
                // keeping the dialog for the next countdown.
                mCoreCountDownLogic = null;
                mActivityCountDownDialog.ShowContent(mCoreCountDownLogic != null);
            }
        }

        public bool CanShowActivityCDDialog(ActivityGameLevelCore logic)
        {
            // A core may show its CD dialog when no activity is current, when the ancient core is
            // current, or when the asking core is itself current.
            return mLogicCore == null || mLogicCore == mAncient || mLogicCore == logic;
        }

        public void OnClickedActivityCDDialog()
        {
            // Clicks are ignored while no countdown core is set.
            if (mCoreCountDownLogic == null)
                return;

            mCoreCountDownLogic.OnClickedActivityCDDialog();
        }

        public void OpenAncientCDDialog()
        {
            if ( mAncientCDDialog == null )
            {
                UIAssets.LoadUIPanel("ActivityGameLevelPanel.dat", OnOpenAncientCDDialogLoaded);
                return;
            }

            CreateAncientCDDialog();
        }

        void OnOpenAncientCDDialogLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateAncientCDDialog();
            }
        }

        void CreateAncientCDDialog()
        {
            if (mAncientCDDialog == null)
            {
                mAncientCDDialog = UIAssets.CreateDialog<AncientCDDialog>("ActivityGameLevelPanel.dat", "AncientCDDialog");
                if (mAncientCDDialog == null)
                {
                    return;
                }

                mAncientCDDialog.disposeHandle += OnAncientCDDialogDisposeHandle;

                AddDialog(mAncientCDDialog);

                // Only the ancient core gets this dialog, and it refreshes it on every show.
                mAncient.SetAncientCDDialog(mAncientCDDialog);
            }
            mAncientCDDialog.Show();
            mAncient.UpdateAncientCDDialog();
        }

        void OnAncientCDDialogDisposeHandle()
        {
            mAncient.SetAncientCDDialog(null);
            mAncientCDDialog = null;
        }

        public bool IsShowAncientCDDialog()
        {
            return mAncientCDDialog != null && mAncientCDDialog.IsShow();
        }

        public void CloseAncientCDDialog()
        {
            if (mAncientCDDialog != null)
            {
                mAncientCDDialog.Close();
            }
        }

        public void OpenAncientGameLevelDialog(GameLevelTemplate temp)
        {
            // The template goes to the ancient core before the async load, so it is already in
            // place when the dialog is created and refreshed.
            mAncient.SetGameLevelTemplate(temp);

            if ( mAncientGameLevelDialog == null )
            {
                UIAssets.LoadUIPanel("GameLevelPanel.dat", OnOpenAncientGameLevelDialogLoaded);
                return;
            }

            CreateAncientGameLevelDialog();
        }

        public void OpenAncientGameLevel()
        {
            // Looks up a fixed template; if none comes back, nothing opens.
            GameLevelTemplate temp = GameLevelTemplateData.Instance().GetGameLevelTemplate(3, 1, 1, true);
            if ( temp == null )
                return;

            OpenAncientGameLevelDialog(temp);
        }

        void OnOpenAncientGameLevelDialogLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateAncientGameLevelDialog();
            }
        }

        void CreateAncientGameLevelDialog()
        {
            if (mAncientGameLevelDialog == null)
            {
                mAncientGameLevelDialog = UIAssets.CreateDialog<AncientGameLevelDialog>("GameLevelPanel.dat", "AncientGameLevelDialog");
                if (mAncientGameLevelDialog == null)
                {
                    return;
                }

                mAncientGameLevelDialog.disposeHandle += OnAncientGameLevelDialogDisposeHandle;

                AddDialog(mAncientGameLevelDialog);

                // Closing this dialog hides the avatar in GameLevelLogic; disposal separately
                // clears the ancient core's reference.
                mAncientGameLevelDialog.closeDialogHandle += OnAncientGameLevelDialogCloseDialogHandle;
                mAncient.SetGameLevelDialog(mAncientGameLevelDialog);
            }
            mAncientGameLevelDialog.Show();
            // The dialog is registered with GUIDialogManager on every show, not only when it is
            // created.
            GUIDialogManager.Instance().AddDialog(mAncientGameLevelDialog, false);
            mAncient.UpdateGameLevelDialog();
        }

        void OnAncientGameLevelDialogDisposeHandle()
        {
            mAncientGameLevelDialog = null;
            mAncient.SetGameLevelDialog(null);
        }

        void OnAncientGameLevelDialogCloseDialogHandle()
        {
            GameLevelLogic.Instance().HideAvatar();
        }

        bool _IsShowAncientGameLevelDialog()
        {
            return mAncientGameLevelDialog != null && mAncientGameLevelDialog.IsShow();
        }

        public void OpenWorldActivityEntranceDialog(ActivityInfoTemplate temp)
        {
            // The template is stored even when null. A null template then makes
            // OnClickActivityEnterButton and OnItemCountChange do nothing until a template is set.
            mCurActivityTemplate = temp;
            if ( mCurActivityTemplate == null)
            {
                return;
            }

            if (mWorldActivityEntranceDialog == null)
            {
                UIAssets.LoadUIPanel("ActivityPanel.dat", OnOpenWorldActivityEntranceDialogLoaded);
                return;
            }

            CreateWorldActivityEntranceDialog();
            return;
        }

        void OnOpenWorldActivityEntranceDialogLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                CreateWorldActivityEntranceDialog();
            }
            return;
        }

        void CreateWorldActivityEntranceDialog()
        {
            if (mWorldActivityEntranceDialog == null)
            {
                mWorldActivityEntranceDialog = UIAssets.CreateDialog<WorldActivityEntranceDialog>("ActivityPanel.dat", "WorldActivityEntranceDialog");
                if (mWorldActivityEntranceDialog == null)
                {
                    return;
                }

                mWorldActivityEntranceDialog.disposeHandle += OnWorldActivityEntranceDialogDisposeHandle;

                AddDialog(mWorldActivityEntranceDialog);

                foreach (ActivityGameLevelCore logic in logicArray)
                {
                    // Only world-activity cores receive the entrance dialog.
                    WorldActivityGameLevelCore worldActLogic = logic as WorldActivityGameLevelCore;
                    if (worldActLogic == null)
                        continue;
                    worldActLogic.SetGameLevelDialog(mWorldActivityEntranceDialog);
                }
            }
            mWorldActivityEntranceDialog.Show();
            GUIDialogManager.Instance().AddDialog(mWorldActivityEntranceDialog, false);

            // The switch reads the template at the moment creation runs. After an async load it
            // therefore uses the template from the latest open call. Only IDs 7 and 8 refresh a
            // core.
            switch (mCurActivityTemplate.ID)
            {
               case TYPE_LIGHT_MOUNTAIN:
                    mEvil.UpdateGameLevelDialog();
                    break;
                case TYPE_EXAM:
                    mBlood.UpdateGameLevelDialog();
                    break;
            }
            return;
        }

        void OnWorldActivityEntranceDialogDisposeHandle()
        {
            foreach (ActivityGameLevelCore logic in logicArray)
            {
                WorldActivityGameLevelCore worldActLogic = logic as WorldActivityGameLevelCore;
                if (worldActLogic == null)
                    continue;
                worldActLogic.SetGameLevelDialog(null);
            }
            mWorldActivityEntranceDialog = null;
        }

        public void OnClickAncientEnterButton()
        {
            mAncient.OnClickEnterButton();
        }

        public void OnClickActivityEnterButton()
        {
            if (mCurActivityTemplate == null)
                return;

            // Enter clicks go to the evil core for template ID 7 and to the blood core for ID 8.
            // Any other ID, or no template, does nothing.
            switch (mCurActivityTemplate.ID)
            {
                case TYPE_LIGHT_MOUNTAIN:
                    mEvil.OnClickEnterButton();
                    break;
                case TYPE_EXAM:
                    mBlood.OnClickEnterButton();
                    break;
                default:
                    break;
            }
        }

        public void OnClickRewardRateButton(int type, int rewardType)
        {
            // Types 7 and 8 go to the evil and blood cores. The literal 9, which equals
            // TYPE_FEAST, goes to the PK core. Any other type is ignored.
            switch (type)
            {
                case TYPE_LIGHT_MOUNTAIN:
                    mEvil.OnClickRewardRateButton(rewardType);
                    break;
                case TYPE_EXAM:
                    mBlood.OnClickRewardRateButton(rewardType);
                    break;
                case 9:
                    mPK.OnClickRewardRateButton(rewardType);
                    break;
            }
        }

        public void TestActivityResultDialog(int score, int type)
        {
            // Type 0 closes the result dialog. Type 1 makes the blood core current with the given
            // score, and any other type does the same with the evil core. The dialog then opens
            // and the current core fills it in.
            if (type == 0)
            {
                CloseActivityResultDialog();
                return;
            }

            if (type == 1)
            {
                SetCurLogic(mBlood);
                mBlood.myScore = score;
            }
            else
            {
                SetCurLogic(mEvil);
                mEvil.myScore = score;
            }
            OpenActivityResultDialog();
        }

        public void TestSpecialResultDialog(int score, int type)
        {
            // Same type handling as TestActivityResultDialog, but it drives the special result
            // dialog.
            if (type == 0)
            {
                CloseSpecialResultDialog();
                return;
            }

            if (type == 1)
            {
                SetCurLogic(mBlood);
                mBlood.myScore = score;
            }
            else
            {
                SetCurLogic(mEvil);
                mEvil.myScore = score;
            }
            OpenSpecialResultDialog();
        }

        public void AppendUsingTexture(HashSet<string> usingTextureSet)
        {
            // Adds the entrance dialog's texture name only while that dialog exists. The set
            // ignores a name that is already in it.
            if ( mWorldActivityEntranceDialog != null )
            {
                string texName = mWorldActivityEntranceDialog.GetUsingTexture();
                usingTextureSet.Add(texName);
            }
        }
    }
}
