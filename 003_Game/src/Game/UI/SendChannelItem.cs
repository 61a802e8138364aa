/*
 * One selectable send-channel entry in the chat settings panel. It shows a label, holds a channel
 * type, and on click selects itself and reports its type to ChatLogic. The button and the toggle
 * both come from the "Button" child, so SetSelect sets the toggle on the same object that is
 * clicked. A Mask sprite marks the entry as disabled.
 */
using UnityEngine;
using Engine.Utility;
using Engine;
using Engine.Utility;

using Game;
using Game.UI;
using DG.Tweening;
//通聊发送频道元素
namespace Game.UI
{
    using Game.GameLogic;

    public class SendChannelItem : Engine.UI.UIComponent
    {
        public SendChannelItem(){}

        /// <summary>
        /// 当前角色选择的频道类型，不保存
        /// </summary>
        private int channelType = 0;

        /// <summary>
        /// 标签
        /// </summary>
        private UILabel label = null;
        private UIButton button = null;
        private UIToggle toggle = null;
	    private UISprite mask = null;
        protected override void Awake()
        {
            base.Awake();
            label = GetChild<UILabel>("Label", true);
            button = GetChild<UIButton>("Button", true);
            toggle = GetChild<UIToggle>("Button", true);
            mask = GetChild<UISprite>("Mask", true);

            if(button != null)
                EventDelegate.Add(button.onClick, OnButtonClickHandle);
        }
        
	    private void OnButtonClickHandle()
	    {
            // Selects this item before notifying ChatLogic. Other items are not deselected here;
            // SendChannelSettingDialog.SetSelectSendChannel does that.
            SetSelect(true);
            ChatLogic.Instance().OnTriggerSendChannel(this.channelType);
	    }
        
        /// <summary>
        /// 设置频道的显示文本和频道类型
        /// </summary>
        /// <param name="channelType">频道类型</param>
        /// <param name="labelText">频道文本</param>
        public void SetChannelTypeAndName(int channelType, string labelText)
        {
            this.channelType = channelType;

            if(label != null)
            {
                label.text = labelText;
            }
        }

        /// <summary>
        /// 设置频道是否选中
        /// </summary>
        /// <param name="enable"></param>
        public void SetSelect(bool enable)
        {
            if(toggle != null)
            {
                toggle.value = enable;
            }
        }

        /// <summary>
        /// 获取频道类型
        /// </summary>
        /// <returns></returns>
        public int GetChannelType()
        {
            return channelType;
        }

        /// <summary>
        /// 禁用
        /// </summary>
        /// <param name="value"></param>
        public void SetDisable(bool value)
        {
            if (mask != null)
            {
                mask.isVisible = value;
            }

            // Disabling also deselects. Enabling only hides the mask and leaves the selection off.
            if (value)
            {
                SetSelect(false);
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Returns the item to channel type 0 with an empty label, the same state as a fresh
            // item.
            SetSelect(false);
            SetChannelTypeAndName(0, string.Empty);          
        }
    }
}
