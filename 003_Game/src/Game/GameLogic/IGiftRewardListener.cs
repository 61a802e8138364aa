/*
 * UI callback that fills the reward slot at an index with a template ID, an atlas, an icon and
 * display strings.
 */
namespace Game.GameLogic
{
    public interface IGiftRewardListener
    {
        void UpdateRewardItem(int index, uint itemTemplateID, UIAtlas atlas, string icon, string count, string quality, string qualityFX);
    }
}
