/*
 * Shows a grid of animated emotions that the player can tap. Each ChatExpressionItem is filled
 * from pooled ChatExpressionItemData and keyed in the grid by its ushort id, and OnTriggerButton
 * sends that id to ChatLogic.OnClickedEmotion. Releasing a press on the background or on an item
 * sets ChatLogic's prevent-close flag for expressions.
 */
using Engine.UI;
using Game.GameLogic;
using TELNERIO.Proto;
using UnityEngine;

namespace Game.UI
{
    public class ChatExpressionDialog : Dialog
    {
        UIButton m_background;
        UIListCtrl list;

        protected override void Awake()
        {
            base.Awake();

            m_background = GetChild<UIButton>("SubPanelBg", true);
            list = AddComponentToChild<UIListCtrl>("SubPanel/Grid", true);
            GameObject listItemPre = GetChildObject("SubPanel/Grid/ListItem", true);
            if (list != null)
            {
                list.SetListener(new ListCtrlListener<ChatExpressionItem, ChatExpressionItemData>(listItemPre, list.gameObject));
            }

            if (m_background != null)
            {
                // Assigned rather than added, so this replaces any state handler already on the
                // background button.
                m_background.stateChangeHandle = OnbackgroundButtonStateChange;
            }
        }

        void OnbackgroundButtonStateChange(UIButtonColor.State oldState, UIButtonColor.State newState)
        {
            // Reacts only to the release edge, from Pressed to Normal, and not to the start of a
            // press.
            if (oldState == UIButtonColor.State.Pressed && newState == UIButtonColor.State.Normal)
            {
                ChatLogic.Instance().SetPreventExpressionClickClose(true);
            }
        }

        public void AddItem(ChatExpressionItemData itemData)
        {
            if (list != null)
            {
                // The ushort id is the item's key, matched by
                // ChatExpressionItemData.IsUserDataEqual.
                list.AddItem(itemData, itemData.id);
            }
        }

        public void RemoveAllItem()
        {
            if (list != null)
            {
                list.RemoveAllItem();
            }
        }
    }

    public class ChatExpressionItem : UIListItem, IListItemListener<ChatExpressionItemData>
    {
        UISpriteAnimation m_emotion;

        protected override void Awake()
        {
            base.Awake();

            m_emotion = GetChild<UISpriteAnimation>("Emotion", true);
            // _button comes from the UIListItem base. Without it, items do not set the
            // prevent-close flag on release.
            if (_button != null)
            {
                _button.stateChangeHandle = OnButtonStateChange;
            }
        }

        public void Assign(ChatExpressionItemData data)
        {
            SetUserData(data.id);
            SetImgUrl(data.url);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // The id stored by Assign is unboxed back to ushort and sent as the chosen emotion.
            ChatLogic.Instance().OnClickedEmotion((ushort)GetUserData());
        }

        void OnButtonStateChange(UIButtonColor.State oldState, UIButtonColor.State newState)
        {
            if (oldState == UIButtonColor.State.Pressed && newState == UIButtonColor.State.Normal)
            {
                ChatLogic.Instance().SetPreventExpressionClickClose(true);
            }
        }

        private void SetImgUrl(string url)
        {
            if (m_emotion != null)
            {
                // NGUI's UISpriteAnimation plays the atlas sprites whose names start with
                // namePrefix. ResetToBeginning restarts it from the first frame so a reused item
                // does not keep the old frame.
                m_emotion.namePrefix = url;
                m_emotion.ResetToBeginning();
            }
        }
    }

    public class ChatExpressionItemData : Engine.Pool.SimplePool<ChatExpressionItemData>, Engine.UI.IListItemDataListener
    {
        public ushort id;
        public string url;

        public ChatExpressionItemData Reset()
        {
            id = 0;
            url = string.Empty;
            return this;
        }

        public bool IsUserDataEqual(object userData)
        {            
            // userData must be a boxed ushort, because unboxing a boxed int here throws
            // InvalidCastException.
            return id == (ushort)userData;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<ChatExpressionItemData>.ToPool(this);
        }
    }
}
