/*
 * One reward slot in the treasure-hunt dialog. It shows an item with an optional cover and reports
 * clicks to TreasureHuntLogic, using the slot index that the dialog stored as user data.
 */
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class TreasureHuntRewardItem : UIComponent
    {
        private UIItemSlot _rewardItem = null;  //宝藏物品
        private UISprite _cover = null;         //宝藏覆盖层，挖掘到不同的物品时显示不同的背景

        protected override void Awake()
        {
            base.Awake();

            _rewardItem = AddComponentToChild<UIItemSlot>("ItemSlot", true);
            _cover = GetChild<UISprite>("Cover", true);
            // The item slot is used without a null check, so the ItemSlot child must exist.
            EventDelegate.Add(_rewardItem.onClick, OnClickRewards);
        }

        public void RestartQualityFX()
        {
            if (null != _rewardItem)
            {
                _rewardItem.RestartQualityFX();
            }
        }

        private void OnClickRewards()
        {
            // The dialog stores a boxed int through SetUserData(i), so this cast matches; Reward1
            // reports 0.
            int index = (int)(GetUserData());
            TreasureHuntLogic.Instance().OnTriggerTreasureReward(index);
        }

        public void ShowCover(bool show)
        {
            if (null != _cover)
            {
                _cover.isVisible = show;
            }
        }

        public void Clear()
        {
            if (null != _rewardItem)
            {
                _rewardItem.DeleteItem();
            }
            ShowCover(false);
        }

        //设置宝藏信息
        public void SetItemInfo(UIAtlas atlas, string iconName, string color, string count, string quality)
        {
            if (null != _rewardItem)
            {
                _rewardItem.SetAtlas(atlas);
                _rewardItem.SetIcon(iconName);
                // color goes to SetQuality and quality goes to SetQualityFX, matching the argument
                // order used by the dialog's SetRewardItem.
                _rewardItem.SetQuality(color);
                _rewardItem.SetCount(count);
                _rewardItem.SetQualityFX(quality);
            }
        }
    }
}
