/*
 * Extends the item gift detail dialog with a label for the current faction and a claim button.
 * Awake runs the base setup first, then finds the two widgets and wires the button to
 * FactionLogic's get-gift call. SetCurFaction only writes the label text and does nothing if the
 * label was not found.
 */
using Engine;
using Engine.Utility;
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    /// <summary>
    /// 帮派每日礼包对话框
    /// </summary>
    public class FactionDailyGiftDialog : ItemGiftDetailDialog
    {
        // 都城名
        private UILabel _labelCurFaction;
        // 领取按钮
        private UIButton _btnGetGift;

        public FactionDailyGiftDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            _labelCurFaction = GetChild<UILabel>("CurFaction", true);
            _btnGetGift = GetChild<UIButton>("GetGiftButton", true);

            if (null != _btnGetGift)
            {
                // Wired only when the button exists; otherwise the dialog shows no claim action.
                EventDelegate.Add(_btnGetGift.onClick, OnGetGift);
            }
        }

        // 领取礼包
        private void OnGetGift()
        {
            FactionLogic.Instance().OnTriggerGetGift();
        }

        /// <summary>
        /// 设置当前都城帮派
        /// </summary>
        /// <param name="faction">帮派名</param>
        public void SetCurFaction(string faction)
        {
            if (null != _labelCurFaction)
            {
                _labelCurFaction.text = faction;
            }
        }
    }
}
