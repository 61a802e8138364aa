/*
 * Tracks the main player's titles and drives the title dialog. Server messages arrive through
 * MessageCenter: a title list is added into TitleManager, whose listener callbacks keep m_titleIDs
 * as a sorted copy that the dialog list is built from. Lists of titles in use replace those on the
 * matching player. The dialog loads lazily: OpenTitleDialog stores the index to select,
 * OnLoadProgress creates the dialog once, and OnOpenDialog fills the list and totals and selects a
 * title. The selected title in m_selTitleID is what the use and take-off buttons send to the
 * server.
 */
using System.Collections.Generic;
using PKit;
using Data;
using Game.UI;
using World;
using World.AoI;
using TELNERIO.Proto.SS2C_Common;
using TitleData = TELNERIO.Common.TitleDef.TitleData;

namespace Game.GameLogic
{
    /// <summary>
    /// Titles of the main player: keeps TitleManager and the players' titles in use up to date
    /// from the server, and runs the title dialog (owned titles, the selected title's source,
    /// stats and time limit, the stats of all titles in use, and the use and take-off buttons).
    /// </summary>
    public class TitleLogic : LogicBase, ITitleListener
    {
        // TITLE_STATUS_SPRITE indexes
        private const ushort STATUS_NOT_GAIN = 0;
        /// <summary>
        /// With STATUS_NOT_GAIN these are the only values GetTitleStatus returns.
        /// </summary>
        private const ushort STATUS_GAIN = 1;
        private const ushort STATUS_USING = 2;

        /// <summary>
        /// Created on the first Instance() call, and its constructor registers the message
        /// handlers, so no title messages are handled before something calls Instance().
        /// </summary>
        private static TitleLogic s_instance = null;
        public static TitleLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new TitleLogic();
            }
            return s_instance;
        }

        private TitleDialog m_dialog = null;
        /// <summary>
        /// Sorted ascending with no duplicates; dialog rows and m_openIndex are positions in this
        /// list.
        /// </summary>
        private List<ushort> m_titleIDs = new List<ushort>();
        /// <summary>
        /// 0 means no selection, and RequestUseTitle sends nothing while it is 0.
        /// </summary>
        private ushort m_selTitleID = 0;
        /// <summary>
        /// Position in m_titleIDs to select when the dialog opens; out of range opens with no title
        /// selected.
        /// </summary>
        private int m_openIndex = 0;
        /// <summary>
        /// Buffer with one slot per PROPERTY value, reused and zeroed by UpdateTotalProperty.
        /// </summary>
        private int[] m_totalProperty = new int[(int)PROPERTY.MAX];

        public TitleLogic()
        {
            // TitleManager reports added and removed titles to this object through OnTitleAdd and
            // OnTitleRemove.
            WorldSingleton<TitleManager>.Instance().SetListener(this);
            MessageCenter.Instance().Register<NotifyRoleTitleList>(OnNetNotifyRoleTitleList);
            MessageCenter.Instance().Register<NotifyRoleLoseTitle>(OnNetNotifyRoleLoseTitle);
            MessageCenter.Instance().Register<NotifyUseRoleTitle>(OnNetNotifyUseRoleTitle);
            MessageCenter.Instance().Register<ReplyUseRoleTitle>(OnNetReplyUseRoleTitle);
        }

        /// <summary>
        /// Drops owned titles and the selection, but keeps the dialog and m_openIndex.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            WorldSingleton<TitleManager>.Instance().Clear();
            m_titleIDs.Clear();
            m_selTitleID = 0;
        }

        #region Message
        /// <summary>
        /// Titles are added on top of those already held; nothing is cleared first.
        /// </summary>
        void OnNetNotifyRoleTitleList(NotifyRoleTitleList msg)
        {
            if (msg.title_list != null)
            {
                foreach (TitleData title in msg.title_list)
                {
                    WorldSingleton<TitleManager>.Instance().AddTitle(title);
                }
            }
            // Runs even when title_list is null, so the main player's titles in use are always
            // replaced.
            SetUsingTitles(MainPlayer.Instance(), msg.using_title_id_list);
        }

        void OnNetNotifyRoleLoseTitle(NotifyRoleLoseTitle msg)
        {
            WorldSingleton<TitleManager>.Instance().RemoveTitle(msg.title_id);
        }

        void OnNetNotifyUseRoleTitle(NotifyUseRoleTitle msg)
        {
            // GetPlayerObject may return null for a role not in view; SetUsingTitles then ignores
            // the message.
            SetUsingTitles(WorldSingleton<AoIObjectManager>.Instance().GetPlayerObject(msg.role_aoi_id), msg.using_title_id_list);
        }

        void OnNetReplyUseRoleTitle(ReplyUseRoleTitle msg)
        {
            // A failure is only logged; the dialog changes only when the notify messages arrive.
            if (msg.result_code != ReplyUseRoleTitleResultCode.SUCCESS)
            {
                Module.Log.Error("TitleLogic.OnNetReplyUseRoleTitle fail code:" + msg.result_code);
            }
        }

        /// <summary>
        /// Replaces rather than merges: a player using [3, 5] given [5, 7] ends with [5, 7]; a null
        /// list leaves none in use.
        /// </summary>
        static void SetUsingTitles(Player player, List<ushort> titleIDs)
        {
            if (player == null)
            {
                return;
            }
            player.RemoveAllUsingTitle();
            if (titleIDs == null)
            {
                return;
            }
            foreach (ushort titleID in titleIDs)
            {
                player.AddUsingTitle(titleID);
            }
        }
        #endregion

        #region ITitleListener
        public void OnTitleAdd(ushort titleID)
        {
            // Duplicates are skipped, and the sort keeps order ascending: adding 4 to [2, 7] gives
            // [2, 4, 7], shifting later indexes.
            if (!m_titleIDs.Contains(titleID))
            {
                m_titleIDs.Add(titleID);
                m_titleIDs.Sort();
            }
            // Runs even for a known ID so that row redraws with its owned state.
            UpdateTitleList();
        }

        public void OnTitleRemove(ushort titleID)
        {
            // Removing an ID that is not held changes nothing, but the list is still rebuilt.
            m_titleIDs.Remove(titleID);
            UpdateTitleList();
        }
        #endregion

        // Called when a title of the main player is put on or taken off.
        public void OnUseTitleChange(ushort titleID)
        {
            // A hidden dialog is skipped, since OnOpenDialog rebuilds everything when it opens.
            if (!IsDialogShow())
            {
                return;
            }
            m_dialog.UpdateTitle(GetTitleItemData(titleID));
            UpdateTotalProperty();
            if (titleID == m_selTitleID)
            {
                // Re-runs the selection so the use and take-off buttons swap.
                OnSelTitle(titleID);
            }
        }

        public void OpenTitleDialog(int index)
        {
            // Stored before loading so the load callback and OnOpenDialog can use it.
            m_openIndex = index;
            if (m_dialog == null)
            {
                UIAssets.LoadUIPanel(UIAssets.TITLE, OnLoadProgress);
                return;
            }
            m_dialog.Show();
        }

        /// <summary>
        /// Loading progress below 1 is ignored; the dialog is created once and its handlers are
        /// attached only then.
        /// </summary>
        void OnLoadProgress(float progress)
        {
            if (progress < 1f)
            {
                return;
            }
            if (m_dialog == null)
            {
                m_dialog = UIAssets.CreateDialog<TitleDialog>(UIAssets.TITLE, "TitleDialog");
                if (m_dialog == null)
                {
                    return;
                }
                AddDialog(m_dialog);
                // List and detail content are filled in OnOpenDialog, not here.
                m_dialog.openDialogHandle += OnOpenDialog;
                m_dialog.disposeHandle += OnDisposeDialog;
            }
            m_dialog.Show();
        }

        void OnDisposeDialog()
        {
            // Dropping the reference makes the next OpenTitleDialog load the panel again.
            m_dialog = null;
        }

        bool IsDialogShow()
        {
            return m_dialog != null && m_dialog.IsShow();
        }

        void OnOpenDialog()
        {
            GUIDialogManager.Instance().AddDialog(m_dialog, true);
            UpdateTitleList();
            UpdateTotalProperty();
            // With 3 titles an index of 3 or -1 falls outside, so selection is cleared and the
            // detail hidden.
            if (m_openIndex < 0 || m_openIndex >= m_titleIDs.Count)
            {
                m_selTitleID = 0;
                m_dialog.ShowTitleDetail(false);
                return;
            }
            // The index refers to the sorted m_titleIDs position.
            m_dialog.SetSelectTitleIndex(m_openIndex);
            m_dialog.ScrollToTitle(m_openIndex);
            OnSelTitle(m_titleIDs[m_openIndex]);
        }

        void UpdateTitleList()
        {
            if (!IsDialogShow())
            {
                return;
            }
            // The whole list is rebuilt rather than updated row by row.
            m_dialog.RemoveAllTitle();
            foreach (ushort titleID in m_titleIDs)
            {
                m_dialog.AddTitle(GetTitleItemData(titleID));
            }
        }

        TitleListItemData GetTitleItemData(ushort titleID)
        {
            // Rows come from TitleListItemData's pool.
            TitleListItemData itemData = TitleListItemData.FromPool();
            TitleTemplate template = TitleTemplateData.Instance().GetTitleTemplate(titleID);
            itemData.titleID = titleID;
            // A missing template gives an empty name instead of failing.
            itemData.titleName = template == null ? string.Empty : template.TitleName;
            itemData.hasOwn = WorldSingleton<TitleManager>.Instance().HasOwnTitle(titleID);
            itemData.titleStatus = GetTitleStatus(titleID);
            return itemData;
        }

        ushort GetTitleStatus(ushort titleID)
        {
            // In use wins over owned: using returns 2, owned only 1, otherwise 0.
            if (MainPlayer.Instance().IsUsingTitle(titleID))
            {
                return STATUS_USING;
            }
            return WorldSingleton<TitleManager>.Instance().HasOwnTitle(titleID) ? STATUS_GAIN : STATUS_NOT_GAIN;
        }

        static CombatTemplate GetTitleCombat(TitleTemplate template)
        {
            // A CombatID of 0 means the title has no stats, so null is returned and callers skip
            // it.
            if (template == null || template.CombatID == 0)
            {
                return null;
            }
            return CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.TITLE, template.CombatID, 0, false);
        }

        // Sum of the stats of all titles in use.
        void UpdateTotalProperty()
        {
            if (!IsDialogShow())
            {
                return;
            }
            m_dialog.RemoveAllTotalProperty();
            // Zeroed every time because AppendProperty adds into the buffer.
            for (int i = 0; i < m_totalProperty.Length; ++i)
            {
                m_totalProperty[i] = 0;
            }
            // Two titles in use each giving 10 of a stat leave 20 in its slot.
            foreach (ushort titleID in MainPlayer.Instance().GetAllUsingTitle())
            {
                CombatTemplate combat = GetTitleCombat(TitleTemplateData.Instance().GetTitleTemplate(titleID));
                if (combat != null)
                {
                    CombatPropertyHelper.AppendProperty(m_totalProperty, combat);
                }
            }
            CombatPropertyHelper.UpdateProperty(MainPlayer.Instance().GetJob(), m_dialog.TotalPropertyPage, m_totalProperty);
        }

        public void OnSelTitle(ushort titleID)
        {
            // Recorded before the shown check, so the use and take-off requests target it.
            m_selTitleID = titleID;
            if (!IsDialogShow())
            {
                return;
            }
            TitleTemplate template = TitleTemplateData.Instance().GetTitleTemplate(titleID);
            if (template == null)
            {
                m_dialog.ShowTitleDetail(false);
                return;
            }
            m_dialog.ShowTitleDetail(true);
            m_dialog.SetTitleSource(template.TitleDes);
            TitleData title = WorldSingleton<TitleManager>.Instance().GetTitle(titleID);
            // The status text follows whether TitleManager holds the title's data.
            m_dialog.SetTtielStatus(title != null ? GlobalStringData.TITLE_HAS_GAIN : GlobalStringData.TITLE_NOT_GAIN);
            bool isUsing = MainPlayer.Instance().IsUsingTitle(titleID);
            // Use shows only for an owned title not in use, take-off only for one in use; a title
            // neither owned nor used shows neither.
            m_dialog.ShowUseTitleButton(title != null && !isUsing);
            m_dialog.ShowUnuseTitleButton(isUsing);

            m_dialog.RemoveAllTitleProperty();
            CombatPropertyHelper.UpdateProperty(MainPlayer.Instance().GetJob(), m_dialog.PropertyPage, GetTitleCombat(template));

            // An expire time of 0 means the title never runs out.
            m_dialog.SetLimitTimeVisible(title != null);
            if (title != null)
            {
                if (title.expire_time == 0)
                {
                    m_dialog.SetLimitTimeLabel(GlobalStringData.TITLE_FOREVER);
                }
                else
                {
                    // The expire time is cast to int and converted to time left by ServerTime.
                    m_dialog.SetLimitTime(WorldSingleton<ServerTime>.Instance().GetRemainTime((int)title.expire_time));
                }
            }
        }

        public void OnTriggerUseTitle()
        {
            RequestUseTitle(false);
        }

        public void OnTriggerUnuseTitle()
        {
            RequestUseTitle(true);
        }

        /// <summary>
        /// isCancel true takes the title off. Nothing changes locally; state follows the server's
        /// reply and notify messages.
        /// </summary>
        void RequestUseTitle(bool isCancel)
        {
            if (m_selTitleID == 0)
            {
                return;
            }
            C2SS_Common.RequestUseRoleTitle msg = new C2SS_Common.RequestUseRoleTitle();
            msg.title_id = m_selTitleID;
            msg.is_cancel = isCancel;
            CommManager.Instance().Send(msg);
        }
    }
}
