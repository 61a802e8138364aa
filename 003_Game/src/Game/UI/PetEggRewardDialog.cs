/*
 * Runs the pet egg reward screen: a list of won rewards plus one floating item that flies into
 * each reward's row. PetEggRewardLogic drives it by adding rewards and calling PlayTweenOfMoveItem
 * for each one. When the floating item's scale tween ends, the dialog hides the item and calls
 * OnOneRewardTweenFinish. The again, close and cost controls start hidden and are shown only
 * through SetVisibleOfButtonConsume. List rows and the floating item are both PetEggRewardItem
 * views filled from pooled PetEggRewardItemData, whose index keys the row.
 */
namespace Game.UI
{
    using Engine.UI;
    using Engine.Utility;
    using Game.GameLogic;
    using UnityEngine;

    public class PetEggRewardDialog : Dialog
    {
        private TweenPosition m_MoveItemPosition;
        private TweenScale m_MoveItemScale;
        private PetEggRewardItem m_MoveItem;
        private UIButton m_AgainButton;
        private UIMoneyCtrl m_Consume;
        private UIButton m_CloseButton;
        private UIListCtrl m_RewardList;
        private UIButton m_EndPlayButton;

        public PetEggRewardDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            // The scale tween, the position tween and the item view all sit on the same
            // MoveContainer/MoveItem object, so one fly-in moves and scales the view that shows
            // the reward.
            m_MoveItemScale = GetChild<TweenScale>("MoveContainer/MoveItem", true);
            m_MoveItemPosition = GetChild<TweenPosition>("MoveContainer/MoveItem", true);
            m_MoveItem = AddComponentToChild<PetEggRewardItem>("MoveContainer/MoveItem", true);
            m_AgainButton = GetChild<UIButton>("AgainButton", true);
            m_CloseButton = GetChild<UIButton>("Close", true);
            m_Consume = AddComponentToChild<UIMoneyCtrl>("Consume", true);
            m_RewardList = AddComponentToChild<UIListCtrl>("SubPanel/Grid", true);
            GameObject itemTempl = GetChildObject("SubPanel/Grid/ListItem", true);
            if (m_RewardList != null)
            {
                // The listener builds rows from the ListItem template under the grid, pairing
                // PetEggRewardItem views with PetEggRewardItemData.
                m_RewardList.SetListener(new ListCtrlListener<PetEggRewardItem, PetEggRewardItemData>(itemTempl, m_RewardList.gameObject));
            }

            // Close, again and cost start hidden, and only a later SetVisibleOfButtonConsume(true)
            // shows them.
            SetVisibleOfButtonConsume(false);

            m_EndPlayButton = GetChild<UIButton>("EndPlayButton", false);
            if (m_EndPlayButton != null)
            {
                EventDelegate.Add(m_EndPlayButton.onClick, OnClickEndPlayButton);
            }
            if (m_AgainButton != null)
            {
                EventDelegate.Add(m_AgainButton.onClick, OnClickAgainButton);
            }
            if (m_MoveItemScale != null)
            {
                // Completion of a fly-in is taken from the scale tween only, because the position
                // tween has no finish handler.
                EventDelegate.Add(m_MoveItemScale.onFinished, OnRewardAnimFinshed);
            }
        }

        private void OnClickAgainButton()
        {
            Game.GameLogic.PetEggRewardLogic.Instance().OnClickAgainButton();
        }

        private void OnClickEndPlayButton()
        {
            Game.GameLogic.PetEggRewardLogic.Instance().OnClickRewardEndPlay();
        }

        private void OnRewardAnimFinshed()
        {
            if (m_MoveItem != null)
            {
                // The floating item is hidden before the logic is notified. If the logic at once
                // starts the next fly-in, PlayTweenOfMoveItem shows it again without a hide
                // undoing that.
                m_MoveItem.isVisible = false;
            }
            Game.GameLogic.PetEggRewardLogic.Instance().OnOneRewardTweenFinish();
        }
        
        public void AddReward(PetEggRewardItemData data)
        {
            if (m_RewardList != null)
            {
                // The reward's index is passed as the row's user data, which
                // PetEggRewardItemData.IsUserDataEqual compares against.
                m_RewardList.AddItem(data, data.index, true);
            }
        }

        public void RemoveReward(int index)
        {
            if (m_RewardList != null)
            {
                m_RewardList.RemoveItem(index);
            }
        }

        public void RemoveAllReward()
        {
            if(m_RewardList != null)
            {
                m_RewardList.RemoveAllItem();
            }
        }
        
        public void SetConsume(string icon, string text)
        {
            if (m_Consume != null)
            {
                m_Consume.SetAnyConsume(icon, text);
            }
        }

        /// <summary>
        /// Starts one fly-in: it fills the floating item from data, rewinds both tweens, aims the
        /// position tween at the row for data.index and plays both forward. When any of the three
        /// parts is missing nothing is played, so no finish event follows for this reward.
        /// </summary>
        public void PlayTweenOfMoveItem(PetEggRewardItemData data)
        {
            if (m_MoveItem != null && m_MoveItemPosition != null && m_MoveItemScale != null)
            {
                m_MoveItem.isVisible = true;
                m_MoveItem.Assign(data);
                // Rewinding makes each reward start from the tweens' start values rather than from
                // where the previous fly-in ended.
                m_MoveItemPosition.ResetToBeginning();
                m_MoveItemScale.ResetToBeginning();
                // The target is set after the rewind. If there is no row for this index yet, the
                // item flies to Vector3.zero.
                m_MoveItemPosition.to = GetMoveItemEndPosition(data.index);
                m_MoveItemPosition.PlayForward();
                m_MoveItemScale.PlayForward();
            }
        }

        /// <summary>
        /// Returns the localPosition of the row at index, which is in the row's parent space and is
        /// used as-is as the tween target. It returns Vector3.zero when the list or the row is
        /// missing.
        /// </summary>
        private Vector3 GetMoveItemEndPosition(int index)
        {
            if (m_RewardList != null)
            {
                UIListItem item = m_RewardList.GetItem(index);
                if (item != null)
                {
                    return item.transform.localPosition;
                }
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Shows or hides close, again and cost together, so none of them can be shown apart from
        /// the others.
        /// </summary>
        public void SetVisibleOfButtonConsume(bool visible)
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.isVisible = visible;
            }
            if (m_AgainButton != null)
            {
                m_AgainButton.isVisible = visible;
            }
            if (m_Consume != null)
            {
                m_Consume.isVisible = visible;
            }
        }
    }

    /// <summary>
    /// One reward view, used both as a list row and as the floating fly-in item. A reward appears
    /// either in the pet slot or in the item slot with its name label, never in both.
    /// </summary>
    public class PetEggRewardItem : UIListItem, IListItemListener<PetEggRewardItemData>
    {
        private UILabel m_ItemName;
        private UIItemSlot m_PetItem;
        private UIItemSlot m_Item;
        private TweenAlpha m_TweenAlpha;

        public PetEggRewardItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            m_ItemName = GetChild<UILabel>("ItemContainer/Name", true);
            m_PetItem = AddComponentToChild<UIItemSlot>("PetContainer", true);
            m_Item = AddComponentToChild<UIItemSlot>("ItemContainer", true);
            m_TweenAlpha = GetComponent<TweenAlpha>();
        }

        public void Assign(PetEggRewardItemData data)
        {
            // Stores the index as user data so the owning list can match this row against
            // PetEggRewardItemData keys.
            SetUserData(data.index);
            SetPetVisible(data.isPet);
            if (data.isPet)
            {
                SetPetIcon(data.icon, data.name, data.quality);
            }
            else
            {
                // Only non-pet rewards use the atlas and the count. The count is printed as plain
                // decimal, so 5 shows as "5".
                SetItem(data.atlas, data.icon, data.name, data.quality, string.Format("{0}", data.count));
            }
            // The fade-in replays on every Assign, including when an existing row is refreshed.
            PlayTweenAlpha();
        }

        private void PlayTweenAlpha()
        {
            if (m_TweenAlpha != null)
            {
                // Rewinding first lets the fade restart from its start alpha when the same view is
                // reused.
                m_TweenAlpha.ResetToBeginning();
                m_TweenAlpha.PlayForward();
            }
        }

        private void SetPetVisible(bool isPet)
        {
            if (m_PetItem != null)
            {
                m_PetItem.isVisible = isPet;
            }
            if (m_Item != null)
            {
                m_Item.isVisible = !isPet;
            }
        }

        private void SetPetIcon(string icon, string name, string quality)
        {
            if (m_PetItem != null)
            {
                m_PetItem.SetIcon(icon);
                m_PetItem.SetCount(name);
                m_PetItem.SetQuality(quality);
            }
        }

        private void SetItem(UIAtlas atlas, string icon, string name, string quality, string count)
        {
            if (m_Item != null)
            {
                m_Item.SetAtlas(atlas);
                m_Item.SetIcon(icon);
                m_Item.SetQuality(quality);
                m_Item.SetCount(count);
            }
            if (m_ItemName != null)
            {
                m_ItemName.text = name;
            }
        }
    }

    /// <summary>
    /// Pooled data for one reward. Reset restores the defaults on an instance and returns it for
    /// chaining, and ToPool hands the instance back to the pool.
    /// </summary>
    public class PetEggRewardItemData : Engine.Pool.SimplePool<PetEggRewardItemData>, IListItemDataListener
    {
        public int index;
        public bool isPet;  // true 宠物物品，false 道具物品
        public string icon;
        public string name;
        public int count;
        public string quality;
        public UIAtlas atlas;

        public PetEggRewardItemData()
        {
        }

        public PetEggRewardItemData Reset()
        {
            index = -1;
            isPet = false;
            icon = string.Empty;
            name = string.Empty;
            count = 0;
            quality = string.Empty;
            // The atlas defaults to the shared item atlas, so callers need to set it only for
            // icons kept in another atlas.
            atlas = UIAssets.GetItemAtlas();
            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // Unboxes userData as int, so the list must be searched with an int key. A boxed value
            // of another type throws InvalidCastException.
            return index == (int)userData;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<PetEggRewardItemData>.ToPool(this);
        }
    }
}
