/*
 * Fills one billboard-activity page: the activity's time range, countdown, name and rule text, the
 * player's own rank, score and gift, and the ranked list. UpdateActivityContent remembers the
 * activity ID, clears the page and refreshes every part. It requests fresh billboard data when the
 * cached board is missing or stale. MakeBillboardChange makes the next Update redraw the list and
 * own info for the remembered ID. Drawing is skipped unless a page is attached and showing.
 */
using Data;
using Engine;
using Game.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using World;

namespace Game.GameLogic
{
    public class BillboardActivityCore
    {
        protected BillboardActivityPage _activityPage;

        /// <summary>
        /// _changed is set by MakeBillboardChange and cleared by Update. _activityID is the last ID
        /// passed to UpdateActivityContent while the page showed, and 0 before that.
        /// </summary>
        bool _changed = false;
        uint _activityID = 0;
        public BillboardActivityCore()
        {
        }

        public void SetActivityPage(BillboardActivityPage activityPage)
        {
            _activityPage = activityPage;
        }

        public bool IsCurLogic()
        {
            return null != _activityPage && _activityPage.IsShow();
        }

        public void ClearContent()
        {
            if (null != _activityPage)
            {
                _activityPage.Clear();
            }
        }

        /// <summary>
        /// Redraws at most once per call, however many changes were flagged. The flag is cleared
        /// even if the redraws return early because the page is not showing.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (_changed)
            {
                _changed = false;
                UpdataActivityList(_activityID);
                UpdataActivityMyInfo(_activityID);
            }

        }

        public void MakeBillboardChange()
        {
            _changed = true;
        }


        /// <summary>
        /// 更新活动内容
        /// </summary>
        /// <param name="activityID"></param>
        public void UpdateActivityContent(uint activityID)
        {
            if (!IsCurLogic())
            {
                return;
            }

            _activityID = activityID;
            _activityPage.Clear();

            //! 活动需求的排行榜数据
            UpdateBillboradByAcitivity(activityID);

            //! 刷新活动时间排行榜描述
            RefreshActivityTime(activityID);

            //! 刷新我的数据
            UpdataActivityMyInfo(activityID);

            //! 刷新排行榜
            UpdataActivityList(activityID);
        }
    
        /// <summary>
        /// Asks BillboardActivityLogic for the activity's board, sized by
        /// BILLBOARD_ACTIVITY_SHOW_COUNT. It asks when no board is cached or the board's updateTime
        /// differs from the current server hour. Example: a board stamped 14 is requested again
        /// once the server clock reads 15:00.
        /// </summary>
        void UpdateBillboradByAcitivity(uint activityID)
        {
            BillboardActivityInst activityInst = WorldSingleton<BillboardActivityManager>.Instance().GetActivity(activityID);
            if (null == activityInst)
            {
                return;
            }

            bool needRefresh = false;

            BillboardInst billboardInst = WorldSingleton<BillboardActivityManager>.Instance().GetBillboardInst(activityInst.billboardType);
            if (null == billboardInst)
            {
                needRefresh = true;
            }
            else if (billboardInst.updateTime != WorldSingleton<ServerTime>.Instance().GetDateTime().Hour)
            {
                needRefresh = true;
            }

            if (needRefresh)
            {
                BillboardActivityLogic.Instance().RequestBillboard(activityInst.billboardType, (ushort)GlobalValueData.BILLBOARD_ACTIVITY_SHOW_COUNT);
            }
        }

        void RefreshActivityTime(uint activityID)
        {
            if (!IsCurLogic())
            {
                return;
            }
            BillboardActivityInst activityInst = WorldSingleton<BillboardActivityManager>.Instance().GetActivity(activityID);
            if (null == activityInst)
            {
                return;
            }

            //! 设置时间段
            string strStartTime = WorldSingleton<ServerTime>.Instance().FormatTime(GlobalStringData.WEBACTIVITY_TIME, activityInst.startTime);
            string strEndTime = WorldSingleton<ServerTime>.Instance().FormatTime(GlobalStringData.WEBACTIVITY_TIME, activityInst.endTime);
            string strDesc = string.Format(GlobalStringData.WEBACTIVITY_LAST_TIME, strStartTime, strEndTime);
            _activityPage.SetActivityTime(strDesc);

            // The countdown starts from the server's remaining time until the activity's endTime.
            int nRemainTime = WorldSingleton<ServerTime>.Instance().GetRemainTime(activityInst.endTime);
            _activityPage.SetCountDown(nRemainTime);

            // The billboard type maps to an index into the BILLBOARD_ACTIVITY names, used for both
            // the title and the rule text.
            int logic = BillboardActivityLogic.GetLogicByBillboardType((byte)activityInst.billboardType);
            _activityPage.SetActivityName(GlobalStringData.BILLBOARD_ACTIVITY[logic]);

            strDesc = string.Format(GlobalStringData.BILLBOARD_ACTIVITY_RULE
                , GlobalStringData.BILLBOARD_ACTIVITY[BillboardActivityLogic.GetLogicByBillboardType((byte)activityInst.billboardType)]
                ,activityInst.GetRewardPlayerCount());

            _activityPage.SetRule(strDesc);
        }

        void UpdataActivityMyInfo(uint activityID)
        {
            if (!IsCurLogic())
            {
                return;
            }
            BillboardActivityInst activityInst = WorldSingleton<BillboardActivityManager>.Instance().GetActivity(activityID);
            if (null == activityInst)
            {
                return;
            }

            //! 我的信息
            BillboardInst billboardInst = WorldSingleton<BillboardActivityManager>.Instance().GetBillboardInst(activityInst.billboardType);
            if (null == billboardInst)
            {
                return;
            }

            string rank;
            uint ownRank = billboardInst.myRank;
            // Own stats show only for a rank within the rewarded places. Rank 0 counts as
            // unranked, and a rank above GetRewardPlayerCount also takes the no-rank branch.
            // Example: reward count 50 and rank 12 show 12, the score and the gift for rank 12.
            // Rank 51 shows the no-rank text, an empty score and gift 0.
            bool fill = ownRank > 0 && ownRank <= activityInst.GetRewardPlayerCount();
            if (fill)
            {
                rank = ownRank.ToString();
                _activityPage.SetMyRank(rank);

                int logic = BillboardActivityLogic.GetLogicByBillboardType((byte)activityInst.billboardType);
                rank = string.Format(GlobalStringData.COLON_CONNECT2,GlobalStringData.BILLBOARD_ACTIVITY[logic], billboardInst.ownScore);
                _activityPage.SetMyScore(rank);

                uint giftID = activityInst.GetGiftID((ushort)ownRank);
                _activityPage.SetMyDynamicGift(giftID);
            }
            else
            {
                _activityPage.SetMyRank(GlobalStringData.BILLBOARD_ACTIVITY_NO_RANK);
                _activityPage.SetMyScore(string.Empty);
                _activityPage.SetMyDynamicGift(0);
            }
        }

        /// <summary>
        /// Empties the rank list before the activity and page lookups, so a missing activity or
        /// page leaves the list empty. Rows come from the pool and are added in the dictionary's
        /// enumeration order. Each rank is cast to ushort and its gift is looked up by that rank.
        /// </summary>
        void UpdataActivityList(uint activityID)
        {
            if (!IsCurLogic())
            {
                return;
            }

            _activityPage.RemoveAllRank();

            BillboardActivityInst activityInst = WorldSingleton<BillboardActivityManager>.Instance().GetActivity(activityID);
            if (null == activityInst)
            {
                return;
            }

            BillboardInfoPage page = WorldSingleton<BillboardActivityManager>.Instance().GetBillboardPage(activityInst.billboardType);
            if (null == page)
            {
                return;
            }

            Dictionary<int, BillboardInfo>.Enumerator enumerator = page.billboardInfo.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BillboardInfo info = enumerator.Current.Value;

                BillboardActivityListItemData data = Engine.Pool.SimplePool<BillboardActivityListItemData>.FromPool();
                data.rank = (ushort)info.rank;
                data.roleName = Convert.ToString(info.name);
                data.score = Convert.ToString(info.value);
                data.dynamicGiftID = activityInst.GetGiftID(data.rank);
                _activityPage.AddRank(data);
            }
        }
    }
}
