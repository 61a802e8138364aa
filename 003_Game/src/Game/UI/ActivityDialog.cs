/*
 * Builds a three-page activity dialog: liveness at index 0, activities at index 1 and yesterday's
 * awards at index 2. It opens on the liveness page, and every tab change is handed to
 * ActivityLogic.
 */
using Game.GameLogic;
using Game.Scripts;

namespace Game.UI
{
	public class ActivityDialog  : PageDialog 
	{
		private LivenessPage				_livenessPage;
		private ActivityPage				_activityPage;
		private YesterdayAwardPage          _awardPage;

		public ActivityDialog()
		{
		}
		
		protected override void Awake()
		{
            // The page count of 3 must be set before base.Awake, matching the three pages added below.
            SetPageCount(3);
			base.Awake();
			// A child that is missing gives a null page, which is still added so that the page
			// indices stay fixed.
			_livenessPage = AddComponentToChild<LivenessPage>("LivenessPage");
			_activityPage = AddComponentToChild<ActivityPage>("ActivityPage");
			_awardPage    = AddComponentToChild<YesterdayAwardPage>("YesterdayAwardPage");

			AddPage(_livenessPage);
			AddPage(_activityPage);
			AddPage(_awardPage);

			SetCurSelPage(0);
		}

		protected override void OnTabBarChange(int iLastIndex)
		{
			// The index is passed to ActivityLogic exactly as the tab bar reports it.
			ActivityLogic.Instance().OnTriggerActivityPage(iLastIndex);
		}

		public ActivityPage activityPage
		{
			get { return _activityPage; }
		}

		public LivenessPage livenessPage
		{
			get { return _livenessPage; }
		}

		public YesterdayAwardPage yesterdayAwardPage
		{
			get { return _awardPage; }
		}
	}
}
