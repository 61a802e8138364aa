/*
 * Shows one node of the pulse list, bound to a pooled PulseItemData. Assign stores pulseID as the
 * item's user data, and a click sends it back to PulseLogic. Name, condition text and position are
 * written only on the first Assign. Every Assign refreshes the image, the condition visibility,
 * the enabled state and the pass effect. A closed pulse shows its condition and disables its
 * button, and an open one hides the condition and enables the button.
 */
using Engine;
using Engine.Utility;
using Engine.UI;
using Engine.Pool;
using UnityEngine;
using Game.GameLogic;
namespace Game.UI
{
    //经脉item
    public class PulseItem : UIListItem, IListItemListener<PulseItemData>
    {
        UISprite  _spriteRedPoint;             //红点
        UILabel   _lblCondition;               //激活条件
        UILabel   _lblName;                    //经脉名称
        GameObject _goPassFx;                  //已打通特效

        /// <summary>
        /// Stays true after the first Assign, so later data with a different name, condition or
        /// position does not change those fields on this item.
        /// </summary>
        bool _initialized = false;


        protected override void Awake()
        {
            base.Awake();

            // The condition and name labels are looked up without a second argument, while the
            // effect and red dot are looked up with false.
            _lblCondition = GetChild<UILabel>("Condition");
            _lblName = GetChild<UILabel>("Name");
            _goPassFx = GetChildObject("PassFx", false);
            _spriteRedPoint = GetChild<UISprite>("RedPoint", false);

        }

        public void Assign(PulseItemData data)
        {
            // Set on every Assign, so the click handler always reports the pulse ID from the
            // latest data.
            SetUserData(data.pulseID);
            //位置
            if (!_initialized)
            {
                _initialized = true;
                SetName(data.pulseName);
                SetCondition(data.condition);
                // The position comes from the data, so the layout of the pulse nodes is decided by
                // the caller, not by the list.
                transform.localPosition = data.pulsePos;
            }
            //设置经脉按钮
            SetButtonImg(data.pulseImg);
            //设置激活条件是否显示
            SetConditionVisible(!data.pulseOpen);
            //设置是否置灰
            SetButtonState(!data.pulseOpen);

            //是否显示特效
            ShowPassFx(data.pulsePass);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // The cast to ushort expects the user data to be the pulseID that Assign stored. It
            // unboxes as a ushort, so other user data would throw here.
            PulseLogic.Instance().OnClickedPulse((ushort)GetUserData());
        }

        //是否显示红点
        public void SetRedPoint(bool show)
        {
            if (_spriteRedPoint != null)
            {
                _spriteRedPoint.isVisible = show;
            }
        }

        //设置激活条件描述
        void SetCondition(string _desc)
        {
            if (_lblCondition != null)
            {
                _lblCondition.text = _desc;
            }
        }

        //设置激活条件是否显示
        void SetConditionVisible(bool _show)
        {
            if (_lblCondition != null)
            {
                _lblCondition.isVisible = _show;
            }
        }

        //设置经脉名
        void SetName(string _name)
        {
            if (_lblName != null)
            {
                _lblName.text = _name;
            }
        }

        //设置按钮图片
        void SetButtonImg(string _spriteName)
        {
            if (_button != null)
            {
                // _button comes from the base list item. Only its normal sprite changes, and the
                // other state sprites are left as they were.
                _button.normalSprite = _spriteName;
            }
        }

        //设置item状态
        void SetButtonState(bool state)
        {
            if (_button != null)
            {
                _button.isEnabled = !state;
            }
        }

        //是否显示特效
        void ShowPassFx(bool show)
        {
            if (_goPassFx != null)
            {
                _goPassFx.SetActive(show);
            }
        }

    }
}
