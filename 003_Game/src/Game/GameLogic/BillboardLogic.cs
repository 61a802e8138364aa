/*
 * Drives the ranking-board dialog. It tracks the selected board type, the period (realtime or
 * weekly) and the page, asks the server for rows and for the player's own rank, and draws cached
 * results. Server replies become pooled BillboardInfo rows on pages held by BillboardInstManager
 * and are stamped with the server hour. They are redrawn only when they match the current
 * selection. A page or own-rank entry stamped -1 or with another hour triggers a request instead
 * of a redraw, so the dialog fills in when the reply arrives. It also passes the top three
 * faction-board entries to FactionManager.
 */
using System.Collections.Generic;
using Engine;
using VFS;
using UnityEngine;
using World;
using Data;
using TELNERIO.Proto.C2TS_Billboard;
using TELNERIO.Proto.TS2C_Billboard;
using TELNERIO.Common.BillboardDef;
using BillboardTemplate = Data.BillboardTemplate;
using World.AoI;
using Game.UI;
using PKit;

namespace Game.GameLogic
{
    /// <summary>
    /// Singleton reached through Instance(). It is also the listener that BillboardInstManager
    /// notifies about row and own-rank changes.
    /// </summary>
    public class BillboardLogic : LogicBase, IBillboardListener
    {
        private static BillboardLogic m_Instance = null;

        private BillboardDialog m_BillboardDialog = null;
        /// <summary>
        /// True once the type tabs have been built for the current dialog. OnCloseBillboardPanel
        /// resets it when the dialog is disposed, so a new dialog gets its tabs rebuilt.
        /// </summary>
        private bool m_BillboardStart = false;

        /// <summary>
        /// Board types in the same order they were added as dialog tabs, so IndexOf gives the tab
        /// index.
        /// </summary>
        private List<ushort> m_BillboardTypeList = new List<ushort>();

        /// <summary>
        /// 0 means no type is chosen yet; on open, the first listed type is then used.
        /// </summary>
        private ushort m_BillboardType = 0;
        /// <summary>
        /// Page number starting at 1; each page holds five rows.
        /// </summary>
        private int m_BillboardPageIndex = 1;
        /// <summary>
        /// Holds a BillboardPeriodType value; each open resets it to REALTIME.
        /// </summary>
        private ushort m_PeriodType = 1;
        public BillboardLogic()
        {
            MessageCenter.Instance().Register<ReplyBillboardRoleDatum>(
                new MessageHandler<ReplyBillboardRoleDatum>(OnNetReplyBillboardRoleDatum));
            MessageCenter.Instance().Register<ReplyBillboardPetDatum>(
                new MessageHandler<ReplyBillboardPetDatum>(OnNetReplyBillboardPetDatum));
            MessageCenter.Instance().Register<ReplyBillboardMGDatum>(
                new MessageHandler<ReplyBillboardMGDatum>(OnNetReplyBillboardMGDatum));
            MessageCenter.Instance().Register<ReplyBillboardFactionDatum>(
                new MessageHandler<ReplyBillboardFactionDatum>(OnNetReplyBillboardFactionDatum));
            MessageCenter.Instance().Register<ReplyBillboardRank>(
                new MessageHandler<ReplyBillboardRank>(OnNetReplyBillboardRank));
            MessageCenter.Instance().Register<NotifyUpdateAllBillboards>(
                new MessageHandler<NotifyUpdateAllBillboards>(OnNetNotifyUpdateAllBillboards));
            MessageCenter.Instance().Register<ReplyBillboardRoleRankInfo>(
                new MessageHandler<ReplyBillboardRoleRankInfo>(OnNetReplyBillboardRoleRankInfo));

            // Lets BillboardInstManager call OnAddBillboardInfo, OnUpdateBillboardInfo and
            // OnChangeMyRank on this object.
            WorldSingleton<BillboardInstManager>.Instance().SetListener(this);
        }

        public static BillboardLogic Instance()
        {
            if (null == m_Instance)
            {
                m_Instance = new BillboardLogic();
            }

            return m_Instance;
        }

        #region Override

        public override void Init()
        {
            base.Init();
        }

        public override void Clear()
        {
            base.Clear();

            // Also drops all cached board data, so it is requested again later.
            WorldSingleton<BillboardInstManager>.Instance().Clear();
        }

        public override void Update(float fDeltaT)
        {
            base.Update(fDeltaT);
        }

        #endregion

        #region Net

        /// <summary>
        /// Sent when a cached page is stale. The Datum reply handlers below fill that page and
        /// redraw it through ProcessNetMsg.
        /// </summary>
        private void RequestBillboardDatum(ushort period_type, ushort billboard_type, uint page_index)
        {
            RequestBillboardDatum msg = new RequestBillboardDatum();
            msg.billboard_period_type = period_type;
            msg.billboard_type = billboard_type;
            msg.page_index = page_index;
            CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// The reply is handled by OnNetReplyBillboardRank, which stamps the hour and stores the
        /// rank.
        /// </summary>
        public void RequestBillboardMyRank(ushort period_type, ushort billboard_type, ulong role_id)
        {
            RequestBillboardRank msg = new RequestBillboardRank();
            msg.billboard_period_type = period_type;
            msg.billboard_type = billboard_type;
            msg.role_id = role_id;

            CommManager.Instance().Send(msg);
        }

        /// <summary>
        /// 阵营领主榜
        /// </summary>
        /// <param name="msg"></param>
        private void OnNetReplyBillboardRoleRankInfo(ReplyBillboardRoleRankInfo msg)
        {
            // Only the two faction boards are handled; other board types in this reply are
            // ignored.
            switch(msg.billboard_type)
            {
                case (ushort)BillboardType.FACTION_EVIL:
                case (ushort)BillboardType.FACTION_JUSTICE:
                {
                    // Fills king slots 0 to 2 from the first three entries. If fewer entries
                    // arrive, the remaining slots are not touched.
                    for(int i= 0;i < 3; ++i)
                    {
                        if (i >= msg.datum.Count)
                            continue;

                        BillboardRoleDataEx d = msg.datum[i];
                        // The shown faction level is derived from the entry's value through
                        // FactionLevelData.
                        short level = FactionLevelData.Instance().GetFactionLevelByFactionValue(d.value);
                            
                        WorldSingleton<FactionManager>.Instance().SetKingData(i, d.job, d.name, level, d.wing_level, d.equip_disp_info.disp_item_ids);
                    }
                }
                break;
            }
        }
        private void OnNetReplyBillboardRoleDatum(ReplyBillboardRoleDatum msg)
        {
            int page_index = (int)msg.page_index;

            // Updates total_page and stamps the page with the current hour. Returns null if the
            // board or the page is not available.
            BillboardInfoPage page = GetOrCreatePageData(msg.billboard_period_type, msg.billboard_type, page_index, msg.total_pages);

            for (int i = 0; i < msg.datum.Count; ++i)
            {
                BillboardRoleData datum = msg.datum[i];
                if (null == datum)
                {
                    continue;
                }

                BillboardInfo info = Engine.Pool.SimplePool<BillboardInfo>.FromPool();
                // Absolute rank from page and row: page 3, row i=2 gives (3-1)*5+3 = 13.
                info.rank = (page_index - 1) * 5 + (i + 1);
                info.name = datum.role_name;
                info.job = GlobalStringData.ROLE_JOB_NAME[(int)datum.job];
                // The level board shows level text; other role boards show the absolute value.
                switch (msg.billboard_type)
                {
                    case (ushort)BillboardType.ROLE_LEVEL_0:
                        {
                            info.value = RoleDataLogic.GetLevelText((ushort)datum.value);
                        }
                        break;
                    default:
                        {
                            info.value = Mathf.Abs(datum.value);
                        }
                        break;
                }

                page.AddBillboardInfo(i, info);
            }

            // Redraws only if this page is the one currently selected.
            ProcessNetMsg(msg.billboard_period_type, msg.billboard_type, page_index);
        }

        private void OnNetReplyBillboardPetDatum(ReplyBillboardPetDatum msg)
        {
            int page_index = (int)msg.page_index;

            BillboardInfoPage page = GetOrCreatePageData(msg.billboard_period_type, msg.billboard_type, page_index, msg.total_pages);

            for (int i = 0; i < msg.datum.Count; ++i)
            {
                BillboardPetData datum = msg.datum[i];
                if (null == datum)
                {
                    continue;
                }

                BillboardInfo info = Engine.Pool.SimplePool<BillboardInfo>.FromPool();
                var petTmpl = PetTemplateData.Instance().GetPetTemplate(datum.pet_template_id, 1);
                info.rank = (page_index - 1) * 5 + (i + 1);
                // The pet name comes from the template looked up with the id and 1, or is empty if
                // there is no template. The owner's name goes in the job column.
                info.name = petTmpl == null ? string.Empty : petTmpl.PetName;
                info.job = datum.owner_name; 
                info.value = datum.value;

                page.AddBillboardInfo(i, info);
            }

            ProcessNetMsg(msg.billboard_period_type, msg.billboard_type, page_index);
        }

        private void OnNetReplyBillboardMGDatum(ReplyBillboardMGDatum msg)
        {
            int page_index = (int)msg.page_index;

            BillboardInfoPage page = GetOrCreatePageData(msg.billboard_period_type, msg.billboard_type, page_index, msg.total_pages);
            for (int i = 0; i < msg.datum.Count; ++i)
            {
                BillboardMGData datum = msg.datum[i];
                if (null == datum)
                {
                    continue;
                }

                BillboardInfo info = Engine.Pool.SimplePool<BillboardInfo>.FromPool();
                info.rank = (page_index - 1) * 5 + (i + 1);
                info.name = datum.mg_name;
                // A positive faction level gets the justice label; zero or negative gets the evil
                // label.
                info.job = datum.mg_faction_level > 0 ? GlobalStringData.FACTION_JUSTICE : GlobalStringData.FACTION_EVIL;
                info.value = TextParser.FormatCombatValue((uint)datum.value);
                page.AddBillboardInfo(i, info);
            }

            ProcessNetMsg(msg.billboard_period_type, msg.billboard_type, page_index);
        }

        private void OnNetReplyBillboardFactionDatum(ReplyBillboardFactionDatum msg)
        {
            int page_index = (int)msg.page_index;

            BillboardInfoPage page = GetOrCreatePageData(msg.billboard_period_type, msg.billboard_type, page_index, msg.total_pages);

            for (int i = 0; i < msg.datum.Count; ++i)
            {
                BillboardFactionData datum = msg.datum[i];
                if (null == datum)
                {
                    continue;
                }

                BillboardInfo info = Engine.Pool.SimplePool<BillboardInfo>.FromPool();
                var faction_template = FactionLevelData.Instance().GetFactionLevelTemplate(datum.faction_level, true);
                info.rank = (page_index - 1) * 5 + (i + 1);
                info.name = datum.role_name;
                // The job column shows the faction level name, or is empty when no template is
                // found.
                info.job = faction_template==null?string.Empty:faction_template.LevelName;
                info.value = Mathf.Abs(datum.value);
                page.AddBillboardInfo(i, info);
            }

            ProcessNetMsg(msg.billboard_period_type, msg.billboard_type, page_index);
        }

        private void OnNetReplyBillboardRank(ReplyBillboardRank msg)
        {
            BillboardInst inst = WorldSingleton<BillboardInstManager>.Instance().GetBillboardInst(msg.billboard_type, msg.billboard_period_type);
            if (null == inst)
            {
                return;
            }

            // Stamps own-rank freshness with the server hour, so RefreshBillboardMyRank does not
            // request it again within that hour.
            inst.updateTime = WorldSingleton<ServerTime>.Instance().GetDateTime().Hour;
            inst.SetMayRank(msg.rank);
        }

        private void OnNetNotifyUpdateAllBillboards(NotifyUpdateAllBillboards msg)
        {
            // Drops every cached board of that period, so later refreshes find no fresh data for
            // it.
            WorldSingleton<BillboardInstManager>.Instance().RemoveBillboardByPeriodType(msg.billboard_period_type);
            if(IsBillboardDialogOpen())
            {
                // Only when the dialog shows the affected period: it blanks the own rank, the page
                // label and the rows, then redraws through RefreshCurBillboard.
                if(m_PeriodType == msg.billboard_period_type)
                {
                    this.m_BillboardDialog.SetMyRank(GlobalStringData.BILLBOARD_NO_RANK);
                    this.m_BillboardDialog.SetBillboardPage(string.Empty);
                    this.m_BillboardDialog.ClearBillboardData();
                    RefreshCurBillboard();
                }
            }
        }

        /// <summary>
        /// Creates nothing itself. Returns null when BillboardInstManager yields no board or page
        /// for these keys.
        /// </summary>
        private BillboardInfoPage GetOrCreatePageData(ushort period_type, ushort billboard_type, int pageIndex, uint totalPage)
        {
            BillboardInst inst = WorldSingleton<BillboardInstManager>.Instance().GetBillboardInst(billboard_type, period_type);
            if (null == inst)
            {
                return null;
            }

            inst.total_page = totalPage;

            BillboardInfoPage page = inst.GetBillboardInfoPage(pageIndex);
            if (null == page)
            {
                return null;
            }

            // This hour stamp is what IsNeedUpdateNetData later compares against.
            page.updataTime = WorldSingleton<ServerTime>.Instance().GetDateTime().Hour;

            return page;
        }
        private void ProcessNetMsg(ushort period_type, ushort billboard_type, int page_index)
        {
            // The three-key check compares only the current selection; dialog visibility is
            // checked inside RefreshBillboardPageData.
            if (!IsBillboardDialogOpen(period_type, billboard_type, page_index))
            {
                return;
            }

            RefreshBillboardPageData();
        }

        #endregion

        #region IBillboardListener

        /// <summary>
        /// Redraws a single row, and only when it belongs to the displayed type, period and page.
        /// </summary>
        public void OnAddBillboardInfo(ushort period_type, ushort billboard_type, int pageIndex, int infoIndex, BillboardInfo info)
        {
            if (IsBillboardDialogOpen(period_type, billboard_type, pageIndex))
            {
                RefreshBillboardData(infoIndex, info);
            }
        }

        public void OnUpdateBillboardInfo(ushort period_type, ushort billboard_type, int pageIndex, int infoIndex, BillboardInfo newInfo)
        {
            if (IsBillboardDialogOpen(period_type, billboard_type, pageIndex))
            {
                RefreshBillboardData(infoIndex, newInfo);
            }
        }

        /// <summary>
        /// Ignores rank changes for boards not currently selected. The rank shown is read again
        /// from the inst, not from myRank.
        /// </summary>
        public void OnChangeMyRank(ushort period_type, ushort billboard_type, uint myRank)
        {
            if (period_type != m_PeriodType || billboard_type != m_BillboardType)
            {
                return;
            }

            RefreshBillboardMyRank();
        }

        #endregion

        public void OpenFactionContributionBillboard()
        {
            // Faction level 0 gives type 0, and nothing opens. A positive level picks the justice
            // contribution board; a negative level picks the evil one.
            ushort type = World.AoI.MainPlayer.Instance().GetFactionLevel() == 0?(ushort)0:(World.AoI.MainPlayer.Instance().GetFactionLevel()>0? (ushort)BillboardType.FACTION_CONTRIBUTION_JUSTICE:(ushort)BillboardType.FACTION_CONTRIBUTION_EVIL);
            if (type <= 0)
            {
                return;
            }
            OpenBillboardDialog(type);
        }

        /// <summary>
        /// Stores the type before the panel loads asynchronously, so the open afterwards uses it.
        /// Type 0 lets the first listed type be picked.
        /// </summary>
        public void OpenBillboardDialog(ushort type = 0) 
        {
            m_BillboardType = type;

            if (null == m_BillboardDialog)
            {
                // The panel asset loads asynchronously; LoadBillboardDialogCallback opens the
                // dialog once progress reaches 1.
                UIAssets.LoadUIPanel("BillboardPanel.dat", LoadBillboardDialogCallback);
            }
            else
            {
                // Calls the private overload with no parameters.
                OpenBillboardDialog();
            }
        }

        public void OpenBillboardDialog2()
        {
            OpenBillboardDialog(0);
        }

        public void CloseBillboardDialog()
        {
            if (null != m_BillboardDialog)
            {
                m_BillboardDialog.Close();
            }
        }

        #region BillboardDialog

        //加载面板数据
        private void LoadBillboardDialogCallback(float progress)
        {
            // Progress callbacks below 1 are ignored.
            if (progress >= 1.0f)
            {
                OpenBillboardDialog();
            }
        }
        //打开面板
        private void OpenBillboardDialog()
        {
            // Created once per load. Disposal runs OnCloseBillboardPanel, which clears this
            // reference so the next open creates the dialog again.
            if (null == m_BillboardDialog)
            {
                m_BillboardDialog = UIAssets.CreateDialog<BillboardDialog>("BillboardPanel.dat", "BillboardDialog");
                if (null == m_BillboardDialog)
                {
                    return;
                }

                AddDialog(m_BillboardDialog);
                m_BillboardDialog.disposeHandle += OnCloseBillboardPanel;
            }
            m_BillboardDialog.Show();
            GUIDialogManager.Instance().AddDialog(m_BillboardDialog, false);

            // Tabs are built only on the first show after the dialog is created.
            if (false == m_BillboardStart)
            {
                LoadBillboardTypeData();
            }
            // Every open resets to page 1 and the realtime period; only the board type carries
            // over.
            m_BillboardPageIndex = 1;
            m_PeriodType = (ushort)BillboardPeriodType.REALTIME;

            if (m_BillboardType == 0 && m_BillboardTypeList.Count > 0)
            {
                m_BillboardType = m_BillboardTypeList[0];
            }
            // IndexOf returns -1 if the type is not among the realtime tabs.
            m_BillboardDialog.SetSelectBillboardType(m_BillboardTypeList.IndexOf(m_BillboardType));
            RefreshCurBillboard();
        }

        //关闭面板
        private void OnCloseBillboardPanel()
        {
            m_BillboardStart = false;
            m_BillboardPageIndex = 1;
            m_BillboardDialog = null;
        }

        //加载面板数据
        private void LoadBillboardTypeData()
        {
            m_BillboardStart = true;

            // Only realtime templates become tabs. The tab order and the m_BillboardTypeList order
            // both follow this dictionary's enumeration, which keeps their indexes aligned.
            m_BillboardDialog.RemoveAllBillboardType();
            m_BillboardTypeList.Clear();
            Dictionary<uint, BillboardTemplate> data = BillboardTemplateData.Instance().GetBillboardTemplateGroupOfType();
            foreach (KeyValuePair<uint, BillboardTemplate> kvp in data)
            {
                BillboardTemplate d = kvp.Value;
                if (null == d || d.PeriodType != (ushort)BillboardPeriodType.REALTIME)
                    continue;

                BillboardTypeItemData itemD = Engine.Pool.SimplePool<BillboardTypeItemData>.FromPool();
                itemD.type = d.Type;
                itemD.typeName = d.LevelName1;
                m_BillboardTypeList.Add(d.Type);

                m_BillboardDialog.AddBillboardType(itemD);
            }

        }

        private bool IsBillboardDialogOpen()
        {
            if (null != m_BillboardDialog &&
                m_BillboardDialog.IsShow())
            {
                return true;
            }

            return false;
        }

        //刷新面板
        private void RefreshCurBillboard()
        {
            if (IsBillboardDialogOpen() == false)
            {
                return;
            }

            BillboardInst inst = GetCurrentBillboardInst();
            if (null == inst)
            {
                return;
            }

            // Realtime shows the hourly label and offers switching to weekly; weekly shows the
            // reverse.
            if (m_PeriodType == (ushort)BillboardPeriodType.REALTIME)
            {
                m_BillboardDialog.SetBillboardTimeType(GlobalStringData.BILLBOARD_HOURS);
                m_BillboardDialog.SetBillboardState(GlobalStringData.LOOK_WEEK_BILLBOARD);
            }
            else
            {
                m_BillboardDialog.SetBillboardTimeType(GlobalStringData.BILLBOARD_WEEK);
                m_BillboardDialog.SetBillboardState(GlobalStringData.LOOK_HOURS_BILLBOARD);
            }

            BillboardTemplate template = BillboardTemplateData.Instance().GetBillboardTemplateByType(m_BillboardType, m_PeriodType);
            if (null != template)
            {
                m_BillboardDialog.SetTitle1(template.ContentName1);
                m_BillboardDialog.SetTitle2(template.ContentName2);
                m_BillboardDialog.SetTitle3(template.ContentName3);
            }

            RefreshBillboardPageData(inst);
            RefreshBillboardMyRank(inst);
        }
        private void RefreshBillboardPageData(BillboardInst inst = null)
        {
            if (IsBillboardDialogOpen() == false)
            {
                return;
            }

            if (null == inst)
            {
                inst = GetCurrentBillboardInst();
            }
            if (null == inst)
            {
                return;
            }

            // Reads the currently selected page of this board.
            BillboardInfoPage page = inst.GetBillboardInfoPage(m_BillboardPageIndex);
            if (null == page)
            {
                return;
            }

            // A stale or never-loaded page is requested and this returns early. The reply handler
            // calls back here through ProcessNetMsg to draw it.
            if (IsNeedUpdateNetData(page.updataTime))
            {
                RequestBillboardDatum(page.periodType, page.btID, (uint)page.page);
                return;
            }

            // Writes all five slots every time, so rows left from the previous page are blanked
            // when this page has fewer.
            for (int i = 0; i < 5; ++i)
            {
                BillboardInfo info = page.GetBillboardInfo(i);
                if (null == info)
                {
                    m_BillboardDialog.SetItem(i, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    // The rank icon name is BILLBOARD_RANK_IMG formatted with the absolute rank.
                    string iconName = string.Format(GlobalStringData.BILLBOARD_RANK_IMG, info.rank);
                    m_BillboardDialog.SetItem(i, iconName, info.rank.ToString(), info.name, info.job.ToString(), info.value.ToString());
                }
            }

            int pageIndex = page.page;
            int totalPage = GetBillboardInstTotalPage(inst);
            // An empty board shows page 0 of 0 rather than 1 of 0.
            if (totalPage == 0)
            {
                pageIndex = 0;
            }
            m_BillboardDialog.SetBillboardPage(string.Format(GlobalStringData.TWO_VALUE_FORMAT, pageIndex, totalPage));
        }
        private void RefreshBillboardData(int infoIndex, BillboardInfo info)
        {
            if (IsBillboardDialogOpen() == false)
            {
                return;
            }

            if (null == info)
            {
                m_BillboardDialog.SetItem(infoIndex, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                string iconName = string.Format(GlobalStringData.BILLBOARD_RANK_IMG, info.rank);
                m_BillboardDialog.SetItem(infoIndex, iconName, info.rank.ToString(), info.name, info.job.ToString(), info.value.ToString());
            }
        }
        private void RefreshBillboardMyRank(BillboardInst inst = null)
        {
            if (IsBillboardDialogOpen() == false)
            {
                return;
            }

            if (null == inst)
            {
                inst = GetCurrentBillboardInst();
            }
            if (null == inst)
            {
                return;
            }

            // A stale own rank is requested with the main player's role id; the reply stores it
            // through SetMayRank.
            if (IsNeedUpdateNetData(inst.updateTime))
            {
                RequestBillboardMyRank(inst.periodType, inst.billboardType, World.AoI.MainPlayer.Instance().GetRoleID());
            }
            else
            {
                string total = "";
                // Ranks 1 to 100 are shown. A rank of 0 or one beyond get_criterion, such as 150,
                // shows the no-rank text.
                if (inst.myRank > 0 && inst.myRank <= this.get_criterion())
                    total = string.Format(GlobalStringData.BILLBOARD_MY_RANK, inst.myRank);
                else
                    total = GlobalStringData.BILLBOARD_NO_RANK;
                
                m_BillboardDialog.SetMyRank(total);
            }
        }

        /// <summary>
        /// -1 forces a request. Otherwise data counts as fresh only while the server hour equals
        /// the stamped hour: stamped 14 and now 15 gives true.
        /// </summary>
        private bool IsNeedUpdateNetData(int update_hour)
        {
            if (update_hour == -1)//update once
            {
                return true;
            }

            System.DateTime dt_ex = WorldSingleton<ServerTime>.Instance().GetDateTime();
            if (dt_ex.Hour != update_hour)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks only that the keys match the current selection; it does not look at whether the
        /// dialog is shown.
        /// </summary>
        private bool IsBillboardDialogOpen(ushort period_type, ushort billboard_type, int page)
        {
            return period_type == m_PeriodType && billboard_type == m_BillboardType && page == this.m_BillboardPageIndex;
        }

        #endregion

        private BillboardInst GetCurrentBillboardInst()
        {
            return WorldSingleton<BillboardInstManager>.Instance().GetBillboardInst(m_BillboardType, m_PeriodType);
        }

        private int GetBillboardInstTotalPage(BillboardInst inst)
        {
            if (null == inst)
            {
                return 0;
            }

            int total_page;

            // Caps paging at 20 pages, which is 100 rows at five per page. A total_page of 35
            // gives 20.
            if (inst.total_page > 20)
            {
                total_page = 20;
            }
            else
            {
                total_page = (int)inst.total_page;
            }

            return total_page;
        }

        private int get_criterion()
        {
            // Upper bound of own ranks that are displayed, used by RefreshBillboardMyRank.
            return 100;
        }

        public void OnBillboardTypeChange(ushort type)
        {
            // Changing the tab restarts at page 1.
            m_BillboardPageIndex = 1;
            this.m_BillboardType = type;
            RefreshCurBillboard();
        }

        public void OnBillboardRefreshStateChange()
        {
            m_BillboardPageIndex = 1;
            // Toggles between realtime and weekly and restarts at page 1.
            if (m_PeriodType == (ushort)BillboardPeriodType.REALTIME)
            {
                m_PeriodType = (ushort)BillboardPeriodType.WEEKLY;
            }
            else
            {
                m_PeriodType = (ushort)BillboardPeriodType.REALTIME;
            }

            RefreshCurBillboard();
        }

        public void OnLeftButtonClicked()
        {
            // Does nothing on the first page.
            if (m_BillboardPageIndex <= 1)
            {
                return;
            }

            m_BillboardPageIndex--;

            RefreshBillboardPageData();
        }

        public void OnRightButtonClicked()
        {
            BillboardInst inst = GetCurrentBillboardInst();
            // Stops at the capped total; with no board or 0 pages, paging right does nothing.
            if (null == inst || m_BillboardPageIndex >= GetBillboardInstTotalPage(inst))
            {
                return;
            }

            m_BillboardPageIndex++;

            RefreshBillboardPageData();
        }

        public void OnIntroduceButtonToolTips()
        {
            BillboardTemplate template = BillboardTemplateData.Instance().GetBillboardTemplateByType(m_BillboardType, m_PeriodType);
            if (null == template)
            {
                return;
            }

            // The tooltip id comes from the template for the current type and period.
            ToolTipLogic.Instance().ShowToolTip(template.TipsID);
        }

        public void RequestFactionKing()
        {
            var type = (ushort)BillboardType.FACTION_JUSTICE;
            // A negative faction level asks for the evil board; zero or positive asks for the
            // justice board.
            if (World.AoI.MainPlayer.Instance().GetFactionLevel() < 0)
            {
                type = (ushort)BillboardType.FACTION_EVIL;
            }
            RequestBillboardRoleRankInfo msg = new RequestBillboardRoleRankInfo();
            msg.billboard_period_type = (ushort)BillboardPeriodType.REALTIME;
            msg.billboard_type = type;
            // The reply handler, OnNetReplyBillboardRoleRankInfo, reads at most three entries.
            msg.val = 3;
            CommManager.Instance().Send(msg);
        }

    }
}
