/*
 * Drives the faction choice dialog by finding its child buttons, labels and reward slots in Awake
 * and forwarding every click to the FactionLogic singleton. Each faction has two join buttons, an
 * effect button and a large wall button, and both call the same handler, so EnableJoinJustice and
 * EnableJoinEvil switch each pair together. Both weak-faction reward slots share one handler that
 * does not know which slot was clicked. The public setters fill text, icons and visibility, and
 * they quietly do nothing when Awake found no matching child, so they can be called in any order
 * after Awake.
 */
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;
namespace Game.UI
{
    /// <summary>
    /// 阵营选择对话框
    /// </summary>
    public class FactionChoiceDialog : Dialog
    {
        // 加入正义（按钮特效）
        private UIButton _JoinJusticeFX;
        // 加入邪恶（按钮特效）
        private UIButton _JoinEvilFX;
        // 弱鸡阵营奖励-正义
        private UIItemSlot _JusticeWeakReward;
        // 弱鸡阵营奖励-邪恶
        private UIItemSlot _EvilWeakReward;
        // 保持中立按钮
        private UIButton _KeepNeutral;
        // 加入正义-大墙
        private UIButton _JoinJusticeBig;
        // 加入邪恶-大墙
        private UIButton _JoinEvilBig;
        // 正义简介
        private UILabel _JusticeIntroduction;
        // 邪恶简介
        private UILabel _EvilIntroduction;


        public FactionChoiceDialog()
        {
        }

        protected override void Awake()
        {
            // The base dialog's Awake runs before any child lookup, so the base setup is complete
            // before the widgets are fetched and wired below.
            base.Awake();

            // 加入邪恶（按钮特效）
            _JoinEvilFX = GetChild<UIButton>("JoinEvil", true);
            // 保持中立
            _KeepNeutral = GetChild<UIButton>("KeepNeutral", true);
            // 加入正义（按钮特效）
            _JoinJusticeFX = GetChild<UIButton>("JoinJustice", true);
            // 加入邪恶-大墙
            _JoinEvilBig = GetChild<UIButton>("JoinEvilBig", true);
            // 加入正义-大墙
            _JoinJusticeBig = GetChild<UIButton>("JoinJusticeBig", true);
            // 正义简介
            _JusticeIntroduction = GetChild<UILabel>("JusticeIntroduction", true);
            // 邪恶简介
            _EvilIntroduction = GetChild<UILabel>("EvilIntroduction", true);
            // 弱鸡阵营奖励-正义
            _JusticeWeakReward = AddComponentToChild<UIItemSlot>("JusticeWeakReward", true);
            // 弱鸡阵营奖励-邪恶
            _EvilWeakReward = AddComponentToChild<UIItemSlot>("EvilWeakReward", true);

            // 加入邪恶（按钮特效）
            if (_JoinEvilFX != null)
            {
                // Both evil buttons are wired to the same handler, so either one sends the same
                // join request.
                EventDelegate.Add(_JoinEvilFX.onClick, OpentTheISEvil);
            }
            // 加入邪恶-大墙
            if (_JoinEvilBig != null)
            {
                EventDelegate.Add(_JoinEvilBig.onClick, OpentTheISEvil);
            }
            // 保持中立
            if (_KeepNeutral != null)
            {
                // Keeping neutral is wired to the reset-faction handler, the same FactionLogic
                // call that the info page's exit-faction button makes.
                EventDelegate.Add(_KeepNeutral.onClick, KeepTheNeutralism);
            }
            // 加入正义（按钮特效）
            if (_JoinJusticeFX != null)
            {
                EventDelegate.Add(_JoinJusticeFX.onClick, OpentTheISJustice);
            }
            // 加入正义-大墙
            if (_JoinJusticeBig != null)
            {
                // Both justice buttons are wired to the same handler, in the same way as the evil
                // pair.
                EventDelegate.Add(_JoinJusticeBig.onClick, OpentTheISJustice);
            }
            // 弱鸡阵营奖励-正义
            if (_JusticeWeakReward != null)
            {
                // Both reward slots share this handler, so clicking the justice slot or the evil
                // slot sends the same call with nothing to tell them apart.
                EventDelegate.Add(_JusticeWeakReward.onClick, OnTriggerWeakRewardItem);
            }
            // 弱鸡阵营奖励-邪恶
            if (_EvilWeakReward != null)
            {
                EventDelegate.Add(_EvilWeakReward.onClick, OnTriggerWeakRewardItem);
            }
        }

        private void OnTriggerWeakRewardItem()
        {
            // Takes no side argument. Any decision about which faction's reward applies must come
            // from FactionLogic's own state, not from the clicked slot.
            FactionLogic.Instance().OnTriggerWeakFactionReward();
        }

        /// <summary>
        /// 设置正义弱鸡阵营奖励
        /// </summary>
        /// <param name="icon">图标</param>
        /// <param name="fx">光效</param>
        public void SetJusticeWeakReward(string icon, string fx)
        {
            // When Awake found no JusticeWeakReward child the field is null and the call does
            // nothing, so callers need no check of their own.
            if (null != _JusticeWeakReward)
            {
                _JusticeWeakReward.SetIcon(icon);
                // The icon is set first and then the quality effect, and each goes to the same
                // slot.
                _JusticeWeakReward.SetQualityFX(fx);
            }
        }

        /// <summary>
        /// 设置邪恶弱鸡阵营奖励
        /// </summary>
        /// <param name="icon">图标</param>
        /// <param name="fx">光效</param>
        public void SetEvilWeakReward(string icon, string fx)
        {
            if (null != _EvilWeakReward)
            {
                _EvilWeakReward.SetIcon(icon);
                _EvilWeakReward.SetQualityFX(fx);
            }
        }


        /// <summary>
        /// 正义弱鸡阵营奖励的显示与隐藏
        /// </summary>
        /// <param name="is_show">true为显示，false为隐藏</param>
        public void ShowJusticeWeakReward(bool is_show)
        {
            if (null != _JusticeWeakReward)
            {
                // Only toggles visibility. The icon and effect set earlier stay on the slot while
                // it is hidden.
                _JusticeWeakReward.isVisible = is_show;
            }
        }

        /// <summary>
        /// 邪恶弱鸡阵营奖励的显示与隐藏
        /// </summary>
        /// <param name="is_show">true为显示，false为隐藏</param>
        public void ShowEvilWeakReward(bool is_show)
        {
            if (null != _EvilWeakReward)
            {
                _EvilWeakReward.isVisible = is_show;
            }
        }


        /// <summary>
        /// 设置加入正义按钮能否点击（此接口专门为离线阵营做的）
        /// </summary>
        /// <param name="flag">true为可以点击，false为不可以点击</param>
        public void EnableJoinJustice(bool flag)
        {
            // The effect button and the wall button are checked one at a time, so one missing
            // child does not stop the other from being enabled or disabled.
            if (null != _JoinJusticeFX)
            {
                _JoinJusticeFX.isEnabled = flag;
            }
            if (null != _JoinJusticeBig)
            {
                _JoinJusticeBig.isEnabled = flag;
            }
        }

        /// <summary>
        /// 设置加入邪恶按钮能否点击（此接口专门为离线阵营做的）
        /// </summary>
        /// <param name="flag">true为可以点击，false为不可以点击</param>
        public void EnableJoinEvil(bool flag)
        {
            // Mirrors EnableJoinJustice, so the two evil buttons always receive the same flag.
            if (null != _JoinEvilFX)
            {
                _JoinEvilFX.isEnabled = flag;
            }
            if (null != _JoinEvilBig)
            {
                _JoinEvilBig.isEnabled = flag;
            }
        }


        /// <summary>
        /// 设置正义帮派简介
        /// </summary>
        public void SetJusticeIntroduction(string introduction)
        {
            if (null != _JusticeIntroduction)
            {
                _JusticeIntroduction.text = introduction;
            }
        }

        /// <summary>
        /// 设置邪恶帮派简介
        /// </summary>
        public void SetEvilIntroduction(string introduction)
        {
            if (null != _EvilIntroduction)
            {
                _EvilIntroduction.text = introduction;
            }
        }



        //加入正义
        private void OpentTheISJustice()
        {
            // Both justice buttons end up here.
            FactionLogic.Instance().OnTriggerJoinJustice();
        }
        //加入邪恶
        private void OpentTheISEvil()
        {
            // Both evil buttons end up here.
            FactionLogic.Instance().OnTriggerJoinEvil();
        }
        //保持中立
        private void KeepTheNeutralism()
        {
            FactionLogic.Instance().OnTriggerResetFaction();
        }
    }
}
