/*
 * Tabbed level dialog with seven GameLevelBasePage pages: drama, team, ancient, VIP, material,
 * couple and daily. Awake sets the page count, runs the base setup, registers the pages, opens the
 * drama page and sets the ancient, VIP and material tabs from SystemParamLogic's open flags. Tab
 * changes go to GameLevelLogic, which fills the pages through the getters.
 */
using UnityEngine;
using Engine;
using Engine.Utility;
using Engine.UI;

namespace Game.UI
{
	public class GameLevelDialog : PageDialog
	{
		private GameLevelBasePage _dramaGameLevelPage;
		private GameLevelBasePage _teamGameLevelPage;
		private GameLevelBasePage _ancientGameLevelPage;
		private GameLevelBasePage _vipGameLevelPage;
		private GameLevelBasePage _materialGameLevelPage;
		private GameLevelBasePage _coupleGameLevelPage;
		private GameLevelBasePage _dailyGameLevelPage;
		private YesterdayAwardPage _yesterdayAwardPage;
		private GameObject _arrows;

		public GameLevelDialog()
		{
		}

		protected override void Awake()
		{
			_arrows = GetChildObject("Arrows");

			// The count is set before base.Awake runs, so it is already in place when the base
			// class initializes.
			SetPageCount(GameLogic.GameLevelLogic.PAGE_COUNT);

			base.Awake();

			_dramaGameLevelPage = AddComponentToChild<GameLevelBasePage>("DarmaGameLevelPage");
			_teamGameLevelPage = AddComponentToChild<GameLevelBasePage>("TeamGameLevelPage");
			_ancientGameLevelPage = AddComponentToChild<GameLevelBasePage>("AncientGameLevelPage");
			_vipGameLevelPage = AddComponentToChild<GameLevelBasePage>("VIPGameLevelPage");
			_materialGameLevelPage = AddComponentToChild<GameLevelBasePage>("MaterialGameLevelPage");
			_coupleGameLevelPage = AddComponentToChild<GameLevelBasePage>("CoupleGameLevelPage");
			_dailyGameLevelPage = AddComponentToChild<GameLevelBasePage>("DailyGameLevelPage");

			// The order of AddPage must match the GameLevelLogic.PAGE_* values, because ShowPage and
			// ShowTabButton address pages by that index.
			AddPage(_dramaGameLevelPage);
			AddPage(_teamGameLevelPage);
			AddPage(_ancientGameLevelPage);
			AddPage(_vipGameLevelPage);
			AddPage(_materialGameLevelPage);
			AddPage(_coupleGameLevelPage);
			AddPage(_dailyGameLevelPage);

			// The drama page is shown first, whichever tabs are visible.
			ShowPage(GameLogic.GameLevelLogic.PAGE_DRAMA);

			// Only these three tabs are switched here; the team, couple and daily tabs keep
			// whatever state the base class gives them.
			ShowTabButton(GameLogic.GameLevelLogic.PAGE_ANCIENT, GameLogic.SystemParamLogic.Instance().IsAncientGameLevelOpen());

			// The VIP tab is shown only when the GameConfig flag is false and SystemParamLogic
			// reports the VIP level open.
			bool showVIPLevel = !GameConfig.REVIEW && GameLogic.SystemParamLogic.Instance().IsVIPGameLevelOpen();
			ShowTabButton(GameLogic.GameLevelLogic.PAGE_VIP, showVIPLevel);
			ShowTabButton(GameLogic.GameLevelLogic.PAGE_MATERIAL, GameLogic.SystemParamLogic.Instance().IsGameLevelMaterialOpen());
		}

		protected override void OnTabBarChange(int page)
		{
			// The page index is passed to the logic, which decides what to load.
			GameLogic.GameLevelLogic.Instance().OnClickGameLevelDialogTab(page);
		}

		public GameLevelBasePage GetDramaGameLevelPage()
		{
			return _dramaGameLevelPage;
		}

		public GameLevelBasePage GetTeamGameLevelPage()
		{
			return _teamGameLevelPage;
		}

		public GameLevelBasePage GetAncientGameLevelPage()
		{
			return _ancientGameLevelPage;
		}

		public GameLevelBasePage GetVIPGameLevelPage()
		{
			return _vipGameLevelPage;
		}

		public GameLevelBasePage GetMaterialGameLevelPage()
		{
			return _materialGameLevelPage;
		}

		public GameLevelBasePage GetCoupleGameLevelPage()
		{
			return _coupleGameLevelPage;
		}

		public GameLevelBasePage GetDailyGameLevelPage()
		{
			return _dailyGameLevelPage;
		}

		public void SetArrowsVisible(bool visible)
		{
			// Checked for null because the Arrows child may not exist in the layout.
			if (null != _arrows)
			{
				_arrows.SetActive(visible);
			}
		}
	}
}
