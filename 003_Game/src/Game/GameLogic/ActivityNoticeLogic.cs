/*
 * Drives the row of activity notice buttons on the main UI panel. Notice IDs 1 to 13 each get an
 * ActivityNoticeCore subclass, built once in Init and stored in an array indexed by ID. Each
 * subclass decides whether its button shows, whether it carries a red point or effect, and which
 * dialog a click opens. ActivityNoticeLogic loads the panel asset, creates the dialog when loading
 * completes, and rebuilds or patches the dialog's items from the cores' answers. Changes only set
 * flags, and Update consumes them once per frame: it recomputes the main red point and, on
 * request, notice 1's own red point.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.UI;
using Data;
using System;
using Engine.Pool;
using Engine;

namespace Game.GameLogic
{
    /// <summary>
    /// Base behaviour for one notice button. It loads its template by ID at construction and gates
    /// its button on level and quests. It shows no red point and answers a click with a generic
    /// system message. A null template, meaning the ID is missing from the notice data, makes the
    /// button never show.
    /// </summary>
    public class ActivityNoticeCore
    {
        protected int _noticeID = 0;

        protected ActivityNoticeTemplate _template = null;

        /// <summary>
        /// While set, the icons are blanked and the red point and effect are suppressed, but the
        /// button's item stays in the dialog. It is set through
        /// ActivityNoticeLogic.SetSystemButtonHide.
        /// </summary>
        bool _hiding = false;

        public ActivityNoticeCore(int id)
        {
            _noticeID = id;
            _template = ActivityNoticeData.Instance().GetActivityNotice(_noticeID);
        }

        public virtual bool IsShowRedPoint()
        {
            return false;
        }

        /// <summary>
        /// Fills a pooled item for the dialog. With no template, the item is left as it came from
        /// the pool, not even its noticeID set. When hiding, both icons become empty strings and
        /// the red point and effect are off. Otherwise the template's ResourceName and Icon are
        /// used, and the virtual red-point and effect checks decide the rest, so subclass overrides
        /// take effect here.
        /// </summary>
        public void UpdateActiviyNoticeButtonData(ActivityNoticeItemData data)
        {
            if (_template == null)
            {
                return;
            }

            data.noticeID = _noticeID;
            if (_hiding)
            {
                data.normalIcon = string.Empty;
                data.hoverIcon = string.Empty;
                data.showRedPoint = false;
                data.showFX = false;
            }
            else
            {
                data.normalIcon = _template.ResourceName;
                data.hoverIcon = _template.Icon;
                data.showRedPoint = IsShowRedPoint();
                data.showFX = IsShowFX();
            }
        }

        public virtual bool IsShowFX()
        {
            if (_template == null)
            {
                return false;
            }
            return _template.IsFX;
        }

        /// <summary>
        /// Gating runs in order: the template must exist, the main player's level must be at least
        /// ActiveLevel, then the quest list decides. An empty list shows the button; otherwise
        /// finishing any one listed quest is enough. Example: ActiveLevel 20 at player level 19
        /// hides it whatever the quests. At level 20 with quests 101 and 102 and only 102 finished,
        /// it shows.
        /// </summary>
        public virtual bool IsShowButton()
        {
            if (_template == null)
            {
                return false;
            }

            if (_template.ActiveLevel > World.AoI.MainPlayer.Instance().GetLevel())
            {
                return false;
            }

            // The quest ID list is split out of the template on first use. IsSplit stops the split
            // from repeating on every call.
            if (!_template.IsSplit)
            {
                _template.SplitActiveQuestID();
            }

            if (_template.QuestIDList.Count == 0)
            {
                return true;
            }

            foreach (var item in _template.QuestIDList)
            {
                if (World.WorldSingleton<World.QuestDataManager>.Instance().IsQuestFinish(item))
                {
                    return true;
                }
            }

            return false;
        }

        public void SetHiding(bool hiding)
        {
            if (_hiding == hiding)
            {
                return;
            }
            _hiding = hiding;
        }

        public bool GetHiding()
        {
            return _hiding;
        }

        /// <summary>
        /// Clicks on notices whose subclass does not override this show a fixed system info
        /// message.
        /// </summary>
        public virtual void OnTriggerClick()
        {
            SystemInfoManager.Instance().ShowSystemInfo(18, null, null, null);
        }
    }
    
    /// <summary>
    /// Notice 1. Its red point is cached in _showRedPoint and recomputed only by RefreshRedPoint.
    /// ActivityNoticeLogic calls that at Init and from Update after RefreshActivityRedPoint.
    /// </summary>
    public class ActivityNotice_Activity : ActivityNoticeCore
    {
        bool _showRedPoint = false;

        /// <summary>
        /// Buffer handed to ActivityLogic.GetActivityOfActivityType on each free-activity check,
        /// instead of a new list per refresh.
        /// </summary>
        List<ActivityTemplate> _activityList = new List<ActivityTemplate>();

        public ActivityNotice_Activity(int id)
            : base(id) { }

        public override bool IsShowRedPoint()
        {
            return _showRedPoint;
        }

        /// <summary>
        /// The red point is the OR of three sources: a normal activity with free runs left, the
        /// liveness red point, and the yesterday-award red point. The notice button is re-sent to
        /// the dialog only when the combined value changes or forece is true. The three tab red
        /// points in the activity dialog are pushed on every call. Example: liveness true and the
        /// others false gives true; if _showRedPoint was already true, the button is only updated
        /// when forced.
        /// </summary>
        public void RefreshRedPoint(bool forece = false)
        {
            bool newShow = false;
            bool isNormFree = IsHaveNormActivityFree();
            bool isShowLivenessRedPoint = LivenessLogic.Instance().IsShowRedPoint();
            bool isShowMoonCard = GameLevel_YesterdayAward.Instance().IsShowRedPoint();
            newShow = isNormFree || isShowLivenessRedPoint || isShowMoonCard;
            if (newShow != _showRedPoint || forece)
            {
                _showRedPoint = newShow;
                ActivityNoticeLogic.Instance().UpdateOneNoticeButton(this._noticeID);
            }

            //! 更新界面的红点
            ActivityLogic.Instance().ShowTabRedPoint((int)ActivityInterfaceEditor.ActivityTab.LivenessTabContent, isShowLivenessRedPoint);
            ActivityLogic.Instance().ShowTabRedPoint((int)ActivityInterfaceEditor.ActivityTab.ActivityTabContent, isNormFree);
            ActivityLogic.Instance().ShowTabRedPoint((int)ActivityInterfaceEditor.ActivityTab.MoonCardTabContent, isShowMoonCard);
        }

        /// <summary>
        /// Returns true at the first non-null activity with free entries left, taken as maxCount
        /// minus curCount for its MapID. Example: max 3 and cur 1 leaves 2 and returns true; max 3
        /// and cur 3 moves on. An empty list returns false.
        /// </summary>
        bool IsHaveNormActivityFree()
        {
            ActivityLogic.Instance().GetActivityOfActivityType(_activityList);
            int curCount, maxCount;
            foreach (var data in _activityList)
            {
                if (null == data)
                {
                    continue;
                }
                ActivityLogic.Instance().GetFreeActivityCount(data.MapID, out maxCount, out curCount);
                if (maxCount - curCount > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A click opens the activity dialog on the liveness tab rather than the activity tab.
        /// </summary>
        public override void OnTriggerClick()
        {
            ActivityLogic.Instance().OpenActivityDialog((int)ActivityInterfaceEditor.ActivityTab.LivenessTabContent);
        }
    }
    
    public class ActivityNotice_FirstPay : ActivityNoticeCore
    {
        public ActivityNotice_FirstPay(int id)
            : base(id) { }

        public override void OnTriggerClick()
        {
            FirstPayLogic.Instance().OpenFirstPayDialog();
        }

        /// <summary>
        /// Adds two hides on top of the base gating: once the main player has received the
        /// first-pay gift, and whenever the GameConfig flag checked here is on.
        /// </summary>
        public override bool IsShowButton()
        {
            if (!base.IsShowButton())
            {
                return false;
            }
            if (World.AoI.MainPlayer.Instance().HasGetFirstPayGift())
            {
                return false;
            }
            if (GameConfig.REVIEW)
            {
                return false;
            }
            return true;
        }
    }

    public class ActivityNotice_Pay : ActivityNoticeCore
    {
        public ActivityNotice_Pay(int id)
            : base(id) { }

        public override void OnTriggerClick()
        {
            WelfareLogic.Instance().OpenWelfareDialog();
        }

        /// <summary>
        /// Base gating plus the same GameConfig flag check as the first-pay notice; the click opens
        /// the welfare dialog.
        /// </summary>
        public override bool IsShowButton()
        {
            if (!base.IsShowButton())
            {
                return false;
            }

            if (GameConfig.REVIEW)
            {
                return false;
            }

            return true;
        }
    }

    public class ActivityNotice_TreasureHunt : ActivityNoticeCore
    {
        public ActivityNotice_TreasureHunt(int id)
            :base(id) { }

        /// <summary>
        /// Shows only when the base gating passes and TreasureHuntLogic reports the activity open.
        /// The red point is left entirely to TreasureHuntLogic.
        /// </summary>
        public override bool IsShowButton()
        {
            return base.IsShowButton() && TreasureHuntLogic.Instance().IsShowActivityOpen;
        }

        public override bool IsShowRedPoint()
        {
            return TreasureHuntLogic.Instance().IsShowRedPoint();
        }

        public override void OnTriggerClick()
        {
            TreasureHuntLogic.Instance().OpenTreasureHuntDialog();
        }
    }

    public class ActivityNotice_Mall : ActivityNoticeCore
    {
        public ActivityNotice_Mall(int id)
            :base(id) { }

        public override void OnTriggerClick()
        {
            MallLogic.Instance().OpenMallDialog();
        }
    }

    public class ActivityNotice_GameLevel : ActivityNoticeCore
    {
        public ActivityNotice_GameLevel(int id)
            :base(id) { }

        /// <summary>
        /// Red point comes from the main game-level red point in GameLevelLogic.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            return GameLevelLogic.Instance().GetMainGameLevelRedPoint();
        }

        public override void OnTriggerClick()
        {
            GameLevelLogic.Instance().OpenGameLevelDialog();
        }
    }

    public class ActivityNotice_Exchange : ActivityNoticeCore
    {
        public ActivityNotice_Exchange(int id)
            :base(id) { }

        /// <summary>
        /// Red point comes from ExchangeLogic.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            return ExchangeLogic.Instance().GetExchanegRedPoint();
        }

        public override void OnTriggerClick()
        {
            ExchangeLogic.Instance().OpenExchangeDialog();
        }
    }

    public class ActivityNotice_WebActivity : ActivityNoticeCore
    {
        public ActivityNotice_WebActivity(int id)
            :base(id) { }

        public override void OnTriggerClick()
        {
            WebActivityLogic.Instance().OpenWebActivityDialog();
        }

        /// <summary>
        /// Hidden when the world's web activity manager holds no activities, even if level and
        /// quest gating pass.
        /// </summary>
        public override bool IsShowButton()
        {
            if (!base.IsShowButton())
            {
                return false;
            }

            if (World.WorldSingleton<World.WebActivityManager>.Instance().AllWebActivities.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The effect comes from WebActivityLogic, so the template's IsFX is not used for this
        /// notice.
        /// </summary>
        public override bool IsShowFX()
        {
            return WebActivityLogic.Instance().GetShowFX();
        }

        public override bool IsShowRedPoint()
        {
            return WebActivityLogic.Instance().IsShowRedPoint();
        }
        
    }

    public class ActivityNotice_Welfare : ActivityNoticeCore
    {
        public ActivityNotice_Welfare(int id) : base(id) { }

        public override void OnTriggerClick()
        {
            WelfareLogic.Instance().OpenWelfareDialog();
        }

        /// <summary>
        /// Red point comes from WelfareLogic's main red point.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            return WelfareLogic.Instance().GetMainRedPoint();
        }
    }

    public class ActivityNotice_BlackMarket : ActivityNoticeCore
    {
        public ActivityNotice_BlackMarket(int id)
            : base(id) { }

        public override void OnTriggerClick()
        {
           RandomShopLogic.Instance().OpenRandomShopDialog((int)ERandomShopType.BlackMarket);
        }

        /// <summary>
        /// Besides the base gating, the world activity with fixed ID 18 must be open.
        /// </summary>
        public override bool IsShowButton()
        {
            if (!base.IsShowButton())
            {
                return false;
            }

            return World.WorldSingleton<World.WorldActivityManager>.Instance().IsOpenWorldActivity(18);
        }
    }

    public class ActivityNotice_WeekGift : ActivityNoticeCore
    {
        /// <summary>
        /// Passes the template's ActiveLevel to WeekGiftLogic at construction, so the auto-open
        /// level matches this button's level gate. It is skipped when the template is missing.
        /// </summary>
        public ActivityNotice_WeekGift(int id)
            : base(id) 
        {
            if (_template != null)
            {
                WeekGiftLogic.Instance().SetAutoOpenWeekGiftLevel(_template.ActiveLevel);
            }
        }

        /// <summary>
        /// The two checks are independent. When login welfare and the time scroll are both open, a
        /// single click opens both dialogs.
        /// </summary>
        public override void OnTriggerClick()
        {
            if (WelfareLogic.Instance().IsOpenLogin())
            {
                WeekGiftLogic.Instance().OpenWeekGiftDialog();
            }

            if (TimeScrollLogic.Instance().IsOpenTimeScroll())
            {
                TimeScrollLogic.Instance().OpenTimeScrollDialog();
            }
        }

        /// <summary>
        /// The red point only reflects the time scroll; with the time scroll closed there is none.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            if (TimeScrollLogic.Instance().IsOpenTimeScroll())
            {
                return TimeScrollLogic.Instance().GetRefreshRedPoint();
            }

            return false;
        }

        /// <summary>
        /// Base gating applies first. After that an open time scroll always shows the button;
        /// otherwise WeekGiftLogic decides.
        /// </summary>
        public override bool IsShowButton()
        {
            if (!base.IsShowButton())
            {
                return false;
            }

            if (TimeScrollLogic.Instance().IsOpenTimeScroll())
            {
                return true;
            }

            return WeekGiftLogic.Instance().IsShowWeekGiftNotice();
        }
    }
    
    public class ActivityNotice_GameContent : ActivityNoticeCore
    {
        public ActivityNotice_GameContent(int id)
            : base(id) { }

        public override void OnTriggerClick()
        {
            GameContentLogic.Instance().OpenGameContentDialog();
        }
    }

    public class ActivityNotice_Boss : ActivityNoticeCore
    {
        public ActivityNotice_Boss(int id)
            : base(id) { }

        public override void OnTriggerClick()
        {
            BossLogic.Instance().OpenBossDialog();
        }
    }
    
    public class ActivityNotice_BillboardActivity : ActivityNoticeCore
    {
        public ActivityNotice_BillboardActivity(int id)
            : base(id) { }

        public override void OnTriggerClick()
        {
            BillboardActivityLogic.Instance().OpenActivityDialog();
        }
        
        /// <summary>
        /// Besides the base gating, the billboard activity manager must report an activity.
        /// </summary>
        public override bool IsShowButton()
        {
            if (!base.IsShowButton())
            {
                return false;
            }

            return World.WorldSingleton<World.BillboardActivityManager>.Instance().HasActivity();
        }
    }

    /// <summary>
    /// Singleton that owns the notice cores and the notice dialog. Notice IDs index _noticecores
    /// directly, so IDs at or above NOTICE_COUNT are rejected before indexing in most entry points.
    /// </summary>
    public class ActivityNoticeLogic : LogicBase
    {
        public const int NOTICE_ACTIVITY        = 1;
        public const int NOTICE_FIRSTPAY        = 2;
        public const int NOTICE_GIFT            = 3;
        public const int NOTICE_TREASUREHUNT    = 4;
        public const int NOTICE_MALL            = 5;
        public const int NOTICE_GAMELEVEL       = 6;
        public const int NOTICE_EXCHANGE        = 7;
        public const int NOTICE_BLACK_MARKET    = 8;
        public const int NOTICE_WEACTIVITY      = 9;
        public const int NOTICE_WEEK_GIFT       = 10;
        public const int NOTICE_GAME_CONTENT    = 11;
        public const int NOTICE_BOSS            = 12;
        public const int NOTICE_BILLBOARD_ACTIVITY = 13;

        /// <summary>
        /// Length of _noticecores: one more than the highest ID, so an ID can be used as the index.
        /// </summary>
        public const int NOTICE_COUNT           = 14;

        /// <summary>
        /// Buttons that world activities refresh, by the notice they show on.
        /// </summary>
        public enum ENoticeIconIndex
        {
            MoonZone = NOTICE_ACTIVITY,
        }


        private static ActivityNoticeLogic _instance = null;

        /// <summary>
        /// Asks Update to recompute notice 1's red point on the next frame. Several requests within
        /// one frame collapse into a single refresh.
        /// </summary>
        bool _request = false;

        /// <summary>
        /// Typed reference to the core in slot NOTICE_ACTIVITY, so RefreshRedPoint can be called
        /// without a cast.
        /// </summary>
        ActivityNotice_Activity notice_Normal = null;                 // 1
        /// <summary>
        /// _ifShowRedPoint caches the main red point so the dialog is only touched when it changes.
        /// _changed marks that button data changed and the main red point needs recomputing.
        /// </summary>
        bool _ifShowRedPoint = false;
        bool _changed = false;

        ActivityNoticeCore[] _noticecores = new ActivityNoticeCore[NOTICE_COUNT];
        
        /// <summary>
        /// Null until the panel asset finishes loading, and null again after the dialog disposes.
        /// Most methods below return early while it is null.
        /// </summary>
        ActivityNoticeDialog m_ActivityNoticeDialog = null;
      
        public ActivityNoticeLogic()
        { }

        public static ActivityNoticeLogic Instance()
        {
            if (null == _instance)
            {
                _instance = new ActivityNoticeLogic();
            }

            return _instance;
        }

        /// <summary>
        /// Starts loading the main UI panel; its progress callback creates the dialog. The cores
        /// are built only when slot NOTICE_ACTIVITY is empty, so a repeated Init keeps the existing
        /// instances. The forced RefreshRedPoint runs at once. If the dialog does not exist yet,
        /// UpdateOneNoticeButton returns early, and the cached red point is picked up when
        /// UpdateAllNoticeButton runs after the dialog is created.
        /// </summary>
        public override void Init()
        {
            base.Init();
            UIAssets.LoadUIPanel("MainUIPanel.dat", OnProgress);

            if (null == _noticecores[NOTICE_ACTIVITY])
            {
                _noticecores[0] = new ActivityNoticeCore(NOTICE_ACTIVITY);

                _noticecores[NOTICE_ACTIVITY] = notice_Normal = new ActivityNotice_Activity(NOTICE_ACTIVITY);   //! 组队队活动面板
                _noticecores[NOTICE_FIRSTPAY] = new ActivityNotice_FirstPay(NOTICE_FIRSTPAY);               //! 首冲面板
                _noticecores[NOTICE_BLACK_MARKET] = new ActivityNotice_BlackMarket(NOTICE_BLACK_MARKET);    //! 黑市面板
                _noticecores[NOTICE_MALL] = new ActivityNotice_Mall(NOTICE_MALL);                           //! 商城面板
                _noticecores[NOTICE_GAMELEVEL] = new ActivityNotice_GameLevel(NOTICE_GAMELEVEL);            //! 副本面板
                _noticecores[NOTICE_EXCHANGE] = new ActivityNotice_Exchange(NOTICE_EXCHANGE);               //! 兑换面板
                _noticecores[NOTICE_TREASUREHUNT] = new ActivityNotice_TreasureHunt(NOTICE_TREASUREHUNT);   //! 寻宝面板
                _noticecores[NOTICE_GIFT] = new ActivityNotice_Welfare(NOTICE_GIFT);                        //! 福利面板
                _noticecores[NOTICE_WEACTIVITY] = new ActivityNotice_WebActivity(NOTICE_WEACTIVITY);        //! 限时活动面板
                _noticecores[NOTICE_WEEK_GIFT] = new ActivityNotice_WeekGift(NOTICE_WEEK_GIFT);             //! 限时领取面板
                _noticecores[NOTICE_GAME_CONTENT] = new ActivityNotice_GameContent(NOTICE_GAME_CONTENT);    //! 玩法推荐
                _noticecores[NOTICE_BOSS] = new ActivityNotice_Boss(NOTICE_BOSS);                           //! 世界BOSS
                _noticecores[NOTICE_BILLBOARD_ACTIVITY] = new ActivityNotice_BillboardActivity(NOTICE_BILLBOARD_ACTIVITY);                           //! 排行榜活动
            }

            notice_Normal.RefreshRedPoint(true);
        }

        /// <summary>
        /// Hides the notice bar. The cores and the dialog reference are kept.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            ForceTriggerShowNotice(false);
        }
    
        /// <summary>
        /// The main red point is recomputed at most once per frame after button updates, and notice
        /// 1's refresh runs after it. If that refresh changes notice 1, it calls
        /// UpdateOneNoticeButton, which sets _changed again, so the main red point catches up on
        /// the next frame.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            if (_changed)
            {
                _changed = false;
                InternalCheckIfShowRedPoint();
            }
             
             //! 刷新红点
             if (_request)
             {
                 _request = false;
                 notice_Normal.RefreshRedPoint();
             }
        }
        
        #region info send&recv
        /// <summary>
        /// Only raises the flag; the actual refresh happens in the next Update.
        /// </summary>
        public void RefreshActivityRedPoint()
        {
            _request = true;
        }
        #endregion
        

        /// <summary>
        /// Both lookups return null until the dialog exists.
        /// </summary>
        public UIAtlas GetNoticeButtonAtlas()
        {
            if (null == m_ActivityNoticeDialog)
            {
                return null;
            }

            return m_ActivityNoticeDialog.GetAtlas();
        }

        public UnityEngine.GameObject GetNoticeButton(int NoticeID)
        {
            if (null == m_ActivityNoticeDialog)
            {
                return null;
            }

            return m_ActivityNoticeDialog.GetNoticeButtonObject(NoticeID);
        }

        #region ui
        /// <summary>
        /// The main red point is on if any core whose button shows and is not hiding reports a red
        /// point; the loop stops at the first one. Only a change from the cached value reaches the
        /// dialog.
        /// </summary>
        void InternalCheckIfShowRedPoint()
        {
            bool newShow = false;
            foreach (var core in _noticecores)
            {
                if (null == core)
                {
                    continue;
                }

                //！没有显示的就没有红点了 （比如组队队活动）
                if (!core.IsShowButton())
                {
                    continue;
                }

                if (core.GetHiding())
                {
                    continue;
                }

                if (core.IsShowRedPoint())
                {
                    newShow = true;
                    break;
                }
            }

            if (_ifShowRedPoint != newShow)
            {
                _ifShowRedPoint = newShow;
                InternalUpdateMainRedPoint();
            }
        }

        /// <summary>
        /// Called as the panel loads. The dialog is created once progress reaches 1.
        /// </summary>
        void OnProgress(float progress)
        {
            if (progress >= 1.0f)
            {
                InternalCreateDialog();
            }

        }

        /// <summary>
        /// Creates the dialog only once and registers a dispose handler that clears the reference.
        /// It then shows the dialog and fills its buttons. With a live dialog, a later call just
        /// shows it again and rebuilds.
        /// </summary>
        void InternalCreateDialog()
        {
            if (null == m_ActivityNoticeDialog)
            {
                m_ActivityNoticeDialog = UIAssets.CreateDialog<ActivityNoticeDialog>("MainUIPanel.dat", "ActivityNoticeDialog");
                AddDialog(m_ActivityNoticeDialog);

                m_ActivityNoticeDialog.disposeHandle += DestroyActivityDialog;
            }

            m_ActivityNoticeDialog.Show();

            UpdateAllNoticeButton();
        }

        void DestroyActivityDialog()
        {
            m_ActivityNoticeDialog = null;
        }

        /// <summary>
        /// Rebuilds every button in the order of the notice template list. It skips null templates,
        /// logs and skips IDs at or above NOTICE_COUNT, skips IDs with no core or a hidden button,
        /// and adds a pooled item for each of the rest. Example: a template with ID 14 is logged
        /// and skipped. It sets _changed so the next Update recomputes the main red point.
        /// </summary>
        public void UpdateAllNoticeButton()
        {
            if (null == m_ActivityNoticeDialog)
            {
                return;
            }

            m_ActivityNoticeDialog.RemoveAllItem();

            List<Data.ActivityNoticeTemplate> list = Data.ActivityNoticeData.Instance().data;
            ActivityNoticeCore core;
            foreach (var item in list)
            {
                if (null == item)
                {
                    continue;
                }
                if (item.ID >= NOTICE_COUNT)
                {
                    Module.Log.Error("ActivityNoticeLogic.UpdateAllNoticeButton unhandle id:" + item.ID);
                    continue;
                }

                core = _noticecores[item.ID];
                if (null == core)
                {
                    continue;
                }

                if (!core.IsShowButton())
                {
                    continue;
                }
                
                ActivityNoticeItemData data = SimplePool<ActivityNoticeItemData>.FromPool();
                core.UpdateActiviyNoticeButtonData(data);
                m_ActivityNoticeDialog.AddItem(data);
            }

            _changed = true;
        }

        /// <summary>
        /// Patches one button. Out-of-range IDs and IDs with no core are ignored. A button that
        /// should not show has its item removed; otherwise a fresh pooled item refreshes it in
        /// place through UpdateItem.
        /// </summary>
        public void UpdateOneNoticeButton(int noticeid)
        {
            if (null == m_ActivityNoticeDialog)
            {
                return;
            }

            if (noticeid >= NOTICE_COUNT)
            {
                return;
            }

            ActivityNoticeCore core = _noticecores[noticeid];
            if (null == core)
            {
                return;
            }

            if (!core.IsShowButton())
            {
                m_ActivityNoticeDialog.RemoveItemBuyUserData(noticeid);
                return;
            }

            ActivityNoticeItemData data = SimplePool<ActivityNoticeItemData>.FromPool();
            _noticecores[noticeid].UpdateActiviyNoticeButtonData(data);
            m_ActivityNoticeDialog.UpdateItem(data);
            _changed = true;
        }

        void InternalUpdateMainRedPoint()
        {
            if (null == m_ActivityNoticeDialog)
            {
                return;
            }

            m_ActivityNoticeDialog.SetMainRedPointVisible(_ifShowRedPoint);
        }

        /// <summary>
        /// Toggles the hiding state and pushes the blanked or restored item to the dialog. Unlike
        /// UpdateOneNoticeButton, it does not check IsShowButton first. Hiding also drops this core
        /// from the main red point on the next Update.
        /// </summary>
        public void SetSystemButtonHide(int systemID, bool hiding)
        {
            if (null == m_ActivityNoticeDialog)
            {
                return;
            }

            if (systemID >= NOTICE_COUNT)
            {
                return;
            }

            ActivityNoticeCore core = _noticecores[systemID];
            if (null == core)
            {
                return;
            }

            core.SetHiding(hiding);

            ActivityNoticeItemData data = SimplePool<ActivityNoticeItemData>.FromPool();
            core.UpdateActiviyNoticeButtonData(data);
            m_ActivityNoticeDialog.UpdateItem(data);
            _changed = true;
        }

        /// <summary>
        /// Answers from the core's current gating, whether or not the dialog exists.
        /// </summary>
        public bool IsShowButton(int system)
        {
            if (system >= NOTICE_COUNT)
            {
                return false;
            }

            ActivityNoticeCore core = _noticecores[system];
            if (null == core)
            {
                return false;
            }

            return core.IsShowButton();
        }

        /// <summary>
        /// Sets one button's red point on the dialog directly. The core's state and the main red
        /// point are unchanged.
        /// </summary>
        public void UpdateRedPoint(int noticeID, bool isShow)
        {
            if (null != m_ActivityNoticeDialog)
            {
                m_ActivityNoticeDialog.UpdateRedPoint(noticeID, isShow);
            }
        } 
        #endregion

        #region control
        /// <summary>
        /// Sends a button click to the core stored at that ID, so each subclass's OnTriggerClick
        /// picks which dialog opens.
        /// </summary>
        public void OnTriggerActivityNotice(int noticeid)
        {
            _noticecores[noticeid].OnTriggerClick();
        }

        /// <summary>
        /// Only the true case acts, by showing the role face; false does nothing.
        /// </summary>
        public void OnTriggerShowNotice(bool showNotice)
        {
            if (showNotice)
            {
                RoleDataLogic.Instance().ShowRoleFace();
            }
        }

        public void HideActivityNotice()
        {
            if (null != m_ActivityNoticeDialog)
            {
                m_ActivityNoticeDialog.ShowActivityNotice(false);
            }
        }

        /// <summary>
        /// Removes the button's item from the dialog but leaves the core unchanged, so a later full
        /// rebuild adds it back if its gating still passes.
        /// </summary>
        public void SetActivityNoticeVisible(int noticeID)
        {
            if (null == m_ActivityNoticeDialog)
            {
                return;
            }

            m_ActivityNoticeDialog.RemoveItemBuyUserData(noticeID);
        } 
        #endregion
        
        /// <summary>
        ///强制显示和关闭通知栏
        /// </summary>
        /// <param name="show"></param>
        public void ForceTriggerShowNotice(bool show)
        {
            if (null != m_ActivityNoticeDialog)
            {
                m_ActivityNoticeDialog.ShowActivityNotice(show);
            }
        }
    }
}
