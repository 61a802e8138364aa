/*
 * UI callback that fills one reward entry by index with icon data, name and count text, quality
 * strings, the item template ID and a uint commonParam.
 */
using Game.UI;
using UnityEngine;

namespace Game.GameLogic
{
    public interface IItemGiftIconListener
    {
        void SetItemGiftContent(int rewardIndex, UIAtlas atlas, string icon, string name, string count, 
            string quality, string qualityFX, uint itemTemplateID, uint commonParam);
    }
}
