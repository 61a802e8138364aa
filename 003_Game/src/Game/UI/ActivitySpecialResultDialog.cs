/*
 * Shows a single reward item with a receive button. Pressing it goes through the same
 * ActivityGameLevelLogic entry as a reward-rate button, with option index 0 and the dialog's user
 * data. As an IItemGiftIconListener it accepts item content only for index 0 and ignores every
 * other index.
 */
using UnityEngine;

using Engine.UI;

using Game.GameLogic;

namespace Game.UI
{
    public class ActivitySpecialResultDialog : Dialog, IItemGiftIconListener
    {
        /// <summary>
        /// The one slot that shows the reward, filled by SetItemGiftContent and emptied by
        /// ClearItemSlot.
        /// </summary>
        private UIItemSlot _itemReward = null;
        private UIButton _buttonReveice = null;

        protected override void Awake()
        {
            base.Awake();

            _itemReward = AddComponentToChild<UIItemSlot>("RewardItem", true);

            _buttonReveice = GetChild<UIButton>("ReceiveButton", true);
            if(_buttonReveice != null)
            {
                EventDelegate.Add(_buttonReveice.onClick, OnClickReceive);
            }
        }

        /// <summary>
        /// Sends rate option 0. The dialog's user data must be a boxed int, or the cast throws.
        /// </summary>
        private void OnClickReceive()
        {
            ActivityGameLevelLogic.Instance().OnClickRewardRateButton((int)GetUserData(), 0);
        }

        #region IItemGiftIconListener;

        public void ClearItemSlot()
        {
            if(_itemReward != null)
            {
                _itemReward.DeleteItem();
            }
        }

        /// <summary>
        /// Only index 0 is drawn, because the dialog has a single slot. The name and the template
        /// fields are not used here.
        /// </summary>
        public void SetItemGiftContent(int index, UIAtlas atlas, string icon, string itemName, string count, string quality, string fxName, uint itemTemplateID, uint itemNum)
        {
            if(index != 0)
            {
                return;
            }

            if(_itemReward != null)
            {
                _itemReward.SetAtlas(atlas);
                _itemReward.SetIcon(icon);
                _itemReward.SetQuality(quality);
                _itemReward.SetQualityFX(fxName);
                _itemReward.SetCount(count);
            }
        }

        #endregion;
    };
};
