/*
 * A panel that holds up to five SendChannelItem children. Callers can set each item's text and
 * type, mark one channel type as selected, and disable items by index. Items are bound once in
 * Awake, and every index-based call goes through a range check that turns a bad index into a
 * no-op.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.Utility;
using Engine;
using Engine.Utility;

using DG.Tweening;
//通聊发送频道设置面板
namespace Game.UI
{
    using Data;

    public class SendChannelSettingDialog : Dialog
    {
        private List<SendChannelItem> sendChannels = null;
        public SendChannelSettingDialog(){}

        protected override void Awake()
        {
            base.Awake();

            sendChannels = new List<SendChannelItem>();
            // The children are named Channel1 to Channel5, and a missing one is skipped, so
            // indexes shift. Example: without Channel2, index 1 addresses Channel3 and only
            // indexes 0 to 3 exist.
            for (int i = 0; i < 5; ++i)
            {
                var item = this.AddComponentToChild<SendChannelItem>( string.Format("Channel{0}", i + 1), true); 
                if(item == null)
                    continue;

                sendChannels.Add(item);
            }
        }

        /// <summary>
        /// 显示发送频道信息
        /// </summary>
        /// <param name="index"></param>
        /// <param name="channelType"></param>
        /// <param name="labelText"></param>
        public void SetSendChannelInfo(int index, int channelType, string labelText)
        {
            SendChannelItem sendChannelItem = GetSendChannelItem(index);
            if (sendChannelItem == null)
            {
                return;
            }

            sendChannelItem.SetChannelTypeAndName(channelType, labelText);
        }

        /// <summary>
        /// 设置选中的频道
        /// </summary>
        /// <param name="channelType"></param>
        public void SetSelectSendChannel(int channelType)
        {
            for (int i = 0; i < sendChannels.Count; i++)
            {
                SendChannelItem item = sendChannels[i];
                if(item == null)
                {
                    continue;
                }

                // Every item whose type matches is selected and all others are cleared. Two items
                // of the same type would both be selected, and type 0 also matches items that were
                // reset.
                item.SetSelect((item.GetChannelType() == channelType));
            }
        }

        /// <summary>
        /// 各个Item设置是否禁用
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void SetDisableSendChannel(int index, bool value)
        {
            SendChannelItem sendChannelItem = GetSendChannelItem(index);
            if (sendChannelItem == null)
            {
                return;
            }

            sendChannelItem.SetDisable(value);
        }

        private SendChannelItem GetSendChannelItem(int index)
        {
            // Negative or too-large indexes give null, which both callers treat as nothing to do.
            if (index >= sendChannels.Count || index < 0)
            {
                return null;
            }

            return sendChannels[index];
        }
    }
}
