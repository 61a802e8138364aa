/*
 * A three-tab dialog holding the equip, hunt and compose fate pages. Awake declares the page count
 * before the base setup, adds the pages in order so tab 0 is equip, 1 is hunt and 2 is compose,
 * and opens tab 0. Tab changes are passed to FateLogic by index.
 */
using Data;
using Engine;
using Engine.UI;

namespace Game.UI
{
    public class FateDialog : PageDialog
    {
        FateEquipPage equip_page;
        FateHuntPage hunt_page;
        FateComposePage compose_page;

        protected override void Awake()
        {
            SetPageCount(3);
            base.Awake();

            equip_page = AddComponentToChild<FateEquipPage>("FateEquipPage");
            hunt_page = AddComponentToChild<FateHuntPage>("FateHuntPage");
            compose_page = AddComponentToChild<FateComposePage>("FateComposePage");

            // The order of these calls sets each page's tab index, which FateLogic receives
            // through OnTabBarChange.
            AddPage(equip_page);
            AddPage(hunt_page);
            AddPage(compose_page);

            this.ShowPage(0);

        }

        /// <summary>
        /// Read-only access to the pages for the logic code; each returns null if its child object
        /// was not found in Awake.
        /// </summary>
        public FateEquipPage equip { get { return equip_page; } }
        public FateHuntPage hunt { get { return hunt_page; } }
        public FateComposePage compose { get { return compose_page; } }

        protected override void OnTabBarChange(int nIndex)
        {
            // Only the new tab index is forwarded; FateLogic refills the chosen page.
            Game.GameLogic.FateLogic.Instance().OnTriggerRemakePage(nIndex);
        }
    }
}
