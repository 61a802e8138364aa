/*
 * Battlefield result dialog showing a result sprite, team and own scores, three reward-rate
 * choices and up to four item rewards. Awake fills parallel lists by child-name suffix, with
 * 1-based names and 0-based list indexes. Contents are then set by index, and a rate button click
 * sends its list position to BattleFieldLogic. Clear empties the reward slots.
 */
using System.Collections.Generic;
using Engine.UI;

namespace Game.UI
{
	public class BattleFieldResultDialog : Dialog, Game.GameLogic.IItemGiftUIListener
    {
        private UISprite            sprResult;
        private UILabel             labBlueScore;
        private UILabel             labRedScore;
        private UILabel             labScore;
        /// <summary>
        /// Each list holds only the children that were found, so an index means the position among
        /// found children, not the name suffix.
        /// </summary>
        private List<UIButton>      rewardRateButtons;
        private List<UIMoneyCtrl> rateConsumes;
        private List<UIItemSlot>    itemsRewards;
        private List<UILabel>       itemRewardTexts;
        private List<UILabel>       itemRewardValues;
        private List<UILabel>       itemRewardRateTexts;

		public BattleFieldResultDialog():base()
		{
		}


		override protected void Awake()
		{
			base.Awake();


            sprResult = GetChild<UISprite>("Result", true);
            labBlueScore = GetChild<UILabel>("BlueScore", true);
            labRedScore = GetChild<UILabel>("RedScore", true);
            labScore = GetChild<UILabel>("Score", true);

            rewardRateButtons = new List<UIButton>();
            rateConsumes = new List<UIMoneyCtrl>();
            itemRewardRateTexts = new List<UILabel>();
            // Example: for i = 1 the loop looks up RewardRate2, RateConsume2 and RewardRateText2.
            for (int i = 0; i < 3; ++i)
            {
                UIButton btn = GetChild<UIButton>("RewardRate" + (i + 1), true);
                if(btn != null)
                {
                    rewardRateButtons.Add(btn);
                    EventDelegate.Add(btn.onClick, OnTriggerRewardRateButton);
                }

                UIMoneyCtrl ct = AddComponentToChild<UIMoneyCtrl>("RateConsume" + (i + 1), true);
                if (ct != null)
                {
                    rateConsumes.Add(ct);
                }

                UILabel lab = GetChild<UILabel>("RewardRateText" + (i + 1), true);
                if (lab != null)
                {
                    itemRewardRateTexts.Add(lab);
                }
            }

            itemsRewards = new List<UIItemSlot>();
            itemRewardTexts = new List<UILabel>();
            itemRewardValues = new List<UILabel>();
            // Each pass looks up RewardTextN, RewardValueN and RewardIconN for N = i + 1, which
            // gives at most four reward slots.
            for (int i = 0; i < 4; ++i)
            {
                UILabel lab = GetChild<UILabel>("RewardText" + (i + 1), true);
                if(lab != null)
                {                    
                    itemRewardTexts.Add(lab);
                }                
                lab = GetChild<UILabel>("RewardValue" + (i + 1), true);
                if (lab != null)
                {
                    itemRewardValues.Add(lab);
                }

                UIItemSlot slot = AddComponentToChild<UIItemSlot>("RewardIcon" + (i + 1), false);
                if(slot != null)
                {
                    itemsRewards.Add(slot);
                }
            }
		}


        /// <summary>
        /// Blanks every reward label and empties every item slot; the rate texts and consume
        /// controls keep their contents.
        /// </summary>
        public void RemoveAllReward()
        {
            if (itemRewardTexts != null)
            {
                foreach (UILabel lab in itemRewardTexts)
                {
                    lab.text = string.Empty;
                }
            }
            if (itemRewardValues != null)
            {
                foreach (UILabel lab in itemRewardValues)
                {
                    lab.text = string.Empty;
                }
            }

            if(itemsRewards != null)
            {
                foreach(UIItemSlot slot in itemsRewards)
                {
                    slot.DeleteItem();
                }
            }
        }
        /// <summary>
        /// Fills reward slot index: s1 goes to the name label, s2 to the value label, and the slot
        /// gets its atlas, icon, quality and quality effect. An index at or past a list's count
        /// skips that part.
        /// </summary>
        public void SetItemGiftContent(int index, UIAtlas atlas, string icon, string quality,
            string qualityFX, string s1, string s2)
        {
            UILabel lab = GetItemRewardText(index);
            if (lab != null)
            {
                lab.text = s1;
            }

            lab = GetItemRewardValue(index);
            if(lab != null)
            {
                lab.text = s2;
            }

            UIItemSlot slot = GetItemReward(index);
            if (slot != null)
            {
                slot.SetAtlas(atlas);
                slot.SetIcon(icon);
                slot.SetQuality(quality);
                slot.SetQualityFX(qualityFX);
            }
        }
        /// <summary>
        /// Unlike the other setters, this one logs a missing label as an error before returning.
        /// </summary>
        public void SetRewardRateText(int index , string str)
        {
            UILabel lab = GetItemRewardRateText(index);
            if(lab == null)
            {
                Module.Log.Error("BattleFieldResultDialog.SetRewardRateText nul");
                return;
            }
            lab.text = str;
        }
        /// <summary>
        /// Returns null for a negative index or one at or past the count; for example, index 4 with
        /// four slots gives null.
        /// </summary>
        private UIItemSlot GetItemReward(int index)
        {
            if (itemsRewards == null)
                return null;
            if (index < 0 || index >= itemsRewards.Count)
                return null;

            return itemsRewards[index];
        }
        private UILabel GetItemRewardText(int index)
        {
            if (itemRewardTexts == null)
                return null;

            if (index >= itemRewardTexts.Count)
                return null;
            return itemRewardTexts[index];
        }
        private UILabel GetItemRewardValue(int index)
        {
            if (itemRewardRateTexts == null)
                return null;

            if (index >= itemRewardValues.Count)
                return null;
            return itemRewardValues[index];
        }
        private UILabel GetItemRewardRateText(int index)
        {
            if (itemRewardRateTexts == null)
                return null;

            if (index >= itemRewardRateTexts.Count)
                return null;
            return itemRewardRateTexts[index];
        }
        /// <summary>
        /// UIButton.current is the button whose onClick is firing. Its position in
        /// rewardRateButtons is the index passed on; for example, the second found button gives 1.
        /// </summary>
        private void OnTriggerRewardRateButton()
        {
            UIButton btn = UIButton.current;
            if (btn == null)
                return;

            int index = rewardRateButtons.IndexOf(btn);
            if (index == -1)
                return;

            Game.GameLogic.BattleFieldLogic.Instance().OnTriggerRewardButton(index);
        }


        /// <summary>
        /// str is a sprite name for the result sprite, not display text.
        /// </summary>
        public void SetResult(string str)
        {
            if(sprResult != null)
            {
                sprResult.spriteName = str;
            }
        }
        public void SetBlueScore(string content)
        {
            if (labBlueScore != null)
            {
                labBlueScore.text = content;
            }
        }
        public void SetRedScore(string content)
        {
            if (labRedScore != null)
            {
                labRedScore.text = content;
            }
        }
        public void SetScore(string content)
        {
            if (labScore != null)
            {
                labScore.text = content;
            }
        }
        /// <summary>
        /// Sets the cost shown for rate choice index; an index past the found controls is ignored.
        /// </summary>
        public void SetConsume(int index, string costIcon, string costValue)
        {
            UIMoneyCtrl moneyCtrl = GetRateConsume(index);
            if (moneyCtrl == null)
                return;

            moneyCtrl.SetAnyConsume(costIcon, costValue);
        }
        private UIMoneyCtrl GetRateConsume(int index)
        {
            if (rateConsumes == null)
                return null;

            if (index >= rateConsumes.Count)
                return null;

            return rateConsumes[index];
        }

        /// <summary>
        /// Base dialog clear first, then the reward slots are emptied through RemoveAllReward.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            RemoveAllReward();
        }
	}

}
