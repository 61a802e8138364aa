/*
 * Shows tracked quests in up to two list controls, the second optional, each filled from pooled
 * QuestTraceItemData records keyed by quest ID. Callers pick a list with a type number, and any
 * number past the array length falls back to the first list. Each QuestTraceItem copies its
 * record's title, target and transfer button flag, shows an effect object while selected, and
 * reports clicks and transfers to the quest logic with its user data cast to a ushort quest ID.
 * ManualTriggerQuest clicks the first item of the first list from code.
 */
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    public class QuestTracePage : Engine.UI.UIComponent
    {
        private UIButton m_QuestButton;
        /// <summary>
        /// Fixed at two slots; slot 0 is the main list and slot 1 stays null when SubPanel2 has no
        /// list.
        /// </summary>
        private UIListCtrl[] m_QuestTraceList = new UIListCtrl[2];

        protected override void Awake()
        {
            base.Awake();

            m_QuestTraceList[0] = AddComponentToChild<UIListCtrl>("SubPanel/QuestTraceList");
            UnityEngine.GameObject go = GetChildObject("SubPanel/QuestTraceList/QuestTraceItem");
            m_QuestTraceList[0].SetListener(new ListCtrlListener<QuestTraceItem, QuestTraceItemData>(go, m_QuestTraceList[0].gameObject));
            m_QuestTraceList[0].SetAutoScrollTop(false);

            // The second list is optional: both the list and its item template are checked, and
            // without a template no listener is set.
            m_QuestTraceList[1] = AddComponentToChild<UIListCtrl>("SubPanel2/QuestTraceList");
            if( null != m_QuestTraceList[1] )
            {
                go = GetChildObject("SubPanel2/QuestTraceList/QuestTraceItem");
                if(go != null)
                {
                    m_QuestTraceList[1].SetListener(new ListCtrlListener<QuestTraceItem, QuestTraceItemData>(go, m_QuestTraceList[1].gameObject));
                    m_QuestTraceList[1].SetAutoScrollTop(false);
                }
            }

            m_QuestButton = GetChild<UIButton>("QuestButton");
            EventDelegate.Add(m_QuestButton.onClick, OnQuestButtonClicked);
        }

        public void ManualTriggerQuest()
        {
            if (m_QuestTraceList == null || m_QuestTraceList.Length < 1)
            {
                return;
            }
            UIListCtrl list = m_QuestTraceList[0];
            if (!list)
            {
                return;
            }
            // Only the first item of list 0 is triggered; an empty list or an item of another type
            // returns quietly.
            QuestTraceItem item = list.GetItem(0) as QuestTraceItem;
            if (!item)
            {
                return;
            }
            item.ManualTriggerClick();
        }

        void OnQuestButtonClicked()
        {
            QuestLogic.Instance().OpenQuestDialog();
        }

        /// <summary>
        /// nType 0 or 1 selects that slot; 2 or more falls back to slot 0, so an unknown type lands
        /// in the main list. Slot 1 can be null, which every caller checks.
        /// </summary>
        private UIListCtrl GetUIListCtrl(int nType)
        {
            if(nType >= m_QuestTraceList.Length)
            {
                return m_QuestTraceList[0];
            }

            return m_QuestTraceList[nType];
        }

        public void AddTraceItem(int nType, QuestTraceItemData data)
        {
            UIListCtrl ctrl = GetUIListCtrl(nType);
            if (ctrl == null) return;
            // The quest ID is boxed as a ushort user data; IsUserDataEqual and the item handlers
            // unbox it as ushort, so lookups must pass a ushort too, as RemoveItemByUserData does.
            ctrl.AddItem(data, data.questID);
        }

        public void UpdateItemAt(int nType, int index, QuestTraceItemData data)
        {
            UIListCtrl ctrl = GetUIListCtrl(nType);
            if (ctrl == null) return;
            ctrl.UpdateItemAt(index, data);
        }

        /// <summary>
        /// Returns -1 when the selected list is missing; otherwise the list control's own result.
        /// </summary>
        public int GetItemIndexByUserData(int nType, object useData)
        {
            UIListCtrl ctrl = GetUIListCtrl(nType);
            if (ctrl == null) return -1;
            return ctrl.GetItemIndexByUserData(useData);
        }

        public void RemoveItemByUserData(int nType, ushort userData)
        {
            UIListCtrl ctrl = GetUIListCtrl(nType);
            if (ctrl == null) return;
            ctrl.RemoveItemByUserData(userData);
        }

        public void ResetCurSelectItem(int nType)
        {
            UIListCtrl ctrl = GetUIListCtrl(nType);
            if (ctrl == null) return;
            ctrl.SetSelItem(-1);
        }

        public void RemoveAllItem()
        {
            // Walks both fixed slots and skips a null second list.
            for( int i = 0; i < 2; i++ )
            {
                if( null == m_QuestTraceList[i] )
                    continue;

                m_QuestTraceList[i].RemoveAllItem();
            }
        }
    }

    class QuestTraceItem : UIListItem, IListItemListener<QuestTraceItemData>
    {
        private UILabel m_QuestTarget;
        private UILabel m_QuestTitle;

        /// <summary>
        /// Effect object shown only while this item is selected; Awake hides it so every item
        /// starts without it.
        /// </summary>
        private UnityEngine.GameObject m_QuestFX;
        private UIButton m_QuestTransferButton;

        protected override void Awake()
        {
            base.Awake();
            m_QuestTitle = GetChild<UILabel>("QuestTitle");
            m_QuestTarget = GetChild<UILabel>("QuestTarget");
            m_QuestTransferButton = GetChild<UIButton>("QuestTransferButton");
            m_QuestFX = GetChildObject("QuestFX");
            if (m_QuestFX  != null)
            {
                m_QuestFX.SetActive(false);
            }
            if (m_QuestTransferButton != null)
            {
                EventDelegate.Add(m_QuestTransferButton.onClick, OnQuestTransferButtonClicked);
            }
        }

        void OnQuestTransferButtonClicked()
        {
            // userData must be a boxed ushort quest ID, as AddTraceItem stores it; any other boxed
            // type makes this cast throw.
            QuestLogic.Instance().TryTransferQuest((ushort)userData);
        }

        public override void SetSelect(bool b)
        {
            base.SetSelect(b);
            if (b )
            {
                SelectItem();
            }
            else
            {
                UnSelectItem();
            }
        }

        void SelectItem()
        {
            if (m_QuestFX != null)
            {
                m_QuestFX.SetActive(true);
            }
        }

        void UnSelectItem()
        {
            if (m_QuestFX != null)
            {
                m_QuestFX.SetActive(false);
            }
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // Sends the quest ID to the quest logic after the base trigger handling.
            QuestLogic.Instance().OnClickQuestTrace((ushort)userData);
        }

        public void Assign(QuestTraceItemData data)
        {
            // Title and target labels are used without null checks, so the item template must
            // contain both; the transfer button is optional.
            m_QuestTarget.text = data.questTarget;
            m_QuestTitle.text = data.questTitle;

            if (m_QuestTransferButton != null)
            {
                m_QuestTransferButton.isVisible = data.showTransferButton;
            }
        }
    }

    public class QuestTraceItemData : Engine.Pool.SimplePool<QuestTraceItemData>, IListItemDataListener, Engine.Pool.IPool<QuestTraceItemData>
    {
        public ushort questID;
        public string questTitle;
        public string questTarget;
        public bool showTransferButton;

        /// <summary>
        /// Unboxes to ushort, so data must be a boxed ushort; a boxed int with the same value
        /// throws instead of comparing.
        /// </summary>
        public bool IsUserDataEqual(object data)
        {
            return questID == (ushort)data;
        }

        /// <summary>
        /// Returns this so a pooled record can be reset and filled in one expression.
        /// </summary>
        public QuestTraceItemData Reset()
        {
            questID = 0;
            questTitle = string.Empty;
            questTarget = string.Empty;
            showTransferButton = false;
            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
