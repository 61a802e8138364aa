/*
 * Sets up a one-page dialog whose only page is a SealPage added to the "SealInfoPage" child and
 * shown at once; other code reaches that page through GetSealPage.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Data;
using Utils;
using Network;

namespace Game.UI
{
    public class SealDialog : PageDialog
    {
        SealPage seal_info_panel_ = null;
       
		public SealDialog ()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            SetPageCount(1);

            seal_info_panel_ = AddComponentToChild<SealPage>("SealInfoPage", true);
            AddPage(seal_info_panel_);

            ShowPage(0);
        }

        #region override PageDialog

        /// <summary>
        /// Empty body; the base tab handling is not called.
        /// </summary>
        protected override void OnTabBarChange(int tabIndex)
        {

        }
        #endregion

        #region 类成员

        public SealPage GetSealPage { get { return seal_info_panel_; } }
        #endregion
    }
}
