/*
 * Tabbed pet screen holding seven pages. Awake attaches each page component to its named child,
 * registers the pages in a fixed order, opens the first one and shows or hides the egg tab
 * according to a system parameter. Properties hand the pages to outside code. A tab change is
 * reported to PetRemakeLogic by index, so the logic and this registration order must agree.
 */
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
	public class PetRemakeDialog : PageDialog
	{
		/// <summary>
		/// 宠物信息
		/// </summary>
		private PetInfoPage m_PetInfoPage;

        /// <summary>
        /// 宠蛋
        /// </summary>
		private PetEggPage m_PetEggPage;
		
		/// <summary>
		/// 高阶重生
		/// </summary>
		private PetReincarnatePage m_PetReincarnatePage;

		/// <summary>
		/// 资质培养
		/// </summary>
		private PetStarPage m_PetStarPage;

		/// <summary>
		/// 强化宠物
		/// </summary>
		private PetSoulPage m_PetSoulPage;

		/// <summary>
		/// 宠物技能
		/// </summary>
		private PetSkillPage m_PetSkillPage;
		/// <summary>
		/// 分解
		/// </summary>
		private PetResolvePage m_PetResolvePage;

		protected override void Awake()
		{
            // 设置Tab页数量
            SetPageCount(7);
			base.Awake();

            m_PetInfoPage = AddComponentToChild<PetInfoPage>("PetInfoPage", true);
            m_PetEggPage = AddComponentToChild<PetEggPage>("PetEggPage", true);
            m_PetReincarnatePage = AddComponentToChild<PetReincarnatePage>("PetReincarnatePage", true);
            m_PetStarPage = AddComponentToChild<PetStarPage>("PetStarPage", true);
            m_PetSoulPage = AddComponentToChild<PetSoulPage>("PetSoulPage", true);
            m_PetSkillPage = AddComponentToChild<PetSkillPage>("PetSkillPage", true);
            m_PetResolvePage = AddComponentToChild<PetResolvePage>("PetResolvePage", true);
            // The registration order fixes each page's position: info 0, egg 1, reincarnate 2,
            // star 3, soul 4, skill 5, resolve 6. The count of seven set before base.Awake matches
            // these calls.
            AddPage(m_PetInfoPage);
            AddPage(m_PetEggPage);
            AddPage(m_PetReincarnatePage);
            AddPage(m_PetStarPage);
            AddPage(m_PetSoulPage);
            AddPage(m_PetSkillPage);
            AddPage(m_PetResolvePage);
            // Opens the info page first; the egg tab toggled next is position 1.
            ShowPage(0);
            //初始化宠蛋按钮的开启关闭状态
            ShowTabButton(1, SystemParamLogic.Instance().IsPetEggOpen());
        }

        #region 获得各个Page的引用
        /// <summary>
        /// 获得宠物信息PageView的引用
        /// </summary>
        public PetInfoPage Page_Info
        {
            get { return m_PetInfoPage; }
        }
        /// <summary>
        /// 获得宠蛋PageView的引用
        /// </summary>
        public PetEggPage Page_Egg
        {
            get { return m_PetEggPage; }
        }

        /// <summary>
        /// 获得高阶重生PageView的引用
        /// </summary>
        public PetReincarnatePage Page_Reincarnate
        {
            get { return m_PetReincarnatePage; }
        }

        /// <summary>
        /// 获得资质培养PageView的引用
        /// </summary>
        public PetStarPage Page_Star
        {
            get { return m_PetStarPage; }
        }
        /// <summary>
        /// 获得强化技能的引用
        /// </summary>
        public PetSkillPage Page_Skill
        {
            get { return m_PetSkillPage; }
        }

        /// <summary>
        /// 分解
        /// </summary>
        public PetResolvePage Page_Resolve
        {
            get { return m_PetResolvePage; }
        }
        /// <summary>
        /// 强化宠物
        /// </summary>
        public PetSoulPage Page_Soul
        {
            get { return m_PetSoulPage; }
        }
        #endregion
        
        protected override void OnTabBarChange(int index)
        {
            // The tab index is passed on unchanged, and the logic maps it to a page; for example,
            // 2 means reincarnation given the order above.
            PetRemakeLogic.Instance().OnTriggerRemakePage(index);
        }
	}
}
