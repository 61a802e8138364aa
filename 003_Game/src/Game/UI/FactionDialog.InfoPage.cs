/*
 * Binds the faction info page, which has labels for current and next level, name and bonus, build
 * progress, contribution, war credit, liveness and weak-faction status. It also has buttons for
 * the battlefield, claiming credit, leaving the faction, the contribution billboard and the daily
 * gift. Every button forwards to a singleton, FactionLogic for most and BillboardLogic for the
 * billboard, and the page keeps no state of its own beyond widget references. The setters take
 * ready-made strings, and each does nothing when its widget was not found. The level, name and
 * property setters use an isNext flag to pick between the current-tier label and the next-tier
 * label.
 */
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;
namespace Game.UI
{
    /// <summary>
    /// 帮派信息页面
    /// </summary>
    public class FactionInfoPage : UIPage
    {
        // 帮派等级
        private UILabel _FactionLevel;
        // 帮派名称
        private UILabel _FactionName;
        // 帮派加成属性
        private UILabel _FactionProperty;
        // 下级帮派等级
        private UILabel _NextFactionLevel;
        // 下级帮派名称
        private UILabel _NextFactionName;
        // 下级帮派加成属性
        private UILabel _NextFactionProperty;
        // 帮派建设进度条
        private UIProgressBar _FactionProgressBar;
        // 帮派建设进度
        private UILabel _FactionProgressValue;
        // 战场按钮
        private UIButton _BattleFieldButton;
        // 叛出按钮
        private UIButton _ExitFaction;
        // 帮派贡献
        private UILabel _FactionContribution;
        // 帮派战功
        private UILabel _FactionCredit;
        // 帮派贡献排行榜
        private UIButton _FactionContributionBillboard;
        // 领取战功按钮
        private UIButton _GetFeatsButton;
        // 领取帮派礼包按钮
        private UIButton _GiftButton;
        // 正义活跃度
        private UILabel _justiceLiveness;
        // 邪恶活跃度
        private UILabel _evilLiveness;
        // 是否是弱鸡帮派
        private UILabel _weekFaction;

        public FactionInfoPage()
        {
            
        }

        protected override void Awake()
        {
            base.Awake();

            _FactionLevel = GetChild<UILabel>("FactionLevel", true);
            _FactionName = GetChild<UILabel>("FactionName", true);
            _FactionProperty = GetChild<UILabel>("FactionProperty", true);
            _NextFactionLevel = GetChild<UILabel>("NextFactionLevel", true);
            _NextFactionName = GetChild<UILabel>("NextFactionName", true);
            _NextFactionProperty = GetChild<UILabel>("NextFactionProperty", true);
            _FactionProgressBar = GetChild<UIProgressBar>("FactionProgressBar", true);
            _FactionProgressValue = GetChild<UILabel>("FactionProgressValue", true);
            _ExitFaction = GetChild<UIButton>("ExitFaction", true);
            // The contribution label and the billboard button are looked up with false as the
            // second argument, unlike the other children.
            _FactionContribution = GetChild<UILabel>("FactionContribution", false);
            _FactionCredit = GetChild<UILabel>("FactionCredit", true);
            _FactionContributionBillboard = GetChild<UIButton>("FactionContributionBillboard", false);
            _GiftButton = GetChild<UIButton>("FactionGiftButton", true);


            _BattleFieldButton = GetChild<UIButton>("BattleFieldButton", true);
            // 战场按钮
            if (_BattleFieldButton != null)
            {
                // Only wired when the button exists, the same as every other button on this page.
                EventDelegate.Add(_BattleFieldButton.onClick, OnOpenBattleField);
            }

            // 活跃度
            _justiceLiveness = GetChild<UILabel>("JusticeLiveness", true);
            _evilLiveness = GetChild<UILabel>("EvilLiveness", true);
            _weekFaction = GetChild<UILabel>("WeakFaction", true);

            _GetFeatsButton = GetChild<UIButton>("GetFeats", true);
            if (null != _GetFeatsButton)
            {
                // The handler method is named GetFeatsButton, and it calls the credit-claim
                // trigger.
                EventDelegate.Add(_GetFeatsButton.onClick, GetFeatsButton);
            }

            if (_ExitFaction != null)
            {
                // Leaving the faction uses the same reset call as the choice dialog's keep-neutral
                // button.
                EventDelegate.Add(_ExitFaction.onClick, OnReset);
            }

            if (_FactionContributionBillboard != null)
            {
                EventDelegate.Add(_FactionContributionBillboard.onClick, OnOpenContributionBillboard);
            }

            if (_GiftButton != null)
            {
                EventDelegate.Add(_GiftButton.onClick, OnOpenGiftDialog);
            }
        }

        //打开战场
        private void OnOpenBattleField()
        {
            FactionLogic.Instance().OnTriggerOpenBattleField();
        }

        //设置正义活跃度
        public void SetJusticeLiveness(string value)
        {
            if (null != _justiceLiveness)
            {
                _justiceLiveness.text = value;
            }
        }

        //设置邪恶活跃度
        public void SetEvilLiveness(string value)
        {
            if (null != _evilLiveness)
            {
                _evilLiveness.text = value;
            }
        }

        //设置是否是弱鸡帮派
        public void SetWeakFaction(string show)
        {
            if (null != _weekFaction)
            {
                _weekFaction.text = show;
            }
        }
        /// <summary>
        /// 设置帮派等级
        /// </summary>
        /// <param name="isNext">下一级帮派等级</param>
        /// <param name="level">等级</param>
        public void SetFactionLevel(bool isNext, string level)
        {
            // For example, isNext true writes to NextFactionLevel, while false writes to the
            // current FactionLevel. A missing label on the chosen side turns the call into a no-op
            // even when the other side exists.
            UILabel label = isNext ? _NextFactionLevel : _FactionLevel;

            if (null != label)
            {
                label.text = level;
            }
        }

        /// <summary>
        /// 设置帮派名字
        /// </summary>
        /// <param name="isNext">下一级帮派名字</param>
        /// <param name="name">名字</param>
        public void SetFactionName(bool isNext, string name)
        {
            // Uses the same current-or-next selection as SetFactionLevel.
            UILabel label = isNext ? _NextFactionName : _FactionName;

            if (null != label)
            {
                label.text = name;
            }
        }

        /// <summary>
        /// 设置帮派加成属性
        /// </summary>
        /// <param name="isNext">下级帮派加成属性</param>
        /// <param name="property">加成属性</param>
        public void SetFactionProperty(bool isNext, string property)
        {
            // Uses the same current-or-next selection as SetFactionLevel.
            UILabel label = isNext ? _NextFactionProperty : _FactionProperty;

            if (null != label)
            {
                label.text = property;
            }
        }

        /// <summary>
        /// 设置帮派建设值
        /// </summary>
        public void SetFactionValue(string value)
        {
            if (null != _FactionProgressValue)
            {
                _FactionProgressValue.text = value;
            }
        }

        /// <summary>
        /// 设置帮派建设进度
        /// </summary>
        public void SetFactionBar(float value)
        {
            // The value is passed to the bar unchanged. No clamping or scaling happens here, so
            // any range handling is left to the caller or the bar.
            if (null != _FactionProgressBar)
            {
                _FactionProgressBar.value = value;
            }
        }

        /// <summary>
        /// 设置帮派贡献
        /// </summary>
        public void SetFactionContribution(string value)
        {
            if (null != _FactionContribution)
            {
                _FactionContribution.text = value;
            }
        }

        /// <summary>
        /// 设置帮派战功
        /// </summary>
        public void SetFactionCredit(string value)
        {
            if (null != _FactionCredit)
            {
                _FactionCredit.text = value;
            }
        }

        // 叛出帮派
        private void OnReset()
        {
            FactionLogic.Instance().OnTriggerResetFaction();
        }

        //领取帮派战功
        private void GetFeatsButton()
        {
            FactionLogic.Instance().OnTriggerFactionCredit();
        }

        //点击帮派贡献排行榜按钮
        private void OnOpenContributionBillboard()
        {
            // Opens the same contribution billboard as the king page's billboard button.
            BillboardLogic.Instance().OpenFactionContributionBillboard();
        }

        //点击领取礼包按钮
        private void OnOpenGiftDialog()
        {
            // Hands the gift dialog's opening to FactionLogic instead of building it here.
            FactionLogic.Instance().OpenDailyGiftDialog();
        }
    }
}
