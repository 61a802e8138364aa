/*
 * Keeps a storage dialog that shows the bag and the warehouse as two lists of SLOT_COUNT rows. It
 * is opened and closed by server notifications, which the constructor registers once because
 * Instance creates one object. Rows are built by MakeItemData from BagManager or
 * RepositoryManager, and are rebuilt one at a time when the storage manager reports item or
 * open-slot changes through IItemManagerListener, or when bag slots open. A tap either records
 * mCurItem for the transfer buttons or, on a locked storage slot, starts the extend flow.
 * ExtendRepository shows the cost and stores mExtendCount, the confirm callback checks money and
 * sends the request, and OnExtendRepositorySuccess applies the server's new total.
 */
using Game.UI;
using World;
using World.Item;
using PKit;

namespace Game.GameLogic
{
    /// <summary>
    /// The repository (storage) dialog: the bag and the storage side by side, opened and closed
    /// by the server. A tapped item shows its detail, whose transfer button moves it to the other
    /// side; a tap on a locked storage slot offers to extend the storage up to it.
    /// </summary>
    public class RepositoryLogic : LogicBase, IItemManagerListener
    {
        /// <summary>
        /// Both lists always get this many rows, open or locked; slots past a manager's open count
        /// become locked rows.
        /// </summary>
        private const int SLOT_COUNT = 150;
        private static RepositoryLogic mInstance;
        private RepositoryDialog mDialog;
        private ItemInst mCurItem;
        /// <summary>
        /// Number of slots the pending extension would open; set when the cost prompt is shown and
        /// read again when it is confirmed.
        /// </summary>
        private int mExtendCount;

        public RepositoryLogic()
        {
            RepositoryManager.Instance().SetItemManagerListener(this);
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.NotifyOpenRepository>(OnNetNotifyOpenRepository);
            MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Item.NotifyCloseRepository>(OnNetNotifyCloseRepository);
        }

        public static RepositoryLogic Instance()
        {
            if (mInstance == null)
            {
                mInstance = new RepositoryLogic();
            }
            return mInstance;
        }

        public override void Clear()
        {
            base.Clear();
            // Forget the tapped item so the transfer requests no longer refer to an item from
            // before the clear.
            mCurItem = null;
        }

        private void OnNetNotifyOpenRepository(TELNERIO.Proto.SS2C_Item.NotifyOpenRepository a)
        {
            if (mDialog == null)
            {
                // The dialog is created by OnUIPanelLoaded once the panel has loaded; later opens
                // reuse it.
                UIAssets.LoadUIPanel("ItemPanel.dat", OnUIPanelLoaded);
            }
            else
            {
                ShowDialog();
            }
        }

        private void OnNetNotifyCloseRepository(TELNERIO.Proto.SS2C_Item.NotifyCloseRepository a)
        {
            if (mDialog != null)
            {
                mDialog.Close();
            }
        }

        private void OnUIPanelLoaded(float value)
        {
            if (value >= 1f)
            {
                ShowDialog();
            }
        }

        private void ShowDialog()
        {
            if (mDialog == null)
            {
                mDialog = UIAssets.CreateDialog<RepositoryDialog>("ItemPanel.dat", "RepositoryDialog");
                AddDialog(mDialog);
            }
            mDialog.Show();
            GUIDialogManager.Instance().AddDialog(mDialog, true);
            // Both lists are rebuilt on each opening from the managers as they are now.
            mDialog.RemoveBagAllItem();
            mDialog.RemoveRepositoryAllItem();
            // Row i of each list is slot i of its container, so UpdateBagItem and
            // UpdateRepositoryItem can address rows by slot index.
            for (int i = 0; i < SLOT_COUNT; i++)
            {
                mDialog.AddBagItem(MakeItemData(BagManager.Instance(), Data.ItemDefine.CONTAINER_TYPE_PACK, i));
                mDialog.AddRepositoryItem(MakeItemData(RepositoryManager.Instance(), Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE, i));
            }
            mDialog.RestartEquipQualityFX();
        }

        private static RepositoryListItemData MakeItemData(ItemInstManager manager, ushort containerType, int slotIndex)
        {
            RepositoryListItemData data = RepositoryListItemData.FromPool();
            data.slotIndex = slotIndex;
            // Open slots are the first GetOpenSlotCount indexes: with 40 open, slots 0 to 39 are
            // open and 40 upward show as locked.
            data.slotOpen = slotIndex < manager.GetOpenSlotCount();
            // A locked cell holds nothing: only open ones are read, as the bag reads its own.
            ItemInst item = data.slotOpen ? manager.GetItemInstBySlot((ushort)slotIndex) : null;
            // OnTriggerItem takes a global index like this one and splits it back into container
            // type and slot with ContainerHelper.
            data.globalIndex = ContainerHelper.MakeGlobalIndex(containerType, (ushort)slotIndex);
            if (item != null && item.itemTemplate != null)
            {
                data.itemTemplate = item.itemTemplate;
                data.itemID = item.itemTemplate.ItemTypeID;
                data.isBinding = item.IsBinding();
                // A single item or a stack of 1 shows no count text; a stack of 5 shows "5".
                data.itemCount = item.stack_count > 1 ? item.stack_count.ToString() : string.Empty;
            }
            return data;
        }

        /// <summary>
        /// The item argument is not read: the row is rebuilt from BagManager's current state at
        /// slotIndex.
        /// </summary>
        public void UpdateOneBagItem(int slotIndex, ItemInst item)
        {
            if (mDialog != null)
            {
                mDialog.UpdateBagItem(slotIndex, MakeItemData(BagManager.Instance(), Data.ItemDefine.CONTAINER_TYPE_PACK, slotIndex));
            }
        }

        private void UpdateOneRepositoryItem(int slotIndex)
        {
            if (mDialog != null)
            {
                mDialog.UpdateRepositoryItem(slotIndex, MakeItemData(RepositoryManager.Instance(), Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE, slotIndex));
            }
        }

        public void OnOpenBagSlotCountChange(int oldOpenSlotCount, int newOpenSlotCount)
        {
            // Redraws only newly opened bag slots; if the new count is not above the old one, the
            // loop runs zero times.
            for (int i = oldOpenSlotCount; i < newOpenSlotCount; i++)
            {
                UpdateOneBagItem(i, null);
            }
        }

        public void OnTriggerItem(ushort globalIndex)
        {
            ushort slotIndex = ContainerHelper.GetSlotIndex(globalIndex);
            bool inRepository = ContainerHelper.GetContainerType(globalIndex) == Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE;
            // A locked storage slot offers to extend up to and including it: with 40 slots open,
            // tapping slot 44 asks to open 44 - 40 + 1 = 5 slots.
            if (inRepository && slotIndex >= RepositoryManager.Instance().GetOpenSlotCount())
            {
                ExtendRepository(slotIndex - RepositoryManager.Instance().GetOpenSlotCount() + 1);
                return;
            }
            // Stored for the transfer buttons in the item detail; a slot with no item leaves
            // mCurItem null and shows nothing.
            mCurItem = ItemLogic.Instance().GetItemInstByGlobalIndex(globalIndex);
            if (mCurItem == null)
            {
                return;
            }
            ItemDetailLogic.Instance().ShowItemDetail(mCurItem, inRepository ? ItemDetailLogic.ITEM_DETAIL_REPOSITORY : ItemDetailLogic.ITEM_DETAIL_BAG_IN_REPOSITORY);
        }

        // Takes the shown storage item out into the bag.
        public void OnTriggerBagItemTransfer()
        {
            ItemLogic.Instance().RequestDragBagItem(mCurItem, Data.ItemDefine.CONTAINER_TYPE_PACK);
        }

        // Puts the shown bag item into the storage.
        public void OnTriggerRepositoryItemTransfer()
        {
            ItemLogic.Instance().RequestDragBagItem(mCurItem, Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE);
        }

        private void ExtendRepository(int newOpenCount)
        {
            mExtendCount = newOpenCount;
            int money, smoney;
            // The cost depends on how many slots have been extended so far and how many more are
            // asked for; only smoney is put into the prompt.
            ItemLogic.Instance().GetExtendContainerConsume(Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE, RepositoryManager.Instance().GetExtendSlotCount(), newOpenCount, out money, out smoney);
            SystemInfoArgs args = new SystemInfoArgs(1);
            args.SetValue(0, smoney);
            SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.REPOSITORY_EXTEND_CONSUME, args, OnExtendRepositoryOKConfirm);
        }

        private void OnExtendRepositoryOKConfirm()
        {
            int money, smoney;
            // The cost is recomputed at confirm time from the current extended count, so it
            // reflects that count as it is when the player confirms.
            ItemLogic.Instance().GetExtendContainerConsume(Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE, RepositoryManager.Instance().GetExtendSlotCount(), mExtendCount, out money, out smoney);
            // Both totals are checked before sending; either shortfall shows its own message and
            // sends nothing.
            if (money > (long)World.AoI.MainPlayer.Instance().GetTotalMoney())
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NOT_ENOUGH_MONEY);
                return;
            }
            if (smoney > (long)World.AoI.MainPlayer.Instance().GetTotalSMoney())
            {
                SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NOT_ENOUGH_SMONEY);
                return;
            }
            ItemLogic.Instance().RequestExtendContainer(Data.ItemDefine.CONTAINER_TYPE_WAREHOUSE, mExtendCount);
        }

        /// <summary>
        /// slotCount is the new total of extended storage slots; only the increase is opened.
        /// </summary>
        public void OnExtendRepositorySuccess(ushort slotCount)
        {
            // The server sends a total, not an increase: with 10 extended slots stored and
            // slotCount 15, 5 slots are opened.
            int openCount = slotCount - RepositoryManager.Instance().GetExtendSlotCount();
            // A total not above the stored one is logged and ignored, so open slots never shrink
            // here.
            if (openCount <= 0)
            {
                Module.Log.Error("RepositoryLogic.OnExtendRepositorySuccess invalid add openCount:" + openCount);
                return;
            }
            RepositoryManager.Instance().SetExtendSlotCount(slotCount);
            RepositoryManager.Instance().AddOpenSlotCount(openCount);
        }

        // IItemManagerListener of the storage
        public void OnItemAdd(ItemInst itemInst)
        {
            // Storage events arrive as global indexes; only the slot part picks the row to
            // rebuild.
            UpdateOneRepositoryItem(ContainerHelper.GetSlotIndex(itemInst.global_index));
        }

        public void OnItemRemove(ushort globalIndex, ushort templateID)
        {
            UpdateOneRepositoryItem(ContainerHelper.GetSlotIndex(globalIndex));
        }

        public void OnItemUpdate(ItemInst itemInst)
        {
            UpdateOneRepositoryItem(ContainerHelper.GetSlotIndex(itemInst.global_index));
        }

        public void OnOpenSlotCountChange(int oldCount, int newCount)
        {
            // Redraws only the storage slots between the old and new open counts.
            for (int i = oldCount; i < newCount; i++)
            {
                UpdateOneRepositoryItem(i);
            }
        }

        public void OnItemCountChange(ushort itemID, int count, ushort opType, ushort eventType)
        {
        }
    }
}
