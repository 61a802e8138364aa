/*
 * Binds the join-faction dialog, which has a faction name, an introduction and two buttons.
 * Confirm calls FactionLogic's join trigger and return calls its join-return trigger. Unlike the
 * label setters, Awake reads onClick on both buttons directly, so the ReturnButton and
 * ConfirmButton children must exist when the dialog wakes.
 */
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;
namespace Game.UI
{
    /// <summary>
    /// 帮派加入对话框
    /// </summary>
    public class FactionJoinDialog : Dialog
    {
        // 帮派名称
        private UILabel _FactionName;
        // 简介
        private UILabel _Introduction;
        // 返回按钮
        private UIButton _ReturnButton;
        // 加入按钮
        private UIButton _ConfirmButton;

        public FactionJoinDialog()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            _FactionName = GetChild<UILabel>("FactionName", true);
            _Introduction = GetChild<UILabel>("Introduction", true);
            _ReturnButton = GetChild<UIButton>("ReturnButton", true);
            _ConfirmButton = GetChild<UIButton>("ConfirmButton", true);

            // There is no null check here, so a missing ReturnButton or ConfirmButton child makes
            // Awake throw when onClick is accessed.
            EventDelegate.Add(_ReturnButton.onClick, OnReturn);
            EventDelegate.Add(_ConfirmButton.onClick, OnJoin);
        }

        /// <summary>
        /// 设置帮派名字
        /// </summary>
        /// <param name="name">名字</param>
        public void SetFactionName(string name)
        {
            // The label setters do guard against a missing child, unlike the button wiring above.
            if (null != _FactionName)
            {
                _FactionName.text = name;
            }
        }

        /// <summary>
        /// 设置简介
        /// </summary>
        public void SetIntroduction(string value)
        {
            if (null != _Introduction)
            {
                _Introduction.text = value;
            }
        }

        // 加入帮派
        private void OnJoin()
        {
            FactionLogic.Instance().OnTriggerJoinFaction();
        }

        //继续逛逛
        private void OnReturn()
        {
            FactionLogic.Instance().OnTriggerJoinReturn();
        }
    }
}
