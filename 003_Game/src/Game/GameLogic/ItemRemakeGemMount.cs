/*
 * Runs the client side of gem mounting: slot 0 holds a piece of equipment, and the gem list shows
 * only bag gems that fit it. Choosing a gem sends a mount request at once. The gem's index is
 * stored in m_GemGlobalIndex only for the length of that call, so GetProductTemplate and
 * SendRemakeRequest can read it. The equipment view lists each hole's gem or empty-hole text.
 * Picking a hole sends a separate removal request with the hole number. Any change to slot 0 or to
 * the bag rebuilds the gem list.
 */
namespace Game.GameLogic
{
    using System.Collections.Generic;
    using Data;
    using Game.UI;
    using Module;
    using World;
    using World.Item;
    using Engine.Pool;
    using System.Text;
    using UnityEngine;

    public class ItemRemakeGemMount : ItemRemakeGemBase
    {
        private GemMountPage m_page = null;
        /// <summary>
        /// Holds the chosen gem only while SetGemItem sends its request; it is InvalidGlobalIndex
        /// otherwise, so GetProductTemplate returns null at other times.
        /// </summary>
        private ushort m_GemGlobalIndex = InvalidGlobalIndex;

        public ItemRemakeGemMount() : base()
        {
            _opType = 4;
            _opItemCount = 2;
        }

        public void SetGemMountPage(GemMountPage page)
        {
            m_page = page;
            SetGemBasePage(m_page);
            SetPage(page);
        }

        public override void OnBagItemChange()
        {
            base.OnBagItemChange();

            // Every bag change rebuilds the list, because the filter depends on the equipment in
            // slot 0.
            InitGemList();
        }

        protected override void InitGemList()
        {
            m_page.RemoveAllGem();

            List<ItemInst> gemList = BagManager.Instance().Container;
            ItemTemplate equipTemplate = null;
            ItemInst toolInst = null;
            if (GetOpItem(0) != InvalidGlobalIndex)
            {
                toolInst = ItemLogic.Instance().GetItemInstByGlobalIndex(GetOpItem(0));
                if (null != toolInst)
                {
                    equipTemplate = toolInst.itemTemplate;
                }
            }
            // With no equipment in slot 0, the list stays empty after the clear.
            if (null == toolInst)
            {
                return;
            }

            foreach (ItemInst item in gemList)
            {
                if (null == item)
                {
                    continue;
                }

                if (item.itemTemplate.IsGem())
                {
                    if (null != equipTemplate && null != toolInst)
                    {
                        // Only gems whose position fits the equipment template are listed.
                        if (!ItemRemakeHelper.CanMountPos(equipTemplate, item.itemTemplate))
                        {
                            continue;
                        }
                    }
                    UpdateGem(item, true);
                }
            }
        }

        /// <summary>
        /// Unlike compose, no count is written, because a mount takes a single gem.
        /// </summary>
        protected override void UpdateGem(ItemInst item, bool isAdd)
        {
            ItemRemakeListItemData data = SimplePool<ItemRemakeListItemData>.FromPool();
            data.globalIndex = item.global_index;
            data.itemDesc = item.itemTemplate.Introduction;
            data.isBinding = item.IsBinding();

            if (isAdd)
            {
                m_page.AddGem(data);
            }
            else
            {
                m_page.UpdateGem(data);
            }
        }

        /// <summary>
        /// Reads the gem from m_GemGlobalIndex instead of a slot and looks the template up by the
        /// gem's RequiredLevel. Outside SetGemItem this yields null.
        /// </summary>
        protected override CraftProductTemplate GetProductTemplate(bool checkRight = true)
        {
            ushort gemGlobalIndex = m_GemGlobalIndex;
            if (gemGlobalIndex == InvalidGlobalIndex)
            {
                return null;
            }
            ItemInst gemInst = ItemLogic.Instance().GetItemInstByGlobalIndex(gemGlobalIndex);
            if (null == gemInst)
            {
                return null;
            }
            return CraftProductData.Instance().GetCraftProductTemplate((ushort)_opType, gemInst.itemTemplate.RequiredLevel, checkRight);
        }

        protected override void UpdateOpItemInfo(int index)
        {
            base.UpdateOpItemInfo(index);

            ushort globalIndex = GetOpItem(index);
            if (globalIndex != InvalidGlobalIndex)
            {
                ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
                if (null != inst)
                {
                    m_page.SetOpItemName(0, inst.itemTemplate.Name);
                    // Combat value of the equipment, formatted for the page.
                    string strAllProp = string.Format(GlobalStringData.COMBAT_VALUE_FORMAT, inst.GetCombatValue());
                    m_page.SetCombatValue(strAllProp);
                    // Hole indices start at 1 here, and the page's icon rows at 0, hence i - 1.
                    // The empty-hole text is read by hole number (1..MAX), here and in the branch
                    // below.
                    for (int i = 1; i <= ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; ++i)
                    {
                        uint gemCode = inst.GetHoleGemTemplateID(i);
                        if (gemCode != 0)
                        {
                            ItemTemplate gemTemplate = ItemTemplateData.Instance().GetItemTemplate(gemCode, true);
                            if (null != gemTemplate)
                            {
                                m_page.SetGemIcon(i - 1, gemTemplate.Icon, GlobalStringData.ITEM_QUALITY_SPRITE[(int)gemTemplate.Quality], gemTemplate.GetLevelSpriteIndex());
                                m_page.SetGemProperty(i - 1, GetGemProperty(gemTemplate));
                                m_page.SetGemDesc(i - 1, gemTemplate.Introduction);
                            }
                        }
                        else
                        {
                            m_page.SetGemIcon(i - 1, string.Empty, string.Empty, 0);
                            m_page.SetGemProperty(i - 1, GlobalStringData.GEM_EMPTY_HOLE_DESC[i]);
                            m_page.SetGemDesc(i - 1, string.Empty);
                        }
                    }
                }
            }
            else
            {
                m_page.SetOpItemName(0, string.Empty);
                m_page.SetCombatValue(string.Empty);
                for (int i = 0; i < ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; ++i)
                {
                    m_page.SetGemIcon(i, string.Empty, string.Empty, 0);
                    m_page.SetGemProperty(i, GlobalStringData.GEM_EMPTY_HOLE_DESC[i + 1]);
                }
            }
        }

        static StringBuilder s_strBuilder = new StringBuilder();
        /// <summary>
        /// Reuses one shared builder, cleared on every call. When same-template mode is off, the
        /// name ends with a line break; when it is on, it does not.
        /// </summary>
        private string GetGemProperty(ItemTemplate templates)
        {
            s_strBuilder.Remove(0, s_strBuilder.Length);
            if (!SystemParamLogic.Instance().IsGemSameTemplate())
            {
                s_strBuilder.AppendLine(templates.Name);
            }
            else
            {
                s_strBuilder.Append(templates.Name);
            }

            return s_strBuilder.ToString();
        }

        protected override bool CanRemake(ItemInst bagInst)
        {
            if (null == bagInst)
            {
                return false;
            }
            // The item can be remade when GetCanMount reports that a gem can go in.
            return bagInst.GetCanMount();
        }

        /// <summary>
        /// Validates in order: equipment in slot 0, a free hole of the gem's kind, the op-item
        /// condition, the gem-to-equipment fit, a craft template looked up by the gem's ItemLevel,
        /// and the consume cost. Each failure returns without sending.
        /// </summary>
        protected override void SetGemItem(ItemInst bagInst)
        {
            if (null == bagInst)
            {
                return;
            }

            ushort opItemGlobalIndex = GetOpItem(0);
            if (opItemGlobalIndex == InvalidGlobalIndex)
            {
                Log.Error("ItemRemakeGemMount.SetGemItem no item");
                return;
            }
            bool isSpecialGem = bagInst.itemTemplate.IsSpecialGem();

            // 找一个能镶嵌的洞
            int index = AllocFreeHoleIndex(isSpecialGem);
            if (index < 0)
            {
                if (isSpecialGem)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7040, null, null, null);
                }
                else
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7014, null, null, null);
                }
                return;
            }

            if (!CheckOpItemCondition())
            {
                return;
            }
            ItemInst opItemInst = ItemLogic.Instance().GetItemInstByGlobalIndex(opItemGlobalIndex);
            if (null == opItemInst)
            {
                return;
            }
            if (!CheckGemMountCondition(opItemInst, bagInst))
            {
                return;
            }
            CraftProductTemplate template = CraftProductData.Instance().GetCraftProductTemplate((ushort)_opType, bagInst.itemTemplate.ItemLevel, true);
            if (null == template)
            {
                return;
            }
            if (!CheckRemakeConsume(template))
            {
                return;
            }
            // The index is set just for the send so that GetProductTemplate and the request can
            // see it, then reset straight after.
            m_GemGlobalIndex = bagInst.global_index;
            SendRemakeRequest(false);
            m_GemGlobalIndex = InvalidGlobalIndex;
        }

        /// <summary>
        /// Sends nothing when no template resolves, which is always the case unless
        /// m_GemGlobalIndex is set. The gem goes in item2, and no amulet is attached.
        /// </summary>
        protected override void SendRemakeRequest(bool isAuto)
        {
            CraftProductTemplate template = GetProductTemplate();
            if (null == template)
            {
                return;
            }
            TELNERIO.Proto.C2SS_SkillCast.RequestProduct request = new TELNERIO.Proto.C2SS_SkillCast.RequestProduct();
            request.product_type = (ushort)_opType;
            request.item1_global_idx = _opItem[0];
            request.item2_global_idx = m_GemGlobalIndex;
            request.item3_global_idx = _opItem[2];
            request.item4_global_idx = InvalidGlobalIndex;
            request.is_money_consume = true;
            request.is_auto = isAuto;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// Special gems search holes from SPECIAL_HOLE_START_INDEX to MAX_EQUIP_HOLE_COUNT, and
        /// others from 1 up to just below that start. The first hole that accepts a mount is
        /// returned, or -1 when none does or slot 0 is empty.
        /// </summary>
        private int AllocFreeHoleIndex(bool isGemSpecialType)
        {
            ushort opItemGlobalIndex = GetOpItem(0);
            if (opItemGlobalIndex != InvalidGlobalIndex)
            {
                ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(opItemGlobalIndex);
                int min = isGemSpecialType ? ItemAdvanceProHelper.SPECIAL_HOLE_START_INDEX : 1;
                int max = isGemSpecialType ? ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT : ItemAdvanceProHelper.SPECIAL_HOLE_START_INDEX - 1;
                for (int index = min; index <= max; ++index)
                {
                    if (inst.CanMount(index))
                    {
                        return index;
                    }
                }
            }
            return -1;
        }

        protected override void UpdateListItemData(ItemRemakeListItemData data, ItemInst inst)
        {
            base.UpdateListItemData(data, inst);
            // The red point marks equipment that can currently take a gem.
            data.showRedPoint = inst.GetCanMount();
        }

        private bool CheckGemMountCondition(ItemInst opEquip, ItemInst gemInst, bool showInfo = true)
        {
            if (opEquip == null || gemInst == null)
            {
                return false;
            }
            // Gem subclasses without a GemEquipTemplate entry pass without position or hole
            // checks.
            GemEquipTemplate gemEquipTemplate = GemEquipData.Instance().GetGemEquipTemplate(gemInst.itemTemplate.ItemSubclass);
            if (gemEquipTemplate == null)
            {
                return true;
            }

            int index = opEquip.itemTemplate.GetEquipPos();
            // Both the position check and the hole check show the same message when showInfo is
            // set.
            if (!gemEquipTemplate.CanMount(index))
            {
                if (showInfo)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7013, null, null, null);
                }
                return false;
            }
            if (!ItemRemakeHelper.CanGemMountHole(opEquip, gemInst.itemTemplate))
            {
                // 没空孔了
                if (showInfo)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7013, null, null, null);
                }
                return false;
            }
            return true;
        }

        protected override bool CheckOpItemCondition(bool showInfo = true)
        {
            // With client pre-checks disabled, the base checks are skipped too.
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }

            if (!base.CheckOpItemCondition(showInfo))
            {
                return false;
            }

            ushort globalIndex = GetOpItem(0);
            if (globalIndex != InvalidGlobalIndex)
            {
                ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
                if (null != inst)
                {
                    // The equipment must be able to take a gem at all before any gem is tried.
                    bool checkOpItem = inst.CanMount();
                    if (!checkOpItem)
                    {
                        if (showInfo)
                        {
                            SystemInfoManager.Instance().ShowSystemInfo(7014, null, null, null);
                        }
                        return false;
                    }
                }
            }

            return true;
        }

        #region trigger
        public void OnTriggerPickGem(int index)
        {
            // The page's hole rows are 0-based and hole numbers 1-based, so row 0 picks hole 1.
            DoRemovegem(index + 1);
        }

        private void DoRemovegem(int indexHole)
        {
            ushort globalIndex = GetOpItem(0);
            if (globalIndex == InvalidGlobalIndex)
            {
                return;
            }
            ItemInst inst = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
            if (null == inst)
            {
                return;
            }
            if (!inst.CanPick(indexHole))
            {
                return;
            }
            // With pre-checks on, the removal is refused while the bag has no empty slot.
            if (DebugLogic.Instance().GetClientPreCheck() && BagManager.Instance().GetFirstEmptyItemSlot() < 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(7003, null, null, null);
                return;
            }
            TELNERIO.Proto.C2SS_SkillCast.RequestProduct request = new TELNERIO.Proto.C2SS_SkillCast.RequestProduct();
            request.product_type = (ushort)CRAFT_PRODUCT_TYPE.REMOVE_HOLE_INLAY;
            request.item1_global_idx = GetOpItem(0);
            request.item2_global_idx = InvalidGlobalIndex;
            request.item3_global_idx = InvalidGlobalIndex;
            request.item4_global_idx = InvalidGlobalIndex;
            // The hole number travels in common_param; only item1, the equipment, is set.
            request.common_param = indexHole;
            CommManager.Instance().Send(request);
        }
        #endregion

        protected override void SetOpItem(int index, ushort globalIndex)
        {
            base.SetOpItem(index, globalIndex);

            // Rebuilds the gem list, because what fits depends on the equipment now in slot 0.
            InitGemList();
        }

        public void ShowMountFX(int index)
        {
            if (null != m_page)
            {
                m_page.ShowMountFX(index);
            }
        }
    }
}
