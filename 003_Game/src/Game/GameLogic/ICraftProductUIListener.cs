/*
 * Display sink for a craft panel: consume items are set by index with an atlas, an icon and
 * preformatted strings, and money and rate are set as text; level defaults to 0.
 */
using UnityEngine;

namespace Game.GameLogic
{
    public interface ICraftProductUIListener
    {
        void SetConsumeItemInfo(int itemIndex, UIAtlas atlas, string icon, string count, string quality, string qualityFX, ushort level = 0);

        void SetConsumeMoney(string money);

        void SetSuccessRate(string money);
    }
}
