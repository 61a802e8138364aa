/*
 * Single-page dialog hosting a BossPage: it declares one page before the PageDialog base sets up,
 * shows page 0, and forwards tab changes to BossLogic.
 */
using UnityEngine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class BossDialog : PageDialog
    {
        private BossPage m_bossPage = null;

        public BossDialog() : base()
        {
        }

        protected override void Awake()
        {
            // Called before base.Awake so the base class sets up exactly one page.
            this.SetPageCount(1);
            base.Awake();

            m_bossPage = AddComponentToChild<BossPage>("BossPage", true);

            ShowPage(0);
        }

	    protected override void OnTabBarChange(int iIndex)
	    {
            BossLogic.Instance().OnTriggerBossPage(iIndex);
	    }

        public BossPage bossPage
        {
            get
            {
                return m_bossPage;
            }
        }
    }
}
