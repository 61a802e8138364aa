/*
 * Tabbed composition dialog with four ItemComposeBasePage tabs: material, book and two suit pages.
 * It also has a toggle whose value is passed to ItemComposeLogic.OnTriggerUseUnBind. Tab order
 * follows the AddPage calls, so tab index 0 is the material page and 3 is the second suit page.
 * Every tab change is reported to ItemComposeLogic.OnTriggerRemakePage with that index. The first
 * tab is shown when Awake finishes.
 */
using Engine;
using Engine.UI;
using UnityEngine;

using Data;
using JsonTable;
using Game.GameLogic;

namespace Game.UI
{
    public class ItemComposeDialog : PageDialog
    {
        ItemComposeBasePage mMatPage;
        ItemComposeBasePage mBookPage;
        ItemComposeBasePage mSuitPage1;
        ItemComposeBasePage mSuitPage2;
        UIToggle mOnlyBindButton;

        protected override void Awake()
        {
            // The page count is set before base.Awake() and equals the four AddPage calls below;
            // keep the two in step when adding or removing a tab.
            SetPageCount(4);

            base.Awake();

            mMatPage = this.AddComponentToChild<ItemComposeBasePage>("MaterialComposePage", true);
            mBookPage = this.AddComponentToChild<ItemComposeBasePage>("BookComposePage", true);
            mSuitPage1 = this.AddComponentToChild<ItemComposeBasePage>("SuitComposePage1", true);
            mSuitPage2 = this.AddComponentToChild<ItemComposeBasePage>("SuitComposePage2", true);

            // The child looked up is "OnlyUnBindButton". Its value is what OnUseUnBind sends to
            // the logic.
            mOnlyBindButton = this.GetChild<UIToggle>("OnlyUnBindButton", true);
            if (mOnlyBindButton != null)
            {
                EventDelegate.Add(mOnlyBindButton.onChange, new EventDelegate.Callback(OnUseUnBind));
            }

            // The order of these calls fixes each tab's index, which OnTabBarChange reports to the
            // logic and ShowPage uses.
            AddPage(mMatPage);
            AddPage(mBookPage);
            AddPage(mSuitPage1);
            AddPage(mSuitPage2);

            ShowPage(0);
        }

        void OnUseUnBind()
        {
            ItemComposeLogic.Instance().OnTriggerUseUnBind(mOnlyBindButton.value);
        }

        public void SelectOnlyBind(bool bSelect)
        {
            if (mOnlyBindButton != null)
            {
                mOnlyBindButton.value = bSelect;
            }
        }

        public ItemComposeBasePage MatPage
        {
            get
            {
                return mMatPage;
            }
        }

        public ItemComposeBasePage BookPage
        {
            get
            {
                return mBookPage;
            }
        }

        /// <summary>
        /// Returns the first suit page, tab index 2.
        /// </summary>
        public ItemComposeBasePage SuitPage
        {
            get
            {
                return mSuitPage1;
            }
        }

        /// <summary>
        /// Returns the second suit page, tab index 3.
        /// </summary>
        public ItemComposeBasePage NeckPage
        {
            get
            {
                return mSuitPage2;
            }
        }

        protected override void OnTabBarChange(int index)
        {
            ItemComposeLogic.Instance().OnTriggerRemakePage(index);
        }
    }
}
