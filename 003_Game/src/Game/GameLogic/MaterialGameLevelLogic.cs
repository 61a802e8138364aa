/*
 * Runs the dialog for a material level. It shows a chosen level template's remaining entry count,
 * multiplier label and cooldown, and turns button presses into buy-count, entry and clear-cooldown
 * requests sent through CommManager. One shared instance holds the current level, the dialog, and
 * the fields m_curMultiEnter and m_isClearCD. The entry methods set those two fields and then send
 * directly, or after a consume notice calls OnCheckEnterMoney back. OpenGameLevelDialog must run
 * first so a level is stored, and the dialog is only filled once its open handler fires.
 */
#region using


using UnityEngine;
using Game.UI;
using Data;
using World;
using TELNERIO.Proto;
using Utils;
#endregion

namespace Game.GameLogic
{
    #region public class MaterialGameLevelLogic : GameLevelDetailCore
    /// <summary>
    /// Builds on base-class members such as AddDialog, SetBaseDialog, IsShowDialog, GetRemainCount
    /// and GetCountInfo.
    /// </summary>
    public class MaterialGameLevelLogic : GameLevelDetailCore
    {
        /// <summary>
        /// Serves both as the single-entry multiplier and as the threshold for the multi-entry
        /// button, which needs at least RESET_COUNT + 1 = 2 remaining entries.
        /// </summary>
        private const int RESET_COUNT       = 1;
        /// <summary>
        /// Multiplier that RequestMultiEnter asks for before it is capped at the remaining count.
        /// </summary>
        private const int MULTI_ENTER_NUM   = 3;
        /// <summary>
        /// Offset that turns a level id into a cooldown id, so level 1 maps to 20 and level 5 to
        /// 24.
        /// </summary>
        private const int BASE_CD_ID        = 20;

        private static MaterialGameLevelLogic m_instance    = null;

        /// <summary>
        /// OnDisposeDlgHandle sets this to null, so the next OpenGameLevelDialog builds a fresh
        /// dialog.
        /// </summary>
        private MaterialGameLevelDialog     m_uiDlg         = null;
        private GameLevelTemplate           m_curLevelData  = null;

        /// <summary>
        /// Sent as consume_multi and also used as a table index of m_curMultiEnter - 1, so it must
        /// be at least 1 whenever GetOneEnterCost runs.
        /// </summary>
        private int                         m_curMultiEnter = 0;
        /// <summary>
        /// Sent as is_clear_cd; the entry methods set it to true when this level's cooldown is
        /// still running.
        /// </summary>
        private bool                        m_isClearCD     = false;


        public MaterialGameLevelLogic() : base()
        {
        }

        public static MaterialGameLevelLogic Instance()
        {
            if (m_instance == null)
            {
                m_instance = new MaterialGameLevelLogic();
            }

            return m_instance;
        }

        public void OpenGameLevelDialog(GameLevelTemplate levelData)
        {
            // Stored before the dialog exists so the open handler can read it, and also replaced
            // when a dialog is reused for another level.
            m_curLevelData = levelData;            

            if (m_uiDlg == null)
            {
                m_uiDlg = UIAssets.CreateDialog<MaterialGameLevelDialog>("GameLevelPanel.dat", "MaterialGameLevelDialog");

                // If creation fails, the level stays stored but nothing is shown.
                if (m_uiDlg == null) 
                {
                    return;
                }

                AddDialog(m_uiDlg);
                SetBaseDialog(m_uiDlg);

                // Handlers are attached only when the dialog is created, so reopening a live
                // dialog does not subscribe them twice.
                m_uiDlg.openDialogHandle += OnOpenDlgHandle;
                m_uiDlg.disposeHandle += OnDisposeDlgHandle;
            }

            m_uiDlg.Show();
        }
                
        private void OnOpenDlgHandle()
        {
            GUIDialogManager.Instance().AddDialog(m_uiDlg, false);
            UpdateGameLevelDetail();
        }

        private void OnDisposeDlgHandle()
        {
            m_uiDlg = null;
        }

        private void UpdateGameLevelDetail()
        {
            if (m_curLevelData == null || IsShowDialog() == false) return;

            // Clears the dialog before refilling it so no values from a previous level remain.
            m_uiDlg.Clear();

            UpdateBaseInfo(m_curLevelData);
            UpdateRemainCount();

            // 刷新CD时间
            ushort cdid = (ushort)GetCDID(m_curLevelData.GameLevelID);
            // Passing the current level's own cooldown id makes the id check in SetCDTime pass.
            SetCDTime(cdid);
        }

        public void UpdateRemainCount()
        {
            if (m_curLevelData == null || IsShowDialog() == false) return;

            int remainCount             = GetMultiEnterRemainCount();
            string strRemainCountInfo   = string.Format(GlobalStringData.REMAIN_COUNT, remainCount);

            m_uiDlg.SetRemainCount(strRemainCountInfo);
            // Exactly 2 remaining entries gives the double label; any other count, including 1 or
            // 0, gives the treble label.
            string strMultiEnterInfo    = (remainCount == 2) ? GlobalStringData.DOUBLE_RATE : GlobalStringData.TREBLE_RATE;
            m_uiDlg.SetMultiEnterLabel(strMultiEnterInfo);

            bool canConsumeEnter        = CanMultiConsumeEnter(remainCount);
            m_uiDlg.ShowConsumeEnterButton(canConsumeEnter);
        }

        private bool CanMultiConsumeEnter(int remainCount)
        {
            // A count of 2 returns true and 1 returns false.
            return remainCount >= (int)RESET_COUNT + 1;
        }

        // 设置Cd时间
        public void SetCDTime(ushort cdID)
        {
            if (!IsShowDialog()) { return; }

            if (m_curLevelData == null) { return; }

            // 判断当前cdID
            ushort curCDID = (ushort)GetCDID(m_curLevelData.GameLevelID);            

            // Updates for other levels are ignored: a dialog for level 3 (cooldown id 22) skips a
            // refresh for id 23.
            if (curCDID == cdID)
            {
                // The remaining time is divided by 1000 and truncated, so 1999 gives 1 and 999
                // gives 0, and 0 hides the clear button.
                int cdtime = (int)GetRemainCDTime(cdID) / 1000;

                m_uiDlg.SetCDTime(cdtime);                
                
                bool bShow = !(cdtime <= 0);
                m_uiDlg.ShowClearCDButton(bShow);
            }            
        }

        // 删除cd
        public void RemoveCD(ushort cdID)
        {
            // Rereads the cooldown instead of clearing the display, so once the time reads 0 the
            // clear button hides.
            SetCDTime(cdID);
        }

        public void OnTriggerBuyCount()
        {
            int actionID, EachDayConsumeCount, TotalCount, ResetCount;

            GetCountInfo(m_curLevelData, out actionID, out EachDayConsumeCount, out TotalCount, out ResetCount);
            
            // Refuses when the purchase count has already reached the reset limit.
            if (TotalCount >= ResetCount)
            {
                SystemInfoManager.Instance().ShowSystemInfo(2001, null, null, null);
                return;
            }

            // The price is looked up for the next purchase: after 2 purchases, index 3 is used.
            int cost = CommercialLogic.Instance().GetActionConsumeValue(m_curLevelData.PublicActionID, TotalCount + 1);
            SystemInfoArgs args = new SystemInfoArgs(1);

            args.SetValue(0, cost);
            bool ret = CommercialLogic.Instance().CheckActionConsume(m_curLevelData.PublicActionID, TotalCount + 1, false);

            // The cost and the check result go to the notice, which is given OnSendBuyCountC2SS as
            // its callback.
            ConsumeNoticeLogic.Instance().ShowConsumeNotice(
                22, ret, 2010, args, OnSendBuyCountC2SS);
        }
        
        private void OnSendBuyCountC2SS()
        {
            if (m_curLevelData == null) { return; }
           
            int actionID, EachDayConsumeCount, TotalCount, ResetCount;

            // Counts are read again at callback time instead of reusing the values from
            // OnTriggerBuyCount.
            GetCountInfo(m_curLevelData, out actionID, out EachDayConsumeCount, out TotalCount, out ResetCount);

            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!CommercialLogic.Instance().CheckActionConsume(m_curLevelData.PublicActionID, TotalCount + 1, true)) return;
            }

            // The log id is offset by level: level 1 gives 65046 and level 3 gives 65048.
            int logicID = 65046 + m_curLevelData.GameLevelID - 1;
            CommercialLogic.Instance().LogActionEvent(logicID, m_curLevelData.PublicActionID, TotalCount + 1);

            C2SS_Common.RequestBuyEnterMaterialMapCount req = new C2SS_Common.RequestBuyEnterMaterialMapCount();
            req.material_id = m_curLevelData.GameLevelID;
            CommManager.Instance().Send(req);
        }

        public void RequestOneEnter()
        {            
            // Both fields are reset so values left by an earlier multi-entry request are not sent.
            m_isClearCD = false;
            m_curMultiEnter = (int)RESET_COUNT;
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (m_curLevelData == null) { return; }

                m_curMultiEnter = (int)RESET_COUNT;

                if (m_curMultiEnter > GetMultiEnterRemainCount())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(2002, null, null, null);
                    return;
                }

                // 物资副本如果有cd要用cd兑换进入券
                if (HasCD())
                {
                    m_isClearCD = true;

                    int cost        = GetOneEnterCost();
                    // Affordability here uses GetTotalMoney with a strict less-than, so a balance
                    // equal to the cost counts as not enough.
                    bool ret        = cost < World.AoI.MainPlayer.Instance().GetTotalMoney();
                    SystemInfoArgs headInfoArgs = new SystemInfoArgs(1);

                    headInfoArgs.SetValue(0, cost);

                    ConsumeNoticeLogic.Instance().ShowConsumeNotice(
                        4, ret, 
                        2003, headInfoArgs, OnCheckEnterMoney);
                    return;
                }
            }

            // When the pre-check is off, the request is sent as a single entry without clearing
            // the CD.
            OnSendRequestEnterC2SS();
        }

        private void OnSendRequestEnterC2SS()
        {
            // Sends whatever multiplier and clear flag the calling path set, then starts level
            // statistics for this level.
            C2SS_Common.RequestEnterMaterialMap req = new C2SS_Common.RequestEnterMaterialMap();
            req.material_id = m_curLevelData.GameLevelID;
            req.consume_multi = (ushort)m_curMultiEnter;
            req.is_clear_cd = m_isClearCD;
            CommManager.Instance().Send(req);
            AoILogic.Instance().GetStatisticsLevelData().StartLevel(5, m_curLevelData.GameLevelID, m_curLevelData.GameLevelMode);
            
        }

        public void RequestMultiEnter()
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                // 请求三倍  
                if (m_curLevelData == null) { return; }

                m_curMultiEnter = (int)MULTI_ENTER_NUM;
                // The count is cast to ushort before the comparison.
                ushort remainCount = (ushort)GetMultiEnterRemainCount();
                if (m_curMultiEnter > remainCount)
                {
                    // The multiplier is capped at the remaining count, so with 2 entries left a
                    // triple request becomes a double one. If none remain, the request is refused.
                    m_curMultiEnter = remainCount;
                }

                // The multiplier reaches 0 only when no entries remain, and then the request is
                // refused.
                if (m_curMultiEnter < 1)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(2002, null, null, null);
                    return;
                }

                // Any multiplier other than 2, including a capped 1, is labelled as the treble
                // rate.
                string rateInfo = (m_curMultiEnter == 2) ? GlobalStringData.DOUBLE_RATE : GlobalStringData.TREBLE_RATE;

                // The cost is computed after capping, so the cost tables are indexed with the
                // final multiplier.
                int cost        = GetOneEnterCost();
                bool ret        = cost < World.AoI.MainPlayer.Instance().GetTotalMoney();
                // The argument order differs by branch: cost then rate when a cooldown runs, and
                // rate then cost when it does not.
                SystemInfoArgs headInfoArgs = new SystemInfoArgs(2);

                // 看是否要加上cdlogic的cost
                if (HasCD())
                {
                    m_isClearCD = true;
                    headInfoArgs.SetValue(0, cost);
                    headInfoArgs.SetValue(1, rateInfo);

                    ConsumeNoticeLogic.Instance().ShowConsumeNotice(
                        25, ret,
                        2067, headInfoArgs, OnCheckEnterMoney);
                    return;
                }
                else
                {
                    m_isClearCD = false;
                    headInfoArgs.SetValue(0, rateInfo);
                    headInfoArgs.SetValue(1, cost);

                    ConsumeNoticeLogic.Instance().ShowConsumeNotice(
                        24, ret,
                        2014, headInfoArgs, OnCheckEnterMoney);
                }
                return;             
            }
            // 不进行检查处理
            m_curMultiEnter = (int)MULTI_ENTER_NUM;
            m_isClearCD = false;
            OnSendRequestEnterC2SS();                    
        }

        private void OnCheckEnterMoney()
        {
            int money           = GetOneEnterCost();
            // The final check compares against GetTotalSMoney, unlike the GetTotalMoney check made
            // before the notice.
            bool bBindEnough    = money < World.AoI.MainPlayer.Instance().GetTotalSMoney();

            if (bBindEnough)
            {
                OnSendRequestEnterC2SS();
            }
            else
            {
                SystemInfoManager.Instance().ShowSystemInfo(1014, null, null, null);
            }
        }

        private int GetOneEnterCost()
        {
            if (HasCD())
            {
                // Integer division by 100 happens before the multiplication, so a second
                // coefficient of 150 gives a factor of 1 and 99 gives 0.
                int enterCost = GlobalValueData.VIP_ENTER_SCENE_COEFFICIENT_1[m_curMultiEnter - 1] * (GlobalValueData.VIP_ENTER_SCENE_COEFFICIENT_2[m_curMultiEnter - 1] / 100);
                ushort cdID = (ushort)GetCDID(m_curLevelData.GameLevelID);
                int clearCost = (int)(GetRemainCDTime(cdID) / 1000u);
                // Rounds seconds up to whole minutes: 60 gives 1, 61 gives 2.
                clearCost = (clearCost + 60 - 1) / 60;
                // Under one second the value is 0, so it is raised to the minimum charge of one
                // minute.
                if (clearCost < 1)
                    clearCost = 1;
                // The clear price is looked up for action 24 using the minute count, then added to
                // the entry cost.
                int cdcost = CommercialLogic.Instance().GetActionConsumeValue((ushort)24, clearCost);
                return cdcost + enterCost;
            }
            
            int cost = GlobalValueData.VIP_ENTER_SCENE_COEFFICIENT_1[m_curMultiEnter - 1] * (GlobalValueData.VIP_ENTER_SCENE_COEFFICIENT_2[m_curMultiEnter - 1] / 100);
            return cost;
        }

        private int GetMultiEnterRemainCount()
        {
            return GetRemainCount(m_curLevelData);
        }

        private uint GetRemainCDTime(ushort cdID)
        {
            return WorldSingleton<CDManager>.Instance().GetUnitCD(cdID, 0);
        }

        private bool HasCD()
        {
            ushort cdid = (ushort)GetCDID(m_curLevelData.GameLevelID);
            // Any nonzero remaining time counts as an active cooldown.
            return GetRemainCDTime(cdid) != 0;
        }

        private int GetCDID(ushort materialID)
        {
            // Level id 1 gives cooldown id 20, and level 4 gives 23.
            return materialID + BASE_CD_ID - 1;
        }

        public void OnTriggerClearCDBtn()
        {
            if (m_curLevelData == null || IsShowDialog() == false) return;            
            
            ushort cdid = (ushort)GetCDID(m_curLevelData.GameLevelID);
            // The first unit cooldown with this id is what CDLogic is asked to clear.
            UnitCD unitCD = WorldSingleton<CDManager>.Instance().GetFirstUnitCD(cdid);

            CDLogic.Instance().RequestClearCD(unitCD);
        }

    }
    #endregion
}
