/*
 * Shows a popup with details of one item, given either a template id or an inventory instance, and
 * sends the popup's buttons (use, split, sell, transfer, send to chat) on to item, repository and
 * chat logic. Each ShowItemDetail call resets state, records the detail type and resolves a
 * template, then opens either the equipment dialog or the plain item dialog and closes the other.
 * Both dialogs are created from the same panel asset once its load reports full progress, and both
 * read the shared fields m_itemInst, m_itemTemplate, m_detailType and m_titleId through
 * refresh_item_detail. Handlers that change an item first pass CheckItemOp and then close both
 * dialogs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace Game.GameLogic
{
    /// <summary>
    /// Normally reached through Instance(), but the constructor is public, so code that news it up
    /// gets separate state and separate dialog references.
    /// </summary>
    public class ItemDetailLogic : LogicBase
    {
        // 显示背包里道具详情
        public const int ITEM_DETAIL_INST = 0;
        // 显示邮件里道具详情
        public const int ITEM_DETAIL_MAIL = 1;
        // 显示道具详情模板详情
        public const int ITEM_DETAIL_TEMPLATE = 2;
        // 显示动态礼包的详情
        public const int ITEM_DETAIL_DYNAMIC_GIFT = 3;
        // 显示从聊天发送过来的道具
        public const int ITEM_DETAIL_CHAT = 4;
        // 显示其他玩家装备信息
        public const int ITEM_DETAIL_OBSERVE = 5;
        // 仓库里背包页的道具
        public const int ITEM_DETAIL_BAG_IN_REPOSITORY = 6;
        // 仓库里仓库页的道具
        public const int ITEM_DETAIL_REPOSITORY = 7;
        
        /// <summary>
        /// Created on the first Instance() call and never cleared in this class.
        /// </summary>
        private static ItemDetailLogic s_instance;

        // 显示详情类型
        private int m_detailType = ITEM_DETAIL_INST;
        // 当前显示的道具实例
        private World.Item.ItemInst m_itemInst = null;
        // 当前显示的道具模板
        private Data.ItemTemplate m_itemTemplate = null;
        /// <summary>
        /// Title id given to the template overload of ShowItemDetail; refresh_equip_basic casts it
        /// to ushort to look up the title name, and RefreshItemDesc passes it as the only argument
        /// when parsing a title's introduction.
        /// </summary>
        private uint m_titleId = 0;
        // 售卖道具时传递的数量
        private int m_saleCount = 0;
        // 道具详情弹出框
        private UI.ItemDetailDialog m_itemDialog;
        // 装备详情弹出框
        private UI.EquipDetailDialog m_equipDialog;
        /// <summary>
        /// Used only by RefreshItemDesc, to fill in title introductions.
        /// </summary>
        private World.TextParser m_textParser = new World.TextParser();
        
        public ItemDetailLogic()
        {
        }

        private static StringBuilder s_builder = new StringBuilder();

        /// <summary>
        /// Lazy singleton accessor: the first call creates the instance and every later call
        /// returns that same object.
        /// </summary>
        public static ItemDetailLogic Instance()
        {
            if (null == s_instance)
            {
                s_instance = new ItemDetailLogic();
            }
            return s_instance;
        }

        // 重置状态
        private void ResetState()
        {
            // Clears only the item and template; detail type, title id, sale count and dialog
            // references are kept. Runs at the start of each ShowItemDetail and when the item
            // dialog is disposed.
            m_itemInst = null;
            m_itemTemplate = null;
        }

        // 显示道具模板详情
        public void ShowItemDetail(uint item_template_id, uint titleID = 0)
        {
            // This overload never sets m_itemInst, so later refreshes take their no-instance
            // branches (no sale price, counts 0, default strengthen level), and CheckItemOp
            // rejects every operation because both the instance is null and the detail type is
            // TEMPLATE.
            ResetState();
            m_detailType = ITEM_DETAIL_TEMPLATE;
            m_titleId = titleID;
            m_itemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(item_template_id, true);
            // An unknown template id returns here with no dialog shown, though state has already
            // been reset and the detail type changed.
            if (null == m_itemTemplate)
            {
                return;
            }
            // Equipment and other items use different dialogs; the helper that opens one closes
            // the other.
            if (m_itemTemplate.IsEquip())
            {
                ShowEquipDetail();
            } else {
                ShowNormalItemDetail();
            }
        }

        // 显示道具实例详情
        public void ShowItemDetail(World.Item.ItemInst item_inst, int item_detail_type, uint titleID = 0) 
        {
            ResetState();
            // A null instance returns before m_detailType is assigned, so the previous detail type
            // stays in place with the item and template cleared.
            if (null == item_inst)
            {
                return;
            }
            m_itemInst = item_inst;
            m_detailType = item_detail_type;
            m_itemTemplate = item_inst.itemTemplate;
            // The template comes from the instance itself, so RefreshCombatValue's use of
            // item.itemTemplate refers to this same object.
            if (null == m_itemTemplate)
            {
                return;
            }
            if (m_itemTemplate.IsEquip())
            {
                ShowEquipDetail();
            } else {
                ShowNormalItemDetail();
            }
        }

        // 是否是自己的道具
        private bool IsOwnItem()
        {
            if (ITEM_DETAIL_INST == m_detailType || ITEM_DETAIL_BAG_IN_REPOSITORY == m_detailType || ITEM_DETAIL_REPOSITORY == m_detailType) // 服务器上有这三种类型，但是客户端都是一种
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Guard for every action that changes an item: it logs an error and refuses when no
        /// instance is shown or when IsOwnItem says the item belongs to a mail, chat, observed
        /// player, template or dynamic gift view.
        /// </summary>
        private bool CheckItemOp()
        {
            if (null == m_itemInst)
            {
                Module.Log.Error("ItemDetailLogic.CheckItemOp empty item");
                return false;
            }
            if (!IsOwnItem())
            {
                Module.Log.Error("ItemDetailLogic.CheckItemOp not your item");
                return false;
            }
            return true;
        }

        // 使用道具
        public void OnTriggerUseItem(int item_seq)
        {
            if (!CheckItemOp())
            {
                return;
            }
            bool ret = false;
            // For equipment the use action unequips, which matches the label RefreshUseButtonText
            // sets. If gems are socketed, system message 7046 is shown and nothing is unequipped.
            if (m_itemInst.IsEquipItem())
            {
                if (m_itemInst.HasGem())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7046);
                    return;
                }
                ItemLogic.Instance().UnEquipItem(m_itemInst);
                CloseItemDialog();
                CloseEquipDialog();
                return;
            }
            // If the pet system button resolves to an index, both dialogs close and the pet remake
            // dialog opens on page 5. Otherwise system message 18 is shown and control continues
            // to the generic UseItem call below.
            if (m_itemInst.IsPetBook())
            {
                if (SystemButtonLogic.Instance().PredictSystemButtonIndex(SystemButtonLogic.PET) != -1)
                {
                    CloseItemDialog();
                    CloseEquipDialog();

                    PetRemakeLogic.Instance().SetCurPage(5);
                    PetRemakeLogic.Instance().OpenPetRemakeDialog();
                    return;
                }
                SystemInfoManager.Instance().ShowSystemInfo(18);
            }
            // The dialogs close only when UseItem reports success; on false they stay open with
            // the same item.
            ret = ItemLogic.Instance().UseItem(m_itemInst, item_seq);
            if (ret)
            {
                CloseItemDialog();
                CloseEquipDialog();
            }
        }

        // 拆分道具
        public void OnTriggerSplitItem(int item_seq) 
        {
            // Unlike use, both dialogs close whatever SplitItem does with the request.
            if (!CheckItemOp())
            {
                return;
            }
            ItemLogic.Instance().SplitItem(m_itemInst, item_seq);
            CloseItemDialog();
            CloseEquipDialog();
        }

        // 使用售卖道具功能
        public void OnTriggerSaleItem(int count)
        {
            if (!CheckItemOp())
            {
                return;
            }
            // The local gem and zero-price checks run only when client pre-checking is enabled;
            // when it is off, the request goes straight on to the confirmation step.
            if(DebugLogic.Instance().GetClientPreCheck())
            {
                if (m_itemInst.HasGem())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7044);
                    return;
                }
                if (m_itemInst.GetSalePrice() == 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.ITEM_CANT_SALE);
                    return;
                }
            }

            // The count is stored because the sale itself runs later, in SaleItem, which is given
            // to the confirmation prompt as a callback and takes no arguments.
            m_saleCount = count;

            // Only bag items get the confirmation prompt; for any other item the count is stored
            // and nothing else happens.
            if (m_itemInst.IsBagItem())
            {
                CloseItemDialog();
                CloseEquipDialog();

                // SaleItem is passed as the callback, so the sale request is sent only from that
                // callback and never directly from this method.
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.ITEM_SALE, SaleItem);
            }
        }

        private void SaleItem()
        {
            // Checked again because m_itemInst can change between the prompt and the callback, for
            // example through OnItemDialogDispose or another ShowItemDetail call.
            if (!CheckItemOp())
            {
                return;
            }

            ItemLogic.Instance().SaleItem(m_itemInst, m_saleCount);
            CloseItemDialog();
            CloseEquipDialog();
        }

        // 显示道具详情
        private void ShowNormalItemDetail()
        {
            CloseEquipDialog();
            if ((null == m_itemDialog))
            {
                // On first display the panel asset loads asynchronously and Draw_ItemDetail
                // receives progress reports; the dialog is created only when progress reaches 1.
                // The equipment dialog loads the same asset.
                UI.UIAssets.LoadUIPanel("ItemDetailPanel.dat", Draw_ItemDetail);
                return;
            }
            show_item_detail_dialog();
        }

        private void CloseItemDialog()
        {
            if (null != m_itemDialog)
            {
                m_itemDialog.Close();
            }
        }

        private void Draw_ItemDetail(float progress)
        {
            // Reports below 1.0 are ignored. If a 1.0 report comes more than once,
            // show_item_detail_dialog shows and refreshes again but creates the dialog only once.
            if (progress >= 1.0f)
            {
                show_item_detail_dialog();
            }
        }

        private void show_item_detail_dialog()
        {
            if (null == m_itemDialog)
            {
                // Created once and registered through AddDialog. The dispose handler sets the
                // field back to null, so the next display goes through the asset load again.
                m_itemDialog = UI.UIAssets.CreateDialog<UI.ItemDetailDialog>("ItemDetailPanel.dat", "ItemDetailDialog");
                AddDialog(m_itemDialog);

                m_itemDialog.NeedTweenAnim = true;
                m_itemDialog.closeDialogHandle += new UI.Dialog.DialogCloseDeleate(OnItemDialogClose);
                m_itemDialog.disposeHandle += OnItemDialogDispose;
            }
            // Show comes first and Clear follows, before the buttons are set up for the current
            // detail type; the content is then filled from the shared state fields.
            m_itemDialog.Show();
            m_itemDialog.Clear();
            m_itemDialog.SetTransferButtonVisible(IsTransferButtonVisible());
            m_itemDialog.SetTransferButtonText(GetTransferButtonText());
            m_itemDialog.ShowOpButton(IsOpButtonVisible());
            refresh_item_detail();
        }

        private void OnItemDialogClose()
        {
            
        }

        /// <summary>
        /// Disposing the item dialog also clears the shown item and template, unlike
        /// OnEquipDialogDispose, which only drops its reference.
        /// </summary>
        private void OnItemDialogDispose()
        {
            ResetState();
            m_itemDialog = null;
        }

        /// <summary>
        /// Fills whichever dialog matches the template. Equipment content goes to m_equipDialog,
        /// and other items go to m_itemDialog. Binding and expiry text is then written to every
        /// dialog reference that is not null.
        /// </summary>
        private void refresh_item_detail()
        {
            if (null == m_itemTemplate)
            {
                return;
            }

            // This branch follows the same IsEquip test used in ShowItemDetail, so m_equipDialog
            // is the dialog that was just created or shown.
            if (m_itemTemplate.IsEquip())
            {
                refresh_equip_basic(m_equipDialog, m_itemTemplate);
                RefreshCombatValue(m_itemTemplate, m_itemInst);
                RefreshEquipProperty(m_itemTemplate, m_itemInst);
                RefreshGemInfo(m_itemInst);
                RefreshUseButtonText(m_itemInst);
            }
            else
            {
                refresh_equip_basic(m_itemDialog, m_itemTemplate);

                // Gifts list their contents from GiftLogic instead of the template introduction.
                if (m_itemTemplate.IsGift())
                {
                    RefreshGiftDetail(m_itemTemplate, m_itemInst);
                }
                else
                {
                    RefreshItemDesc(m_itemTemplate, m_itemInst);
                }
            }
            // These two run for both item kinds and also update a dialog that is closed but not
            // yet disposed.
            RefreshBinding(m_itemInst);
            RefreshExpiredTime(m_itemInst);
        }

        /// <summary>
        /// Returns null for all views except the two repository ones; in those other views
        /// IsTransferButtonVisible hides the button anyway.
        /// </summary>
        private string GetTransferButtonText()
        {
            switch(m_detailType)
            {
                case ITEM_DETAIL_BAG_IN_REPOSITORY:
                    return Data.GlobalStringData.DEPOSIT_ITEM;
                case ITEM_DETAIL_REPOSITORY:
                    return Data.GlobalStringData.TAKE_OUT_ITEM;
                default:
                    return null;
            }
        }

        private bool IsTransferButtonVisible()
        {
            switch (m_detailType)
            {
                case ITEM_DETAIL_BAG_IN_REPOSITORY:
                    return true;
                case ITEM_DETAIL_REPOSITORY:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The repository call is chosen by the current detail type; both dialogs close afterwards,
        /// and any other detail type only closes them.
        /// </summary>
        public void OnTriggerItemTransfer()
        {
            if (ITEM_DETAIL_REPOSITORY == m_detailType)
            {
                RepositoryLogic.Instance().OnTriggerBagItemTransfer();
            }
            if (ITEM_DETAIL_BAG_IN_REPOSITORY == m_detailType)
            {
                RepositoryLogic.Instance().OnTriggerRepositoryItemTransfer();
            }
            CloseEquipDialog();
            CloseItemDialog();
        }

        // 将当前展示的道具通过聊天消息发送出去
        public void AddCurItemToChat()
        {
            // Only the player's own instances can be sent to chat. After sending, the bag closes
            // and the chat dialog opens.
            if (!CheckItemOp())
            {
                return;
            }
            ChatLogic.Instance().SendItemInst(m_itemInst);
            CloseEquipDialog();
            CloseItemDialog();
            BagLogic.Instance().CloseBagDialog();
            ChatLogic.Instance().OpenChatDialog();
        }

        /// <summary>
        /// The operation buttons show only for INST, DYNAMIC_GIFT and any value outside the defined
        /// constants, since the switch has no default and falls through to true.
        /// </summary>
        private bool IsOpButtonVisible()
        {
            switch(m_detailType)
            {
                case ITEM_DETAIL_MAIL:
                    return false;
                case ITEM_DETAIL_TEMPLATE:
                    return false;
                case ITEM_DETAIL_CHAT:
                    return false;
                case ITEM_DETAIL_OBSERVE:
                    return false;
                case ITEM_DETAIL_BAG_IN_REPOSITORY:
                    return false;
                case ITEM_DETAIL_REPOSITORY:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The label follows OnTriggerUseItem: an item that is already equipped offers unequip, and
        /// any other equipment offers equip. With no instance the label is left unchanged.
        /// </summary>
        private void RefreshUseButtonText(World.Item.ItemInst item)
        {
            if (null == item)
            {
                return;
            }

            if (item.IsEquipItem())
            {
                m_equipDialog.SetUseButtonText(Data.GlobalStringData.UNEQUIP);
            }
            else
            {
                m_equipDialog.SetUseButtonText(Data.GlobalStringData.EQUIP);
            }
        }

        // 刷新礼包详情
        private void RefreshGiftDetail(Data.ItemTemplate item_template, World.Item.ItemInst item)
        {
            // The gift description is built from the template's type id. With an instance, the
            // count spans 1 up to the stack size and the sale price is shown. Without one, the
            // price is hidden and the counts are not set here.
            if(null == item_template)
            {
                return;
            }
            m_itemDialog.DeleteItemDesc();
            m_itemDialog.AddItemDesc(GiftLogic.GetItemGiftContent((uint)item_template.ItemTypeID));

            if (null != item)
            {
                m_itemDialog.SetMaxCount(item.stack_count);
                m_itemDialog.SetCurCount(1);

                string sale_price_text = null;
                int sale_price = item.GetSalePrice();
                sale_price_text = string.Format(Data.GlobalStringData.SALE_PRICE, sale_price);
                m_itemDialog.ShowSalePrice(true);
                m_itemDialog.SetSalePrice(sale_price_text);
            }
            else {
                m_itemDialog.ShowSalePrice(false);
            }
        }

        // 刷新普通道具详情
        private void RefreshItemDesc(Data.ItemTemplate item_template, World.Item.ItemInst item)
        {
            if (null == item_template)
            {
                return;
            }

            m_itemDialog.DeleteItemDesc();
            // A title's introduction is parsed with one argument, m_titleId at index 0; other
            // items show their introduction unchanged.
            if (item_template.IsTitle())
            {
                World.SystemInfoArgs arg = new World.SystemInfoArgs(1);
                arg.SetValue(0, m_titleId);
                string temp = m_textParser.ParseText(item_template.Introduction, arg);
                m_itemDialog.AddItemDesc(temp);
            }
            else
            {
                m_itemDialog.AddItemDesc(item_template.Introduction);
            }
            if (null != item)
            {
                m_itemDialog.SetMaxCount(item.stack_count);
                m_itemDialog.SetCurCount(1);

                string sale_price_text = null;
                int sale_price = item.GetSalePrice();
                sale_price_text = string.Format(Data.GlobalStringData.SALE_PRICE, sale_price);
                m_itemDialog.ShowSalePrice(true);
                m_itemDialog.SetSalePrice(sale_price_text);
            }
            else {
                // A template-only view has nothing to count or sell, so both counts are set to 0
                // and the price row is hidden.
                m_itemDialog.SetMaxCount(0);
                m_itemDialog.SetCurCount(0);
                m_itemDialog.ShowSalePrice(false);
            }
        }

        // 刷新战斗力和售卖价格
        private void RefreshCombatValue(Data.ItemTemplate item_template, World.Item.ItemInst item)
        {
            if (null == item_template)
            {
                return;
            }

            // The combat value is set even without an instance, since GetItemCombatValue takes the
            // template and the optional item.
            uint combat_value = World.CombatValueManager.Instance().GetItemCombatValue(item_template, item);
            m_equipDialog.SetCombatValue(string.Format(Data.GlobalStringData.COMBAT_VALUE_FORMAT,combat_value));

            // Dress items and template-only views stop after the combat value, keeping the plain
            // title set by refresh_equip_basic and showing no level, rank or price.
            if (item_template.IsDress())
            {
                return;
            }

            if (null == item)
            {
                return;
            }

            string text = null;
            ushort streng_level = item.GetShowStrengthenLevel();
            // A shown strengthen level above zero adds the level to the title, for example level 3
            // gives COMBAT_PROPERTY_FORMAT filled with the name and 3. Level 0 shows the bare
            // name. Either way this replaces the title set by refresh_equip_basic.
            if (streng_level > 0)
            {
                text = string.Format(Data.GlobalStringData.COMBAT_PROPERTY_FORMAT, item_template.Name, streng_level);
            }
            else
            {
                text = item_template.Name;
            }
            m_equipDialog.SetTitle(text);

            text = string.Format(Data.GlobalStringData.IMPROVE_LEVEL_FORMAT, item.GetImproveLevel());
            m_equipDialog.SetStrengthenLevel(text);

            text = string.Format(Data.GlobalStringData.EQUIP_ITEM_LEVEL_FORMAT, item.itemTemplate.ItemLevel);
            m_equipDialog.SetItemRank(text);

            int sale_price = item.GetSalePrice();
            text = string.Format(Data.GlobalStringData.SALE_PRICE, sale_price);
            m_equipDialog.ShowSalePrice(true);
            m_equipDialog.SetSalePrice(text);
        }

        private void RefreshBinding(World.Item.ItemInst item)
        {
            // With no instance the binding text stays empty and no lock is shown.
            string bind_str = string.Empty;
            bool show_lock = false;
            if (null != item)
            {
                // The bind type is the low two bits of status_flag, so it is always 0 to 3; for
                // example a status_flag of 6 gives 6 & 3 = 2. IsBinding takes priority and adds
                // the lock. Otherwise types 0 to 2 index ITEM_BIND_TYPE, and type 3 leaves the
                // text empty.
                int bind_type = item.status_flag & 3;
                if (item.IsBinding())
                {
                    bind_str = Data.GlobalStringData.ITEM_BINDING;
                    show_lock = true;
                }
                else if (bind_type < 3)
                {
                    bind_str = Data.GlobalStringData.ITEM_BIND_TYPE[bind_type];
                }
            }
            if (null != m_itemDialog)
            {
                m_itemDialog.SetItemBinding(bind_str);
                m_itemDialog.ShowBindingLock(show_lock);
            }
            if (null != m_equipDialog)
            {
                m_equipDialog.SetItemBinding(bind_str);
                m_equipDialog.ShowBindingLock(show_lock);
            }
        }

        private void RefreshExpiredTime(World.Item.ItemInst item)
        {
            string text = string.Empty;
            if (null != item)
            {
                uint expired_time = item.GetExpiredTime();
                // An expiry time of 0 leaves the text empty. Any other value is cast to int and
                // formatted by ServerTime using ITEM_EXPIRED_FORMAT.
                if (0 != expired_time)
                {
                    text = World.WorldSingleton<World.ServerTime>.Instance().FormatTime(Data.GlobalStringData.ITEM_EXPIRED_FORMAT, (int)expired_time);
                }
            }

            if (null != m_itemDialog)
            {
                m_itemDialog.SetExpiredTime(text);
            }
            if (null != m_equipDialog)
            {
                m_equipDialog.SetExpiredTime(text);
            }
        }

        // 是否是查看其他玩家的装备
        private bool IsObserveItem()
        {
            return ITEM_DETAIL_OBSERVE == m_detailType;
        }

        // 刷新装备详情
        private void RefreshEquipProperty(Data.ItemTemplate item_template, World.Item.ItemInst item)
        {
            s_builder.Remove(0, s_builder.Length);
            m_equipDialog.DeleteItemDesc();

            // Dress items show only their introduction, with no property sections or star text.
            if (null != item_template && item_template.IsDress())
            {
                m_equipDialog.AddItemDesc(item_template.Introduction);
                return;
            }

            ushort strengthen_level = 0;
            ushort improve_level = 0;
            // An instance supplies its strengthen and improve levels. A template-only view uses
            // the template's default strengthen level and improve level 0.
            if (null != item)
            {
                strengthen_level = item.GetStrengthenLevel();
                improve_level = item.GetImproveLevel();
            }
            else
            {
                strengthen_level = item_template.GetDefaultStrengthenLevel();
            }
            m_equipDialog.AddItemDesc(GetColorNoticeName(Data.GlobalStringData.BAISC_PROPERTY_TEXT, Data.GlobalStringData.COLOR_EQUIP_BASIC_PROP));
            
            // Job-specific properties are formatted for the main player's job, or for the observed
            // player's job when viewing someone else's equipment.
            ushort my_job = World.AoI.MainPlayer.Instance().GetJob();
            if (IsObserveItem())
            {
                my_job = World.Item.CostarObserveManager.Instance().GetJob();
            }
            Data.CombatTemplate property1, property2;
            World.CombatValueManager.GetItemCombatProperty(item_template, item, out property1, out property2);
            if (property2 == property1) property2 = property1;
            Data.CombatTemplate improve_property = ItemLogic.GetImproveCombatProperty(item_template, improve_level);
            // The property sections appear only when both the item's first combat template and the
            // improve template exist; otherwise only the header and the star text are added.
            if (null != property1 && null != improve_property)
            {
                // The final argument picks the section: 1 gives the basic properties, and 2 gives
                // the extra section that is added under its own header only when it is not empty.
                string basic_property = CombatPropertyHelper.GetPropertyString(
                    my_job, 
                    property1, 
                    property2,
                    improve_property, 
                    Data.GlobalStringData.COLOR_EQUIP_BASIC_PROP,
                    Data.GlobalStringData.COLOR_EQUIP_BASIC_PROP,
                    1);
                m_equipDialog.AddItemDesc(basic_property);

                string plus_property = CombatPropertyHelper.GetPropertyString(
                    my_job, 
                    property1, 
                    property2,
                    improve_property, 
                    Data.GlobalStringData.COLOR_EQUIP_BASIC_PROP,
                    Data.GlobalStringData.COLOR_EQUIP_BASIC_PROP,
                    2);

                if (!string.IsNullOrEmpty(plus_property))
                {
                    string temp = GetColorNoticeName(Data.GlobalStringData.ITEM_LEGENCY_PROPERTY, Data.GlobalStringData.COLOR_EQUIP_BASIC_PROP);
                    m_equipDialog.AddItemDesc(temp);
                    m_equipDialog.AddItemDesc(plus_property);
                }
            }

            // Star text is appended whatever branch ran above, including when item is null.
            m_equipDialog.AddItemDesc(ItemLogic.GetAttachStarText(item));
        }

        private string GetColorNoticeName(string str, string color)
        {
            // Wraps text in colour markup, for example color C and text T give "[C]T[-]".
            return string.Format("[{0}]{1}[-]", color, str);
        }

        // 刷新宝石信息
        private void RefreshGemInfo(World.Item.ItemInst item)
        {
            if (null == item)
            {
                return;
            }
           
            // Holes are numbered from 1 up to and including MAX_EQUIP_HOLE_COUNT, while the
            // dialog's gem slots start at 0, hence i - 1.
            for (int i = 1; i <= World.Item.ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; ++i)
            {
                uint gem_templateid = item.GetHoleGemTemplateID(i);
                // An empty hole clears its slot's icon and description.
                if (0 == gem_templateid)
                { // 没有镶嵌宝石
                    m_equipDialog.SetGemInfo(i - 1, string.Empty, string.Empty);
                    m_equipDialog.SetGemDesc(i - 1, string.Empty);
                }
                else
                {
                    Data.ItemTemplate gem_template = Data.ItemTemplateData.Instance().GetItemTemplate(gem_templateid, true);
                    // A gem id with no template leaves that slot as Clear left it.
                    if (null != gem_template)
                    {
                        // The gem's quality, cast to int, indexes the quality frame sprite array.
                        m_equipDialog.SetGemInfo(i - 1, gem_template.Icon, Data.GlobalStringData.ITEM_QUALITY_SPRITE[(int)gem_template.Quality]);
                        m_equipDialog.SetGemDesc(i - 1, string.Empty);

                        // The description is cleared first, and the gem name is written only when
                        // the jewel-name setting is on.
                        if(SystemParamLogic.Instance().IsShowJewelName())
                            m_equipDialog.SetGemDesc(i - 1, gem_template.Name);
                    }
                }
            }
        }

        // 刷新通用详情
        private void refresh_equip_basic(UI.ItemDetailBaseDialog dialog, Data.ItemTemplate item_template)
        {
            // Shared by both dialogs through their common base type, and it fills the icon, title,
            // job and level rows.
            if (null == dialog || null == item_template)
            {
                return;
            }
            
            UIAtlas atlas = UI.UIAssets.GetItemAtlas(item_template);
            // The template's quality, cast to int, indexes both the quality sprite table and the
            // quality effect table.
            dialog.SetItemInfo(atlas, item_template.Icon, Data.GlobalStringData.ITEM_QUALITY_SPRITE[(int)item_template.Quality], Data.GlobalStringData.ITEM_QUALITY_FX[(int)item_template.Quality], item_template.GetLevelSpriteIndex());
            if (item_template.IsTitle())
            {
                // A title item takes its display name from the title template found by m_titleId;
                // if none is found, the title is not set.
                Data.TitleTemplate title_template = Data.TitleTemplateData.Instance().GetTitleTemplate((ushort)m_titleId);
                if (null != title_template)
                {
                    dialog.SetTitle(title_template.TitleName);
                }
            }
            else
            {
                dialog.SetTitle(item_template.Name);
            }

            string item_job_text = null;
            // A required job of 0 shows the common text; any other value indexes the JOB string
            // array.
            if (0 == item_template.RequiredJob)
            {
                item_job_text = string.Format(Data.GlobalStringData.REQUIRE_JOB, Data.GlobalStringData.COMMON);
            }
            else
            {
                item_job_text = string.Format(Data.GlobalStringData.REQUIRE_JOB, Data.GlobalStringData.JOB[item_template.RequiredJob]);
            }
            dialog.SetItemJob(item_job_text);

            string item_level_text = null;
            if (item_template.IsEquip())
            {
                string level_text = RoleDataLogic.GetLevelText(item_template.RequiredLevel);
                item_level_text = string.Format(Data.GlobalStringData.ITEM_LEVEL, level_text);
            }
            else
            {
                string level_text = RoleDataLogic.GetLevelText(item_template.RequiredLevel);
                item_level_text = string.Format(Data.GlobalStringData.ITEM_LEVEL, level_text);
            }

            dialog.SetItemLevel(item_level_text);
        }

        // 显示装备详情
        private void ShowEquipDetail()
        {
            // Only one detail dialog is visible at a time, so the plain item dialog is closed
            // first.
            CloseItemDialog();
            if ((null == m_equipDialog))
            {
                // Same asset as the item dialog; Draw_EquipDetail creates the dialog once the load
                // reports full progress.
                UI.UIAssets.LoadUIPanel("ItemDetailPanel.dat", Draw_EquipDetail);
                return;
            }

            show_equip_detail_dialog();
        }

        private void CloseEquipDialog()
        {
            if (null != m_equipDialog)
            {
                m_equipDialog.Close();
            }
        }

        private void Draw_EquipDetail(float progress)
        {
            if (progress >= 1.0f)
            {
                show_equip_detail_dialog();
            }
        }

        private void show_equip_detail_dialog()
        {
            if (null == m_equipDialog)
            {
                // Created once from the shared panel asset under its own dialog name. Its dispose
                // handler clears only this reference, so the next display loads the asset again.
                m_equipDialog = UI.UIAssets.CreateDialog<UI.EquipDetailDialog>("ItemDetailPanel.dat", "EquipDetailDialog");
                AddDialog(m_equipDialog);
                m_equipDialog.closeDialogHandle += new UI.Dialog.DialogCloseDeleate(OnEquipDialogClose);
                m_equipDialog.disposeHandle += OnEquipDialogDispose;
                m_equipDialog.NeedTweenAnim = true;
            }
            // Same order as the item dialog: show, then clear, then set up the buttons, then fill
            // the content from the shared state.
            m_equipDialog.Show();
            m_equipDialog.Clear();
            m_equipDialog.SetTransferButtonText(GetTransferButtonText());
            m_equipDialog.SetTransferButtonVisible(IsTransferButtonVisible());
            m_equipDialog.ShowOpButton(IsOpButtonVisible());
            refresh_item_detail();
        }

        private void OnEquipDialogClose()
        {
           
        }

        /// <summary>
        /// Only the reference is dropped; the shown item and template stay until the next
        /// ShowItemDetail or until the item dialog is disposed.
        /// </summary>
        private void OnEquipDialogDispose()
        {
            m_equipDialog = null;
        }
    }
}
