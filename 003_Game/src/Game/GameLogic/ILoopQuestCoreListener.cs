/*
 * Two-way contract between loop-quest logic and its panel: the logic pushes rewards and text
 * through setters, and queries the panel through CanUpdateUI, GetQuestType and IsFitQuest.
 */
using Data;
using UnityEngine;

namespace Game.GameLogic
{
    public interface ILoopQuestCoreListener
    {
        void UpdateRule();

        void ClearPage();

        void SetReward(int rewardIndex, UIAtlas atlas, string icon, string count, string quality, string qualityFX);

        void SetQuestFinishCount(string value);

        void SetQuestCondition(string value);

        void SetQuestButtonText(string value);

        void ShowTransferButton(bool value);

        /// <summary>
        /// Lets the logic ask whether UI pushes are currently wanted.
        /// </summary>
        bool CanUpdateUI();

        ushort GetQuestType();

        bool IsFitQuest(QuestTemplate questTemplate);

        /// <summary>
        /// RefreshRedPoint, IsShowRedPoint and PreCheckRedPoint cover the red-dot indicator, and
        /// two of them return their own bool decision.
        /// </summary>
        void RefreshRedPoint();

        bool IsShowRedPoint();

        bool PreCheckRedPoint();
    }
}
