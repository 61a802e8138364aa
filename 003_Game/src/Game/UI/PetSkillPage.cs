/*
 * Shows a pet's skill slots and the skill books in the bag, with labels for the selected skill,
 * its next level, the selected book and the cost of locking. The page can be cleared. Skill rows
 * are keyed by slot index, and book rows by the book's bag global index. Clicking a skill slot, a
 * book or the lock button sends that event to PetRemakeLogic. Each row view caches its key in
 * Assign so its click handler can report which row was clicked.
 */
namespace Game.UI
{
    using Game.GameLogic;
    using UnityEngine;


    /// <summary>
    /// Builds on PetRemakeBasePage. The Clear and ClearSelPetInfo overrides call the base versions
    /// first and then reset this page's own widgets.
    /// </summary>
    public class PetSkillPage : PetRemakeBasePage
    {
        private Engine.UI.UIListCtrl mSkillList;
        private Engine.UI.UIListCtrl mBooksList;
        private UILabel mSkillDescLabel;
        private UILabel mNextSkillDescLabel;
        private UILabel mSkillNameLabel;
        private UIButton mLockButton;
        private UILabel mLockButtonLabel;
        private UILabel mLockConsumeLabel;
        private UILabel mBookLabel;
        private UILabel mBookDescLabel;

        public PetSkillPage()
        {
        }

        /// <summary>
        /// Each list is created only if its row prefab exists. If the prefab is missing, mSkillList
        /// or mBooksList stays null and every list method on this page does nothing.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            GameObject prefab = this.GetChildObject("SkillListPanel/ItemList/ListItem");
            if (prefab != null)
            {
                mSkillList = this.AddComponentToChild<Engine.UI.UIListCtrl>("SkillListPanel/ItemList");
                var SkillListListenter = new Engine.UI.ListCtrlListener<PetSkillListItem, PetSkillListItemData>(prefab, mSkillList.gameObject);
                mSkillList.SetListener(SkillListListenter);
            }

            prefab = this.GetChildObject("BooksListPanel/ItemList/ListItem");
            if (prefab != null)
            {
                mBooksList = this.AddComponentToChild<Engine.UI.UIListCtrl>("BooksListPanel/ItemList");
                var BooksListListenter = new Engine.UI.ListCtrlListener<PetBookListItem, PetBookListItemData>(prefab, mBooksList.gameObject);
                mBooksList.SetListener(BooksListListenter);
            }

            mSkillDescLabel = this.GetChild<UILabel>("SkillDesc");
            mNextSkillDescLabel = this.GetChild<UILabel>("NextSkillDesc");

            mSkillNameLabel = this.GetChild<UILabel>("SkillName");

            mLockButton = this.GetChild<UIButton>("LockButton");
            mLockButtonLabel = this.GetChild<UILabel>("LockButton/Label");

            mLockConsumeLabel = this.GetChild<UILabel>("ConsumeSMoney");

            mBookLabel = this.GetChild<UILabel>("BookName");
            mBookDescLabel = this.GetChild<UILabel>("BookDesc");


            // Only the lock button is wired here. Skill and book clicks are wired inside each
            // row's own Awake.
            if (mLockButton != null)
                EventDelegate.Add(this.mLockButton.onClick, OnTriggerLockButton);


        }

        private void OnTriggerLockButton()
        {
            PetRemakeLogic.Instance().OnTriggerLockButton();
        }

        public void SetBookName(string name)
        {
            if (mBookLabel != null)
            {
                mBookLabel.text = name;
            }
        }

        /// <summary>
        /// Selects a book by its position in the list, not by its global index.
        /// </summary>
        public void SelectBook(int index)
        {
            if (mBooksList != null)
            {
                mBooksList.SetSelItem(index);
            }
        }
        public void SetBookDesc(string desc)
        {
            if (mBookDescLabel != null)
            {
                mBookDescLabel.text = desc;
            }
        }

        public void SetLockConsume(string consume)
        {
            if (mLockConsumeLabel != null)
            {
                mLockConsumeLabel.text = consume;
            }
        }

        public void SetLockButtonText(string text)
        {
            if (mLockButtonLabel != null)
            {
                mLockButtonLabel.text = text;
            }
        }

        public void SetSkillDesc(string desc)
        {
            if (mSkillDescLabel != null)
            {
                mSkillDescLabel.text = desc;
            }
        }

        public void SetNextSkillDesc(string desc)
        {
            if (mNextSkillDescLabel != null)
            {
                mNextSkillDescLabel.text = desc;
            }
        }

        public void SetSkillName(string name)
        {
            if (mSkillNameLabel != null)
            {
                mSkillNameLabel.text = name;
            }
        }

        public void RemoveAllSkill()
        {
            if (mSkillList != null)
            {
                mSkillList.RemoveAllItem();
            }
        }

        /// <summary>
        /// Skill rows are keyed by slotIndex, an int, which PetSkillListItemData.IsUserDataEqual
        /// unboxes as an int.
        /// </summary>
        public void AddSkill(PetSkillListItemData data)
        {
            if (mSkillList != null)
            {
                mSkillList.AddItem(data, data.slotIndex);
            }
        }

        /// <summary>
        /// If no row has this slotIndex, an error is logged and nothing changes. Unlike UpdateBook,
        /// a missing skill row is never added.
        /// </summary>
        public void UpdateSkill(PetSkillListItemData data)
        {
            if (mSkillList != null)
            {
                int item = mSkillList.GetItemIndexByUserData(data.slotIndex);
                if (item == -1)
                {
                    Module.Log.Error("PetSkillPage.UpdateSkill fatal error");
                    return;
                }

                mSkillList.UpdateItemAt(item, data);
            }
        }

        public void RemoveAllBook()
        {
            if (mBooksList != null)
            {
                mBooksList.RemoveAllItem();
            }
        }

        public void AddBook(PetBookListItemData data)
        {
            if (mBooksList != null)
            {
                mBooksList.AddItem(data, data.globalIndex);
            }
        }

        /// <summary>
        /// Works as an upsert: if the book's global index has no row yet, the book is added instead
        /// of updated.
        /// </summary>
        public void UpdateBook(PetBookListItemData data)
        {
            if (mBooksList != null)
            {
                int indx = mBooksList.GetItemIndexByUserData(data.globalIndex, false);
                if (indx == -1)
                {
                    AddBook(data);
                    return;
                }

                mBooksList.UpdateItemAt(indx, data);
            }
        }

        /// <summary>
        /// The key must be a ushort so it matches how AddBook stored globalIndex. A boxed int would
        /// fail the unbox in IsUserDataEqual.
        /// </summary>
        public void RemoveBook(ushort itemIndex)
        {
            if (mBooksList != null)
            {
                mBooksList.RemoveItemByUserData(itemIndex);
            }
        }

        /// <summary>
        /// Empties the book list and then resets the selected-pet labels.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            RemoveAllBook();

            ClearSelPetInfo();
        }

        /// <summary>
        /// Blanks the skill and book labels. The lock cost is set to "0" rather than left empty.
        /// </summary>
        public override void ClearSelPetInfo()
        {
            base.ClearSelPetInfo();

            SetSkillDesc(string.Empty);
            SetNextSkillDesc(string.Empty);
            SetSkillName(string.Empty);
            SetLockConsume("0");
            SetBookDesc(string.Empty);
            SetBookName(string.Empty);
        }
    }

    /// <summary>
    /// One skill slot. It remembers its slotIndex so a click can tell PetRemakeLogic which slot was
    /// picked.
    /// </summary>
    public class PetSkillListItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<PetSkillListItemData>
    {
        private BagItemSlot mItemSlot;

        private int slotIndex;

        public PetSkillListItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this.mItemSlot = this.AddComponentToChild<BagItemSlot>("ItemSlot");
            if (this.mItemSlot != null)
            {
                EventDelegate.Add(mItemSlot.onClick, OnItemSlotClicked);
            }
        }

        private void OnItemSlotClicked()
        {
            PetRemakeLogic.Instance().OnTriggerSkill(this.slotIndex);
        }

        /// <summary>
        /// The open, lock and select state is applied before the template check, so an empty slot
        /// still shows them. A skillTemplateID of 0 means the slot holds no skill: the item is
        /// cleared and the method stops. If the template lookup returns null, the icon and level
        /// keep their previous values.
        /// </summary>
        public void Assign(PetSkillListItemData data)
        {
            this.slotIndex = data.slotIndex;

            this.mItemSlot.SetOpen(data.slotOpen);
            this.mItemSlot.ShowSmallLock(data.isSkillLock);
            this.mItemSlot.SetSelect(data.isSelect);
            if (data.skillTemplateID == 0)
            {
                this.mItemSlot.DeleteItem();
                return;
            }

            var proto = Data.SkillTemplateData.Instance().GetSkillTemplate(data.skillTemplateID, true);
            if (proto != null)
            {
                this.mItemSlot.SetIcon(proto.Icon);
                this.mItemSlot.SetLevel(proto.SkillLevel);
            }
        }

    }

    /// <summary>
    /// Pooled data for a skill slot row. skillTemplateID 0 marks the slot as empty.
    /// </summary>
    public class PetSkillListItemData : Engine.Pool.SimplePool<PetSkillListItemData>, Engine.UI.IListItemDataListener, Engine.Pool.IPool<PetSkillListItemData>
    {
        public int slotIndex;
        public ushort skillTemplateID;
        public bool slotOpen;
        public bool isSkillLock;
        public bool isSelect;

        public PetSkillListItemData()
        {
        }

        /// <summary>
        /// userData must be a boxed int, matching the slotIndex passed to AddItem and
        /// GetItemIndexByUserData.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return slotIndex == (int)userData;
        }

        public PetSkillListItemData Reset()
        {
            this.slotIndex = 0;
            this.skillTemplateID = 0;
            this.slotOpen = false;
            this.isSkillLock = false;
            this.isSelect = false;
            return this;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<PetSkillListItemData>.ToPool(this);
        }
    }

    /// <summary>
    /// One skill book from the bag. It remembers the book's global index so a click can tell
    /// PetRemakeLogic which book was picked.
    /// </summary>
    public class PetBookListItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<PetBookListItemData>
    {

        private BagItemSlot mItemSlot;

        private ushort globalIndex;

        public PetBookListItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            this.mItemSlot = this.AddComponentToChild<BagItemSlot>("ItemSlot");
            if (this.mItemSlot != null)
            {
                EventDelegate.Add(mItemSlot.onClick, OnItemSlotClicked);
            }
        }

        private void OnItemSlotClicked()
        {
            PetRemakeLogic.Instance().OnTriggerSkillBook(this.globalIndex);
        }

        /// <summary>
        /// Passes the list row's selection on to the item slot, so the slot's highlight follows the
        /// row's selected state.
        /// </summary>
        public override void SetSelect(bool selected)
        {
            base.SetSelect(selected);

            if (mItemSlot != null)
            {
                mItemSlot.SetSelect(selected);
            }
        }

        /// <summary>
        /// The book is looked up in BagManager by its global index. If it is no longer there, the
        /// slot is cleared and an error is logged. Otherwise proto.Quality indexes both
        /// ITEM_QUALITY_SPRITE and ITEM_QUALITY_FX, so it must be a valid index into each. The
        /// stack count is shown as plain text; for example, a count of 5 shows "5".
        /// </summary>
        public void Assign(PetBookListItemData data)
        {
            this.globalIndex = data.globalIndex;

            if (this.mItemSlot != null)
            {
                World.Item.ItemInst inst = World.Item.BagManager.Instance().GetItemInstByGlobalIndex(globalIndex);
                if (inst == null)
                {
                    this.mItemSlot.DeleteItem();
                    Module.Log.Error("PetBookListItem.Assign no item");
                    return;
                }

                var proto = inst.itemTemplate;
                this.mItemSlot.SetIcon(proto.Icon);
                this.mItemSlot.SetQuality(Data.GlobalStringData.ITEM_QUALITY_SPRITE[proto.Quality]);
                this.mItemSlot.SetQualityFX(Data.GlobalStringData.ITEM_QUALITY_FX[proto.Quality]);

                mItemSlot.SetSelect(data.isSelect);
                mItemSlot.SetLevel(proto.GetLevelSpriteIndex());

                string count = string.Format("{0}", inst.stack_count);
                this.mItemSlot.SetCount(count);
            }
        }
    }

    /// <summary>
    /// Pooled data for a book row. globalIndex is both the bag lookup key and the list key.
    /// </summary>
    public class PetBookListItemData : Engine.Pool.SimplePool<PetBookListItemData>, Engine.UI.IListItemDataListener, Engine.Pool.IPool<PetBookListItemData>
    {
        public ushort globalIndex;
        public bool isSelect;

        public PetBookListItemData()
        {
        }

        /// <summary>
        /// Unboxes as a ushort, matching globalIndex and the ushort taken by RemoveBook.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return globalIndex == (ushort)userData;
        }

        public PetBookListItemData Reset()
        {
            this.globalIndex = 0;
            this.isSelect = false;
            return this;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<PetBookListItemData>.ToPool(this);
        }
    }

}
