/*
 * UI callback that fills one reward entry by index with an icon, quality strings, and a reward
 * label and value.
 */
namespace Game.GameLogic
{
    public interface IItemGiftUIListener
    {
        void SetItemGiftContent(int rewardIndex, UIAtlas atlas, string icon, string quality, 
            string qualityFX, string rewardText, string rewardValue);
    }
}
