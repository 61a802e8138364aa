/*
 * Shows a social profile panel. It displays social level, an exp bar, profit, days passed, a quit
 * countdown and member details. Its buttons cover daily reward, transfer, rank, game level, quit
 * and immediate quit. Awake binds the widgets and wires each button to a handler that forwards to
 * the ISocialProfileUIListener given through SetListener, so clicks do nothing until a listener is
 * set. The public setters only change text, bar value, visibility and countdown state.
 * ClearMemberInfo resets all member fields through those setters.
 */
using Engine.UI;
using Game.GameLogic;
using UnityEngine;

namespace Game.UI
{
    public class SocialProfileDialog : Dialog, ISocialTargetUIListener
    {
        private UIButton _dailyReward = null;
        private UIButton _transfer = null;
        private UIButton _rank = null;
        private UIButton _gameLevel = null;
        private UIButton _quit = null;
        /// <summary>
        /// Label inside the quit button, so SetQuitButtonText changes the caption without touching
        /// the click handler.
        /// </summary>
        private UILabel _quitTitle = null;
        private UIButton _quitImmediate = null;
        private UILabel _passDay = null;

        private UILabel _socialLevel = null;
        private UIProgressBar _levelBar = null;        
        private UILabel _socialLevelNum = null;
        private UILabel _socialProfit = null;
        /// <summary>
        /// Countdown on the QuitCD child; ShowQuitImmediate shows and hides it together with the
        /// immediate-quit button.
        /// </summary>
        private UIDigitCountDown _quitCD = null;

        protected UILabel _memberName = null;
        protected UILabel _memberLevel = null;
        protected UILabel _memberGuild = null;
        protected UILabel _memberJob = null;
        protected UILabel _memberCombatValue = null;
        protected UILabel _memberFactionType = null;
        protected UILabel _memberFaction = null;

        /// <summary>
        /// Receives every button action. It stays null until SetListener runs, and each click
        /// handler checks it before calling.
        /// </summary>
        private ISocialProfileUIListener _listener = null;

        protected override void Awake()
        {
            base.Awake();

            _dailyReward = GetChild<UIButton>("DailyReward");
            _transfer = GetChild<UIButton>("TransferButton");
            _rank = GetChild<UIButton>("RankButton", false);
            _gameLevel = GetChild<UIButton>("GameLevelButton", false);
            _quit = GetChild<UIButton>("QuitButton", false);
            _quitTitle = GetChild<UILabel>("QuitButton/Label");
            _quitImmediate = GetChild<UIButton>("QuitImmediate");

            _passDay = GetChild<UILabel>("PassDay");

            _socialLevel = GetChild<UILabel>("SocialLevel");
            _levelBar = GetChild<UIProgressBar>("SocialLevelBar");
            _socialLevelNum = GetChild<UILabel>("SocialExp");
            _socialProfit = GetChild<UILabel>("SocialProfit");
            _quitCD = AddComponentToChild<UIDigitCountDown>("QuitCD");

            _memberName = GetChild<UILabel>("MemberName", false);
            _memberLevel = GetChild<UILabel>("MemberLevel", false);
            _memberGuild = GetChild<UILabel>("MemberGuild", false);
            _memberJob = GetChild<UILabel>("MemberJob", false);
            _memberFactionType = GetChild<UILabel>("MemberFactionType", false);
            _memberCombatValue = GetChild<UILabel>("MemberCombatValue", false);

            if(_dailyReward != null) EventDelegate.Add(_dailyReward.onClick, OnClickDailyReward);
            if (_transfer != null) EventDelegate.Add(_transfer.onClick, OnClickTransfer);
            if (_rank != null) EventDelegate.Add(_rank.onClick, OnClickRank);                  
            if (_gameLevel != null) EventDelegate.Add(_gameLevel.onClick, OnClickGameLevel);
            if (_quit != null) EventDelegate.Add(_quit.onClick, OnClickQuit);
            if (_quitImmediate != null) EventDelegate.Add(_quitImmediate.onClick, OnClickQuitImmediate); 
        }
            
        /// <summary>
        /// Replaces any earlier listener; passing null turns every button click into a no-op.
        /// </summary>
        public void SetListener(ISocialProfileUIListener listener)
        {
            _listener = listener;
        }

        public void SetQuitButtonText(string str)
        {
            if(_quitTitle != null)
                _quitTitle.text = str;
        }

        /// <summary>
        /// Shows or hides the countdown and the immediate-quit button as one pair.
        /// </summary>
        public void ShowQuitImmediate(bool show)
        {
            if (_quitCD != null)
                _quitCD.isVisible = show;
            if(_quitImmediate != null)
                _quitImmediate.isVisible = show;
        }

        /// <summary>
        /// A cd of zero or below stops the countdown, and a positive cd is passed on as the
        /// remaining time. For example, 0 calls Stop and 30 calls SetRemainTime(30). Visibility is
        /// left to ShowQuitImmediate.
        /// </summary>
        public void SetQuitCD(int cd)
        {
            if (_quitCD != null)
            {
                if (cd <= 0)
                {
                    _quitCD.Stop();
                }
                else
                    _quitCD.SetRemainTime(cd);
            }
        }

        public void SetSocialLevel(string level)
        {
            if (_socialLevel != null)
                _socialLevel.text = level;
        }

        public void SetSocialExp(string exp)
        {
            if(_socialLevelNum != null)
                _socialLevelNum.text = exp;
        }
        public void SetSocialProfit(string profit)
        {
            if(_socialProfit != null)
                _socialProfit.text = profit;
        }

        /// <summary>
        /// The value goes to the progress bar as given, with no clamping or scaling here.
        /// </summary>
        public void SetSocialBar(float value)
        {
            if (_levelBar != null)
                _levelBar.value = value;
        }

        public void SetPassDay(string day)
        {
            if (_passDay != null)
                _passDay.text = day;
        }

        /// <summary>
        /// Each click handler below forwards to one listener method and is skipped while no
        /// listener is set.
        /// </summary>
        void OnClickDailyReward()
        {
            if (_listener != null)
                _listener.OnTriggerDailyReward();
        }

        void OnClickTransfer()
        {
            if (_listener != null)
                _listener.OnTriggerTransfer();
        }

        void OnClickRank()
        {
            if (_listener != null)
                _listener.OnTriggerRank();
        }

        void OnClickGameLevel()
        {
            if (_listener != null)
                _listener.OnTriggerGameLevel();
        }

        void OnClickQuit()
        {
            if (_listener != null)
                _listener.OnTriggerQuit();
        }

        void OnClickQuitImmediate()
        {
            if (_listener != null)
                _listener.OnTriggerQuitImmediate();
        }

        public void SetMemberName(string strName)
        {
            if(_memberName != null)
                _memberName.text = strName;
        }

        public void SetMemberLevel(string strLevel)
        {
            if(_memberLevel != null)
                _memberLevel.text = strLevel;
        }

        public void SetMemberJob(string strJob)
        {
            if(_memberJob != null)
                _memberJob.text = strJob;
        }
        public void SetMemberGuild(string strGuild)
        {
            if(_memberGuild != null)
                _memberGuild.text = strGuild;
        }

        public void SetMemberCombatValue(string strCombatValue)
        {
            if (_memberCombatValue != null)
                _memberCombatValue.text = strCombatValue;
        }
        public void SetMemberFaction(string strFaction)
        {
            if (_memberFaction != null)
                _memberFaction.text = strFaction;
        }
        public void SetMemberFactionType(string strFactionType)
        {
            if (_memberFactionType != null)
                _memberFactionType.text = strFactionType;
        }        

        /// <summary>
        /// Blanks every member field through its setter, so labels not found in Awake are skipped
        /// by the setters' null checks.
        /// </summary>
        public void ClearMemberInfo()
        {
            SetMemberCombatValue(string.Empty);
            SetMemberFactionType(string.Empty);
            SetMemberFaction(string.Empty);
            SetMemberGuild(string.Empty);
            SetMemberJob(string.Empty);
            SetMemberLevel(string.Empty);
            SetMemberName(string.Empty);
        }
    }
}
