/*
 * Three-tab dialog that hosts the god-weapon info, level-up and spell pages. The tab indices are
 * the order in which the pages are added. Tab switches go to GodWeaponLogic, and the logic can
 * enable or disable the level-up and spell tabs.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
	class GodWeaponDialog : PageDialog
	{
		public const int PAGE_COUNT = 3;
		/// <summary>
		/// 神器详情页
		/// </summary>
		public const int INFO_PAGE = 0;
		/// <summary>
		/// 神器升级页
		/// </summary>
		public const int LEVEL_UP_PAGE = 1;
		/// <summary>
		/// 神器精通页
		/// </summary>
		public const int SPELL_PAGE = 2;

		private GodWeaponInfoPage _infoPage;
		private GodWeaponLevelUpPage _levelUpPage;
		private GodWeaponSpellPage _spellPage;

		/// <summary>
		/// Starts true and is exposed through remakePage for outside code; nothing in this class
		/// reads it.
		/// </summary>
		private bool _remakePage = true;
		public bool remakePage
		{
			get { return _remakePage; }
			set { _remakePage = value; }
		}
		protected override void Awake()
		{
			SetPageCount(PAGE_COUNT);
			base.Awake();

			_infoPage = AddComponentToChild<GodWeaponInfoPage>("GodWeapInfoPage");
			_levelUpPage = AddComponentToChild<GodWeaponLevelUpPage>("ItemLevelUpPage");
			_spellPage = AddComponentToChild<GodWeaponSpellPage>("GodWeaponSpellPage");
			// The AddPage order fixes the tab indices: info is 0, level-up is 1 and spell is 2,
			// matching the constants.
			AddPage(_infoPage);
			AddPage(_levelUpPage);
			AddPage(_spellPage);
			ShowPage(INFO_PAGE);
		}

		public GodWeaponInfoPage infoPage
		{
			get { return _infoPage; }
		}

		public GodWeaponLevelUpPage levelUpPage
		{
			get { return _levelUpPage; }
		}

		public GodWeaponSpellPage spellPage
		{
			get { return _spellPage; }
		}

		/// <summary>
		/// The dialog does not rebuild the page itself; it reports the newly selected tab index to
		/// the logic.
		/// </summary>
		protected override void OnTabBarChange(int page)
		{
			GodWeaponLogic.Instance().OnTriggerRemakePage(page);
		}

		public void SetLevelUpPageEnble(bool isEnble)
		{
			EnableTab(LEVEL_UP_PAGE, isEnble);
		}

		public void SetSpellPageEnble(bool isEnble)
		{
			EnableTab(SPELL_PAGE, isEnble);
		}
	}
}
