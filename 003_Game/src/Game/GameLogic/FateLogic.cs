/*
 * Keeps the client's fate (机缘) state in step with the server and runs the fate dialog and its
 * three pages (equip, hunt, compose). Server packets registered in the constructor update
 * FateBagManager and FateEquipManager, and the Request methods send client packets through
 * CommManager. Events from the managers and the UI reach FateLogic and go on to the current page
 * object, but only while the dialog is shown and a page is selected. The dialog is loaded on first
 * open and wired into every page object, and all of those links are cleared again when it is
 * disposed.
 */
using UnityEngine;
using Engine.Utility;
using Module.DateTimeUtils;
using Data;
using Game.UI;
using World;
using VFS;
using Game.UI.Tooltip;
using PKit;

namespace Game.GameLogic
{
    //背包
    public class FateLogic : LogicBase
    {
        /// <summary>
        /// These values are the slots of m_fateRemakePages and the page types ChangeRemakePage
        /// accepts, so any new page needs a constant below PAGE_COUNT and a matching array entry.
        /// </summary>
        public const int PAGE_FATE_EQUIP = 0;//佩戴
        public const int PAGE_FATE_HUNT = 1;//寻觅
        public const int PAGE_FATE_COMPOSE = 2;//合成
        public const int PAGE_COUNT = 3;//总界面数

        /// <summary>
        /// Created lazily by Instance(); because the constructor registers the packet handlers,
        /// they are registered when the first Instance() call builds the object.
        /// </summary>
        private static FateLogic m_instance;

        /// <summary>
        /// Null until the panel has loaded and the dialog has been created, and set back to null in
        /// OnFateDialogDispose; a dialog that is only closed keeps this reference and is shown
        /// again on the next open.
        /// </summary>
        private FateDialog m_fateDialog = null;

        /// <summary>
        /// -1 means no page has been chosen yet; the value outlives dialog disposal, so reopening
        /// returns to the last selected page.
        /// </summary>
        private int m_curRemakePageType = -1;
        /// <summary>
        /// The current page object, always the entry of m_fateRemakePages at m_curRemakePageType,
        /// or null when that type is negative.
        /// </summary>
        private FateRemakeCoreBase m_curPage = null;
        private FateRemakeEquip m_remakeEquip;
        private FateRemakeHunt m_remakeHunt;
        private FateRemakeCompose m_remakeCompose;

        //根据类型有顺序
        private FateRemakeCoreBase[] m_fateRemakePages = new FateRemakeCoreBase[PAGE_COUNT];
#region 网络协议处理
        /// <summary>
        /// Each page object is stored both in the ordered array (used for bulk calls and index
        /// lookup) and in a typed field (used for page-specific calls such as hunt and compose).
        /// </summary>
        public FateLogic()
        {
            m_fateRemakePages[PAGE_FATE_EQUIP] = m_remakeEquip = new FateRemakeEquip();
            m_fateRemakePages[PAGE_FATE_HUNT] = m_remakeHunt = new FateRemakeHunt();
            m_fateRemakePages[PAGE_FATE_COMPOSE] = m_remakeCompose = new FateRemakeCompose();

            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.NotifyFateEquip>(OnNetNotifyFateEquip);
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.NotifyFateBag>(OnNetNotifyFateBag);
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.NotifyHuntFateNpc>(OnNetNotifyHuntFateNpc);//换线时收

            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.NotifyUnlockFateEquip>(OnNetNotifyUnlockFateEquip);//佩戴机缘栏解锁

            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.ReplyEquipFate>(OnNetReplyEquipFate);
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.ReplySellFate>(OnNetReplySaleFate);

            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.ReplyActivateHuntFateNpc>(OnNetReplyActiveNPC);
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.ReplyVisitHuntFateNpc>(OnNetReplyHuntNPC);

            //合成
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.NotifyComposeFateResult>(OnNetNotifyComposeFateResult);
            //一键解锁背包格子
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.ReplyExpandFateBag>(OnNetReplyExpandFateBag);

            //背包新增机缘
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Fate.NotifyNewFateInFateBag>(OnNetNotifyNewFateInFateBag);
        }
#endregion

        /// <summary>
        /// Not locked, so the first call is expected from a single thread.
        /// </summary>
        public static FateLogic Instance()
        {
            if (m_instance == null)
            {
                m_instance = new FateLogic();
            }

            return m_instance;
        }

        /// <summary>
        /// The new bag fate is handed to FateBagManager; any UI refresh follows from the manager's
        /// add path rather than from this handler.
        /// </summary>
        private void OnNetNotifyNewFateInFateBag(TELNERIO.Proto.SS2C_Fate.NotifyNewFateInFateBag packet)
        {
            FateBagManager.Instance().AddFateInst(packet.new_fate);
        }

        /// <summary>
        /// On success only the expand count from the reply goes to FateBagLogic; every failure code
        /// goes through the shared error handler.
        /// </summary>
        private void OnNetReplyExpandFateBag(TELNERIO.Proto.SS2C_Fate.ReplyExpandFateBag packet)
        {
            if (packet.result_code == (ushort)TELNERIO.Proto.ErrorCode.SUCCESS)
            {
                FateBagLogic.Instance().OnExtendBagSuccess(packet.expand_count);
            }
            else
            {
                OnNetFateResultError(packet.result_code);
            }
        }

        /// <summary>
        /// On success the result fate is added to the equip manager, and every global index in
        /// cost_global_idx_list is removed from the bag, one at a time.
        /// </summary>
        private void OnNetNotifyComposeFateResult(TELNERIO.Proto.SS2C_Fate.NotifyComposeFateResult packet)
        {
            if (packet.result_code == (ushort)TELNERIO.Proto.ErrorCode.SUCCESS)
            {
                FateEquipManager.Instance().AddFateInst(packet.result_fate);

                for(int i = 0; i < packet.cost_global_idx_list.Count; ++i)
                {
                    FateBagManager.Instance().RemoveFateInstByGlobalIndex(packet.cost_global_idx_list[i]);
                }
            }
            else
            {
                OnNetFateResultError(packet.result_code);
            }
        }

        /// <summary>
        /// The hunt page is told a response arrived before the result is checked, so its waiting
        /// state ends on success and on failure alike.
        /// </summary>
        private void OnNetReplyHuntNPC(TELNERIO.Proto.SS2C_Fate.ReplyVisitHuntFateNpc packet)
        {
            m_remakeHunt.OnHuntRequestRespone();

            if (packet.result_code == (ushort)TELNERIO.Proto.ErrorCode.SUCCESS)
            {
                // The NPC bits in the reply replace the active NPC index before the found fates
                // are added to the bag.
                UpdateHuntNPC(packet.hunt_fate_npc_bits);
                for (int i = 0; i < packet.new_fates.Count; ++i)
                {
                    FateBagManager.Instance().AddFateInst(packet.new_fates[i]);
                }
            }
            else
            {
                if(m_remakeHunt != null)
                {
                    m_remakeHunt.OnHuntFailed();
                }

                OnNetFateResultError(packet.result_code);
            }
        }

        /// <summary>
        /// On success the active NPC is set locally to FATE_CALL_NPC_INDEX without waiting for a
        /// NotifyHuntFateNpc packet, then system message 8612 is shown.
        /// </summary>
        private void OnNetReplyActiveNPC(TELNERIO.Proto.SS2C_Fate.ReplyActivateHuntFateNpc packet)
        {
            m_remakeHunt.OnHuntRequestRespone();

            if (packet.result_code == (ushort)TELNERIO.Proto.ErrorCode.SUCCESS)
            {
                //呼唤去找灵机异士
                FateBagManager.Instance().SetHuntActiveNPCIndex(GlobalValueData.FATE_CALL_NPC_INDEX);
                SystemInfoManager.Instance().ShowSystemInfo(8612);
            }
            else
            {
                OnNetFateResultError(packet.result_code);
            }
        }

        /// <summary>
        /// The reply lists every sold global index, so a sale that covers several fates removes
        /// each one from the bag.
        /// </summary>
        private void OnNetReplySaleFate(TELNERIO.Proto.SS2C_Fate.ReplySellFate packet)
        {
            if (packet.result_code == (ushort)TELNERIO.Proto.ErrorCode.SUCCESS)
            {
                for (int i = 0; i < packet.global_idx_list.Count; ++i)
                {
                    FateBagManager.Instance().RemoveFateInstByGlobalIndex(packet.global_idx_list[i]);
                }
            }
            else
            {
                OnNetFateResultError(packet.result_code);
            }
        }

        /// <summary>
        /// Opens or locks the five equip slots from the bit mask, then adds every equipped fate in
        /// the packet.
        /// </summary>
        private void OnNetNotifyFateEquip(TELNERIO.Proto.SS2C_Fate.NotifyFateEquip packet)
        {
            {
                bool unlocked;

                // Slot i reads bit i*2 of fate_equip_lock_bits; for example, slot 0 reads bit 0,
                // slot 2 reads bit 4 and slot 4 reads bit 8, so odd bits are never examined here.
                for (ushort i = 0; i < 5; ++i)
                {
                    unlocked = FateBitHelper.IsEquipUnlock(packet.fate_equip_lock_bits, (ushort)(i * 2));
                    FateEquipManager.Instance().SetEquipSlotOpen(i, unlocked);
                }
            }

            for (int i = 0, iMax = packet.fates.Count; i < iMax; ++i)
            {
                FateEquipManager.Instance().AddFateInst(packet.fates[i]);
            }
        }

        /// <summary>
        /// The maximum size comes from GlobalValueData, not from the packet; open and expanded
        /// counts come from the packet and are set before any fate is added.
        /// </summary>
        private void OnNetNotifyFateBag(TELNERIO.Proto.SS2C_Fate.NotifyFateBag packet)
        {
            FateBagManager.Instance().SetMaxSlotCount((ushort)GlobalValueData.FATE_MAX_BAG);
            FateBagManager.Instance().SetOpenSlotCount(packet.bag_unlock_slot_count);
            FateBagManager.Instance().SetExtendSlotCount(packet.expand_count);

            for (int i = 0, iMax = packet.fates.Count; i < iMax; ++i)
            {
                FateBagManager.Instance().AddFateInst(packet.fates[i]);
            }
        }

        private void OnNetNotifyHuntFateNpc(TELNERIO.Proto.SS2C_Fate.NotifyHuntFateNpc packet)
        {
            UpdateHuntNPC(packet.hunt_fate_npc_bits);
        }

        /// <summary>
        /// Only ALREADY_CALLED_HUNT_FATE_NPC reaches the player (system message 1004); every other
        /// code is only written to the error log.
        /// </summary>
        private void OnNetFateResultError(int errorCode)
        {
            switch(errorCode)
            {
                //已经请过了
                case (int)TELNERIO.Proto.ErrorCode.ALREADY_CALLED_HUNT_FATE_NPC:
                    SystemInfoManager.Instance().ShowSystemInfo(1004);
                    break;
                default:
                    Module.Log.Error("FateLogic.OnNetFateResultError errorCode:" + errorCode);
                    break;
            }
        }

        /// <summary>
        /// Picks the lowest set bit among bits 0 to 4 as the active NPC index; for example, bits
        /// 0b01100 give 2, and a mask with none of those bits set stores -1.
        /// </summary>
        private void UpdateHuntNPC(ushort packetBits)
        {
            int ActiveIndex = -1;
            bool isActive = false;

            for (ushort i = 0; i < 5; ++i)
            {
                isActive = FateBitHelper.IsHuntNPCActive(packetBits, i);
                if (isActive == true)
                {
                    ActiveIndex = i;
                    break;
                }
            }

            FateBagManager.Instance().SetHuntActiveNPCIndex(ActiveIndex);
        }

        /// <summary>
        /// Element types start at 1 and slots at 0, so element type 1 opens slot 0 and element type
        /// 5 opens slot 4.
        /// </summary>
        private void OnNetNotifyUnlockFateEquip(TELNERIO.Proto.SS2C_Fate.NotifyUnlockFateEquip packet)
        {
            FateEquipManager.Instance().SetEquipSlotOpen((ushort)(packet.fate_element_type-1), true);
        }

        /// <summary>
        /// The container type encoded in the global index picks the manager to search; an index
        /// outside the bag and equip containers logs an error and returns null.
        /// </summary>
        public FateInst GetFateInstByGlobalIndex(ushort globalIndex)
        {
            ushort containerType = World.Item.ContainerHelper.GetContainerType(globalIndex);

            switch(containerType)
            {
                case (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_BAG:
                    return FateBagManager.Instance().GetFateInstByGlobalIndex(globalIndex);

                case (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_EQUIP:
                    return FateEquipManager.Instance().GetFateInstByGlobalIndex(globalIndex);
                default:
                    Module.Log.Error("FateLogic.GetFateInstByGlobalIndex can't find the containerType:" + containerType);
                    break;
            }

            return null;
        }

        /// <summary>
        /// Handles a move between any two slots of the bag and equip containers, including a swap
        /// when the destination is occupied; both container types are resolved first, so an unknown
        /// type aborts before any state changes.
        /// </summary>
        private void OnNetReplyEquipFate(TELNERIO.Proto.SS2C_Fate.ReplyEquipFate packet)
        {
            FateInstManager srcManager = null;
            FateInstManager dstManager = null;
            ushort srcContainerType = World.Item.ContainerHelper.GetContainerType(packet.src_global_idx);
            ushort dstContainerType = World.Item.ContainerHelper.GetContainerType(packet.dst_global_idx);

            switch (srcContainerType)
            {
                case (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_BAG:
                    srcManager = FateBagManager.Instance();
                    break;
                case (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_EQUIP:
                    srcManager = FateEquipManager.Instance();
                    break;
                default:
                    Module.Log.Error("FateLogic.OnNetReplyEquipFate can't find the containerType:" + srcContainerType);
                    return;
            }

            switch (dstContainerType)
            {
                case (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_BAG:
                    dstManager = FateBagManager.Instance();
                    break;
                case (ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_EQUIP:
                    dstManager = FateEquipManager.Instance();
                    break;
                default:
                    Module.Log.Error("FateLogic.OnNetReplyEquipFate can't find the containerType:" + dstContainerType);
                    return;
            }

            //修改globalIndex，互相交换
            FateInst fate = GetFateInstByGlobalIndex(packet.src_global_idx);

            // A missing source fate leaves both containers untouched.
            if(fate == null)
            {
                return;
            }

            // The moved fate is rebuilt from a FateData copy carrying the destination index,
            // because an instance's global index is not reassigned in place.
            TELNERIO.Common.FateDef.FateData copy = new TELNERIO.Common.FateDef.FateData();
            fate.AssignTo(copy);
            copy.global_idx = packet.dst_global_idx;

            FateInst dstFate = GetFateInstByGlobalIndex(packet.dst_global_idx);
            TELNERIO.Common.FateDef.FateData dstCopy = null;
            // If the destination is occupied, its fate is copied with the source index for the
            // swap, and it is removed before the moved fate is added, so the destination index
            // never holds two fates at once.
            if (dstFate != null)
            {
                dstCopy = new TELNERIO.Common.FateDef.FateData();
                dstFate.AssignTo(dstCopy);
                dstCopy.global_idx = packet.src_global_idx;
                dstManager.RemoveFateInstByGlobalIndex(packet.dst_global_idx);
            }

            dstManager.AddFateInst(copy);
            // The source entry is removed before the swapped fate is added under the same source
            // index, for the same reason.
            srcManager.RemoveFateInstByGlobalIndex(packet.src_global_idx);

            if (dstCopy != null)
            {
                srcManager.AddFateInst(dstCopy);
            }
        }
#region 请求
        /// <summary>
        /// Sends only the global index; the bag changes when ReplySellFate comes back, not here.
        /// </summary>
        public void RequestSaleFate(FateInst fateInst)
        {
            if(fateInst == null)
            {
                return;
            }

            TELNERIO.Proto.C2SS_Fate.RequestSellFate packet = new TELNERIO.Proto.C2SS_Fate.RequestSellFate();
            packet.global_idx = fateInst.globalIndex;
            World.CommManager.Instance().Send(packet);
        }
#endregion

        /// <summary>
        /// Fills the managers with locally built data and no server traffic: 15 open bag slots, all
        /// five equip slots open, and ten fates in each container at positions 0 to 9, with levels
        /// 1 to 10, equip fate ids 11 down to 2, bag fate ids 1 to 10, and exp 100.
        /// </summary>
        public void Test()
        {
            FateBagManager.Instance().SetOpenSlotCount(15);
            FateBagManager.Instance().SetMaxSlotCount((ushort)GlobalValueData.FATE_MAX_BAG);
            FateEquipManager.Instance().SetOpenSlotCount(10);

            for (int i = 0; i < 5; ++i)
            {
                FateEquipManager.Instance().SetEquipSlotOpen((ushort)i, true);
            }

            for (int i = 0; i < 10; ++i)
            {
                TELNERIO.Common.FateDef.FateData data = new TELNERIO.Common.FateDef.FateData();
                data.global_idx = World.Item.ContainerHelper.MakeGlobalIndex((ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_EQUIP, (ushort)i);
                data.level = (ushort)(i + 1);
                data.fate_id = (ushort)(10 - i + 1);
                data.exp = 100u;
                FateEquipManager.Instance().AddFateInst(data);

                data = new TELNERIO.Common.FateDef.FateData();
                data.global_idx = World.Item.ContainerHelper.MakeGlobalIndex((ushort)TELNERIO.Common.ContainerDef.ContainerType.FATE_BAG, (ushort)i);
                data.level = (ushort)(i + 1);
                data.fate_id = (ushort)(i + 1);
                data.exp = 100u;
                FateBagManager.Instance().AddFateInst(data);
            }
        }

        /// <summary>
        /// Every page is ticked each frame, not only the current one; a page whose work depends on
        /// visibility has to check IsShowRemake itself.
        /// </summary>
        public override void Update(float elapse)
        {
            base.Update(elapse);

            foreach (FateRemakeCoreBase remakeBase in m_fateRemakePages)
            {
                remakeBase.Update(elapse);
            }
        }

        /// <summary>
        /// The first open loads FatePanel.dat asynchronously and creates the dialog when loading
        /// completes; later opens reuse the existing dialog at once.
        /// </summary>
        public void OpenFateDialog()
        {
            if (m_fateDialog == null)
            {
                UIAssets.LoadUIPanel("FatePanel.dat", OnLoadDialogProgress);
            }
            else
            {
                OnCreatedDialog();
            }
        }

        /// <summary>
        /// Progress callbacks below 1 are ignored; the dialog is created only on the completion
        /// call.
        /// </summary>
        private void OnLoadDialogProgress(float progress)
        {
            if (progress >= 1f)
            {
                OnCreatedDialog();
            }
        }

        /// <summary>
        /// The steps run in a fixed order: wire the dialog into every page object, call OnInit,
        /// refresh the bag, equip and hunt data, then select and enter a page. OnInit therefore
        /// always sees the dialog and its sub-pages already set.
        /// </summary>
        private void OnCreatedDialog()
        {
            bool isCreateDialog = false;
            bool isReShow = false;

            if (m_fateDialog == null)
            {
                m_fateDialog = UIAssets.CreateDialog<FateDialog>("FatePanel.dat", "FateDialog");
                AddDialog(m_fateDialog);
                m_fateDialog.disposeHandle += OnFateDialogDispose;
                isCreateDialog = true;
            }
            else
            {
                // A dialog that was closed but not disposed also needs its bag, equip and hunt
                // data refreshed, because events that arrived while it was hidden were dropped by
                // IsShowRemake.
                isReShow = m_fateDialog.HasClose;
            }

            m_fateDialog.Show();
            GUIDialogManager.Instance().AddDialog(m_fateDialog, true);

            if (isCreateDialog)
            {
                //逻辑层初始化：
                foreach (FateRemakeCoreBase logic in m_fateRemakePages)
                {
                    logic.SetFateDialog(m_fateDialog);
                }

                FateBagLogic.Instance().SetFateDialog(m_fateDialog);
                FateEquipLogic.Instance().SetFateDialog(m_fateDialog);

                m_remakeEquip.SetFateEquipPage(m_fateDialog.equip);
                m_remakeHunt.SetFateHuntPage(m_fateDialog.hunt);
                m_remakeCompose.SetFateComposePage(m_fateDialog.compose);

                foreach (FateRemakeCoreBase logic in m_fateRemakePages)
                {
                    logic.OnInit();
                }
            }

            // The hunt page is given the active NPC stored in FateBagManager, which packets may
            // have changed while the dialog was closed.
            if (isCreateDialog || isReShow)
            {
                FateBagLogic.Instance().InitFateDialog();
                FateEquipLogic.Instance().InitFateDialog();
                m_remakeHunt.SetActiveNPC(FateBagManager.Instance().GetHuntActiveNPCIndex());
            }

            // On the very first open no page is chosen yet, so the equip page becomes current;
            // later opens keep the earlier choice.
            if (m_curRemakePageType == -1)
            {
                ChangeRemakePage(PAGE_FATE_EQUIP);
            }

            // The dialog's tab is always set to index 0 here, independent of m_curRemakePageType.
            m_fateDialog.SetCurSelPage(0);

            //第一次会调，后续可能不会被调
            if(isCreateDialog)
            {
                ChangeRemakePage(m_curRemakePageType);
            }

            //不管对话框第二次打开不打开都要刷新，因为之前被关闭
            if (m_curPage != null)
            {
                m_curPage.OnEnter();
            }
        }

        /// <summary>
        /// Undoes every link made in OnCreatedDialog, so no page object keeps the disposed dialog,
        /// and clears m_fateDialog so the next open loads the panel again; m_curPage and its type
        /// are kept.
        /// </summary>
        private void OnFateDialogDispose()
        {
            //逻辑层初始化：
            foreach (FateRemakeCoreBase logic in m_fateRemakePages)
            {
                logic.SetFateDialog(null);
            }

            FateBagLogic.Instance().SetFateDialog(null);
            FateEquipLogic.Instance().SetFateDialog(null);

            m_remakeEquip.SetFateEquipPage(null);
            m_remakeHunt.SetFateHuntPage(null);
            m_remakeCompose.SetFateComposePage(null);
            
            m_fateDialog = null;
        }

        /// <summary>
        /// Only closes the dialog and keeps the reference, so a later OpenFateDialog re-shows it
        /// via the HasClose path.
        /// </summary>
        public void CloseFateDialog()
        {
            if (m_fateDialog != null)
            {
                m_fateDialog.Close();
            }
        }

        /// <summary>
        /// This forwarder and the similar ones below drop events unless the dialog is visible and a
        /// page is current; the page then rebuilds what it needs on its next OnEnter.
        /// </summary>
        public void OnFateInstAdd(World.FateInst inst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if(m_curPage != null)
            {
                m_curPage.OnFateInstAdd(inst);
            }
        }

        public void OnFateInstRemove(ushort globalIndex)
        {
            if(!IsShowRemake())
            {
                return;
            }

            if (m_curPage != null)
            {
                m_curPage.OnFateInstRemove(globalIndex);
            }
        }

        /// <summary>
        /// Compared by reference; the page base class uses it to check that it is the page in
        /// front.
        /// </summary>
        public bool IsCurLogic(FateRemakeCoreBase logic)
        {
            return m_curPage == logic;
        }

        //请求切换页面
        public void OnTriggerRemakePage(int pageType)
        {
            //直接切换显示
            ChangeRemakePage( pageType );
        }

        /// <summary>
        /// A repeat of the current type returns at once, so OnLeave and OnEnter do not fire again;
        /// a negative type clears the page, and a type of PAGE_COUNT or more is outside the page
        /// array.
        /// </summary>
        void ChangeRemakePage(int pageType)
        {
            if (m_curRemakePageType == pageType)
            {
                return;
            }

            m_curRemakePageType = pageType;

            if (m_curRemakePageType >= 0)
            {
                ChangeRemakePage(m_fateRemakePages[m_curRemakePageType]);
            }
            else
            {
                ChangeRemakePage((FateRemakeCoreBase)null);
            }
        }

        /// <summary>
        /// The old page gets OnLeave and the new page gets OnEnter only while a dialog exists, so a
        /// switch made with no dialog just changes the reference.
        /// </summary>
        void ChangeRemakePage(FateRemakeCoreBase page)
        {
            //先退出老逻辑
            if (m_curPage != null )
            {
                if (m_fateDialog != null)
                {
                    m_curPage.OnLeave();
                }

                m_curPage = null;
            }

            m_curPage = page;

            //如果是新对话框，则会有多次初始化
            if (m_curPage != null && m_fateDialog != null)
            {
                m_curPage.OnEnter();
            }
        }

        /// <summary>
        /// Looks up the combat template of type CT_FATE for the given fate id and level; the result
        /// may be null, and callers check it.
        /// </summary>
        public static CombatTemplate GetFateCombatTemplate(ushort fateId, ushort fateLevel)
        {
            return CombatTemplateData.Instance().GetCombatTemplate((int)CombatTemplate.CombatType.CT_FATE, fateId, fateLevel);
        }

        public void OnTriggerFateItem(ushort globalIndex)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (m_curPage != null)
            {
                m_curPage.OnTriggerFateItem(globalIndex);
            }
        }

        public void OnTriggerFateBagItem(ushort idIndex)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if(m_curPage != null)
            {
                m_curPage.OnTriggerFateBagItem(idIndex);
            }
        }

        /// <summary>
        /// True only when the dialog exists, is shown, and a page is current.
        /// </summary>
        bool IsShowRemake()
        {
            if (m_fateDialog == null || m_fateDialog.IsShow() == false)
            {
                return false;
            }

            if (m_curPage == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the equip page handles clicks on equip slots; on any other page the click is
        /// ignored.
        /// </summary>
        public void OnTriggerFateEquipItem(ushort globalIndex, int equipIndex)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (m_curPage == m_remakeEquip)
            {
                m_remakeEquip.OnTriggerFateEquipItem(globalIndex, equipIndex);
            }
        }

        /// <summary>
        /// With client pre-checks on, calling is refused when the active NPC is already at
        /// FATE_CALL_NPC_INDEX (message 8609) or beyond it (message 8610). Otherwise a consume
        /// notice shows the cost and whether current silver money covers it, and RequestActiveNPC
        /// runs only if the notice confirms.
        /// </summary>
        public void RequestCallNPC()
        {
            //DebugLogic
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (FateBagManager.Instance().GetHuntActiveNPCIndex() == GlobalValueData.FATE_CALL_NPC_INDEX)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8609);
                    return;
                }
                else if (FateBagManager.Instance().GetHuntActiveNPCIndex() > GlobalValueData.FATE_CALL_NPC_INDEX)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8610);
                    return;
                }
            }

            // One argument, the call cost, fills format message 8611.
            SystemInfoArgs args = new SystemInfoArgs(1);
            args.SetValue(0, GlobalValueData.FATE_CALL_CONSUME);
            bool IsEnough = GlobalValueData.FATE_CALL_CONSUME <= World.AoI.MainPlayer.Instance().GetSMoney();  //检测银币
            ConsumeNoticeLogic.Instance().ShowConsumeNotice(
                     7,
                     IsEnough,//银币是否足够
                     8611,//格式化的内容
                     args,
                     RequestActiveNPC
                 );
        }

        /// <summary>
        /// Checks silver money again at confirm time because it may have changed while the notice
        /// was open, then records the spend before sending the request.
        /// </summary>
        void RequestActiveNPC()
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (GlobalValueData.FATE_CALL_CONSUME > World.AoI.MainPlayer.Instance().GetSMoney())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(1004);
                    return;
                }
            }

            CommercialLogic.Instance().LogConsumeEvent(Game.External.SMoneyActionID.FATEHUNT_CALL_NPC, GlobalValueData.FATE_CALL_CONSUME, 2);
            TELNERIO.Proto.C2SS_Fate.RequestActivateHuntFateNpc packet = new TELNERIO.Proto.C2SS_Fate.RequestActivateHuntFateNpc();
            World.CommManager.Instance().Send(packet);
        }

        /// <summary>
        /// The index is cast to ushort without a range check; the result comes back in
        /// ReplyVisitHuntFateNpc.
        /// </summary>
        public void RequestVisitNPC(int npcIndex)
        {
            TELNERIO.Proto.C2SS_Fate.RequestVisitHuntFateNpc packet = new TELNERIO.Proto.C2SS_Fate.RequestVisitHuntFateNpc();
            packet.hunt_fate_npc_idx = (ushort)npcIndex;
            World.CommManager.Instance().Send(packet);
        }

        /// <summary>
        /// Only the hunt page shows the free hunt count, so the update is skipped on other pages.
        /// </summary>
        public void OnRemainFreeHuntCountChange()
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (m_curPage == m_remakeHunt)
            {
                m_remakeHunt.UpdateRemainFreeCount();
            }
        }

        /// <summary>
        /// This method and OnTriggerAutoHunt check only that the hunt page is current, not that the
        /// dialog is shown.
        /// </summary>
        public void OnTriggerNPC(int idx)
        {
            if (m_curPage == m_remakeHunt)
            {
                m_remakeHunt.OnTriggerNPC(idx);
            }
        }

        public void OnTriggerAutoHunt()
        {
            if (m_curPage == m_remakeHunt)
            {
                m_remakeHunt.OnTriggerAutoHunt();
            }
        }

        /// <summary>
        /// A null fate is not at max level, but a fate with no template is; otherwise max level
        /// means the level-exp table has no entry for the next level at this quality.
        /// </summary>
        public static bool IsMaxFateLevel(FateInst fateInst)
        {
            if(fateInst == null)
            {
                return false;
            }

            if(fateInst.fateTemplate == null)
            {
                return true;
            }

            return FateLevelExpData.Instance().GetFateLevelExp(fateInst.fateTemplate.Quality, (ushort)(fateInst.fateLevel + 1)) == null;
        }

        //经验值满，或达到最后一级
        public static bool IsFullExp(FateInst fateInst)
        {
            // A null fate or a fate without a template never counts as full.
            if(fateInst == null || fateInst.fateTemplate == null)
            {
                return false;
            }

            FateLevelExpTemplate template = null;
            template = FateLevelExpData.Instance().GetFateLevelExp(fateInst.fateTemplate.Quality, (ushort)(fateInst.fateLevel + 1));

            //还有下一级
            if(template != null)
            {
                return false;
            }
            //当前级数已经是最后一级
            else
            {
                // With no next level, fullness is judged against the current level's entry, and a
                // missing entry counts as full.
                template = FateLevelExpData.Instance().GetFateLevelExp(fateInst.fateTemplate.Quality, fateInst.fateLevel);
            }

            if(template == null)
            {
                return true;
            }

            // For example, at the last level with UpperExp 1000, exp 999 returns false and exp
            // 1000 or more returns true.
            if (fateInst.fateExp < template.UpperExp)
            {
                return false;
            }

            return true;
        }

        public void OnTriggerAutoCompose()
        {
            if (m_curPage == m_remakeCompose)
            {
                m_remakeCompose.OnTriggerAutoCompose();
            }
        }

        /// <summary>
        /// Only the target is sent, and the server picks the material fates; the outcome arrives as
        /// NotifyComposeFateResult.
        /// </summary>
        public void RequestAutoCompose(ushort globalIndex)
        {
            TELNERIO.Proto.C2SS_Fate.RequestAutoComposeFate packet = new TELNERIO.Proto.C2SS_Fate.RequestAutoComposeFate();
            packet.tar_global_idx = globalIndex;
            World.CommManager.Instance().Send(packet);
        }

        /// <summary>
        /// Sends one target and one material; a successful reply removes the material from the bag
        /// through cost_global_idx_list.
        /// </summary>
        public void RequestComposeFate(ushort targetGlobalIndex, ushort sourceGlobalIndex)
        {
            TELNERIO.Proto.C2SS_Fate.RequestComposeFate packet = new TELNERIO.Proto.C2SS_Fate.RequestComposeFate();
            packet.tar_global_idx = targetGlobalIndex;
            packet.cost_global_idx = sourceGlobalIndex;
            World.CommManager.Instance().Send(packet);
        }

        /// <summary>
        /// This and OnFateLevelChange pass changes on so the current page can refresh values shown
        /// for that fate.
        /// </summary>
        public void OnFateExpChange(World.FateInst inst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (m_curPage != null)
            {
                m_curPage.OnFateExpChange(inst);
            }
        }

        public void OnFateLevelChange(World.FateInst inst)
        {
            if (!IsShowRemake())
            {
                return;
            }

            if (m_curPage != null)
            {
                m_curPage.OnFateLevelChange(inst);
            }
        }
    }

    /// <summary>
    /// Turns the raw bit masks from fate packets into flags: any nonzero result from
    /// BitHelper.CheckBitIndex at the given position counts as set.
    /// </summary>
    class FateBitHelper
    {
        public FateBitHelper()
        { }

        public static bool IsEquipUnlock(ushort packetBits, ushort equipPos)
        {
            return (BitHelper.CheckBitIndex((int)packetBits, (int)equipPos) != 0);
        }

        public static bool IsHuntNPCActive(ushort packetBits, ushort active)
        {
            return (BitHelper.CheckBitIndex((int)packetBits, (int)active) != 0);
        }
    }
}
