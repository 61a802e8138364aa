/*
 * Drives the client side of quests: it turns quest network messages into updates of the shared
 * QuestDataManager, and in turn gets that manager's quest events through IQuestListener. Those
 * events then fan out to the quest list dialog, the NPC accept/submit dialog, the trace panel and
 * NPC head icons. Replies from the NPC are queued in questDetailList, whose front entry feeds the
 * accept dialog. Pathing and trace-panel rebuilds are deferred through flags and timers that
 * Update checks every frame. All dialogs are loaded on demand and their references are dropped
 * when they are disposed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TELNERIO.Proto;
using TELNERIO.Common;
using TELNERIO.Common.QuestDataDef;
using TELNERIO.Proto.C2SS_Quest;
using TELNERIO.Proto.SS2C_Quest;

using PKit;
using Module;
using Data;
using World;
using World.AoI;
using World.Item;
using Game.UI;
using Game.Control;
using Game.External;
using Engine.Pool;
using Engine.Audio;

namespace Game.GameLogic
{
    public class QuestLogic : LogicBase, IQuestListener
    {
        #region 任务领取操作传送玩家回指定地点

        /// <summary>
        /// Listener handed to the manor check in GotoAcceptNPC. It holds the single quest ID to
        /// resume, so a later request overwrites an earlier one that has not yet completed.
        /// </summary>
        private class AcceptQuestEnterManor : IEnterManorListener
        {
            private static AcceptQuestEnterManor _instance;
            private ushort m_QuestID;

            public static AcceptQuestEnterManor Instance()
            {
                if (_instance == null)
                {
                    _instance = new AcceptQuestEnterManor();
                }

                return _instance;
            }

            /// <summary>
            /// Called by GotoAcceptNPC right after the manor check returns false, so the success
            /// callback knows which quest to walk to.
            /// </summary>
            public void SetQuestID(ushort tempID)
            {
                m_QuestID = tempID;
            }

            /// <summary>
            /// Reruns GotoAcceptNPC for the stored quest once the manor has been entered. On that
            /// pass the manor check can succeed and the player is sent to the start NPC.
            /// </summary>
            public void OnEnterManorSuccess()
            {
                QuestLogic.Instance().GotoAcceptNPC(m_QuestID);
            }
        }

        /// <summary>
        /// Same resume pattern as AcceptQuestEnterManor, but for the guild domain check in
        /// GotoAcceptNPC. It keeps its own single stored quest ID.
        /// </summary>
        private class AcceptQuestEnterDomain : IEnterDomainListener
        {
            private static AcceptQuestEnterDomain _instance;
            private ushort m_QuestID;

            public static AcceptQuestEnterDomain Instance()
            {
                if (_instance == null)
                {
                    _instance = new AcceptQuestEnterDomain();
                }

                return _instance;
            }

            public void SetQuestID(ushort questID)
            {
                m_QuestID = questID;
            }

            public void OnEnterDomainSuccess()
            {
                QuestLogic.Instance().GotoAcceptNPC(m_QuestID);
            }
        }
        #endregion

        #region 任务传送寻路进入庄园、领地的监听

        /// <summary>
        /// Listener passed to the manor enter/leave checks in CheckQuesCanGoTo. Its callback is
        /// empty, so a path that the check interrupted is not resumed from here. The
        /// GotoQuestConditionOrSubmit retry timer is what tries again.
        /// </summary>
        private class QuestEnterManorListener : IEnterManorListener
        {
            private static QuestEnterManorListener _instance;

            public static QuestEnterManorListener Instance()
            {
                if (_instance == null)
                {
                    _instance = new QuestEnterManorListener();
                }

                return _instance;
            }

            public void OnEnterManorSuccess()
            {
                //Do nothing
            }
        }

        /// <summary>
        /// Domain counterpart of QuestEnterManorListener, with an empty success callback.
        /// </summary>
        private class QuestEnterDomainListener : IEnterDomainListener
        {
            private static QuestEnterDomainListener _instance;

            public static QuestEnterDomainListener Instance()
            {
                if (_instance == null)
                {
                    _instance = new QuestEnterDomainListener();
                }

                return _instance;
            }

            public void OnEnterDomainSuccess()
            {
                //Do nothing
            }
        }
        #endregion

        /// <summary>
        /// 奖励副本数据
        /// </summary>
        private class QuestDetailInfo : SimplePool<QuestDetailInfo>, IPool<QuestDetailInfo>
        {
            /// <summary>
            /// Pooled entry of questDetailList, built from each QuestActionData in a
            /// NotifyQuestAction message. It is returned to the pool by ClearQuestDetail or
            /// DeleteQuest.
            /// </summary>
            public ushort questID;
            /// <summary>
            /// 1:可领取 2:可提交
            /// </summary>
            public ushort action;
            //loop sequence ids
            public List<ushort> loopSequenceIDs;
            //ring num
            public ushort curRing;

            /// <summary>
            /// The field is ushort but is compared with a short-cast enum value. Both widen to int,
            /// so any non-negative action value compares normally.
            /// </summary>
            public bool IsSubmit()
            {
                return action == (short)EQuestAction.QUEST_ACTION_SUMBMIT;
            }

            public QuestDetailInfo()
            {
                loopSequenceIDs = new List<ushort>();
            }

            /// <summary>
            /// Clears the list in place rather than replacing it, so a pooled instance keeps its
            /// allocated list between uses. Returns itself so the pool can chain the call.
            /// </summary>
            public QuestDetailInfo Reset()
            {
                questID = 0;
                action = 0;
                loopSequenceIDs.Clear();
                curRing = 0;

                return this;
            }
        }

        /// <summary>
        /// One reward slot shown by the quest dialogs. QuestLogic keeps four of these in
        /// rewardArray and refills them on every GetQuestReward call. rewardType holds either one
        /// of the REWARD_TYPE_* codes or a prize type index set by RewardPrize.
        /// </summary>
        public class QuestReward
        {
            /// <summary>
            /// Fixed codes for rewards read from template fields. Prize rewards use the index of
            /// their condition count entry as rewardType instead, so those values share one field
            /// with these codes.
            /// </summary>
            public const int REWARD_TYPE_EXP = 30;
            public const int REWARD_TYPE_MONEY = 31;
            public const int REWARD_TYPE_ITEM = 32;
            public const int REWARD_TYPE_TITE = 33;
            public const int REWARD_TYPE_BING_SMONEY = 34;

            /// <summary>
            /// Zero means the slot is empty. Reset and IsEmpty rely on that.
            /// </summary>
            public int rewardType;
            public uint rewardID;
            public int rewardCount;

            public QuestReward()
            {
            }

            public void Reset()
            {
                rewardType = 0;
                rewardID = 0;
                rewardCount = 0;
            }

            /// <summary>
            /// Empty slots still go through GetRewardText, which then returns all-empty strings so
            /// the widget is cleared.
            /// </summary>
            public bool IsEmpty()
            {
                return rewardType == 0;
            }

            public void RewardExp(int exp)
            {
                rewardType = REWARD_TYPE_EXP;
                rewardCount = exp;
            }

            public void RewardMoney(int money)
            {
                rewardType = REWARD_TYPE_MONEY;
                rewardCount = money;
            }

            public void RewardBingSMoney(int num)
            {
                rewardType = REWARD_TYPE_BING_SMONEY;
                rewardCount = num;
            }

            public void RewardItem(uint id, int count)
            {
                rewardType = REWARD_TYPE_ITEM;
                rewardID = id;
                rewardCount = count;
            }

            /// <summary>
            /// Used for condition-group prizes. type is the array position in conditionCountArray
            /// and is later compared as an EPrizeType. For a title prize, count carries the title
            /// ID, which GetRewardTitleID returns.
            /// </summary>
            public void RewardPrize(int type, int count)
            {
                rewardType = type;
                rewardCount = count;
            }

            /// <summary>
            /// Only a PRIZE_TITLE slot has a title. For it rewardCount is reinterpreted as the
            /// title ID, so a prize of type title with count 7 yields title 7.
            /// </summary>
            public uint GetRewardTitleID()
            {
                if ((EPrizeType)rewardType == EPrizeType.PRIZE_TITLE)
                {
                    return (uint)rewardCount;
                }

                return 0;
            }

            /// <summary>
            /// show item detail
            /// </summary>
            public void ShowItemDetail()
            {
                // Slots that resolve to no item template ID show nothing. Title prizes also pass
                // their title ID so the detail view can show it.
                uint itemID = 0;
                itemID = GetRewardItemTemplateID();

                if (itemID == 0)
                {
                    return;
                }

                uint titleID = 0;

                switch ((EPrizeType)rewardType)
                {
                    case EPrizeType.PRIZE_TITLE:
                        titleID = GetRewardTitleID();
                        break;
                }

                ItemDetailLogic.Instance().ShowItemDetail(itemID, titleID);
            }

            /// <summary>
            /// Get reward item
            /// </summary>
            /// <returns></returns>
            public uint GetRewardItemTemplateID()
            {
                // Resolves the item whose icon represents this reward, in three tiers. First the
                // explicit item ID of an item reward. Then RewardItemHelper's mapping for the
                // prize type. Then the global REWARD_ITEMID table by REWARD_TYPE_* code. Returns 0
                // when none match; GetRewardText then uses the prize icon tables instead.
                uint itemID = 0;

                if (rewardType == REWARD_TYPE_ITEM)
                {
                    itemID = rewardID;
                }

                if (itemID != 0)
                {
                    return itemID;
                }

                // Reached by non-item rewards and by item rewards whose ID is 0; rewardType is
                // passed as is.
                itemID = RewardItemHelper.GetQuestPrizeItemID(rewardType, false);

                if (itemID != 0)
                {
                    return itemID;
                }

                // Fallback for the fixed exp, money, bound money and title codes. Any other type
                // stays 0.
                switch (rewardType)
                {
                    case REWARD_TYPE_EXP:
                        itemID = GlobalValueData.REWARD_ITEMID[(int)ERewardItem.ERI_Exp];
                        break;
                    case REWARD_TYPE_MONEY:
                        itemID = GlobalValueData.REWARD_ITEMID[(int)ERewardItem.ERI_Coin];
                        break;
                    case REWARD_TYPE_BING_SMONEY:
                        itemID = GlobalValueData.REWARD_ITEMID[(int)ERewardItem.ERI_BindSMoney];
                        break;
                    case REWARD_TYPE_TITE:
                        itemID = GlobalValueData.REWARD_ITEMID[(int)ERewardItem.ERI_Title];
                        break;
                    default:
                        break;
                }

                return itemID;
            }

            /// <summary>
            /// Is Money
            /// </summary>
            /// <returns></returns>
            public bool IsMoney()
            {
                // Money slots get their count through TextParser.FormatMoney instead of a plain
                // number. This covers the REWARD_TYPE_MONEY code and the PRIZE_BINDSMONEY prize
                // type.
                return rewardType == REWARD_TYPE_MONEY || rewardType == (int)(EPrizeType.PRIZE_BINDSMONEY);
            }

            public void GetRewardText(out UIAtlas itemAtlas, out string icon, out string count, out string sprie, out string fxName)
            {
                // Every out value is set first, so an empty slot yields the default atlas and
                // empty strings. Callers can pass the results straight to a widget to clear it.
                itemAtlas = UIAssets.GetItemAtlas();
                icon = string.Empty;
                count = string.Empty;
                sprie = string.Empty;
                fxName = string.Empty;

                if (IsEmpty())
                {
                    return;
                }

                // Non-money counts are shown as absolute values, so a count of -5 displays as "5".
                if (IsMoney())
                {
                    count = TextParser.FormatMoney(rewardCount);
                }
                else
                {
                    count = string.Format("{0}", Mathf.Abs(rewardCount));
                }

                // A title prize keeps its title ID in rewardCount, so the count text is blanked
                // instead of showing that ID.
                if ((EPrizeType)rewardType == EPrizeType.PRIZE_TITLE)
                {
                    count = string.Empty;
                }

                // When an item template resolves, its icon, quality frame, quality effect and
                // atlas are used. The quality value indexes the global sprite and effect tables
                // directly.
                uint itemID = GetRewardItemTemplateID();

                if (itemID != 0)
                {
                    var tempTemplate = ItemTemplateData.Instance().GetItemTemplate(itemID, true);

                    if (tempTemplate != null)
                    {
                        icon = tempTemplate.Icon;
                        sprie = GlobalStringData.ITEM_QUALITY_SPRITE[tempTemplate.Quality];
                        fxName = GlobalStringData.ITEM_QUALITY_FX[tempTemplate.Quality];
                        itemAtlas = UIAssets.GetItemAtlas(tempTemplate);
                    }
                }
                else
                {
                    // Without an item, the icon and frame come from tables indexed by rewardType
                    // itself. The effect name stays empty in this branch.
                    icon = GlobalStringData.QUEST_PRIZE_ICON[rewardType];
                    sprie = GlobalStringData.QUEST_PRIZE_QUALITY[rewardType];
                }
            }
        }

        /// <summary>
        /// 任务辅助排序类
        /// </summary>
        private class QuestTraceSortHelper : SimplePool<QuestTraceSortHelper>, IPool<QuestTraceSortHelper>, IComparable<QuestTraceSortHelper>
        {
            /// <summary>
            /// Pooled sort key used while InitTracePanel rebuilds the trace panel. type says which
            /// lookup param needs: a held quest ID, a quest template ID or a daily goal target ID.
            /// The list is sorted by ascending sortWeight.
            /// </summary>
            public const ushort TYPE_QUEST_INST = 1;
            public const ushort TYPE_QUEST_TEMPLATE = 2;
            public const ushort TYPE_DAILY_GOAL = 3;

            /// <summary>
            /// Stays 0 after Reset. A helper assigned a null source keeps type 0, and the dispatch
            /// in InitTracePanel skips it through its default branch.
            /// </summary>
            public ushort type;
            public float sortWeight;
            public int param;

            public QuestTraceSortHelper()
            {
            }

            /// <summary>
            /// The weight is the position of the quest's display type in the QUEST_SORT list. Types
            /// missing from that list get 1999 and sort after the listed ones.
            /// </summary>
            public void Assign(QuestDataEx inst)
            {
                if (inst == null || inst.questTemplate == null)
                {
                    return;
                }

                type = TYPE_QUEST_INST;
                param = inst.quest_id;
                sortWeight = QuestLogic.Instance().GetTraceWeight(inst.questTemplate.QuestDisplayType);
            }

            public void Assign(QuestTemplate temp)
            {
                if (temp == null)
                {
                    return;
                }

                type = TYPE_QUEST_TEMPLATE;
                param = temp.QuestTemplateID;
                sortWeight = QuestLogic.Instance().GetTraceWeight(temp.QuestDisplayType);
            }

            public void Assign(DailyGoalTemplate temp)
            {
                if (temp == null)
                {
                    return;
                }

                type = TYPE_DAILY_GOAL;
                param = temp.TargetID;
                // Daily goals use the weight of display type 1000 plus TargetID/100. For example,
                // if 1000 is absent from QUEST_SORT, target 12 gets 1999 + 0.12 = 1999.12. Goals
                // therefore order among themselves by target ID.
                sortWeight = QuestLogic.Instance().GetTraceWeight(1000) + temp.TargetID / 100f;

                // Auxiliary-bot goals are pushed to 9999 so they sort after every other entry.
                if (temp.IsAuxBot())
                {
                    sortWeight = 9999;
                }
            }

            /// <summary>
            /// sortWeight is not cleared, but every Assign overload sets it together with type, so
            /// it is never read on its own.
            /// </summary>
            public QuestTraceSortHelper Reset()
            {
                type = 0;
                param = 0;

                return this;
            }

            /// <summary>
            /// Ascending by weight. List.Sort is not stable, so entries with equal weight may come
            /// out in any order.
            /// </summary>
            public int CompareTo(QuestTraceSortHelper other)
            {
                if (sortWeight < other.sortWeight)
                {
                    return -1;
                }
                else if (sortWeight > other.sortWeight)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Capacity and type filter of one trace panel. QuestLogic holds TRACE_PANEL_COUNT of
        /// these, configured from global data in InitTracePanelInfo. curShowCount is adjusted by
        /// the Increase/Decrease/ResetTracePanelInfo methods.
        /// </summary>
        private class TracePanelInfo
        {
            public int maxShowCount;
            public int curShowCount;

            private List<ushort> traceDisplayArray = new List<ushort>();

            public TracePanelInfo()
            {
            }

            /// <summary>
            /// display is a semicolon list of quest display types, for example "1;3;7".
            /// </summary>
            public void SetDisplayType(string display)
            {
                // Only the first successful parse takes effect; later calls are ignored once the
                // list holds any entry.
                if (traceDisplayArray.Count > 0)
                {
                    return;
                }

                // A non-numeric entry stops parsing at that point and is only logged. Types parsed
                // before it stay in the list.
                try
                {
                    string[] tempArray = display.Split(';');

                    foreach (string tempStr in tempArray)
                    {
                        traceDisplayArray.Add(ushort.Parse(tempStr));
                    }
                }
                catch (Exception e)
                {
                    Log.Error("TracePanelInfo.SetDisplayType " + e.Message);
                }
            }

            public void SetMaxShowCount(int count)
            {
                maxShowCount = count;
            }

            /// <summary>
            /// Compares with &lt;=, so with a maximum of 3 a fourth entry is still accepted while
            /// three are showing.
            /// </summary>
            public bool CanAddMore()
            {
                return curShowCount <= maxShowCount;
            }

            /// <summary>
            /// 判断该type是否属于该面板
            /// </summary>
            public bool IsFitType(ushort type)
            {
                // GetTracePanelIndex asks each panel in turn, so a type listed for both panels
                // goes to the first one.
                return traceDisplayArray.Contains(type);
            }
        }

        /// <summary>
        /// 奖励副本数量
        /// </summary>
        public const short MAX_QUEST_REWARD_COUNT = 4;
        /// <summary>
        /// 已领取的任务列表
        /// </summary>
        public const int QUEST_PAGE_ACCEPTED = 0;
        /// <summary>
        /// 可领取的任务列表
        /// </summary>
        public const int QUEST_PAGE_CANACCEPT = 1;
        /// <summary>
        /// 日常任务的任务列表
        /// </summary>
        public const int QUEST_PAGE_DAILY = 2;

        /// <summary>
        /// 跳转任务环节的时间间隔
        /// </summary>
        private const float GOTO_QUEST_INTERVAL = 5f;

        /// <summary>
        /// 奖励显示在任务领取窗口
        /// </summary>
        private const int REWARD_UPDATE_ACCEPT_DIALOG = 0;
        /// <summary>
        /// 奖励显示在可领取任务页
        /// </summary>
        private const int REWARD_UPDATE_CANACCEPT_PAGE = 1;
        /// <summary>
        /// 奖励显示在已领取任务页
        /// </summary>
        private const int REWARD_UPDATE_ACCEPTED_PAGE = 2;

        /// <summary>
        /// 每日目标ID的跟任务ID的偏移是
        /// </summary>
        public const ushort DAILY_GOAL_START = 65400;

        private const int TRACE_MATCH_NONE = 0;
        private const int TRACE_MATCH_DAILY_GOAL = 1;
        private const int TRACE_MATCH_LOOP = 2;
        private const int TRACE_MATCH_FACTION = 3;
        private const int TRACE_MATCH_MAX = 4;

        /// <summary>
        /// Indices into tracePanelInfoArray and the questTracePage panels. Panel 2 also hosts the
        /// daily goal entries.
        /// </summary>
        private const ushort TRACE_PANEL_1 = 0;
        private const ushort TRACE_PANEL_2 = 1;

        public const ushort TRACE_PANEL_COUNT = 2;

        /// <summary>
        /// Created lazily by Instance(); the constructor's message registrations happen on that
        /// first call.
        /// </summary>
        private static QuestLogic _instance;

        /// <summary>
        /// Set to the quest ID of the last successful submit reply. OnNetNotifyQuestAction uses it
        /// to look up that quest's template and detect a follow-up quest.
        /// </summary>
        private ushort pinchQuestNPC = 0;
        /// <summary>
        /// AoI ID of the NPC whose accept/submit list is showing, taken from the last
        /// NotifyQuestAction entry. A nonzero value turns on the distance check in Update;
        /// CloseQuestAcceptDialog resets it to 0.
        /// </summary>
        private ulong pinchQuestAoIID;
        private List<ushort> autoTraceDisplay;

        /// <summary>
        /// quest text parser
        /// </summary>
        private TextParser questParser;

        /// <summary>
        /// 当前选中的任务列表
        /// </summary>
        private int curQuestPage = QUEST_PAGE_ACCEPTED;

        /// <summary>
        /// 任务界面
        /// </summary>
        private QuestDialog questDialog = null;
        /// <summary>
        /// 任务领取界面
        /// </summary>
        private QuestAcceptPage questAcceptPage = null;
        /// <summary>
        /// 任务可领取界面
        /// </summary>
        private QuestCanAcceptPage questCanAcceptPage = null;

        /// <summary>
        /// 上次的选中任务
        /// </summary>
        private ushort lastSelectQuestID = 0;

        /// <summary>
        /// 此任务ID执行跳转任务环节或提交任务
        /// </summary>
        private ushort pendingGotoQuestID = 0;
        /// <summary>
        /// 执行延迟任务环节跳转的计时器
        /// </summary>
        private float gotoQuestTimer = 0;

        /// <summary>
        /// 传送任务时的任务ID
        /// </summary>
        private ushort pendingTransferQuestID = 0;

        /// <summary>
        /// 需要延迟刷新的请求
        /// </summary>
        private bool delayRefreshCanAcceptQuest = false;

        /// <summary>
        /// 任务副本队列
        /// </summary>
        private List<QuestDetailInfo> questDetailList = new List<QuestDetailInfo>();

        /// <summary>
        /// 任务领取/提交窗口
        /// </summary>
        private QuestAcceptDialog questAcceptDialog = null;

        /// <summary>
        /// 任务窗口的Avatar显示
        /// </summary>
        private AvatarShow acceptAvatarShow = new AvatarShow();

        /// <summary>
        /// 当前avatar的addon ui
        /// </summary>
        private GameObject acceptAvatarAddon = null;
        //当前avatar的缩放比例
        private float acceptAvatarScale = 1.0f;

        /// <summary>
        /// 任务完成的提醒窗口
        /// </summary>
        private AutoCloseDialog questFinishDialog = null;

        /// <summary>
        /// 任务奖励
        /// </summary>
        private QuestReward[] rewardArray = new QuestReward[MAX_QUEST_REWARD_COUNT];

        /// <summary>
        /// 任务追踪界面
        /// </summary>
        private QuestTraceDialog questTraceDialog = null;

        /// <summary>
        /// Page inside questTraceDialog that holds both trace panels, cached on the dialog's first
        /// creation.
        /// </summary>
        private QuestTracePage questTracePage = null;

        /// <summary>
        /// Dirty flag for a full trace rebuild. Many events set it, and InitTracePanel clears it
        /// only when the trace dialog is showing, so the rebuild waits until then.
        /// </summary>
        private bool _needInitTracePanel = true;

        /// <summary>
        /// Indexed by quest display type and refilled on each rebuild. It marks types that already
        /// have a held quest, so RefreshAcceptQuestTrace adds no can-accept entry for them. Types
        /// of 21 or more are never recorded.
        /// </summary>
        private bool[] _isDisplayTypeShowed = new bool[21];

        /// <summary>
        /// Display types whose can-accept templates may appear on the trace panel, parsed lazily
        /// from QUEST_TRACE_DISPLAY.
        /// </summary>
        private HashSet<int> _traceDisplayType = new HashSet<int>();

        /// <summary>
        /// Display type mapped to its position in QUEST_SORT, which GetTraceWeight returns as the
        /// sort weight.
        /// </summary>
        private Dictionary<int, int> _traceDisplayWeight = new Dictionary<int, int>();

        /// <summary>
        /// Scratch list for one InitTracePanel run. Its entries are pooled and returned by
        /// ClearTraceSortHelper.
        /// </summary>
        private List<QuestTraceSortHelper> questTraceSortHelperList = new List<QuestTraceSortHelper>();

        /// <summary>
        /// Per-panel capacity state, indexed by TRACE_PANEL_1/TRACE_PANEL_2.
        /// </summary>
        private TracePanelInfo[] tracePanelInfoArray = new TracePanelInfo[TRACE_PANEL_COUNT];

        /// <summary>
        /// Cached so UpdateQuestTraceDialog can reapply the invite state to a newly created trace
        /// dialog through ShowInviteAndInvitiList.
        /// </summary>
        private bool isShowInviteWindow = false;

        /// <summary>
        /// 控制是否显示组队列表、招募列表
        /// </summary>
        private bool isHideInviteAndInviteList = false;

        /// <summary>
        /// constructor
        /// </summary>
        public QuestLogic()
        {
            // Runs once through Instance(): it registers every quest message handler, allocates
            // the fixed reward slots and panel infos, and subscribes to QuestDataManager events.
            autoTraceDisplay = new List<ushort>();
            questParser = new TextParser();

            MessageCenter.Instance().Register<NotifyInitQuest>(OnNetNotifyInitQuest);
            MessageCenter.Instance().Register<ReplyAcceptQuest>(OnNetReplyAcceptQuest);
            MessageCenter.Instance().Register<ReplySubmitQuest>(OnNetReplySubmitQuest);
            MessageCenter.Instance().Register<ReplyDropQuest>(OnNetReplyDropQuest);
            MessageCenter.Instance().Register<NotifyQuestLog>(OnNetNotifyQuestLog);
            MessageCenter.Instance().Register<NotifyQuestAction>(OnNetNotifyQuestAction);
            MessageCenter.Instance().Register<NotifyQuestStatus>(OnNetNotifyQuestStatus);
            MessageCenter.Instance().Register<NotifyResetQuest>(OnNetNotifyResetQuest);
            MessageCenter.Instance().Register<ReplyQuestTransfer>(OnNetReplyQuestTransfer);
            MessageCenter.Instance().Register<NotifySubmitFailed>(OnNetNotifySubmitFailed);
            MessageCenter.Instance().Register<UpdateQuestData>(OnNetUpdateQuestData);

            // The four QuestReward objects are reused for the life of this singleton.
            // GetQuestReward resets and refills them instead of allocating new ones.
            for (int i = 0; i < MAX_QUEST_REWARD_COUNT; ++i)
            {
                rewardArray[i] = new QuestReward();
            }

            for (ushort i = 0; i < TRACE_PANEL_COUNT; ++i)
            {
                tracePanelInfoArray[i] = new TracePanelInfo();
            }

            // Registers this object as the IQuestListener, so manager changes come back as the
            // OnQuest* callbacks further down.
            WorldSingleton<QuestDataManager>.Instance().SetListener(this);
        }

        /// <summary>
        /// get instance
        /// </summary>
        /// <returns></returns>
        public static QuestLogic Instance()
        {
            // Lazy singleton with no locking; it relies on being called from one thread.
            if (_instance == null)
            {
                _instance = new QuestLogic();
            }

            return _instance;
        }

        /// <summary>
        /// on init
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Panel type lists must exist before the trace dialog opens, because opening it runs
            // InitTracePanel, which sorts entries into panels through GetTracePanelIndex.
            InitTracePanelInfo();
            OpenQuestTraceDialog();
        }

        /// <summary>
        /// on clear
        /// </summary>
        public override void Clear()
        {
            // Empties the quest data and the NPC action queue, then flags a trace rebuild so the
            // panel is redrawn from the empty state.
            base.Clear();

            WorldSingleton<QuestDataManager>.Instance().Clear();
            ClearQuestDetail();
            _needInitTracePanel = true;

            QuestAutoCollect.Instance().Clear();
        }

        /// <summary>
        /// Per-frame work: auto-collect ticking, the deferred can-accept refresh, the NPC distance
        /// check, the goto retry and the deferred trace rebuild.
        /// </summary>
        public override void Update(float fDeltaT)
        {
            base.Update(fDeltaT);

            QuestAutoCollect.Instance().Update(fDeltaT);

            // DelayRefreshCanAcceptQuest only sets this flag, so several requests within one frame
            // lead to a single refresh here.
            if (delayRefreshCanAcceptQuest)
            {
                delayRefreshCanAcceptQuest = false;

                WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();

                if (questDialog && questDialog.IsShow())
                {
                    UpdateQuestPage();
                }

                LoopQuestLogic.Instance().AutoAcceptLoopQuest(0);
                RefreshNPCQuestHudIcon();

                // With nothing traced, the panel is rebuilt so can-accept quests and daily goals
                // can fill it.
                if (WorldSingleton<QuestDataManager>.Instance().GetAllTraceData().Count == 0)
                {
                    _needInitTracePanel = true;
                }
            }

            //检查任务NPC距离
            if (pinchQuestAoIID != 0 && !WorldSingleton<AoIObjectManager>.Instance().CheckDistance(pinchQuestAoIID, GlobalValueData.QUEST_ACCEPT_DISTANCE))
            {
                // Closes the accept dialog once the pinned NPC is beyond QUEST_ACCEPT_DISTANCE,
                // which also clears pinchQuestAoIID.
                CloseQuestAcceptDialog();
            }

            // While a goto is pending and its timer is still above zero, the path request is
            // retried every frame. For example, a refusal at time 0 retries each frame until 5
            // seconds pass. After that the ID stays stored but nothing retries until
            // GotoQuestConditionOrSubmit runs again.
            gotoQuestTimer -= fDeltaT;
            if (pendingGotoQuestID != 0 && gotoQuestTimer > 0)
            {
                GotoQuestConditionOrSubmit(pendingGotoQuestID);
            }

            // InitTracePanel returns at once without clearing the flag if the trace dialog is
            // hidden.
            if (_needInitTracePanel)
            {
                InitTracePanel();
            }
        }

        /// <summary>
        /// on NetInitQuest
        /// </summary>
        /// <param name="msg"></param>
        private void OnNetNotifyInitQuest(NotifyInitQuest msg)
        {
            // Login snapshot: finish counts, accepted quests, loop progress and traces are loaded
            // in that order. The dependent systems are refreshed at the end.
            foreach (FinishQuest finishInfo in msg.finisheds)
            {
                WorldSingleton<QuestDataManager>.Instance().AddFinishQuestID(finishInfo.quest_id, finishInfo.finish_count);
            }

            // Each accepted quest is stored and then traced straight away.
            foreach (QuestData quest in msg.accepteds)
            {
                WorldSingleton<QuestDataManager>.Instance().AddQuestData(quest);

                // The AUTO_TRACE_QUEST list is parsed once, on the first accepted quest while the
                // list is still empty. A bad entry is logged at info level and the entries parsed
                // before it are kept.
                if (autoTraceDisplay.Count == 0)
                {
                    try
                    {
                        string[] tempDisplayArray = GlobalStringData.AUTO_TRACE_QUEST.Split(new char[] { ';' });
                        foreach (string tempDisplay in tempDisplayArray)
                        {
                            ushort tempDisplayValue = ushort.Parse(tempDisplay);
                            autoTraceDisplay.Add(tempDisplayValue);
                        }
                    }
                    catch (Exception e)
                    {
                        Module.Log.Info("QuestLogic.OnNetNotifyInitQuest " + e.Message);
                    }
                }

                WorldSingleton<QuestDataManager>.Instance().AddQuestTrace(quest.quest_id);
            }

            // Each loop log entry seeds LoopQuestDataManager with the quest's cycle and ring
            // totals.
            foreach (LoopQuestLog loopInfo in msg.loop_logs)
            {
                WorldSingleton<LoopQuestDataManager>.Instance().AddLoopQuestData(loopInfo.quest_id, loopInfo.cur_cycle, loopInfo.cur_cycle_ring_finished_total, loopInfo.cur_cycle_ring_finished_total);
            }

            // The flag goes up if a server trace names a quest the client does not hold, or if any
            // held quest is not being traced.
            bool isShowRedPoint = false;
            foreach (QuestTraceData data in msg.traces)
            {
                if (data.quest_id == 0)
                {
                    Log.Error("QuestLogic.OnNetNotifyInitQuest trace quest id is 0");
                    continue;
                }

                QuestDataEx dataEx = WorldSingleton<QuestDataManager>.Instance().GetQuestData(data.quest_id, false);
                if (dataEx == null)
                {
                    isShowRedPoint = true;
                    continue;
                }
            }

            // Stops at the first untraced quest, since one is enough to set the flag.
            foreach (KeyValuePair<ushort, QuestDataEx> pair in WorldSingleton<QuestDataManager>.Instance().allQuestData)
            {
                var tmpValue = pair.Value;
                if (tmpValue == null)
                {
                    continue;
                }

                if (!tmpValue.tracing)
                {
                    isShowRedPoint = true;
                    break;
                }
            }

            // Loop quests may be auto-accepted and NPC icons redrawn only after all quest data
            // above has been loaded.
            LoopQuestLogic.Instance().AutoAcceptLoopQuest(0);
            RefreshNPCQuestHudIcon();

            SystemPredictLogic.Instance().OnInitQuestOver();

            if (isShowRedPoint)
            {
                UpdateTraceInTracePanel();
            }

            // Other systems refresh their red points, buttons and tabs after quest state is
            // complete, since their state depends on it.
            GameLevelLogic.Instance().UpdateAllRedPoint();
            SystemButtonLogic.Instance().UpdateAllSystemButton();
            ActivityNoticeLogic.Instance().UpdateAllNoticeButton();
            FunctionOpenLogic.Instance().RefreshAllTab();
        }

        #region Quest Notify

        /// <summary>
        /// check aoi npc, set task icon
        /// </summary>
        /// <param name="questTempID"></param>
        private void SetNPCTaskIcon(ushort questTempID)
        {
            // Refreshes head icons only of NPCs tied to this quest, its finish NPC and its start
            // NPC. An ID of 0 means the quest has no such NPC.
            QuestTemplate tempTemplate = QuestTemplateData.Instance().GetQuestTemplate(questTempID);
            if (tempTemplate == null)
            {
                return;
            }

            if (tempTemplate.FinishNPCID > 0)
            {
                CheckSetNPCTaskIcon(tempTemplate, tempTemplate.FinishNPCID);
            }

            if (tempTemplate.StartNPCID > 0)
            {
                CheckSetNPCTaskIcon(tempTemplate, tempTemplate.StartNPCID);
            }
        }

        /// <summary>
        /// 检查并设置环境中的Npc的头顶图标
        /// </summary>
        /// <param name="quest"></param>
        /// <param name="npcID"></param>
        private void CheckSetNPCTaskIcon(QuestTemplate quest, ushort npcID)
        {
            // Walks every AoI object and refreshes NPCs whose template ID matches. Several spawned
            // copies of one NPC template are all refreshed.
            Dictionary<ulong, AoIObject> aoiList = WorldSingleton<AoIObjectManager>.Instance().AoIObjects;
            NPC npcObj = null;

            foreach (var pair in aoiList)
            {
                AoIObject obj = pair.Value;

                if (!obj.IsNPC())
                {
                    continue;
                }

                npcObj = obj as NPC;
                if (npcObj == null)
                {
                    continue;
                }

                //判断NPCID
                if (npcObj.GetTemplateID() != npcID)
                {
                    continue;
                }

                npcObj.RefreshNPCHudIcon();
            }
        }

        /// <summary>
        /// 标记需要刷新可领取任务
        /// </summary>
        private void MarkNeedRefreshAcceptData()
        {
            // Marks the can-accept list stale without rebuilding it now. Readers refresh it when
            // GetNeedRefreshAcceptData reports true.
            WorldSingleton<QuestDataManager>.Instance().SetNeedRefreshAcceptData(true);

            if (WorldSingleton<QuestDataManager>.Instance().GetAllTraceData().Count == 0)
            {
                _needInitTracePanel = true;
            }
        }

        private void ShowQuestAcceptError(ushort errorCode, ushort questID)
        {
            // Shared by the accept, drop and submit replies. Three result codes map to fixed
            // system-info messages; any other code is only logged, and questID does not affect the
            // outcome.
            switch (errorCode)
            {
                case TELNERIO.Common.QuestDef.QuestResult.ACCEPTED_FULL:
                    SystemInfoManager.Instance().ShowSystemInfo(4001);
                    break;
                case TELNERIO.Common.QuestDef.QuestResult.BAG_NOT_ENOUGH:
                    SystemInfoManager.Instance().ShowSystemInfo(7003);
                    break;
                case TELNERIO.Common.QuestDef.QuestResult.FINISH_COUNT_LIMIT:
                    SystemInfoManager.Instance().ShowSystemInfo(4007);
                    break;
                default:
                    Module.Log.Error("QuestLogic.ShowQuestErrorResult unhandle:" + errorCode);
                    break;
            }
        }

        private void OnNetReplyDropQuest(ReplyDropQuest msg)
        {
            // A result of 1 counts as success here. Removing the quest data triggers the
            // OnQuestRemove callback.
            if (msg.result == 1)
            {
                WorldSingleton<QuestDataManager>.Instance().RemoveQuestData(msg.quest_id);
            }
            else
            {
                ShowQuestAcceptError(msg.result, msg.quest_id);
            }
        }

        /// <summary>
        /// 更新任务过程值通知
        /// </summary>
        /// <param name="msg"></param>
        private void OnNetNotifyQuestLog(NotifyQuestLog msg)
        {
            // Applies each progress node to the manager first, then works out that condition's
            // target count to decide on the auto-submit check.
            foreach (FCLogNode node in msg.fc_logs)
            {
                WorldSingleton<QuestDataManager>.Instance().UpdatequestFCLogs(msg.quest_id, node.fc_idx, node.fc);

                ushort tempConditionTargetCount = 0;
                string tempConditionDesc = string.Empty;
                // Read after the update, so the stored quest already holds the new progress value.
                QuestDataEx tempData = WorldSingleton<QuestDataManager>.Instance().GetQuestData(msg.quest_id, true);

                if (tempData == null)
                {
                    continue;
                }

                QuestTemplate temp = tempData.questTemplate;
                if (temp == null)
                {
                    continue;
                }

                // For ordinary quests, fc_idx indexes the template's condition list; an index
                // outside it skips the node.
                if (!temp.IsLoop())
                {
                    if (!HandleConditionData(temp, node.fc_idx, out tempConditionTargetCount, out tempConditionDesc))
                    {
                        continue;
                    }
                }
                else
                {
                    //Loop Quest

                    //下面字段是用来记录 顺序没有具体结构，取的时候 需要根据环数区分顺序和具体含义。
                    if (node.fc_idx >= tempData.loop_sequence_ids.Count)
                    {
                        continue;
                    }

                    // For loop quests, fc_idx instead indexes the quest's loop_sequence_ids. The
                    // ID found there selects the QuestLoopCondition that holds the target count.
                    QuestLoopCondition loopCondition = QuestLoopConditionData.Instance().GetQuestLoopCondition(tempData.loop_sequence_ids[node.fc_idx]);
                    if (loopCondition == null)
                    {
                        continue;
                    }

                    tempConditionTargetCount = loopCondition.ConditionTargetCount;
                    tempConditionDesc = loopCondition.ConditionDesc;

                }

                // The template is fetched again by ID. When it asks for auto-submit of the next
                // condition and progress has reached the target, the quest goes to
                // CheckQuestAutoSubmitCondition. For example, with a target of 10, a progress
                // value of 10 triggers this and 9 does not.
                temp = QuestTemplateData.Instance().GetQuestTemplate(msg.quest_id);
                if (temp != null && temp.IsAutoSubmitNextCondition() && (int)node.fc >= tempConditionTargetCount)
                {
                    CheckQuestAutoSubmitCondition(msg.quest_id);
                }
            }
        }

        /// <summary>
        /// 更新任务状态通知
        /// </summary>
        /// <param name="msg"></param>
        private void OnNetNotifyQuestStatus(NotifyQuestStatus msg)
        {
            // Only forwards to the manager, which reports the change back through
            // OnQuestStatusChange.
            WorldSingleton<QuestDataManager>.Instance().UpdateQuestStatus(msg.quest_id, msg.status);
        }

        private void OnNetNotifyResetQuest(NotifyResetQuest msg)
        {
            // Clears the listed finish records, drops all loop quest progress, then redraws NPC
            // icons, since quests offered by NPCs may change.
            foreach (ushort questID in msg.reset_finish_quest_ids)
            {
                WorldSingleton<QuestDataManager>.Instance().RemoveFinishQuest(questID);
            }

            // All loop progress is dropped, not only that of the listed quests.
            WorldSingleton<LoopQuestDataManager>.Instance().RemoveAllLoopQuest();
            RefreshNPCQuestHudIcon();
        }

        private void OnNetUpdateQuestData(UpdateQuestData msg)
        {
            // Reuses AddQuestData for updates; the manager decides whether this is an add or an
            // update callback.
            WorldSingleton<QuestDataManager>.Instance().AddQuestData(msg.quest);
        }

        private void OnNetReplyQuestTransfer(ReplyQuestTransfer msg)
        {
            // A result of 0 is success and needs no client action, since the server moves the
            // player.
            if (msg.result == 0)
                return;
            Module.Log.Error("QuestLogic.OnNetReplyQuestTransfer unhandle errorCode:" + msg.result);

        }

        private void OnNetNotifySubmitFailed(NotifySubmitFailed msg)
        {
            Module.Log.Error("QuestLogic.OnNetNotifySubmitFailed not implement");
        }

        #endregion

        #region Quest OnClick

        /// <summary>
        /// 检查任务的自动提交环节
        /// </summary>
        /// <param name="questID"></param>
        private void CheckQuestAutoSubmitCondition(ushort questID)
        {
            QuestDataEx data = WorldSingleton<QuestDataManager>.Instance().GetQuestData(questID, true);
            if (data == null)
            {
                return;
            }

            uint tempMapID = 0;
            uint tempNPCID = 0;
            ushort tempConditionPos = 0;
            ushort tempConditionType = 0;

            data.GetNextNotFinishCondition(out tempConditionType, out tempMapID, out tempConditionPos, out tempNPCID);

            if (tempMapID != 0 && tempConditionPos != 0 && tempNPCID != 0)
            {
                Log.Info("QuestLogic.CheckQuestAutoSubmitCondition not implement");
            }
        }

        /// <summary>
        /// 处理任务条件
        /// </summary>
        /// <returns></returns>
        private bool HandleConditionData(QuestTemplate data, ushort conditionIdx, out ushort targetCount, out string conditionDesc)
        {
            // Outputs are cleared first so callers get 0 and an empty text on every failure path.
            // The method returns false for a null template, a missing condition list or an index
            // past its end.
            targetCount = 0;
            conditionDesc = string.Empty;

            if (data == null)
            {
                return false;
            }

            List<QuestCondition> conditionArr = data.GetAllCondition();
            if (conditionArr == null || conditionIdx >= conditionArr.Count)
            {
                return false;
            }

            QuestCondition condition = conditionArr[conditionIdx];
            targetCount = condition.targetCount;
            conditionDesc = condition.description;

            return true;
        }

        /// <summary>
        /// 刷新NPC头顶的任务图标
        /// </summary>
        public void RefreshNPCQuestHudIcon()
        {
            // Refreshes every NPC in view, unlike CheckSetNPCTaskIcon, which filters by template
            // ID. It is used after bulk changes such as login or a quest reset.
            Dictionary<ulong, AoIObject> allAoIObject = WorldSingleton<AoIObjectManager>.Instance().AoIObjects;

            foreach (var pair in allAoIObject)
            {
                var tempValue = pair.Value;

                if (tempValue == null)
                {
                    continue;
                }

                if (!tempValue.IsNPC())
                {
                    continue;
                }

                NPC npcObj = tempValue as NPC;
                if (npcObj == null)
                {
                    continue;
                }

                npcObj.RefreshNPCHudIcon();
            }
        }

        public void UpdateWorldADButton()
        {
            // The world AD button is shown when the player's team has a target.
            if (questTraceDialog != null)
            {
                questTraceDialog.ShowWorldADButton(WorldSingleton<TeamDataManager>.Instance().HasTeamTarget());
            }
        }

        public string GetQuestConditionText(QuestDataEx quest)
        {
            // Builds the "description progress/target" line for a held quest, for the trace panel
            // and the accepted page.
            if (quest == null || quest.questTemplate == null)
            {
                return string.Empty;
            }

            QuestTemplate temp = quest.questTemplate;

            // Finished quests show a fixed text instead of progress.
            if (quest.IsFinish())
            {
                return GlobalStringData.QUEST_CONDITION_FINSIH;
            }

            //环任务
            if (temp.IsLoop())
            {
                // Loop quests take their condition from the first loop sequence ID, and progress
                // from the first progress entry.
                QuestLoopCondition loopCondition = QuestLoopConditionData.Instance().GetQuestLoopCondition(quest.loop_sequence_ids[0]);
                if (loopCondition != null)
                {
                    string conditionDesc = questParser.ParseText(loopCondition.ConditionDesc, null);

                    return string.Format(GlobalStringData.QUEST_TRACE_TARGET,
                        conditionDesc,
                        quest.fc_logs[0],
                        loopCondition.ConditionTargetCount);
                }
            }
            else
            {
                // Ordinary quests show only their first condition, with the first progress value.
                QuestCondition condition = temp.GetFirstCondition();
                if (condition != null)
                {
                    string conditionDesc = questParser.ParseText(condition.description, null);

                    return string.Format(GlobalStringData.QUEST_TRACE_TARGET,
                        conditionDesc,
                        quest.fc_logs[0],
                        condition.targetCount);
                }
            }

            // Reached when no condition resolves for the quest.
            return GlobalStringData.LOOP_QUEST_FINISHCOUNT;
        }

        public string GetQuestConditionTextByTemplate(QuestTemplate quest)
        {
            if (quest == null)
            {
                return string.Empty;
            }
            // Text for a quest that is not yet accepted, so progress is always shown as 0.
            QuestCondition condition = quest.GetFirstCondition();
            if (condition != null)
            {
                string conditionDesc = questParser.ParseText(condition.description, null);

                // Loop templates show only the description, without counts.
                if (quest.IsLoop())
                {
                    return conditionDesc;
                }
                else
                {
                    return string.Format(GlobalStringData.QUEST_TRACE_TARGET, conditionDesc, 0, condition.targetCount);
                }
            }

            return string.Empty;
        }
        #endregion

        #region Quest Page

        /// <summary>
        /// open quest dialog
        /// </summary>
        public void OpenQuestDialog()
        {
            // The first open loads the panel asynchronously and finishes in CreateQuestDialog.
            // Later opens refresh the existing dialog.
            if (questDialog == null)
            {
                UIAssets.LoadUIPanel("QuestPanel.dat", CreateQuestDialog);
            }
            else
            {
                UpdateQuestDialog();
            }
        }

        /// <summary>
        /// close quest dialog
        /// </summary>
        public void CloseQuestDialog()
        {
            if (questDialog != null)
            {
                questDialog.Close();
            }
        }

        private bool isQuestDialogShow()
        {
            return (questDialog != null && questDialog.IsShow());
        }

        /// <summary>
        /// CreateQuestDialog
        /// </summary>
        /// <param name="value"></param>
        private void CreateQuestDialog(float value)
        {
            // Load progress callback; it acts only once the reported progress reaches 1.0.
            if (value >= 1.0f)
            {
                UpdateQuestDialog();
            }
        }

        /// <summary>
        /// UpdateQuestDialog
        /// </summary>
        private void UpdateQuestDialog()
        {
            // Creates the dialog on first use, then shows it and refreshes its red point and
            // current page.
            bool needInit = false;

            if (questDialog == null)
            {
                questDialog = UIAssets.CreateDialog<QuestDialog>("QuestPanel.dat", "QuestDialog");
                AddDialog(questDialog);
                needInit = true;

                // The dispose hook drops every cached reference to the dialog, so the next
                // OpenQuestDialog loads it again.
                questDialog.disposeHandle += OnQuestDialogDispose;
            }

            questDialog.Show();
            GUIDialogManager.Instance().AddDialog(questDialog, true);

            // The page references and transfer delegates are wired only on creation, since they
            // belong to that dialog instance.
            if (needInit)
            {
                questAcceptPage = questDialog.AcceptPage;
                questCanAcceptPage = questDialog.CanAcceptPage;
                questAcceptPage.SetTransferDelegate(OnTriggerQuestTransfer);
                questCanAcceptPage.SetTransferDelegate(OnTriggerQuestTransfer);

                DailyQuestLogic.Instance().SetQuestDialog(questDialog);
            }

            UpdateQuestRedPoint();
            UpdateQuestPage();
        }

        /// <summary>
        /// OnQuestDialogDispose
        /// </summary>
        private void OnQuestDialogDispose()
        {
            // Clears the page references first, so nothing keeps calling into the pages of the
            // disposed dialog.
            questAcceptPage = null;
            questCanAcceptPage = null;
            DailyQuestLogic.Instance().SetQuestDialog(null);
            questDialog = null;
        }

        /// <summary>
        /// UpdateQuestRedPoint
        /// </summary>
        public void UpdateQuestRedPoint()
        {
            // The red point follows LoopQuestLogic's state for the daily loop quest type.
            bool tempFlag = LoopQuestLogic.Instance().IsShowRedPoint((ushort)LoopQuestLogic.QUEST_DAILY);
            SetRedPointVisible(tempFlag);
        }

        /// <summary>
        /// OnTriggerQuestPage
        /// </summary>
        /// <param name="index"></param>
        public void OnTriggerQuestPage(int index)
        {
            // Stores the page, so later refreshes (UpdateQuestPage, OnShowQuestPage) redraw the
            // same tab.
            curQuestPage = index;
            UpdateQuestPage();
        }

        /// <summary>
        /// on trigger trace
        /// </summary>
        public void OnTriggerTrace()
        {
            // Toggles tracing of the quest selected in the dialog. Works only while the dialog is
            // showing and the quest is held.
            if (questDialog == null || !questDialog.IsShow())
            {
                return;
            }

            ushort questID = questDialog.GetSelectQuestID();
            QuestDataEx data = WorldSingleton<QuestDataManager>.Instance().GetQuestData(questID, true);
            if (data == null)
            {
                return;
            }

            // Adding a trace is refused when the manager reports no free trace slot, and system
            // info 4002 is shown. Removing a trace has no such limit.
            if (!data.tracing)
            {
                if (WorldSingleton<QuestDataManager>.Instance().CanTrace())
                {
                    WorldSingleton<QuestDataManager>.Instance().AddQuestTrace(data.quest_id);
                }
                else
                {
                    SystemInfoManager.Instance().ShowSystemInfo(4002);
                }
            }
            else
            {
                WorldSingleton<QuestDataManager>.Instance().RemoveQuestTrace(data.quest_id);
            }
        }

        /// <summary>
        /// OnTriggerGotoQuestCondition
        /// </summary>
        public void OnTriggerGotoQuestCondition()
        {
            if (questDialog == null || !questDialog.IsShow())
            {
                return;
            }

            // Shares the retry handling of trace clicks, so a refused path is retried from Update.
            ushort questID = questDialog.GetSelectQuestID();
            GotoQuestConditionOrSubmit(questID);
        }

        /// <summary>
        /// OnTriggerGotoAcceptNPC
        /// </summary>
        public void OnTriggerGotoAcceptNPC()
        {
            if (questDialog == null || !questDialog.IsShow())
            {
                return;
            }

            ushort questID = questDialog.GetSelectQuestID();
            GotoAcceptNPC(questID);
        }

        private void GotoAcceptNPC(ushort tempQuestID)
        {
            // Walks to the quest's start NPC. It first sends the player into the start map's guild
            // manor or domain if needed.
            QuestTemplate tempTemplate = QuestTemplateData.Instance().GetQuestTemplate(tempQuestID);
            if (tempTemplate == null)
            {
                return;
            }

            // A false result stores the quest ID on the listener and stops here. The listener's
            // success callback calls this method again, and by then the check can pass.
            if (GuildManorLogic.Instance().CheckAndEnterManor(tempTemplate.StartNPCMapID, AcceptQuestEnterManor.Instance()) == false)
            {
                AcceptQuestEnterManor.Instance().SetQuestID(tempQuestID);
                return;
            }
            else if (GuildDomainLogic.Instance().CheckAndEnterDomain(tempTemplate.StartNPCMapID, AcceptQuestEnterDomain.Instance()) == false)
            {
                AcceptQuestEnterDomain.Instance().SetQuestID(tempQuestID);
                return;
            }

            // Reached only when neither the manor check nor the domain check stopped the call.
            MainPlayerController.Instance().GotoNPC(tempTemplate.StartNPCID, tempTemplate.StartNPCMapID);
        }

        private bool HandleGoConditionOrSumbit(ushort questID)
        {
            // Decides the next step for one quest and returns false only when pathing was refused.
            // GotoQuestConditionOrSubmit then schedules retries.
            QuestDataEx data = WorldSingleton<QuestDataManager>.Instance().GetQuestData(questID, false);
            if (data == null)
            {
                QuestTemplate tempTemplate = QuestTemplateData.Instance().GetQuestTemplate(questID);
                if (tempTemplate == null)
                {
                    return false;
                }

                if (!HandleQuestPath(tempTemplate.StartNPCID, tempTemplate.StartNPCMapID))
                {
                    return false;
                }

                return true;
            }

            // A held quest without a template counts as handled, so it is not retried.
            QuestTemplate temp = data.questTemplate;
            if (temp == null)
            {
                return true;
            }

            if (data.IsFinish())
            {
                // Ordinary loop quests that are neither guild nor official loops are submitted by
                // request without walking. All other finished quests walk to their finish NPC.
                if (data.questTemplate.IsLoop() && !data.questTemplate.IsGuildLoop() && !data.questTemplate.IsOfficialLoop())
                {
                    RequestSubmitQuest(questID);
                }
                else
                {
                    //任务领取界面上存在NPC跳转
                    if (!HandleQuestPath(temp.FinishNPCID, temp.FinishNPCMapID))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Unfinished quests go to their next unfinished condition; tempConditionType
                // chooses how.
                uint tempMapID = 0;
                uint tempNPCID = 0;
                ushort tempConditionPos = 0;
                ushort tempConditionType = 0;

                data.GetNextNotFinishCondition(out tempConditionType, out tempMapID, out tempConditionPos, out tempNPCID);

                // Type 0 is a location on a map and goes through the layout-based pathing
                // overload.
                if (tempConditionType == 0)
                {
                    if (!HandleQuestPath(tempMapID, tempConditionPos, tempNPCID))
                    {
                        return false;
                    }
                }
                else if (tempConditionType == 1)
                {
                    // Type 1 opens a UI dialog instead of moving; the ID comes out of the map
                    // output.
                    MainUILogic.Instance().OpenDialog(tempMapID);
                }
                else
                {
                    Log.Error("QuestLogic.HandleGoConditionOrSumbit unhandle type:" + tempConditionType);
                }
            }

            // An unknown condition type is only logged; it still returns true, so it is not
            // retried.
            return true;
        }

        private bool HandleQuestPath(uint tempNPCID, ushort tempMapID)
        {
            // Path to a fixed NPC. It refuses while the player cannot move or the map entry checks
            // stop it.
            if (MainPlayer.Instance().CanMove() == false)
            {
                return false;
            }

            if (CheckQuesCanGoTo(tempMapID) == false)
            {
                return false;
            }

            MainPlayerController.Instance().GotoNPC(tempNPCID, tempMapID);

            return true;
        }

        private bool CheckQuesCanGoTo(ushort mapID)
        {
            // Gate for every quest path. A false result stops pathing, and the caller retries
            // later.
            if (MainPlayer.Instance().CanMove() == false)
            {
                return false;
            }

            // Entry and exit of a guild manor are checked for the target map; either check can
            // stop the path.
            if (GuildManorLogic.Instance().CheckAndEnterManor(mapID, QuestEnterManorListener.Instance()) == false)
            {
                return false;
            }
            else if (GuildManorLogic.Instance().CheckAndLeaveManor(mapID, QuestEnterManorListener.Instance()) == false)
            {
                return false;
            }

            // Same gate for the guild domain, after the manor checks.
            if (GuildDomainLogic.Instance().CheckAndEnterDomain(mapID, QuestEnterDomainListener.Instance()) == false)
            {
                return false;
            }
            else if (GuildDomainLogic.Instance().CheckAndLeaveDomain(mapID, QuestEnterDomainListener.Instance()) == false)
            {
                return false;
            }

            // Runs only after all checks pass, so a refused path leaves the aux bot and
            // auto-collect running. An accepted path stops both, so they do not fight the quest
            // movement.
            if (AuxBotLogic.Instance().IsAuxBotRuning())
            {
                AuxBotLogic.Instance().EndAuxBot();
            }

            QuestAutoCollect.Instance().EndAutoCollect();

            return true;
        }

        private bool HandleQuestPath(uint tempNPCID, ushort tempMapID, uint tempConditionPos)
        {
            if (CheckQuesCanGoTo(tempMapID) == false)
            {
                return false;
            }

            // The condition position is looked up as a layout entry of the target map. A missing
            // layout moves nothing but still returns true, so no retry follows.
            Layout layout = LayoutData.Instance().GetLayout(tempMapID, tempConditionPos, true);
            if (layout != null)
            {
                MainPlayerController.Instance().GotoNPC(tempNPCID, tempMapID, layout.PosX, layout.PosZ);
            }

            return true;
        }

        /// <summary>
        /// GotoQuestConditionOrSubmit
        /// </summary>
        /// <param name="questID"></param>
        public void GotoQuestConditionOrSubmit(ushort questID)
        {
            // On refusal, the quest becomes pending and Update retries it each frame while the
            // timer runs. On success, any pending goto is cleared.
            if (!HandleGoConditionOrSumbit(questID))
            {
                // The 5-second window restarts only for a different quest or after the previous
                // window has run out. Repeated refusals of the same quest during a retry therefore
                // do not extend it.
                if (pendingGotoQuestID != questID || gotoQuestTimer <= 0)
                {
                    gotoQuestTimer = GOTO_QUEST_INTERVAL;
                }
                pendingGotoQuestID = questID;
            }
            else
            {
                pendingGotoQuestID = 0;
            }
        }

        public void ClearPendingGotoQuest()
        {
            // Lets other systems cancel the retry loop, for example when the player takes manual
            // control.
            pendingGotoQuestID = 0;
        }

        /// <summary>
        /// OnTriggerQuest
        /// </summary>
        /// <param name="questID"></param>
        public void OnTriggerQuest(ushort questID)
        {
            // Remembered so OnQuestFCLogChange can redraw the page when progress of this quest
            // changes.
            lastSelectQuestID = questID;
            OnShowQuestPage(questID);
        }

        private void OnShowQuestPage(ushort questID)
        {
            if (questDialog == null || !questDialog.IsShow())
            {
                return;
            }

            // Redraws the detail part of the dialog for one quest on the current page; the daily
            // page is left alone.
            QuestTemplate temp = QuestTemplateData.Instance().GetQuestTemplate(questID);
            if (temp == null)
            {
                return;
            }

            // Whether the transfer button shows depends on the quest's current state; see
            // CanShowQuestTransferButton.
            bool canShowTransfer = CanShowQuestTransferButton(questID);

            // UpdateQuestReward below calls GetQuestReward again, so this call only leaves
            // rewardArray filled for this quest.
            GetQuestReward(temp);

            string conditionText = string.Empty;
            QuestDataEx quest = null;
            switch (curQuestPage)
            {
                // The description and transfer button are set only for a held quest, but the trace
                // label and rewards are updated either way.
                case QUEST_PAGE_ACCEPTED:
                    quest = WorldSingleton<QuestDataManager>.Instance().GetQuestData(questID, true);
                    if (quest != null)
                    {
                        conditionText = GetQuestConditionText(quest);
                        questAcceptPage.SetQuestDesc(conditionText);
                        questAcceptPage.ShowTransferButton(canShowTransfer);
                    }

                    UpdateQuestPageTrace(quest);
                    UpdateQuestReward(temp, REWARD_UPDATE_ACCEPTED_PAGE);
                    break;
                // Quests not yet accepted use template-only text with progress 0.
                case QUEST_PAGE_CANACCEPT:
                    conditionText = GetQuestConditionTextByTemplate(temp);
                    questCanAcceptPage.SetQuestDesc(conditionText);
                    questCanAcceptPage.ShowTransferButton(canShowTransfer);
                    UpdateQuestReward(temp, REWARD_UPDATE_CANACCEPT_PAGE);
                    break;
                case QUEST_PAGE_DAILY:
                default:
                    break;
            }
        }

        /// <summary>
        /// 更新任务追踪
        /// </summary>
        /// <param name="data"></param>
        private void UpdateQuestPageTrace(QuestDataEx quest)
        {
            // A missing quest shows the "trace" label, as untraced quests do.
            if (questAcceptPage == null)
            {
                return;
            }

            if (quest == null)
            {
                questAcceptPage.SetTraceText(GlobalStringData.QUEST_TRACE);
            }
            else
            {
                questAcceptPage.SetTraceText(quest.tracing ? GlobalStringData.QUEST_CANCEL_TRACE : GlobalStringData.QUEST_TRACE);
            }
        }

        /// <summary>
        /// UpdateQuestPage
        /// </summary>
        private void UpdateQuestPage()
        {
            // Dispatches to the refresh of the currently selected tab; the daily tab is drawn by
            // LoopQuestLogic.
            switch (curQuestPage)
            {
                case QUEST_PAGE_ACCEPTED:
                    UpdateAcceptQuestPage();
                    break;
                case QUEST_PAGE_CANACCEPT:
                    UpdateCanAcceptQuestPage();
                    break;
                case QUEST_PAGE_DAILY:
                    LoopQuestLogic.Instance().UpdateCanAcceptUI((ushort)LoopQuestLogic.QUEST_DAILY);
                    break;
                default:
                    Log.Error("QuestLogic.OnTriggerQuestPage unhandle questPage:" + curQuestPage);
                    break;
            }
        }

        /// <summary>
        /// 刷新可领取任务列表
        /// </summary>
        private void UpdateCanAcceptQuestPage()
        {
            // Rebuilds the can-accept list from the manager and refreshes the stale list first.
            if (questDialog == null || !questDialog.IsShow())
            {
                return;
            }

            questDialog.ClearAllPage();

            // The list is recomputed only when marked stale, for example after a quest is added,
            // removed or completed.
            if (WorldSingleton<QuestDataManager>.Instance().GetNeedRefreshAcceptData())
            {
                WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();
            }

            List<QuestTemplate> questList = WorldSingleton<QuestDataManager>.Instance().GetCanAcceptData();
            if (questList == null)
            {
                return;
            }

            questDialog.RemoveAllItem();

            foreach (QuestTemplate qt in questList)
            {
                // Plain loop quests are left out; guild and official loop quests are still listed.
                if (qt.IsLoop() && (!qt.IsGuildLoop()) && !qt.IsOfficialLoop())
                {
                    continue;
                }

                QuestListItemData tempData = SimplePool<QuestListItemData>.FromPool();
                tempData.questID = qt.QuestTemplateID;
                tempData.questName = qt.QuestName;

                questDialog.AddQuestItem(tempData);
            }

            questDialog.ScrollQuestListTop();

            if (questList.Count > 0)
            {
                questDialog.SelectItem(0);
            }
        }

        public void SetRedPointVisible(bool show)
        {
            // Each of the two dialogs is updated only while it is showing; a hidden one is updated
            // when it is next shown.
            if (questDialog != null && questDialog.IsShow())
            {
                questDialog.SetDialyQuestRedPointVisible(show);
            }

            if (questTraceDialog != null && questTraceDialog.IsShow())
            {
                questTraceDialog.SetDailyQuestRedPointVisible(show);
            }
        }

        /// <summary>
        /// 刷新已领取的任务列表
        /// </summary>
        private void UpdateAcceptQuestPage()
        {
            // Lists held quests except faction loop, daily loop and weak faction quests, which
            // appear elsewhere.
            if (questDialog == null || !questDialog.IsShow())
            {
                return;
            }

            questDialog.ClearAllPage();
            questDialog.RemoveAllItem();

            Dictionary<ushort, QuestDataEx> questList = WorldSingleton<QuestDataManager>.Instance().allQuestData;
            bool gotItem = false;
            foreach (var pair in questList)
            {
                QuestDataEx data = pair.Value;
                if (data.questTemplate == null)
                {
                    continue;
                }

                // These three kinds are skipped before gotItem is set, so a list holding only them
                // selects nothing.
                if (data.questTemplate.IsFactionLoop())
                {
                    continue;
                }

                //Daily Quest
                if (data.questTemplate.IsDailyLoop())
                {
                    continue;
                }

                if (data.questTemplate.IsWeakFactionLoop())
                {
                    continue;
                }

                gotItem = true;

                QuestListItemData tempData = SimplePool<QuestListItemData>.FromPool();
                tempData.questID = data.quest_id;
                tempData.questName = data.questTemplate.QuestName;

                questDialog.AddQuestItem(tempData);
            }

            // The first item is selected only when at least one quest was listed.
            if (gotItem)
            {
                questDialog.SelectItem(0);
            }
        }

        #endregion

        #region Quest Event

        /// <summary>
        /// OnQuestAdd
        /// </summary>
        /// <param name="data"></param>
        public void OnQuestAdd(QuestDataEx data)
        {
            // Called back by QuestDataManager after a quest is stored. It marks the can-accept
            // list stale, since accepting one quest can change which others are available.
            if (data == null || data.questTemplate == null)
            {
                return;
            }

            // The stale mark is set even when the dialog is hidden, so the next reader refreshes
            // the list.
            WorldSingleton<QuestDataManager>.Instance().SetNeedRefreshAcceptData(true);

            if (questDialog && questDialog.IsShow())
            {
                WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();
                UpdateQuestPage();
            }

            // Redraws tracing and loop state, then the head icons of this quest's start and finish
            // NPCs.
            OnUpdateQuest(data);
            SetNPCTaskIcon(data.quest_id);
        }

        private void OnShowQuestAcceptEvent(ushort questID)
        {
            // Runs after an accept or completion to advance the NPC interaction. The NPC option
            // dialog is closed unless the NPC still has something to offer.
            bool closeNPCOptDialog = true;
            ulong npcAoIID = pinchQuestAoIID;

            if (npcAoIID == 0)
            {
                npcAoIID = pinchQuestNPC;
            }

            if (npcAoIID != 0)
            {
                AoIObject aoiObj = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(npcAoIID);

                if (aoiObj != null && aoiObj.IsNPC())
                {
                    NPC npcObj = aoiObj as NPC;

                    if (npcObj != null)
                    {
                        // If the NPC still has a finished quest to hand in or one to accept, it is
                        // clicked again to reopen its interaction, and the option dialog stays
                        // open.
                        switch (npcObj.GetQuestStatus())
                        {
                            case (ushort)NPCQuestStatus.FinishedQuest:
                            case (ushort)NPCQuestStatus.CanAcceptQuest:
                                MainPlayerController.Instance().RequestClickAoIObject(npcAoIID, false, true);
                                closeNPCOptDialog = false;
                                break;
                        }
                    }
                }
            }

            // Default quests leave the queue alone. For others the front entry, which was just
            // handled, is removed; the next entry is shown, or the dialog closes when the queue is
            // empty.
            QuestTemplate temp = QuestTemplateData.Instance().GetQuestTemplate(questID);
            if (temp != null && !temp.IsDefaultQuest())
            {
                if (questDetailList.Count > 0)
                {
                    DeleteQuest();
                }

                if (questDetailList.Count == 0)
                {
                    CloseQuestAcceptDialog();
                }
                else
                {
                    ShowQuestAcceptDialog();
                }
            }

            //关闭NPC选项界面
            if (closeNPCOptDialog)
            {
                DialogLogic.Instance().CloseNPCOptionDialog();
            }
        }

        /// <summary>
        /// OnQuestUpdate
        /// </summary>
        /// <param name="data"></param>
        public void OnQuestUpdate(QuestDataEx data)
        {
            // Public entry of the IQuestListener update callback; the shared work is in
            // OnUpdateQuest.
            OnUpdateQuest(data);
        }

        private void OnUpdateQuest(QuestDataEx data)
        {
            if (data == null)
            {
                return;
            }

            QuestTemplate temp = data.questTemplate;
            if (temp == null)
            {
                return;
            }

            // Only traced quests are redrawn on the trace panel.
            if (data.tracing)
            {
                UpdateTraceInTracePanel(data);
            }

            // LoopQuestLogic is told of every add or update, traced or not.
            LoopQuestLogic.Instance().OnQuestAddOrUpdate(data);
        }

        /// <summary>
        /// OnQuestRemove
        /// </summary>
        /// <param name="questID"></param>
        public void OnQuestRemove(ushort questID)
        {
            // Same staleness and page refresh as OnQuestAdd, then icons of the quest's NPCs and
            // the loop logic.
            WorldSingleton<QuestDataManager>.Instance().SetNeedRefreshAcceptData(true);

            if (questDialog && questDialog.IsShow())
            {
                WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();
                UpdateQuestPage();
            }

            SetNPCTaskIcon(questID);
            LoopQuestLogic.Instance().OnQuestRemove(questID);
        }

        /// <summary>
        /// OnQuestComplete
        /// </summary>
        /// <param name="questID"></param>
        public void OnQuestComplete(ushort questID)
        {
            // Order matters here. The finish popup and a loop auto-accept come first, then sound,
            // stale marks and icons. Then OnShowQuestAcceptEvent advances the NPC queue, and
            // finally the trace is removed.
            QuestTemplate temp = QuestTemplateData.Instance().GetQuestTemplate(questID);
            if (temp == null)
            {
                return;
            }

            // The finish dialog opens even when the quest page is hidden.
            OpenQuestFinishDialog();

            if (temp.IsLoop())
            {
                LoopQuestLogic.Instance().AutoAcceptLoopQuest(temp.loopQuestType);
            }

            AudioSystem.Instance().PlaySoundByID(AudioSystem.GROUP_UI, (int)(EUISound.QuestComplete));
            MarkNeedRefreshAcceptData();
            SetNPCTaskIcon(questID);
            // Advancing the NPC interaction here lets the next quest in the queue show right after
            // completion.
            OnShowQuestAcceptEvent(questID);

            WorldSingleton<QuestDataManager>.Instance().SetNeedRefreshAcceptData(true);

            if (questDialog && questDialog.IsShow())
            {
                WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();
                UpdateQuestPage();
            }

            LoopQuestLogic.Instance().OnQuestComplete(questID);
            // A completed quest no longer belongs on the trace panel.
            WorldSingleton<QuestDataManager>.Instance().RemoveQuestTrace(questID);
            UpdateTraceInTracePanel();
        }

        /// <summary>
        /// OnQuestFCLogChange
        /// </summary>
        /// <param name="data"></param>
        /// <param name="id"></param>
        /// <param name="value"></param>
        public void OnQuestFCLogChange(QuestDataEx data, int id, ushort value)
        {
            // Called for each progress change. It redraws the trace entry first, then the loop
            // logic.
            UpdateTraceInTracePanel(data);

            LoopQuestLogic.Instance().OnQuestFCLogChange(data, id, value);

            if (data != null)
            {
                QuestTemplate template = data.questTemplate;
                // Auto-collect quests restart collecting on each progress change until they can be
                // submitted.
                if (template != null && template.IsAutoCollect())
                {
                    QuestAutoCollect.Instance().BeginAutoCollect(template.QuestTemplateID, 0);
                }
            }

            // Redraws the dialog only if the changed quest is the one last selected.
            if (isQuestDialogShow() && data != null && lastSelectQuestID == data.quest_id)
            {
                OnShowQuestPage(lastSelectQuestID);
            }
        }

        /// <summary>
        /// OnQuestStatusChange
        /// </summary>
        /// <param name="data"></param>
        /// <param name="status"></param>
        public void OnQuestStatusChange(QuestDataEx data, ushort status)
        {
            // A status change can change which icon the quest's NPCs show, so they are refreshed.
            UpdateTraceInTracePanel(data);

            if (data != null)
            {
                SetNPCTaskIcon(data.quest_id);
            }

            // Reaching CAN_ACCEPT is passed to the tutorial as a condition-finish trigger.
            if (status == TELNERIO.Common.QuestDef.QuestStatus.CAN_ACCEPT)
            {
                TutorialLogic.Instance().OnTriggerQuestConditionFinish(data.quest_id);
            }
        }

        /// <summary>
        /// OnQuestTrace
        /// </summary>
        /// <param name="data"></param>
        public void OnQuestTrace(QuestDataEx data)
        {
            // The label is updated at once, but the panel is rebuilt on the next Update, so the
            // order of entries is recomputed.
            UpdateQuestPageTrace(data);

            _needInitTracePanel = true;

            UpdateTraceInTracePanel();
        }

        /// <summary>
        /// OnQuestRemoveTrace
        /// </summary>
        /// <param name="questID"></param>
        public void OnQuestRemoveTrace(ushort questID)
        {
            // The data may already be gone, in which case the label falls back to "trace".
            QuestDataEx data = WorldSingleton<QuestDataManager>.Instance().GetQuestData(questID, true);
            UpdateQuestPageTrace(data);

            if (questTraceDialog && questTraceDialog.IsShow())
            {
                DeleteQuestTraceItem(questID);
            }
        }

        /// <summary>
        /// OnFinishQuestCountChange
        /// </summary>
        /// <param name="questID"></param>
        public void OnFinishQuestCountChange(ushort questID, int count)
        {
            // A changed finish count affects which quests are available and feeds other systems'
            // unlock checks.
            WorldSingleton<QuestDataManager>.Instance().SetNeedRefreshAcceptData(true);
            GameLevelLogic.Instance().OnQuestFinish(questID);
            SystemPredictLogic.Instance().OnQuestFinish(questID);
            GameContentLogic.Instance().OnQuestChange();
            RoleImproveLogic.Instance().OnShowChange();
            WelfareLogic.Instance().OnQuestChange();

            if (WorldSingleton<QuestDataManager>.Instance().GetAllTraceData().Count == 0)
            {
                _needInitTracePanel = true;
            }
        }

        /// <summary>
        /// OnFinishQuestRemove
        /// </summary>
        /// <param name="questID"></param>
        public void OnFinishQuestRemove(ushort questID)
        {
        }

        /// <summary>
        /// OnRoleLevelChange
        /// </summary>
        public void OnRoleLevelChange()
        {
            // A level change can unlock quests; the refresh is deferred to the next Update so
            // several changes are coalesced.
            DelayRefreshCanAcceptQuest();
        }

        public void OnQuestCanSubmit(QuestDataEx quest)
        {
            // Lets the aux bot and auto-collect stop work on a quest that is ready to hand in.
            AuxBotLogic.Instance().OnQuestCanSubmit(quest);
            QuestAutoCollect.Instance().OnQuestCanSubmit(quest.quest_id);
        }

        /// <summary>
        /// DelayRefreshCanAcceptQuest
        /// </summary>
        public void DelayRefreshCanAcceptQuest()
        {
            // Marks the list stale and sets the flag that Update consumes next frame.
            WorldSingleton<QuestDataManager>.Instance().SetNeedRefreshAcceptData(true);
            delayRefreshCanAcceptQuest = true;
        }

        public bool CanFreeQuestTransfer()
        {
            // Free transfer depends only on the VIP privilege.
            return WorldSingleton<VIPDataManager>.Instance().HasPrivilege((int)EVIPPrivilege.FREE_QUEST_TRANSFER);
        }

        public void OnTriggerQuestTransfer()
        {
            // Needs the quest dialog, since the quest comes from its current selection.
            if (questDialog == null)
            {
                return;
            }

            ushort questID = questDialog.GetSelectQuestID();

            TryTransferQuest(questID);
        }

        public void TryTransferQuest(ushort questID)
        {
            // Stored because the confirm callback takes no arguments; OnTransferQuest reads it.
            pendingTransferQuestID = questID;

            // With the VIP privilege, the request is sent without confirmation.
            if (CanFreeQuestTransfer())
            {
                OnTransferQuest();
            }
            else
            {
                // Otherwise the cost notice is shown with the item and premium currency amounts.
                // OnTransferQuest runs only when the player confirms.
                bool enough = MainPlayer.Instance().GetTotalSMoney() >= GlobalValueData.QUEST_TRANSFER_SMONEY;
                SystemInfoArgs args = new SystemInfoArgs(2);
                args.SetValue(0, GlobalValueData.QUEST_TRANSFER_ITEM);
                args.SetValue(1, GlobalValueData.QUEST_TRANSFER_SMONEY);
                ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.QUEST_TRANSFER, enough, (ushort)SystemInfoID.QUEST_TRANSFER_CONSUME, args, OnTransferQuest);
            }
        }

        private void OnTransferQuest()
        {
            // Client-side checks run only when this precheck switch is on; otherwise the server
            // alone decides.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!MapLogic.Instance().CheckTransferCondition(0, true))
                {
                    return;
                }

                if (!CanFreeQuestTransfer() && (MainPlayer.Instance().GetTotalSMoney() < GlobalValueData.QUEST_TRANSFER_SMONEY))
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1004);
                    return;
                }
            }

            // The destination depends on quest state: not held goes to the accept NPC, finished to
            // the submit NPC, in progress to the target.
            QuestDataEx data = WorldSingleton<QuestDataManager>.Instance().GetQuestData(pendingTransferQuestID, false);
            ushort transferType = 0;

            if (data == null)
            {
                transferType = (ushort)TELNERIO.Common.QuestDef.QuestTransferType.TO_ACCEPT_NPC;
            }
            else if (data.IsFinish())
            {
                transferType = (ushort)TELNERIO.Common.QuestDef.QuestTransferType.TO_SUBMIT_NPC;
            }
            else
            {
                transferType = (ushort)TELNERIO.Common.QuestDef.QuestTransferType.TO_TARGET_NPC;
            }

            RequestQuestTransfer msg = new RequestQuestTransfer();
            msg.quest_id = pendingTransferQuestID;
            msg.quest_transfer_type = transferType;

            CommManager.Instance().Send(msg);
        }

        public bool CanShowQuestTransferButton(ushort questID)
        {
            // Mirrors the choice in OnTransferQuest. The button shows only when the chosen
            // destination exists in the data.
            QuestTemplate template = QuestTemplateData.Instance().GetQuestTemplate(questID);
            if (template == null)
            {
                return false;
            }

            // Held quests are looked up the same way as in OnTransferQuest, so both agree on the
            // state.
            QuestDataEx data = WorldSingleton<QuestDataManager>.Instance().GetQuestData(questID, false);

            if (data == null)
            {
                if (template.StartNPCID != 0)
                {
                    return true;
                }
            }
            else if (data.IsFinish())
            {
                if (template.FinishNPCID != 0)
                {
                    return true;
                }
            }
            else
            {
                uint tempMapID = 0;
                uint tempNPCID = 0;
                ushort tempConditionPos = 0;
                ushort tempConditionType = 0;

                // An in-progress quest needs a next condition that is not a UI dialog (type 1) and
                // whose map, position and NPC are all nonzero.
                data.GetNextNotFinishCondition(out tempConditionType, out tempMapID, out tempConditionPos, out tempNPCID);

                if (tempConditionType != 1)
                {
                    if (tempMapID != 0 && tempConditionPos != 0 && tempNPCID != 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void OnNetReplySubmitQuest(ReplySubmitQuest msg)
        {
            //跨界的任务类型
            if (msg.is_opposite_faction_quest)
            {
                // Quests of the opposite faction only record the finish and analytics; the loop,
                // submit and tutorial steps below are skipped.
                WorldSingleton<QuestDataManager>.Instance().AddFinishQuestID(msg.quest_id, msg.finish_count);
                ExtSDK.Analytics().finishTask(msg.quest_id);
                return;
            }

            // A result of 1 is success; other codes go to the shared error messages.
            if (msg.result == 1)
            {
                WorldSingleton<QuestDataManager>.Instance().AddFinishQuestID(msg.quest_id, msg.finish_count);

                QuestTemplate template = QuestTemplateData.Instance().GetQuestTemplate(msg.quest_id);
                if (template != null)
                {
                    if (template.IsLoop())
                    {
                        // Loop quests also record their new cycle and ring totals.
                        WorldSingleton<LoopQuestDataManager>.Instance().AddLoopQuestData(msg.quest_id, msg.cur_cycle, msg.cur_cycle_ring_finished_total, msg.finish_count);
                    }

                    ExtSDK.Analytics().finishTask(msg.quest_id);
                }

                // Submitting the data triggers the manager's completion callbacks, such as
                // OnQuestComplete.
                WorldSingleton<QuestDataManager>.Instance().SubmitQuestData(msg.quest_id);
                // The submitted quest ID is kept for the next NotifyQuestAction, which checks it
                // to spot a follow-up quest.
                pinchQuestNPC = msg.quest_id;

                TutorialLogic.Instance().OnTriggerQuestFinish(msg.quest_id);
                FunctionOpenLogic.Instance().RefreshAllTab();
            }
            else
            {
                ShowQuestAcceptError(msg.result, msg.quest_id);
            }
        }

        private void ClearQuestDetail()
        {
            // Entries go back to the pool before the list is cleared, so they are reused and not
            // discarded.
            foreach (var item in questDetailList)
            {
                SimplePool<QuestDetailInfo>.ToPool(item);
            }

            questDetailList.Clear();
        }

        private void OnNetNotifyQuestAction(NotifyQuestAction msg)
        {
            // Each action message replaces the whole queue, so a new NPC interaction drops
            // whatever was queued before.
            ClearQuestDetail();

            bool isNextQuest = false;
            QuestTemplate npcQuestTemplate = null;

            // Template of the last submitted quest, or null when nothing has been submitted.
            if (pinchQuestNPC != 0)
            {
                npcQuestTemplate = QuestTemplateData.Instance().GetQuestTemplate(pinchQuestNPC);
            }

            foreach (QuestActionData data in msg.quest_list)
            {
                // Every entry overwrites this, so the pinned NPC is the one from the last entry.
                pinchQuestAoIID = data.npc_aoi_id;

                QuestDetailInfo detailInfo = SimplePool<QuestDetailInfo>.FromPool();
                detailInfo.questID = data.quest_id;
                detailInfo.action = data.action;
                detailInfo.loopSequenceIDs.AddRange(data.loop_sequence_ids);
                detailInfo.curRing = data.cur_ring;

                // An accept entry that is the "next quest" of the one just submitted sets
                // isNextQuest. This suppresses the accept popup when that entry is at the front.
                if (detailInfo.action == (short)EQuestAction.QUEST_ACTION_ACCEPT && !isNextQuest && npcQuestTemplate != null && npcQuestTemplate.IsNextQuest(data.quest_id))
                {
                    isNextQuest = true;
                }

                questDetailList.Add(detailInfo);
            }

            // Only the front entry is shown; later ones are shown as OnShowQuestAcceptEvent
            // removes entries.
            QuestDetailInfo viewInfo = FrontQuest();

            if (viewInfo == null)
            {
                return;
            }

            // Submit entries always show the dialog; accept entries show it unless they follow up
            // the quest just handed in.
            switch (viewInfo.action)
            {
                case (ushort)EQuestAction.QUEST_ACTION_ACCEPT:
                    {
                        if (isNextQuest)
                        {
                            //不弹出领取窗口
                        }
                        else
                        {
                            ShowQuestAcceptDialog();
                        }
                    }
                    break;
                case (ushort)EQuestAction.QUEST_ACTION_SUMBMIT:
                    ShowQuestAcceptDialog();
                    break;
                default:
                    Module.Log.Error("QuestLogic.OnNetNotifyQuestAction unhandle action:" + viewInfo.action);
                    return;
            }
        }

        private QuestDetailInfo FrontQuest()
        {
            // Returns null on an empty queue; every caller checks for that.
            if (questDetailList.Count == 0)
            {
                return null;
            }

            return questDetailList[0];
        }

        private void DeleteQuest()
        {
            if (questDetailList.Count == 0)
            {
                return;
            }

            // Returns the entry to the pool before removing it, matching ClearQuestDetail.
            SimplePool<QuestDetailInfo>.ToPool(questDetailList[0]);
            questDetailList.RemoveAt(0);
        }

        private void OnNetReplyAcceptQuest(ReplyAcceptQuest msg)
        {
            // On success, the quest is stored, traced when possible, and the NPC queue is
            // advanced.
            if (msg.result == TELNERIO.Common.QuestDef.QuestResult.SUCCEED)
            {
                WorldSingleton<QuestDataManager>.Instance().AddQuestData(msg.quest);
                QuestTemplate temp = QuestTemplateData.Instance().GetQuestTemplate(msg.quest.quest_id);

                // Auto-tracing needs a free trace slot and skips default quests.
                if (WorldSingleton<QuestDataManager>.Instance().CanTrace() && temp != null && !temp.IsDefaultQuest())
                {
                    WorldSingleton<QuestDataManager>.Instance().AddQuestTrace(msg.quest.quest_id);
                }

                // Marks the can-accept list stale and may flag a trace rebuild.
                MarkNeedRefreshAcceptData();

                SetNPCTaskIcon(msg.quest.quest_id);
                // Advances past the entry just accepted, so the next queued quest can show.
                OnShowQuestAcceptEvent(msg.quest.quest_id);

                AudioSystem.Instance().PlaySoundByID(AudioSystem.GROUP_UI, (int)(EUISound.QuestAccept));

                TutorialLogic.Instance().OnTriggerQuestAccept(msg.quest.quest_id);

                if (temp != null)
                {
                    ExtSDK.Analytics().startTask(msg.quest.quest_id, temp.QuestDisplayType);
                }

                QuestAuxbotLogic.Instance().OnQuestAccepted(msg.quest.quest_id);
            }
            else
            {
                // A failed reply may carry no quest, so 0 is passed in that case.
                ushort questID = 0;
                if (msg.quest != null)
                {
                    questID = msg.quest.quest_id;
                }

                ShowQuestAcceptError(msg.result, questID);
            }
        }
        #endregion

        #region QuestAccept & QuestFinish

        /// <summary>
        /// IsQuestAcceptDialogShow
        /// </summary>
        /// <returns></returns>
        public bool IsQuestAcceptDialogShow()
        {
            // True only while the dialog exists and is showing.
            return (questAcceptDialog != null && questAcceptDialog.IsShow());
        }

        /// <summary>
        /// ShowQuestAcceptQuest
        /// </summary>
        private void ShowQuestAcceptDialog()
        {
            // Same load-then-create pattern as the quest dialog; ShowAcceptDialog finishes the
            // first creation.
            if (questAcceptDialog == null)
            {
                UIAssets.LoadUIPanel("QuestPanel.dat", ShowAcceptDialog);
            }
            else
            {
                UpdateAcceptDialog();
            }
        }

        /// <summary>
        /// CloseQuestAcceptDialog
        /// </summary>
        public void CloseQuestAcceptDialog()
        {
            // Clearing the pinned NPC also stops the distance check in Update.
            if (questAcceptDialog != null)
            {
                questAcceptDialog.Close();
            }

            pinchQuestAoIID = 0;
        }

        /// <summary>
        /// ShowAcceptDialog
        /// </summary>
        /// <param name="value"></param>
        private void ShowAcceptDialog(float value)
        {
            // Load progress callback; it acts only once the reported progress reaches 1.0.
            if (value >= 1.0f)
            {
                UpdateAcceptDialog();
            }
        }

        /// <summary>
        /// UpdateAcceptDialog
        /// </summary>
        private void UpdateAcceptDialog()
        {
            // A failed creation returns without showing anything, leaving the reference null so
            // the next call tries again.
            if (questAcceptDialog == null)
            {
                questAcceptDialog = UIAssets.CreateDialog<QuestAcceptDialog>("QuestPanel.dat", "QuestAcceptDialog");
                if (questAcceptDialog == null)
                {
                    return;
                }

                AddDialog(questAcceptDialog);
                questAcceptDialog.openDialogHandle += OnOpenQuestAcceptDialog;
                questAcceptDialog.closeDialogHandle += OnCloseQuestAcceptDialog;
                questAcceptDialog.disposeHandle += OnQuestAcceptDialogDispose;
            }

            // Each call shows the dialog and redraws it for the current front entry of the queue.
            questAcceptDialog.Show();
            GUIDialogManager.Instance().AddDialog(questAcceptDialog, true);

            //创建Quest Accept Avatar
            if (acceptAvatarAddon == null)
            {
                // The avatar anchor is fetched once per dialog instance and cleared again on
                // dispose.
                acceptAvatarAddon = questAcceptDialog.NpcAvatar;
                if (acceptAvatarAddon != null)
                {
                    acceptAvatarShow.SetCanDrag(false);
                }
            }

            // Runs before MoveAcceptAvatar, because it sets acceptAvatarScale, which
            // MoveAcceptAvatar then reads.
            UpdateAcceptDialogAvatar();

            //跟随UI移动逻辑
            MoveAcceptAvatar();

            //播放声音
            QuestDetailInfo viewInfo = FrontQuest();
            // The auxbot hook and voice line follow the front entry's action; other actions play
            // nothing.
            if (viewInfo != null)
            {
                QuestTemplate temp = QuestTemplateData.Instance().GetQuestTemplate(viewInfo.questID);
                if (temp != null)
                {
                    switch (viewInfo.action)
                    {
                        case (ushort)EQuestAction.QUEST_ACTION_ACCEPT:
                            QuestAuxbotLogic.Instance().OnQuestAcceptDialogOpen(viewInfo.questID);
                            AudioSystem.Instance().PlayMutexSound(temp.AcceptSound);
                            break;
                        case (ushort)EQuestAction.QUEST_ACTION_SUMBMIT:
                            QuestAuxbotLogic.Instance().OnQuestSubmitDialogOpen(viewInfo.questID);
                            AudioSystem.Instance().PlayMutexSound(temp.SubmitSound);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public void ManualTriggerAcceptOrSubmit()
        {
            // The Unity object check makes this a no-op when the dialog is null or destroyed.
            if (questAcceptDialog)
            {
                questAcceptDialog.ManualAcceptOrSumbit();
            }
        }

        public void ManualTriggerFirstQuest()
        {
            if (questTraceDialog != null)
            {
                questTraceDialog.ManualTriggerQuest();
            }
        }

        private void OnQuestAcceptDialogDispose()
        {
            // Destroys the avatar along with the dialog, so the next dialog builds its own.
            acceptAvatarAddon = null;
            acceptAvatarShow.DestroyAvatar();
            questAcceptDialog = null;
        }

        private void MoveAcceptAvatar()
        {
            if (questAcceptDialog == null || !questAcceptDialog.IsShow())
            {
                return;
            }

            // Places the 3D avatar to follow the dialog's anchor at the NPC's display scale.
            if (acceptAvatarAddon != null && acceptAvatarShow != null)
            {
                acceptAvatarShow.SetTransformByUI(acceptAvatarAddon, acceptAvatarScale);
            }
        }

        private void OnOpenQuestAcceptDialog()
        {
            // Opening moves the camera into talk framing and pauses any pending walk.
            CameraController.Instance().TweenPinchToTalk();
            DialogLogic.Instance().StopPendingPinchWalk();
        }

        private void OnCloseQuestAcceptDialog()
        {
            // Closing hides the avatar (without destroying it) and resumes the pending walk.
            HideAcceptAvatar();
            DialogLogic.Instance().StartPendingPinchWalk();
        }

        private void HideAcceptAvatar()
        {
            if (acceptAvatarShow != null)
            {
                acceptAvatarShow.HideAvatar();
            }
        }

        private void UpdateAcceptDialogAvatar()
        {
            if (questAcceptDialog == null || !questAcceptDialog.IsShow())
            {
                return;
            }

            // Draws the front entry with the pinned NPC's model, name, texts and rewards. It
            // returns early, leaving the dialog as it was, if any lookup fails.
            QuestDetailInfo viewInfo = FrontQuest();

            if (viewInfo == null)
            {
                return;
            }

            QuestTemplate temp = QuestTemplateData.Instance().GetQuestTemplate(viewInfo.questID);

            if (temp == null)
            {
                return;
            }

            // The avatar comes from the NPC pinned by the action message, not from the quest's own
            // NPC fields.
            AoIObject aoiObj = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(pinchQuestAoIID);

            if (aoiObj == null)
            {
                return;
            }

            NPC npcObj = aoiObj as NPC;
            if (npcObj == null)
            {
                return;
            }

            NPCTemplate tempNPC = npcObj.GetNPCTemplate();
            NPCDisplay tempDisplay = npcObj.GetNPCDisplay();

            if (tempNPC == null || tempDisplay == null)
            {
                return;
            }

            // A model is created and its UI animation played on each redraw.
            if (acceptAvatarShow != null)
            {
                acceptAvatarShow.CreateAvatar(tempDisplay.ResourceName);
                acceptAvatarShow.PlayAnimation(tempDisplay.UI_ACT);
            }

            // Kept for MoveAcceptAvatar, which applies it to the avatar transform.
            acceptAvatarScale = tempDisplay.UI_Scale;

            questAcceptDialog.SetNPCName(tempNPC.Name);
            // Submit entries show the submit text and button label; all other actions show the
            // accept text.
            if (viewInfo.IsSubmit())
            {
                questAcceptDialog.SetQuestDesc(temp.SubmitText);
                questAcceptDialog.SetAcceptButtonText(GlobalStringData.QUEST_SUBMIT);
            }
            else
            {
                questAcceptDialog.SetQuestDesc(temp.AcceptText);
                questAcceptDialog.SetAcceptButtonText(GlobalStringData.QUEST_ACCEPT);
            }

            UpdateQuestReward(temp, REWARD_UPDATE_ACCEPT_DIALOG);
        }

        public void OnTriggerAcceptOrSubmit()
        {
            // Sends the request for the front entry and closes the dialog. The queue itself
            // advances later, when the reply reaches OnShowQuestAcceptEvent.
            QuestDetailInfo viewInfo = FrontQuest();

            if (viewInfo == null)
            {
                return;
            }

            //领取和提交
            if (viewInfo.IsSubmit())
            {
                // The pinned NPC's AoI ID travels with the request.
                RequestSubmitQuest msg = new RequestSubmitQuest();
                msg.quest_id = viewInfo.questID;
                msg.npc_aoi_id = pinchQuestAoIID;
                CommManager.Instance().Send(msg);
            }
            else
            {
                RequestAcceptQuest msg = new RequestAcceptQuest();
                msg.quest_id = viewInfo.questID;
                msg.npc_aoi_id = pinchQuestAoIID;
                CommManager.Instance().Send(msg);
            }

            // Closing does not clear pinchQuestAoIID; only CloseQuestAcceptDialog does.
            if (questAcceptDialog != null)
            {
                questAcceptDialog.Close();
            }
        }

        /// <summary>
        /// 提交指定任务
        /// </summary>
        /// <param name="questID"></param>
        public void RequestSubmitQuest(ushort questID)
        {
            // Submit without an NPC AoI ID, used when a loop quest is handed in by request.
            RequestSubmitQuest msg = new RequestSubmitQuest();
            msg.quest_id = questID;
            CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// 删除指定任务
        /// </summary>
        /// <param name="questID"></param>
        public void RequestDropQuest(ushort questID)
        {
            RequestDropQuest msg = new RequestDropQuest();
            msg.quest_id = questID;
            CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// 删除武君子任务
        /// </summary>
        public void RequestDropOfficialQuest()
        {
            // Drops every held quest whose display type is the official loop, whatever its logic
            // type.
            RequestDropQuest(0, (ushort)EQuestDisplayType.QUEST_LOOP_OFFICIAL);
        }

        /// <summary>
        /// 删除指定类型的任务 questLogicType 0全部
        /// </summary>
        public void RequestDropQuest(ushort questLogicType, ushort questDisplayType)
        {
            // Sends one drop request per match. Removal happens when each reply arrives, so the
            // dictionary is not changed during the loop.
            Dictionary<ushort, QuestDataEx> tempData = WorldSingleton<QuestDataManager>.Instance().allQuestData;
            foreach (var item in tempData)
            {
                QuestDataEx questEx = item.Value;

                // A logic type of 0 matches every quest; the display type must always match.
                if (questLogicType == 0 || questEx.questTemplate.QuestLogicType == questLogicType)
                {
                    if (questEx.questTemplate.QuestDisplayType == questDisplayType)
                    {
                        RequestDropQuest(questEx.quest_id);
                    }
                }
            }
        }

        /// <summary>
        /// open quest finish dialog
        /// </summary>
        public void OpenQuestFinishDialog()
        {
            // Same load-then-create pattern; the popup lives in the main UI top panel.
            if (questFinishDialog == null)
            {
                UIAssets.LoadUIPanel("MainUITopPanel.dat", CreateQuestFinishDialog);
            }
            else
            {
                UpdateQuestFinishDialog();
            }
        }

        private void CreateQuestFinishDialog(float value)
        {
            if (value >= 1.0f)
            {
                UpdateQuestFinishDialog();
            }
        }

        private void UpdateQuestFinishDialog()
        {
            if (questFinishDialog == null)
            {
                // Created on first use; the dispose hook clears the reference so a later open
                // loads it again.
                questFinishDialog = UIAssets.CreateDialog<AutoCloseDialog>("MainUITopPanel.dat", "QuestFinishDialog");
                AddDialog(questFinishDialog);
                questFinishDialog.disposeHandle += OnQuestFinishDispose;
            }

            questFinishDialog.Show();
        }

        private void OnQuestFinishDispose()
        {
            questFinishDialog = null;
        }
        #endregion

        /// <summary>
        /// 刷新任务奖励文本
        /// </summary>
        /// <param name="tempData"></param>
        /// <param name="type"></param>
        private void UpdateQuestReward(QuestTemplate tempData, int type)
        {
            // Refills rewardArray for this template, then pushes all four slots to the widget
            // chosen by type.
            GetQuestReward(tempData);
            QuestReward tempReward = null;

            string tempIcon = string.Empty;
            string tempCount = string.Empty;
            string tempSprite = string.Empty;
            string tempFxName = string.Empty;
            UIAtlas tempAtlas = UIAssets.GetItemAtlas();

            // All slots are written, including empty ones, so rewards of a previously shown quest
            // do not remain.
            for (int i = 0; i < MAX_QUEST_REWARD_COUNT; ++i)
            {
                tempReward = rewardArray[i];

                // The output values are overwritten for each slot, so nothing carries over from
                // the slot before.
                tempReward.GetRewardText(out tempAtlas, out tempIcon, out tempCount, out tempSprite, out tempFxName);

                // type chooses which of the three UI places receives the rewards.
                switch (type)
                {
                    case REWARD_UPDATE_ACCEPT_DIALOG:
                        questAcceptDialog.SetReward(i, tempAtlas, tempIcon, tempCount, tempSprite, tempFxName);
                        break;
                    case REWARD_UPDATE_ACCEPTED_PAGE:
                        questAcceptPage.SetReward(i, tempAtlas, tempIcon, tempCount, tempSprite, tempFxName);
                        break;
                    case REWARD_UPDATE_CANACCEPT_PAGE:
                        questCanAcceptPage.SetReward(i, tempAtlas, tempIcon, tempCount, tempSprite, tempFxName);
                        break;
                    default:
                        Log.Error("QuestLogic.UpdateQuestReward unhandle type:" + type);
                        break;
                }
            }
        }

        /// <summary>
        /// 任务奖励的点击
        /// </summary>
        /// <param name="index"></param>
        public void OnTriggerQuestReward(int index)
        {
            // Indexes past the four slots are ignored.
            if (index >= MAX_QUEST_REWARD_COUNT)
            {
                return;
            }

            if (rewardArray[index] == null)
            {
                return;
            }

            // Shows whatever the slot holds from the last GetQuestReward call, so it reflects the
            // quest drawn most recently.
            rewardArray[index].ShowItemDetail();
        }

        /// <summary>
        /// 获取指定任务的奖励列表
        /// </summary>
        /// <param name="questTemplate"></param>
        /// <returns></returns>
        public QuestReward[] GetQuestReward(QuestTemplate questTemplate)
        {
            // Fills the four shared slots in a fixed order and returns that same array. The next
            // call overwrites the contents any caller still holds.
            foreach (QuestReward r in rewardArray)
            {
                r.Reset();
            }

            // Exp, money, item 1 and item 2 take the next free slot when present. These are four
            // at most, so they fit without bound checks. For example, exp and item 1 alone fill
            // slots 0 and 1.
            int index = 0;

            //第一组奖励
            if (questTemplate.RewardExp1 > 0)
            {
                rewardArray[index].RewardExp(questTemplate.RewardExp1);
                index++;
            }
            if (questTemplate.RewardMoney1 > 0)
            {
                rewardArray[index].RewardMoney(questTemplate.RewardMoney1);
                index++;
            }
            if (questTemplate.RewardItemID1 > 0)
            {
                rewardArray[index].RewardItem(questTemplate.RewardItemID1, questTemplate.RewardItemCount1);
                index++;
            }
            if (questTemplate.RewardItemID2 > 0)
            {
                rewardArray[index].RewardItem(questTemplate.RewardItemID2, questTemplate.RewardItemCount2);
                index++;
            }

            //多条件组只显示第一个选中的
            List<QuestConditionGroup> tempGroup = questTemplate.GetAllConditionGroup();
            // Only the first condition group's prizes are read.
            if (tempGroup != null && tempGroup.Count > 0)
            {
                QuestConditionGroup tempCondition = tempGroup[0];
                if (tempCondition != null)
                {
                    // The array position is the prize type and the value is its count; zero counts
                    // are skipped.
                    int[] tempArray = tempCondition.conditionCountArray;

                    if (tempArray != null)
                    {
                        // With exp, money and item 1 in slots 0–2, an array of {0, 0, 5, 3} fills
                        // slot 3 with prize type 2, count 5. Type 3 is dropped because all four
                        // slots are used.
                        for (int i = 0; i < tempArray.Length; ++i)
                        {
                            if (tempArray[i] == 0)
                            {
                                continue;
                            }

                            // Once all slots are full, the loop stops.
                            if (index < MAX_QUEST_REWARD_COUNT)
                            {
                                rewardArray[index].RewardPrize(i, tempArray[i]);
                                index++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }

            //自选奖励
            List<QuestChoicePrize> tempPrize = questTemplate.GetAllChoicePrize();
            // Choice prizes fill any slots left after the fixed and prize rewards.
            if (tempPrize != null && tempPrize.Count > 0)
            {
                foreach (QuestChoicePrize p in tempPrize)
                {
                    if (p.choicePrizeItemID == 0)
                    {
                        continue;
                    }

                    ItemTemplate itemtemp = ItemTemplateData.Instance().GetItemTemplate(p.choicePrizeItemID, true);
                    if (itemtemp == null)
                    {
                        continue;
                    }

                    //不显示道具类型的奖励
                    uint tempUseFlag = itemtemp.CantUseItem();
                    // Items flagged with the ITEM_SHOW_QUEST restriction bit are left out of the
                    // display.
                    if (BitHelper.CheckBit(tempUseFlag, (int)EItemRestrictCantUse.ITEM_SHOW_QUEST) != 0)
                    {
                        continue;
                    }

                    // The bound check comes after the filters, so skipped items never use up the
                    // last slot.
                    if (index >= MAX_QUEST_REWARD_COUNT)
                    {
                        break;
                    }

                    rewardArray[index].RewardItem(p.choicePrizeItemID, p.choicePrizeItemCount);

                    index++;
                }
            }

            // Unused slots stay reset (type 0) and render as empty.
            return rewardArray;
        }

        /// <summary>
        /// open quest trace dialog
        /// </summary>
        public void OpenQuestTraceDialog()
        {
            // Same load-then-create pattern for the trace dialog.
            if (questTraceDialog == null)
            {
                UIAssets.LoadUIPanel("QuestTracePanel.dat", CreateQuestTraceDialog);
            }
            else
            {
                UpdateQuestTraceDialog();
            }
        }

        /// <summary>
        /// close quest trace dialog
        /// </summary>
        public void CloseQuestTraceDialog()
        {
            if (questTraceDialog != null)
            {
                questTraceDialog.Close();
            }
        }

        /// <summary>
        /// create quest trace dialog
        /// </summary>
        /// <param name="value"></param>
        private void CreateQuestTraceDialog(float value)
        {
            // Load progress callback; it acts only once the reported progress reaches 1.0.
            if (value >= 1.0f)
            {
                UpdateQuestTraceDialog();
            }
        }

        /// <summary>
        /// ForceShowQuestTrace
        /// </summary>
        /// <param name="show"></param>
        public void ForceShowQuestTrace(bool show)
        {
            if (questTraceDialog != null)
            {
                questTraceDialog.ShowQuestTrace(show);
            }
        }

        /// <summary>
        /// UpdateQuestTraceDialog
        /// </summary>
        private void UpdateQuestTraceDialog()
        {
            // On every call it shows the dialog and reapplies trace entries, buttons, red points
            // and invite state.
            bool needInit = false;

            if (questTraceDialog == null)
            {
                questTraceDialog = UIAssets.CreateDialog<QuestTraceDialog>("QuestTracePanel.dat", "QuestTraceDialog");
                AddDialog(questTraceDialog);
                needInit = true;
            }

            questTraceDialog.Show();

            // The page cache and the links to team and gold boss logic are set only when the
            // dialog is created.
            if (needInit)
            {
                questTracePage = questTraceDialog.questTracePage;

                TeamLogic.Instance().SetQuestTraceDialog(questTraceDialog);
                GoldBossLogic.Instance().SetQuestTraceDialog(questTraceDialog);
            }

            //主界面消失刷新后打开，如果在剧情中，需要立即关闭任务栏
            if (TutorialLogic.Instance().IsDialogClose((int)(EClientTutorialType.QUEST_TRACE_DIALOG_SHOW)))
            {
                // If the tutorial has the trace dialog closed, it is closed again right after
                // being shown.
                questTraceDialog.Close();
            }

            // Rebuilds the trace entries. If the dialog was just closed above, the rebuild returns
            // early and stays pending.
            InitTracePanel();
            UpdateRequestButton();
            UpdateWorldADButton();
            UpdateRedPacketButton();
            UpdateLoopRedPoint();
            ShowInviteAndInvitiList();
        }

        /// <summary>
        /// ShowInviteAndInvitiList
        /// </summary>
        public void ShowInviteAndInvitiList()
        {
            // Applies the cached invite flags, so a recreated dialog keeps the last state that
            // ShowInvite and ShowInviteList set.
            if (null != questTraceDialog)
            {
                questTraceDialog.ShowInvite(isShowInviteWindow);
                questTraceDialog.ShowInviteList(isHideInviteAndInviteList);
            }
        }
        
        /// <summary>
        /// ShowGoldBossPage
        /// </summary>
        /// <param name="show"></param>
        public void ShowGoldBossPage(bool show)
        {
            if (questTraceDialog != null)
            {
                questTraceDialog.ShowGoldBossPage(show);
            }
        }

        /// <summary>
        /// UpdateRequestButton
        /// </summary>
        public void UpdateRequestButton()
        {
            // The request button shows whenever request data exists.
            ShowRequestButton(WorldSingleton<RequestDataManager>.Instance().HasRequestData());
        }

        /// <summary>
        /// ShowRequestButton
        /// </summary>
        /// <param name="show"></param>
        private void ShowRequestButton(bool show)
        {
            if (questTraceDialog != null)
            {
                questTraceDialog.ShowRequestButton(show);
            }
        }

        /// <summary>
        /// UpdateRedPacketButton
        /// </summary>
        public void UpdateRedPacketButton()
        {
            if (questTraceDialog != null)
            {
                questTraceDialog.ShowRedPacketButton(WorldSingleton<RedPacketManager>.Instance().HasRedPacket());
            }
        }

        /// <summary>
        /// UpdateLoopRedPoint
        /// </summary>
        private void UpdateLoopRedPoint()
        {
            // Called only from UpdateQuestTraceDialog, after the dialog has been created.
            bool tempHasRedPoint = LoopQuestLogic.Instance().IsShowRedPoint((ushort)LoopQuestLogic.QUEST_DAILY);
            questTraceDialog.SetDailyQuestRedPointVisible(tempHasRedPoint);
        }

        /// <summary>
        /// InitTraceDisplay
        /// </summary>
        private void InitTraceDisplay()
        {
            // Parses the display types allowed on the trace panel as can-accept entries.
            try
            {
                // An empty setting leaves the set empty, so InitTracePanel tries again on its next
                // run.
                if (string.IsNullOrEmpty(GlobalStringData.QUEST_TRACE_DISPLAY))
                {
                    return;
                }

                // A bad entry stops parsing and is logged; earlier entries stay in the set.
                string[] tempArray = GlobalStringData.QUEST_TRACE_DISPLAY.Split(';');
                foreach (string sub in tempArray)
                {
                    int temp = int.Parse(sub);
                    _traceDisplayType.Add(temp);
                }
            }
            catch (Exception e)
            {
                Log.Error("QuestLogic.InitTraceDisplay " + e.Message);
            }
        }

        /// <summary>
        /// ClearTraceSortHelper
        /// </summary>
        private void ClearTraceSortHelper()
        {
            // Returns the helpers to the pool before clearing, so the rebuild reuses them.
            foreach (var item in questTraceSortHelperList)
            {
                SimplePool<QuestTraceSortHelper>.ToPool(item);
            }

            questTraceSortHelperList.Clear();
        }

        private void InitTraceWeight()
        {
            try
            {
                // The position in the list becomes the weight: for "3;1;5", type 3 maps to 0, type
                // 1 to 1 and type 5 to 2. A type listed twice keeps its later position.
                string[] tempArray = GlobalStringData.QUEST_SORT.Split(';');
                int temp = 0;
                for (int i = 0; i < tempArray.Length; ++i)
                {
                    temp = int.Parse(tempArray[i]);
                    _traceDisplayWeight[temp] = i;
                }
            }
            catch (Exception e)
            {
                Log.Error("QuestLogic.InitTraceWeight exception:" + e.Message);
            }
        }

        public int GetTraceWeight(int displayType)
        {
            // Weights are parsed lazily on first use.
            if (_traceDisplayWeight.Count == 0)
            {
                InitTraceWeight();
            }

            if (_traceDisplayWeight.ContainsKey(displayType))
            {
                return _traceDisplayWeight[displayType];
            }

            // Unlisted types get 1999, after every listed type.
            return 1999;
        }

        private void InitTracePanel()
        {
            // Full rebuild of both trace panels. It waits, with the dirty flag left set, until the
            // dialog is showing.
            if (questTraceDialog == null || !questTraceDialog.IsShow())
            {
                return;
            }

            // The flag is cleared before the rebuild, so flags set by calls inside the rebuild
            // schedule another rebuild.
            _needInitTracePanel = false;
            questTracePage.RemoveAllItem();
            ResetTracePanelInfo();

            // Weights and display types are loaded lazily; both stay empty after a parse failure
            // and are tried again next time.
            if (_traceDisplayWeight.Count == 0)
            {
                InitTraceWeight();
            }

            ClearTraceSortHelper();

            if (_traceDisplayType.Count == 0)
            {
                InitTraceDisplay();
            }

            // The held-type flags are recomputed from scratch each rebuild.
            for (int i = 0; i < _isDisplayTypeShowed.Length; ++i)
            {
                _isDisplayTypeShowed[i] = false;
            }
            questTraceSortHelperList.Clear();

            //显示任务
            Dictionary<ushort, QuestDataEx> AllQuest = WorldSingleton<QuestDataManager>.Instance().allQuestData;
            // Every held quest gets a sort entry; whether it is traced is decided later in
            // UpdateTraceInTracePanel.
            foreach (var pair in AllQuest)
            {
                QuestDataEx tempData = pair.Value;

                if (tempData == null)
                {
                    continue;
                }

                if (tempData.questTemplate == null)
                {
                    continue;
                }

                //_isDisplayTypeShowed不包含-1
                if (tempData.questTemplate.QuestDisplayType < _isDisplayTypeShowed.Length)
                {
                    // Marks the held quest's display type, so no can-accept template of that type
                    // is added.
                    _isDisplayTypeShowed[tempData.questTemplate.QuestDisplayType] = true;
                }

                QuestTraceSortHelper tempHelper = SimplePool<QuestTraceSortHelper>.FromPool();
                tempHelper.Assign(tempData);
                questTraceSortHelperList.Add(tempHelper);
            }

            // Can-accept templates and then daily goals join the same list, so one sort orders all
            // three kinds together.
            RefreshAcceptQuestTrace();

            //日常目标
            RefreshDailyGoalTrace();

            //是否需要排序
            questTraceSortHelperList.Sort();

            // Entries are added in ascending weight. Each add function checks panel capacity, so
            // when a panel is full the entries with the highest weight are the ones left out.
            foreach (QuestTraceSortHelper tempHelper in questTraceSortHelperList)
            {
                if (tempHelper == null)
                {
                    continue;
                }

                // type selects how param is resolved; type 0 (a helper assigned null) falls to the
                // default branch.
                switch (tempHelper.type)
                {
                    case QuestTraceSortHelper.TYPE_QUEST_INST:
                        QuestDataEx instData = WorldSingleton<QuestDataManager>.Instance().GetQuestData((ushort)tempHelper.param, true);
                        if (instData == null)
                        {
                            break;
                        }

                        UpdateTraceInTracePanel(instData);
                        break;
                    case QuestTraceSortHelper.TYPE_QUEST_TEMPLATE:
                        QuestTemplate tempTemplate = QuestTemplateData.Instance().GetQuestTemplate((ushort)tempHelper.param);
                        if (tempTemplate == null)
                        {
                            break;
                        }

                        OnTraceCanBeAccept(tempTemplate);
                        break;
                    case QuestTraceSortHelper.TYPE_DAILY_GOAL:
                        DailyGoalTemplate tempDailyTemplate = DailyGoalData.Instance().GetDailyGoalTemplate((ushort)tempHelper.param);
                        if (tempDailyTemplate == null)
                        {
                            break;
                        }
                        OnDailyGoalChange(tempDailyTemplate, false);
                        break;
                    default:
                        break;
                }
            }

            // Helpers go back to the pool once the entries are built.
            ClearTraceSortHelper();
        }

        private void RefreshDailyGoalTrace()
        {
            // Queues a sort entry for each daily goal that may currently be traced.
            Dictionary<ushort, DailyGoalTemplate> dailyGoalList = DailyGoalData.Instance().datasheet;
            foreach (var pair in dailyGoalList)
            {
                DailyGoalTemplate temp = pair.Value;

                // Stops the whole scan once panel 2 reports no room.
                if (!CanAddMoreTrace(TRACE_PANEL_2))
                {
                    return;
                }

                // The template lookup and display checks are in CanTraceDailyGoal.
                if (!CanTraceDailyGoal(temp))
                {
                    continue;
                }

                QuestTraceSortHelper tempHelper = SimplePool<QuestTraceSortHelper>.FromPool();
                tempHelper.Assign(temp);
                questTraceSortHelperList.Add(tempHelper);
            }
        }

        private bool CanTraceDailyGoal(DailyGoalTemplate data)
        {
            if (data == null)
            {
                return false;
            }

            // A goal is shown only when it is flagged for display and the player's level reaches
            // its target level.
            if (data.Display == 0)
            {
                return false;
            }

            if (data.TargetLevel > MainPlayer.Instance().GetLevel())
            {
                return false;
            }

            //挂机练功做特殊处理
            if (data.IsAuxBot())
            {
                // Auxiliary-bot goals skip the completion and window checks and always show.
                return true;
            }

            // Progress is counted per target type; a goal with count 5 stops showing once 5
            // completions are recorded.
            int targetComplete = WorldSingleton<DailyGoalDataManager>.Instance().GetCompleteCount(data.TargetType);
            if (targetComplete >= data.TargetCount)
            {
                return false;
            }

            // The goal's window must be open to the player.
            if (!ItemSourceLogic.IsSourceItemOpen(data.Window))
            {
                return false;
            }
            
            return true;
        }

        public void OnDailyGoalChange(ushort dailyGoalID, bool canTrace)
        {
            // true removes the goal's entry and schedules a full rebuild; false redraws the goal
            // in place through the replace path.
            if (canTrace)
            {
                DeleteDailyGoal(dailyGoalID);
                _needInitTracePanel = true;
            }
            else
            {
                // A missing template makes the overload below return without change.
                DailyGoalTemplate temp = DailyGoalData.Instance().GetDailyGoalTemplate(dailyGoalID);

                OnDailyGoalChange(temp, true);
            }
        }

        private void DeleteDailyGoal(ushort templateID)
        {
            //这里避免删除 跟任务id模板id冲突
            ushort deleteQuestID = (ushort)(DAILY_GOAL_START + templateID);
            // The entry key is DAILY_GOAL_START plus the template ID, for example 65400 + 12 =
            // 65412, which keeps goal keys apart from quest IDs. The ushort cast keeps the low 16
            // bits, so template IDs of 136 or more wrap below DAILY_GOAL_START.
            if (questTracePage != null)
            {
                _needInitTracePanel = true;
                questTracePage.RemoveItemByUserData(TRACE_PANEL_2, deleteQuestID);
            }
        }

        /// <summary>
        /// 增加日常目标
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="replace"></param>
        private void OnDailyGoalChange(DailyGoalTemplate temp, bool replace)
        {
            // Adds or refreshes one daily goal entry on panel 2, keyed by DAILY_GOAL_START plus
            // its target ID.
            if (questTracePage == null)
            {
                return;
            }

            if(temp == null)
            {
                return;
            }

            // A new entry needs free capacity; replacing skips the check.
            if (!replace && !CanAddMoreTrace(TRACE_PANEL_2))
            {
                return;
            }

            QuestTraceItemData tempData = SimplePool<QuestTraceItemData>.FromPool();
            // Same offset as DeleteDailyGoal, so both address the same entry; OnClickQuestTrace
            // subtracts it again.
            tempData.questID = (ushort)(DAILY_GOAL_START + temp.TargetID);
            tempData.questTitle = GlobalStringData.QUEST_TRACE_DAILY_GOAL;

            int targetCompCount = WorldSingleton<DailyGoalDataManager>.Instance().GetCompleteCount(temp.TargetType);

            string showContent = string.Empty;
            // Auxiliary-bot goals show only their name, without counts.
            if (temp.IsAuxBot())
            {
                showContent = temp.TargetName;
            }
            else
            {
                showContent = string.Format(GlobalStringData.QUEST_TRACE_TARGET,
                    temp.TargetName,
                    targetCompCount,
                    temp.TargetCount);
            }

            tempData.questTarget = showContent;

            // Counts only entries that are actually added, not in-place updates.
            bool moveDone = false;

            if (replace)
            {
                // In replace mode, an entry missing from the panel is added instead, which uses a
                // slot.
                int index = questTracePage.GetItemIndexByUserData(TRACE_PANEL_2, tempData.questID);
                if (index != -1)
                {
                    questTracePage.UpdateItemAt(TRACE_PANEL_2, index, tempData);
                }
                else
                {
                    moveDone = true;
                    questTracePage.AddTraceItem(TRACE_PANEL_2, tempData);
                }
            }
            else
            {
                moveDone = true;
                questTracePage.AddTraceItem(TRACE_PANEL_2, tempData);
            }

            // Keeps panel 2's count in step with its added entries.
            if (moveDone)
            {
                IncreaseTraceShowCount(TRACE_PANEL_2);
            }
        }

        /// <summary>
        /// 增加可领取的任务
        /// </summary>
        private void RefreshAcceptQuestTrace()
        {
            //刷新可领取任务
            if (WorldSingleton<QuestDataManager>.Instance().GetNeedRefreshAcceptData())
            {
                // Refreshes the stale can-accept list before reading it.
                WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();
            }

            List<QuestTemplate> tempCanAcceptData = WorldSingleton<QuestDataManager>.Instance().GetCanAcceptData();
            // Only templates whose display type is on the trace list pass, and only types that
            // have no held quest.
            foreach (QuestTemplate temp in tempCanAcceptData)
            {
                if (temp == null)
                {
                    continue;
                }

                //只显示日常和循环
                if (!_traceDisplayType.Contains(temp.QuestDisplayType))
                {
                    continue;
                }

                //同时间类型只放入一个
                if (_isDisplayTypeShowed[temp.QuestDisplayType])
                {
                    continue;
                }

                QuestTraceSortHelper tempHelper = SimplePool<QuestTraceSortHelper>.FromPool();
                tempHelper.Assign(temp);
                questTraceSortHelperList.Add(tempHelper);
            }
        }

        /// <summary>
        /// 比较两个任务的优先级
        /// </summary>
        /// <returns> 1==》任务1优先  -1==》任务2优先  0==》任务相同优先级</returns>
        private int CompareQuestPriorty(QuestDataEx q1, QuestDataEx q2)
        {
            float q1Weight = GetTraceDisplayTypeWeight(q1.questTemplate.QuestDisplayType);
            float q2Weight = GetTraceDisplayTypeWeight(q2.questTemplate.QuestDisplayType);

            float result = q1Weight - q2Weight;
            int ret = result > 0 ? 1 : (result < 0 ? -1 : 0);
            return ret;
        }

        /// <summary>
        /// 比较两个任务的优先级
        /// </summary>
        /// <returns> 1==》任务1优先  -1==》任务2优先  0==》任务相同优先级</returns>
        private int CompareQuestPriorty(QuestTemplate q1, QuestTemplate q2)
        {
            float q1Weight = GetTraceDisplayTypeWeight(q1.QuestDisplayType);
            float q2Weight = GetTraceDisplayTypeWeight(q2.QuestDisplayType);

            float result = q1Weight - q2Weight;
            int ret = result > 0 ? 1 : (result < 0 ? -1 : 0);
            return ret;
        }

        //暂时处理 跟随导致的优先级变化问题
        private float GetTraceDisplayTypeWeight(ushort displayType)
        {
            switch (displayType)
            {
                case (ushort)EQuestDisplayType.QUEST_FACTION_LOOP:
                case (ushort)EQuestDisplayType.QUEST_WEAK_FACTION:
                    return (float)EQuestDisplayType.QUEST_MAIN + 0.1f;
            }

            return (float)displayType;
        }

        /// <summary>
        /// 刷新追踪界面
        /// </summary>
        /// <param name="quest">为空时更新整个界面</param>
        private void UpdateTraceInTracePanel(QuestDataEx quest)
        {
            // Adds, updates or removes one held quest's entry according to its tracing flag. It
            // does nothing while the trace dialog is hidden.
            if (questTraceDialog == null || !questTraceDialog.IsShow())
            {
                return;
            }

            // A null quest changes nothing.
            if (quest == null)
            {
                return;
            }

            QuestTemplate tempTemplate = quest.questTemplate;
            if (tempTemplate == null)
            {
                return;
            }

            // The panel comes from the template's display type through the panel type lists.
            int panelIndex = GetTracePanelIndex(tempTemplate);
            //需要匹配的类型
            int needMatchType = GetTraceMatchType(tempTemplate);

            // Traced quests get a titled entry with progress and transfer button; an existing
            // entry is updated in place.
            if (quest.tracing)
            {
                QuestTraceItemData tempData = SimplePool<QuestTraceItemData>.FromPool();
                tempData.questID = quest.quest_id;
                string tempTitle = string.Format(GlobalStringData.QUEST_TRACE_TITLE, GlobalStringData.QUEST_DISPLAY_TYPE[tempTemplate.QuestDisplayType], tempTemplate.QuestName);
                tempData.questTitle = tempTitle;
                tempData.questTarget = GetQuestConditionText(quest);
                tempData.showTransferButton = CanShowQuestTransferButton(quest.quest_id);

                // Entries are keyed by quest ID within their panel.
                int index = questTracePage.GetItemIndexByUserData(panelIndex, quest.quest_id);
                if (index != -1)
                {
                    questTracePage.UpdateItemAt(panelIndex, index, tempData);
                }
                else
                {
                    // A new entry is dropped silently when the panel is full; the next rebuild may
                    // add it if space frees up.
                    if (!CanAddMoreTrace(panelIndex))
                    {
                        //这里就不可以跟踪了
                        return;
                    }

                    IncreaseTraceShowCount(panelIndex);
                    questTracePage.AddTraceItem(panelIndex, tempData);
                }
            }
            else
            {
                // An untraced quest loses its entry; if one was shown, the count drops and a
                // rebuild is flagged so another entry can take the slot.
                int index = questTracePage.GetItemIndexByUserData(panelIndex, quest.quest_id);
                if (index != -1)
                {
                    DecreaseTraceShowCount(panelIndex);

                    // DecreaseTraceShowCount has already set this flag; setting it again changes
                    // nothing.
                    _needInitTracePanel = true;
                }

                questTracePage.RemoveItemByUserData(panelIndex, quest.quest_id);
            }
        }

        public int GetTracePanelIndex(QuestTemplate quest)
        {
            // A null template maps to the first panel.
            if (quest == null)
            {
                return 0;
            }

            // The first panel whose type list holds the display type wins; no match logs an error
            // and falls back to panel 0.
            for (int i = 0; i < TRACE_PANEL_COUNT; ++i)
            {
                if (tracePanelInfoArray[i].IsFitType(quest.QuestDisplayType))
                {
                    return i;
                }
            }

            Log.Error("QuestLogic.GetQuestShowPanel not fit type:" + quest.QuestDisplayType);
            return 0;
        }

        /// <summary>
        /// 刷新追踪界面，增加Can Acccept 按钮
        /// </summary>
        /// <param name="quest"></param>
        private void OnTraceCanBeAccept(QuestTemplate quest)
        {
            if (questTraceDialog == null || !questTraceDialog.IsShow())
            {
                return;
            }

            // A can-accept entry is keyed by its template ID and titled with the can-accept label.
            QuestTraceItemData tempData = SimplePool<QuestTraceItemData>.FromPool();
            tempData.questID = quest.QuestTemplateID;
            string tempTitle = string.Format(GlobalStringData.QUEST_TRACE_TITLE, GlobalStringData.QUEST_CAN_ACCEPT, quest.QuestName);
            tempData.questTitle = tempTitle;
            tempData.questTarget = GetQuestConditionTextByTemplate(quest);

            int panelIndex = GetTracePanelIndex(quest);
            // Updated in place if present; otherwise added when the panel has room, in the same
            // way as held quests.
            int index = questTracePage.GetItemIndexByUserData(panelIndex, quest.QuestTemplateID);
            if (index != -1)
            {
                questTracePage.UpdateItemAt(panelIndex, index, tempData);
            }
            else
            {
                if (!CanAddMoreTrace(panelIndex))
                {
                    //这里就不可以跟踪了
                    return;
                }

                IncreaseTraceShowCount(panelIndex);
                questTracePage.AddTraceItem(panelIndex, tempData);
            }
        }

        /// <summary>
        /// 获取任务的显示类型
        /// </summary>
        private int GetTraceMatchType(QuestTemplate quest)
        {
            if (quest == null)
            {
                return TRACE_MATCH_NONE;
            }

            if (quest.IsFaction())
            {
                //阵营相关的显示类型
                //匹配阵营类型
                return TRACE_MATCH_FACTION;
            }

            switch (quest.QuestDisplayType)
            {
                case (ushort)EQuestDisplayType.QUEST_TRACE_DAILYGOAL:
                    return TRACE_MATCH_DAILY_GOAL;
                case (ushort)EQuestDisplayType.QUEST_LOOP:
                    return TRACE_MATCH_LOOP;
                default:
                    return TRACE_MATCH_NONE;
            }
        }

        /// <summary>
        /// 追踪面板上点击和每日目标界面的跳转
        /// </summary>
        /// <param name="questID"></param>
        public void OnClickQuestTrace(ushort questID)
        {
            // Keys below DAILY_GOAL_START are quest IDs; keys at or above it are daily goals
            // offset by that start.
            if (questID < DAILY_GOAL_START)
            {
                QuestTemplate tempQuest = QuestTemplateData.Instance().GetQuestTemplate(questID);
                // A missing template resolves to panel 0.
                int panelIndex = GetTracePanelIndex(tempQuest);

                //0循环任务 1日常任务
                if (panelIndex == 0)
                {
                    // Clicking in one panel clears the selection in the other, so only one entry
                    // appears selected.
                    ResetCurSelectItem(TRACE_PANEL_2);
                }
                else
                {
                    ResetCurSelectItem(TRACE_PANEL_1);
                }

                GotoQuestConditionOrSubmit(questID);
            }
            else
            {
                ResetCurSelectItem(TRACE_PANEL_1);

                // Cancels any pending goto retry, so the player is not pulled back to a quest
                // after opening a goal window.
                pendingGotoQuestID = 0;

                // For example, key 65412 maps back to daily goal 12, whose window is then opened.
                ushort dailyGoalID = (ushort)(questID - DAILY_GOAL_START);
                DailyGoalTemplate temp = DailyGoalData.Instance().GetDailyGoalTemplate(dailyGoalID);
                if (temp != null)
                {
                    MainUILogic.Instance().OpenDialog(temp.Window);
                }
            }
        }

        /// <summary>
        /// ResetCurSelectItem
        /// </summary>
        /// <param name="panel"></param>
        private void ResetCurSelectItem(int panel)
        {
            if (questTracePage == null)
            {
                return;
            }

            questTracePage.ResetCurSelectItem(panel);
        }

        /// <summary>
        /// UpdateTraceInTracePanel
        /// </summary>
        private void UpdateTraceInTracePanel()
        {
            TELNERIO.Proto.C2SS_Quest.NotifyUpdateQuestTarce msg = new NotifyUpdateQuestTarce();
            msg.traces = new List<QuestTraceData>();
            Dictionary<ushort, QuestDataEx> AllQuest = WorldSingleton<QuestDataManager>.Instance().allQuestData;
            foreach (var pair in AllQuest)
            {
                QuestDataEx tempData = pair.Value;

                QuestTraceData tempquestData = new QuestTraceData();
                tempquestData.quest_id = tempData.quest_id;

                msg.traces.Add(tempquestData);
            }
        }

        /// <summary>
        /// 删除指定的任务跟踪
        /// </summary>
        /// <param name="questID"></param>
        private void DeleteQuestTraceItem(ushort questID)
        {
            // Removes a quest's entry from its panel; the panel comes from the template, so a
            // missing template removes nothing.
            QuestTemplate template = QuestTemplateData.Instance().GetQuestTemplate(questID);
            if (template == null)
            {
                return;
            }

            int panelIndex = GetTracePanelIndex(template);
            int index = questTracePage.GetItemIndexByUserData(panelIndex, questID);
            if (index != -1)
            {
                DecreaseTraceShowCount(panelIndex);

                _needInitTracePanel = true;

                questTracePage.RemoveItemByUserData(panelIndex, questID);
            }
        }

        /// <summary>
        /// InitTracePanelInfo
        /// </summary>
        private void InitTracePanelInfo()
        {
            // Panel type lists and capacities come from global data; SetDisplayType ignores calls
            // after the first successful parse.
            tracePanelInfoArray[0].SetDisplayType(GlobalStringData.QUEST_TRACEPANEL_DISPLAY1);
            tracePanelInfoArray[0].SetMaxShowCount(GlobalValueData.TRACEPANEL_SHOWCOUNT1);

            tracePanelInfoArray[1].SetDisplayType(GlobalStringData.QUEST_TRACEPANEL_DISPLAY2);
            tracePanelInfoArray[1].SetMaxShowCount(GlobalValueData.TRACEPANEL_SHOWCOUNT2);
        }

        private TracePanelInfo GetTracePanelByIndex(int index)
        {
            // Only the upper bound is checked.
            if (index >= tracePanelInfoArray.Length)
            {
                return null;
            }

            return tracePanelInfoArray[index];
        }

        /// <summary>
        /// IncreaseTraceShowCount
        /// </summary>
        /// <param name="index"></param>
        public void IncreaseTraceShowCount(int index)
        {
            var panel = GetTracePanelByIndex(index);
            if (panel == null)
            {
                return;
            }

            // Called right before or after each new AddTraceItem, so the count follows the items
            // added.
            panel.curShowCount++;
        }

        /// <summary>
        /// DecreaseTraceShowCount
        /// </summary>
        /// <param name="index"></param>
        public void DecreaseTraceShowCount(int index)
        {
            var panel = GetTracePanelByIndex(index);
            if (panel == null)
            {
                return;
            }

            // Lowering the count frees a slot; a rebuild is flagged so the slot can be refilled in
            // weight order.
            panel.curShowCount--;

            _needInitTracePanel = true;
        }

        /// <summary>
        /// ResetTracePanel
        /// </summary>
        private void ResetTracePanelInfo()
        {
            // Called at the start of each rebuild, before any entry is added.
            foreach (var item in tracePanelInfoArray)
            {
                item.curShowCount = 0;
            }
        }

        /// <summary>
        /// CanAddMoreTrace
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool CanAddMoreTrace(int index)
        {
            var panel = GetTracePanelByIndex(index);
            if (panel == null)
            {
                return false;
            }

            // An out-of-range panel index reports no room.
            return panel.CanAddMore();
        }

        public void ShowInvite(bool show)
        {
            // The flag is cached first, so the state survives recreation of the trace dialog.
            isShowInviteWindow = show;
            if (null != questTraceDialog)
            {
                questTraceDialog.ShowInvite(show);
            }
        }
        
        public void ShowInviteList(bool show)
        {
            // Same caching for the invite list flag; ShowInviteAndInvitiList reapplies it.
            isHideInviteAndInviteList = show;
            if (null != questTraceDialog)
            {
                questTraceDialog.ShowInviteList(show);
            }
        }
    }
}
