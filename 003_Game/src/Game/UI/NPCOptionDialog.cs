/*
 * Shows an NPC conversation: portrait, name, chat text and a list of numbered options the player
 * can pick. Callers add options as pooled NPCOptionListItemData objects, and the list control
 * builds an NPCOptionListItem row for each from the ListItem template child. Each row stores the
 * option number as its user data, and clicking a row sends that number to
 * DialogLogic.OnTriggerOption. The OK button starts hidden and, when shown, only closes the
 * dialog.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class NPCOptionDialog : Dialog
    {
        private UIImage m_npcIcon = null;
        private UILabel m_npcName = null;
        private UILabel m_chatContent = null;
        private UIListCtrl m_optList = null;
        private UIButton m_okButton = null;

        private GameObject m_npcAvatar = null;

        protected override void Awake()
        {
            base.Awake();

            m_npcIcon = AddComponentToChild<UIImage>("NPCIcon", true);

            m_npcName = GetChild<UILabel>("NPCName", true);
            m_chatContent = GetChild<UILabel>("ChatContent", true);
            m_optList = AddComponentToChild<UIListCtrl>("OptionContainer", true);
            GameObject listItemPrefab = GetChildObject("OptionContainer/ListItem", true);
            // Pairs the row component type with the data type and uses the ListItem child as the
            // template for new rows under the option container.
            m_optList.SetListener(new ListCtrlListener<NPCOptionListItem,NPCOptionListItemData>( listItemPrefab, m_optList.gameObject));
            m_okButton = GetChild<UIButton>("OKButton", true);
            if (m_okButton != null)
            {
                EventDelegate.Add(m_okButton.onClick, this.OnTriggerOK);
            }
            // Hidden by default, so callers that want an OK button must call ShowOKButton(true)
            // after Awake.
            ShowOKButton(false);

            m_npcAvatar = GetChildObject("NPCAvatar" , true);
        }

        public GameObject NpcAvatar
        {
            get { return m_npcAvatar; }
        }

        private void OnTriggerOK()
        {
            Close();
        }

        public void ShowOKButton(bool isShow)
        {
            if (m_okButton != null)
            {
                m_okButton.isVisible = isShow;
            }
        }

        public void SetNPCIcon(string iconName)
        {
            if (m_npcIcon != null)
            {
                m_npcIcon.SetTexture(iconName, 500);
            }
        }

        public void SetNPCName(string name)
        {
            if(m_npcName != null)
            {
                m_npcName.text = name;
            }
        }
        public void SetChatContent(string content)
        {
            if(m_chatContent != null)
            {
                m_chatContent.text = content;
            }
        }

        public void RemoveAllOption()
        {
            if (m_optList != null)
            {
                m_optList.RemoveAllItem();
            }
        }

        public void AddOption(NPCOptionListItemData optData)
        {
            if (m_optList != null)
            {
                // The option number is passed as the row's user data, boxed as a ushort.
                // NPCOptionListItem and IsUserDataEqual both read it back with a ushort cast.
                m_optList.AddItem(optData, optData.option);
            }
        }
    }

    /// <summary>
    /// Row component for one option. It shows the option's content text and reports its option
    /// number when clicked.
    /// </summary>
    internal class NPCOptionListItem : UIListItem, IListItemListener<NPCOptionListItemData>
    {
        private UILabel m_label = null;

        protected override void Awake()
        {
            base.Awake();
			m_label = GetChild<UILabel>("Label", true);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // userData is the boxed ushort from AddOption, and unboxing needs that exact type, so
            // any other stored type would fail this cast.
            DialogLogic.Instance().OnTriggerOption((ushort)userData);
        }

        public void Assign(NPCOptionListItemData data)
        {
            m_label.text = data.content;
        }
    }

    /// <summary>
    /// Pooled data for one option row: the option number used as the row key and the text to
    /// display.
    /// </summary>
    public class NPCOptionListItemData : Engine.Pool.SimplePool<NPCOptionListItemData> , IListItemDataListener
    {
        public ushort option = 0;
        public string content = null;

        /// <summary>
        /// Matches a row by option number. If userData is not a boxed ushort, the cast throws
        /// InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return this.option == (ushort)userData;
        }

        /// <summary>
        /// Sets content to an empty string rather than null and returns the object so the call can
        /// be chained after taking it from the pool.
        /// </summary>
        public NPCOptionListItemData Reset()
        {
            option = 0;
            this.content = string.Empty;
            return this;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<NPCOptionListItemData>.ToPool(this);
        }
    }
}
