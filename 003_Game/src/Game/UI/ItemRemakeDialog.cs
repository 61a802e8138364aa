/*
 * Builds an eight-page item upgrade window. Awake sizes the dialog, attaches a page component to
 * each named child and registers them with AddPage, so their tab indices run 0 to 7 in that order.
 * It then opens page 0 and shows or hides tab 6 according to a system parameter. The read-only
 * properties hand the page components to outside code, and each tab change is passed with its
 * index to the ItemRemakeLogic singleton.
 */
using UnityEngine;

namespace Game.UI
{
    /// <summary>
    /// Tabbed upgrade window with eight pages; tab indices follow the order pages are added in
    /// Awake, and the orange remake tab is index 6.
    /// </summary>
    public class ItemRemakeDialog : PageDialog
    {
        private ItemStrengthenPage mStrengthenPage;
        private ItemLevelUpPage mLevelUpPage;
        private GemMountPage mGemMountPage;
        private GemComposePage mGemComposePage;
        private ItemImprovePage mImprovePage;
        private LegencyRemakePage mLegencyRemakePage;
        /// <summary>
        /// The orange remake page reuses the ItemLevelUpPage type, but it is a separate instance
        /// bound to the "OrangeRemakePage" child, not the one held in mLevelUpPage.
        /// </summary>
        private ItemLevelUpPage mOrangeRemakePage;
        private AttachStarPage mAttachStarPage;


        public ItemRemakeDialog()
        {

        }

        protected override void Awake()
        {
            // The page count is set before base.Awake so the base dialog is sized for eight pages
            // when it initialises.
            SetPageCount(8);
            base.Awake();

            mStrengthenPage = this.AddComponentToChild<ItemStrengthenPage>("ItemStrengthPage", true);
            mLevelUpPage = this.AddComponentToChild<ItemLevelUpPage>("ItemLevelUpPage", true);
            mGemMountPage = this.AddComponentToChild<GemMountPage>("GemMountPage", true);
            mGemComposePage = this.AddComponentToChild<GemComposePage>("GemComposePage", true);
            mImprovePage = this.AddComponentToChild<ItemImprovePage>("ItemImprovePage", true);
            mLegencyRemakePage = this.AddComponentToChild<LegencyRemakePage>("LegencyRemakePage", true);
            mOrangeRemakePage = this.AddComponentToChild<ItemLevelUpPage>("OrangeRemakePage", true);
            mAttachStarPage = this.AddComponentToChild<AttachStarPage>("AttachStarPage", true);

            // The order of these AddPage calls fixes each page's tab index: strengthen is 0 and
            // attach star is 7. Reordering them shifts the indices sent to OnTabBarChange and the
            // hard-coded 6 in ShowTabButton.
            AddPage(mStrengthenPage);
            AddPage(mLevelUpPage);
            AddPage(mGemMountPage);
            AddPage(mGemComposePage);
            AddPage(mImprovePage);
            AddPage(mLegencyRemakePage);
            AddPage(mOrangeRemakePage);
            AddPage(mAttachStarPage);

            ShowPage(0);

            // Tab 6 is shown only when IsOrangeRemakeOpen returns true, and this is checked only
            // once, when Awake runs.
            ShowTabButton(6, GameLogic.SystemParamLogic.Instance().IsOrangeRemakeOpen());
        }

        public ItemStrengthenPage StrengthenPage
        {
            get
            {
                return mStrengthenPage;
            }
        }

        public ItemLevelUpPage LevelUpPage
        {
            get
            {
                return mLevelUpPage;
            }
        }

        public GemMountPage GemMountPage
        {
            get
            {
                return mGemMountPage;
            }
        }

        public GemComposePage GemComposePage
        {
            get
            {
                return mGemComposePage;
            }
        }

        public LegencyRemakePage LegencyRemakePage
        {
            get
            {
                return mLegencyRemakePage;
            }
        }

        public ItemImprovePage ItemImprovePage
        {
            get
            {
                return mImprovePage;
            }
        }

        public ItemLevelUpPage OrangeRemakePage
        {
            get
            {
                return mOrangeRemakePage;
            }
        }

        public AttachStarPage AttachStarPage
        {
            get
            {
                return mAttachStarPage;
            }
        }

        /// <summary>
        /// The tab index is forwarded unchanged, so ItemRemakeLogic must use the same 0 to 7 order
        /// as the AddPage calls in Awake.
        /// </summary>
        protected override void OnTabBarChange(int itemIndex)
        {
            GameLogic.ItemRemakeLogic.Instance().OnTriggerRemakePage(itemIndex);
        }
    }
}
