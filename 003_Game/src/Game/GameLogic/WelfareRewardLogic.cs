/*
 * Shows one liveness chest, picked by _index, in RewardDialog and sends the request to take its
 * gift. Condition, rewards and whether the gift can be taken all come from LivenessLogic, and the
 * reward list comes from the chest's item gift for the main player's job. The dialog loads lazily,
 * and every open refreshes its content.
 */
using Data;
using Game.UI;

namespace Game.GameLogic
{
    /// <summary>
    /// Popup of one liveness chest: the liveness it needs, its rewards, and a button that takes
    /// the gift once the liveness is reached. The chests are the templates of gift group 10 in
    /// order, as LivenessLogic reads them.
    /// </summary>
    public class WelfareRewardLogic : LogicBase
    {
        /// <summary>
        /// Sent with the chest's condition value in RequestLivenessGift.
        /// </summary>
        private const ushort LIVENESS_GIFT_TYPE = 10;

        private static WelfareRewardLogic s_instance = null;
        public static WelfareRewardLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new WelfareRewardLogic();
            }
            return s_instance;
        }

        private RewardDialog _dialog = null;
        /// <summary>
        /// Chest position handed to LivenessLogic; kept until the next open.
        /// </summary>
        private int _index = 0;

        public void OpenWelfareRewardDialog(int index)
        {
            _index = index;
            if (_dialog == null)
            {
                UIAssets.LoadUIPanel(UIAssets.WELFARE, OnLoadProgress);
                return;
            }
            _dialog.Show();
            // The reused dialog is refreshed on every open.
            UpdateDialog();
        }

        void OnLoadProgress(float progress)
        {
            if (progress < 1f)
            {
                return;
            }
            if (_dialog == null)
            {
                _dialog = UIAssets.CreateDialog<RewardDialog>(UIAssets.WELFARE, "RewardDialog");
                if (_dialog == null)
                {
                    return;
                }
                AddDialog(_dialog);
                _dialog.disposeHandle += OnDisposeDialog;
            }
            _dialog.Show();
            UpdateDialog();
        }

        void OnDisposeDialog()
        {
            _dialog = null;
        }

        void UpdateDialog()
        {
            // A null condition leaves the dialog as it was.
            GiftTemplate condition = LivenessLogic.Instance().GetGainCondition(_index);
            if (_dialog == null || condition == null)
            {
                return;
            }
            _dialog.ClearRewardItem();
            _dialog.SetCondition(string.Format("{0}", condition.GetCondition));
            ItemGiftTemplate giftTemplate = ItemGiftTemplateData.Instance().GetItemGiftTemplate(condition.GiftID, World.AoI.MainPlayer.Instance().GetJob());
            if (giftTemplate != null)
            {
                GiftLogic.GetItemGiftContent(giftTemplate, _dialog);
            }
            bool canGain = LivenessLogic.Instance().CanGainGiftReward(_index);
            // canGain sets both the button's visible flag and which text it gets.
            _dialog.SetGainButtonVisible(canGain, canGain ? GlobalStringData.VIP_GAIN_GIFT : GlobalStringData.VIP_GAIN_GIFT_COMPLETE);
        }

        public void OnGainGiftButton()
        {
            GiftTemplate condition = LivenessLogic.Instance().GetGainCondition(_index);
            if (condition == null)
            {
                return;
            }
            // The client check runs only when DebugLogic's pre-check is on; otherwise the server
            // decides.
            if (DebugLogic.Instance().GetClientPreCheck() && !LivenessLogic.Instance().CanGainGiftReward(_index))
            {
                return;
            }
            // The chest's condition value identifies which gift is asked for.
            WelfareLogic.Instance().RequestLivenessGift(condition.GetCondition, LIVENESS_GIFT_TYPE);
        }

        public void CloseWelfareRewardDialog()
        {
            if (_dialog != null)
            {
                _dialog.Close();
            }
        }
    }
}
