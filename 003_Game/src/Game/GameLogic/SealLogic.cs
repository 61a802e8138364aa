/*
 * Copies the main player's seal state from the server into SealManager and drives the seal page
 * from it. GetCurLevelUp decides the next operation from the manager's seal level and strengthen
 * level. That one choice feeds the red point, the visible panels, the shown requirements and the
 * consume item. SealManager calls back through ISealListener when level, strengthen level or
 * expiry changes, and each callback redraws the page only while the dialog is shown. Player
 * actions go out as RequestHandleSeal messages; the server's reply only picks a system message,
 * while the state itself arrives through NotifySealData.
 */
using System;
using PKit;
using Data;
using Game.UI;
using World;
using World.AoI;
using TELNERIO.Proto.SS2C_Common;
using SealOpType = TELNERIO.Common.SealDef.SealOpType;
using SealResultCode = TELNERIO.Common.SealDef.SealResultCode;

namespace Game.GameLogic
{
    /// <summary>
    /// The faction seal (勋印) of the main player: keeps SealManager up to date from the server,
    /// runs the seal dialog (wake, sub-level strengthen, level up and renew after expiry, with
    /// their requirements, costs and the seal's stats) and the red point of the seal button.
    /// Seals and their level-up rows belong to the player's faction side, the sign of the faction
    /// level.
    /// </summary>
    public class SealLogic : LogicBase, ISealListener
    {
        private static SealLogic s_instance = null;
        public static SealLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new SealLogic();
            }
            return s_instance;
        }

        private SealDialog m_dialog = null;
        /// <summary>
        /// Scratch array indexed by PROPERTY, zeroed and refilled on every UpdateSealPage.
        /// </summary>
        private int[] m_property = new int[(int)PROPERTY.MAX];

        public SealLogic()
        {
            // Registering here ties SealManager's callbacks to the single instance created by
            // Instance().
            WorldSingleton<SealManager>.Instance().SetSealListemer(this);
            MessageCenter.Instance().Register<NotifySealData>(OnNetNotifySealData);
            MessageCenter.Instance().Register<ReplyHandleSeal>(OnNetReplyHandleSeal);
        }

        public override void Clear()
        {
            base.Clear();
            WorldSingleton<SealManager>.Instance().Clear();
        }

        #region 数据
        static short GetFaction()
        {
            // Returns -1, 0 or 1: a faction level of -7 gives side -1, 7 gives 1, and 0 means no
            // faction.
            return (short)Math.Sign(MainPlayer.Instance().GetFactionLevel());
        }

        static int GetFactionLevel()
        {
            // The level without its side: -7 and 7 both give 7, which CanDo compares against
            // ReqFactionLevel.
            return Math.Abs((int)MainPlayer.Instance().GetFactionLevel());
        }

        static SealDef.SealTemplate GetSeal(ushort level)
        {
            return SealTemplateData.Instance().GetSealTemplate(GetFaction(), level);
        }

        /// <summary>
        /// Rows are looked up by operation, faction side and level, so the two sides have separate
        /// rows.
        /// </summary>
        static SealDef.SealLevelUpTemplate GetLevelUp(int opType, ushort level)
        {
            return SealLevelUpData.Instance().GetSealLevelUp((ushort)opType, GetFaction(), level);
        }

        // The row of the next operation: wake before the first seal, then sub-levels until the
        // level-up row asks for no more, then the level up.
        static SealDef.SealLevelUpTemplate GetCurLevelUp(out int opType)
        {
            SealManager sealMgr = WorldSingleton<SealManager>.Instance();
            if (!sealMgr.HasActionSeal())
            {
                opType = SealOpType.ACTIVIATE;
                // Waking always uses the level-1 row.
                return GetLevelUp(opType, 1);
            }
            SealDef.SealLevelUpTemplate levelUp = GetLevelUp(SealOpType.RAISE_LEVEL, sealMgr.GetSealLevel());
            // Example: at seal level 3 whose raise row asks ReqSubLevel 5, strengthen level 5
            // returns that raise row, while 4 falls through to the sub-level row for level 4. A
            // null raise row also falls through, and UpdateSealPage reads a null sub-level row as
            // the max level.
            if (levelUp != null && sealMgr.GetStrengthenLevel() >= levelUp.ReqSubLevel)
            {
                opType = SealOpType.RAISE_LEVEL;
                return levelUp;
            }
            opType = SealOpType.RAISE_SUB_LEVEL;
            return GetLevelUp(opType, sealMgr.GetStrengthenLevel());
        }

        static bool CanDo(SealDef.SealLevelUpTemplate levelUp)
        {
            if (levelUp == null)
            {
                return false;
            }
            MainPlayer main = MainPlayer.Instance();
            // Checks role level, faction level, credit and, only when ConsumeItemID is not 0, the
            // bag count; other costs are not checked here.
            return main.GetLevel() >= levelUp.ReqRoleLevel && GetFactionLevel() >= levelUp.ReqFactionLevel
                && main.GetRoleData().faction_credit_value >= levelUp.ConsumeFactionCredit
                && (levelUp.ConsumeItemID == 0 || World.Item.BagManager.Instance().GetItemCountByTemplateID(levelUp.ConsumeItemID) >= levelUp.ConsumeItemCount);
        }
        #endregion

        #region 红点
        public bool IsShowRedPoint()
        {
            int opType;
            // A player without a faction never gets a red point; otherwise it shows when the next
            // operation's requirements are all met.
            return GetFaction() != 0 && CanDo(GetCurLevelUp(out opType));
        }

        public void RefreshRedPoint()
        {
            SystemButtonLogic.Instance().UpdateOneSystemButton(SystemButtonLogic.SEAL);
        }
        #endregion

        #region Message
        void OnNetNotifySealData(NotifySealData msg)
        {
            // The page is not redrawn here; redraws come from the ISealListener callbacks.
            WorldSingleton<SealManager>.Instance().SetSealInfo(msg.data);
        }

        void OnNetReplyHandleSeal(ReplyHandleSeal msg)
        {
            // 0 means no message: a success with an op_type not listed, or an unhandled code,
            // shows nothing.
            int infoID = 0;
            switch (msg.result_code)
            {
                case SealResultCode.SUCCESS:
                    switch (msg.op_type)
                    {
                        case SealOpType.ACTIVIATE: infoID = SystemInfoID.SEAL_ACIVITY_SUCCEE; break;
                        case SealOpType.RAISE_SUB_LEVEL: infoID = SystemInfoID.SEAL_STRENGTHEN_SUCCEE; break;
                        case SealOpType.RAISE_LEVEL: infoID = SystemInfoID.SEAL_LEVEL_UP_SUCCEE; break;
                        case SealOpType.EXCEED: infoID = SystemInfoID.SEAL_RENEW_SUCCEE; break;
                    }
                    break;
                case SealResultCode.FAIL_SMONEY_LIMIT: infoID = SystemInfoID.SEAL_SMONEY_NO_ENOUGH; break;
                case SealResultCode.FAIL_FACTION_CREDIT_LIMIT: infoID = SystemInfoID.SEAL_CREDIT_NO_ENOUGH; break;
                case SealResultCode.FAIL_ROLE_LEVEL_LIMIT: infoID = SystemInfoID.SEAL_LEVEL_NO_ENOUGH; break;
                case SealResultCode.FAIL_ITEM_LIMIT: infoID = SystemInfoID.SEAL_MATERIAL_NO_ENOUGH; break;
                // Full sub-level and full level share the max-level message.
                case SealResultCode.FAIL_FULL_SUB_LEVEL:
                case SealResultCode.FAIL_FULL_LEVEL: infoID = SystemInfoID.SEAL_MAX_LEVEL; break;
                // Bad luck is reported as a failed level up only for RAISE_LEVEL; any other
                // operation shows the strengthen failure.
                case SealResultCode.FAIL_BAD_LUCK: infoID = msg.op_type == SealOpType.RAISE_LEVEL ? SystemInfoID.SEAL_LEVEL_FAIL : SystemInfoID.SEAL_STRENGTHEN_FAIL; break;
                case SealResultCode.FAIL_FACTION_LEVEL_LIMIT: infoID = SystemInfoID.SEAL_FACTION_LEVEL_NO_ENOUGH; break;
                case SealResultCode.FAIL_SUB_LEVEL_LIMIT: infoID = SystemInfoID.SEAL_LEVEL_NO_ENOUGH_STRENGTHEN; break;
                case SealResultCode.FAIL_LEVEL_LIMIT: infoID = SystemInfoID.SEAL_LEVEL_NO_EMOUGH_LEVEL_UP; break;
                default:
                    Module.Log.Error("SealLogic.OnNetReplyHandleSeal unhandle code:" + msg.result_code);
                    break;
            }
            if (infoID != 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(infoID);
            }
        }
        #endregion

        #region ISealListener
        /// <summary>
        /// Level and strengthen changes can change the next operation and its requirements, so the
        /// red point is refreshed too; the expiry callbacks only redraw the page.
        /// </summary>
        public void OnSealLevelChange(ushort level)
        {
            UpdateSealPage();
            RefreshRedPoint();
        }

        public void OnSealStrengthenLevel(ushort level)
        {
            UpdateSealPage();
            RefreshRedPoint();
        }

        public void OnSealExpiredTimeChange(int expireTime)
        {
            UpdateSealPage();
        }

        public void OnSealExpired()
        {
            UpdateSealPage();
        }
        #endregion

        #region 界面
        public void OpenSealDialog()
        {
            if (m_dialog == null)
            {
                UIAssets.LoadUIPanel("SealPanel.dat", OnLoadProgress);
                return;
            }
            m_dialog.Show();
        }

        void OnLoadProgress(float progress)
        {
            if (progress < 1f)
            {
                return;
            }
            if (m_dialog == null)
            {
                m_dialog = UIAssets.CreateDialog<SealDialog>("SealPanel.dat", "SealDialog");
                if (m_dialog == null)
                {
                    return;
                }
                AddDialog(m_dialog);
                m_dialog.openDialogHandle += OnOpenDialog;
                m_dialog.disposeHandle += OnDisposeDialog;
            }
            m_dialog.Show();
        }

        void OnOpenDialog()
        {
            GUIDialogManager.Instance().AddDialog(m_dialog, true);
            // Hides the next-seal preview that ShowNextSeal may have left on from an earlier
            // opening.
            CloseNextSeal();
            UpdateSealPage();
        }

        void OnDisposeDialog()
        {
            m_dialog = null;
        }

        SealPage GetShowPage()
        {
            // Null when the dialog is absent or hidden, which makes every page update a no-op
            // until OnOpenDialog redraws.
            if (m_dialog == null || !m_dialog.IsShow())
            {
                return null;
            }
            return m_dialog.GetSealPage;
        }

        public void UpdateLevelUpConsume()
        {
            SealPage page = GetShowPage();
            if (page == null)
            {
                return;
            }
            int opType;
            SealDef.SealLevelUpTemplate levelUp = GetCurLevelUp(out opType);
            // Nothing is set when there is no next row or the row needs no item, so the page keeps
            // whatever consume info it had.
            if (levelUp == null || levelUp.ConsumeItemID == 0)
            {
                return;
            }
            ItemTemplate item = ItemTemplateData.Instance().GetItemTemplate(levelUp.ConsumeItemID);
            if (item == null)
            {
                return;
            }
            int count = World.Item.BagManager.Instance().GetItemCountByTemplateID(levelUp.ConsumeItemID);
            // Shows the bag count against the required count, for example 3 owned of 5 needed, in
            // the shared two-value format.
            string text = string.Format(GlobalStringData.TWO_VALUE_FORMAT, count, levelUp.ConsumeItemCount);
            // The first argument tells the page whether the item is for a level up rather than a
            // wake or strengthen.
            page.SetConsumeItemInfo(opType == SealOpType.RAISE_LEVEL, UIAssets.GetItemAtlas(item), item.Icon, text,
                GlobalStringData.ITEM_QUALITY_SPRITE[item.Quality], GlobalStringData.ITEM_QUALITY_FX[item.Quality], levelUp.ConsumeItemID, item.GetLevelSpriteIndex());
        }

        void UpdateSealPage()
        {
            SealPage page = GetShowPage();
            if (page == null)
            {
                return;
            }
            SealManager sealMgr = WorldSingleton<SealManager>.Instance();
            ushort level = sealMgr.GetSealLevel();
            bool active = sealMgr.HasActionSeal();
            bool expired = active && sealMgr.HasExpired();
            // Before the first wake the level is 0, so the level-1 seal is shown as a preview.
            SealDef.SealTemplate seal = GetSeal(level == 0 ? (ushort)1 : level);
            if (seal != null)
            {
                page.SetSealName(seal.Name);
                page.SetSealIcon(seal.Picture);
                page.SetRenewBySmoney(string.Format("{0}", seal.ConsumeSmoney));
                page.SetRenewCredit(string.Format("{0}", seal.ConsumeFactionCredit));
            }
            // The ushort arithmetic is done as int, so level 0 passes -1.
            page.ShowSealEffect(level - 1);
            // Renew info appears only for an expired seal and the remaining time only for a live
            // one; an inactive seal shows neither.
            page.SetRenewInfoVisible(expired);
            page.SetRemainTimeVisible(active && !expired);
            if (active && !expired)
            {
                page.RemainTime(sealMgr.GetRemianTime());
            }

            int opType;
            SealDef.SealLevelUpTemplate levelUp = GetCurLevelUp(out opType);
            page.SetSealInfoVisible(opType == SealOpType.ACTIVIATE);
            page.SetStrengthenVisible(opType == SealOpType.RAISE_SUB_LEVEL && levelUp != null);
            page.SetLevelUpVisible(opType == SealOpType.RAISE_LEVEL);
            // An active seal with no next row has reached the top.
            page.ShowMaxLevel(active && levelUp == null);
            if (levelUp != null)
            {
                string roleLevel = string.Format("{0}", levelUp.ReqRoleLevel);
                string factionLevel = string.Format("{0}", levelUp.ReqFactionLevel);
                string credit = string.Format("{0}", levelUp.ConsumeFactionCredit);
                switch (opType)
                {
                    case SealOpType.ACTIVIATE:
                        page.SetRoleLevel(roleLevel);
                        page.SetFationLevel(factionLevel);
                        page.SetCreditValue(credit);
                        break;
                    case SealOpType.RAISE_SUB_LEVEL:
                        page.SetStrengthenLevel(string.Format(GlobalStringData.NUMBER_LEVEL, sealMgr.GetStrengthenLevel()));
                        page.SetStrengthenCredit(credit);
                        break;
                    // Only RAISE_LEVEL reaches the default, since GetCurLevelUp returns just the
                    // three operations.
                    default:
                        page.SetPerRoleLevel(roleLevel);
                        page.SetPerFationLevel(factionLevel);
                        page.SetCredit(credit);
                        break;
                }
            }
            UpdateLevelUpConsume();

            // The list and the stat array are emptied first so stats from a previous redraw are
            // not added again.
            page.RemoveAllProperty();
            for (int i = 0; i < m_property.Length; ++i)
            {
                m_property[i] = 0;
            }
            // An inactive or unknown seal has no stats; otherwise the stats depend on
            // seal.CombatID and the strengthen level.
            CombatTemplate combat = (seal == null || !active) ? null : CombatTemplateData.Instance().GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.SEAL, seal.CombatID, sealMgr.GetStrengthenLevel(), false);
            if (combat != null)
            {
                CombatPropertyHelper.AppendProperty(m_property, combat);
                CombatPropertyHelper.UpdateProperty(MainPlayer.Instance().GetJob(), new PropertyListener(page), m_property);
            }
        }

        public void ShowNextSeal()
        {
            SealPage page = GetShowPage();
            // With no higher seal template, as at the top level, nothing is shown.
            SealDef.SealTemplate next = GetSeal((ushort)(WorldSingleton<SealManager>.Instance().GetSealLevel() + 1));
            if (page == null || next == null)
            {
                return;
            }
            page.SetNextSealIcon(next.Picture);
            page.SetNextSealIconVisible(true);
        }

        public void CloseNextSeal()
        {
            SealPage page = GetShowPage();
            if (page != null)
            {
                page.SetNextSealIconVisible(false);
            }
        }
        #endregion

        // Fills the seal page's stat list.
        class PropertyListener : IPropertyPageListener
        {
            SealPage m_page;
            public PropertyListener(SealPage page)
            {
                m_page = page;
            }
            public void AddProperty(WingPropertyListItemData data)
            {
                m_page.AddProperty(data);
            }
        }

        #region 请求
        void RequestHandleSeal(int opType, int opParam)
        {
            C2SS_Common.RequestHandleSeal req = new C2SS_Common.RequestHandleSeal();
            req.op_type = (ushort)opType;
            // Both values are narrowed to ushort for the message.
            req.op_param = (ushort)opParam;
            CommManager.Instance().Send(req);
        }

        public void RequestActive()
        {
            RequestHandleSeal(SealOpType.ACTIVIATE, 1);
        }

        public void RequestStrengthenLevel()
        {
            RequestHandleSeal(SealOpType.RAISE_SUB_LEVEL, 0);
        }

        public void RequestLevelUp()
        {
            RequestHandleSeal(SealOpType.RAISE_LEVEL, 0);
        }

        public void RequestRenewBySmoney()
        {
            // The renew parameter carries the cost type, smoney or faction credit, instead of a
            // level.
            RequestHandleSeal(SealOpType.EXCEED, TELNERIO.Common.SealDef.ExceedCostType.SMONEY);
        }

        public void RequestRenewByCredit()
        {
            RequestHandleSeal(SealOpType.EXCEED, TELNERIO.Common.SealDef.ExceedCostType.FACTION_CREDIT);
        }
        #endregion
    }
}
