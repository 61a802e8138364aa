/*
 * Common base of every pet remake tab, owning the pet list, the remake button and the selected
 * pet's icon. The pet list stores each row under its pet instance ID, so remove and update find
 * rows by that ID, and update falls back to add. Button clicks go to PetRemakeLogic through a
 * virtual handler that subclasses may replace. Clear empties the list and then calls the virtual
 * ClearSelPetInfo, so each subclass override runs as part of a full clear.
 */
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
	public class PetRemakeBasePage : UIPage
	{
		/// <summary>
		/// Rows are PetListItem views fed by PetListItemData.
		/// </summary>
		private UIListCtrl m_PetList;
		//资质培养按钮
		private UIButton m_RemakeButton;
		//按钮的文字
		private UILabel m_RemakeButtonText;
		//宠物图标
		private UIItemSlot m_PetIcon;
        //界面加载的处理
		protected override void Awake()
		{
			base.Awake();

            //名字列表
            GameObject listItemTemplate = GetChildObject("PetListPanel/ItemList/ListItem", false);
            if (listItemTemplate != null)
            {
                // The list is only added when the template row exists; otherwise every pet list
                // method below does nothing.
                m_PetList = AddComponentToChild<UIListCtrl>("PetListPanel/ItemList", true); 
                ListCtrlListener<PetListItem, PetListItemData> listener = new ListCtrlListener<PetListItem, PetListItemData>(listItemTemplate, m_PetList.gameObject);
                m_PetList.SetListener(listener);
            }

            //资质培养按钮
            m_RemakeButton = GetChild<UIButton>("RemakeButton", false);
            m_RemakeButtonText = GetChild<UILabel>("RemakeButton/Label", false);
            //注册回调
            if (m_RemakeButton != null)
            {
                EventDelegate.Add(m_RemakeButton.onClick, OnTriggerRemakeButton);
            }
            //宠物的图标
            m_PetIcon = AddComponentToChild<UIItemSlot>("PetIcon", false);
        }

        public void SetPetIcon(string icon, string quality)
        {
            if (m_PetIcon != null)
            {
                m_PetIcon.SetIcon(icon);
                m_PetIcon.SetQuality(quality);
            }
        }

        //响应资质培养按钮
        protected virtual void OnTriggerRemakeButton()
        {
            PetRemakeLogic.Instance().OnTriggerRemake();
        }

        //指定选中的宠物
        public void SelectPet(int index)
        {
            if (m_PetList != null)
            {
                m_PetList.SetSelItem(index);
                // Selects the row at index and then scrolls the list so that row is in view.
                m_PetList.ScrollToItem(index);
            }
        }

        //设置按钮文字
        public void SetRemakeButtonText(string labelText)
        {
            if(m_RemakeButtonText != null)
            {
                m_RemakeButtonText.text = labelText;
            }
        }

        //清空宠物列表
        public void RemoveAllPet()
        {
            if (m_PetList != null)
            {
                m_PetList.RemoveAllItem();
            }
        }

        //增加宠物列表项
        public void AddPet(PetListItemData petData)
        {
            if (m_PetList != null)
            {
                // petInstID is the user data key that PetListItemData.IsUserDataEqual compares
                // against.
                m_PetList.AddItem(petData, petData.petInstID, false);
            }
        }

        //删除宠物列表项
        public void RemovePet(ulong petInstID)
        {
            if (m_PetList != null)
            {
                m_PetList.RemoveItemByUserData(petInstID, false);
            }
        }

        //更新宠物的列表项
        public void UpdatePet(PetListItemData petData)
        {
            if (m_PetList != null)
            {
                // This is an update-or-add by instance ID: a pet not yet listed (-1) is appended,
                // and a listed one is redrawn at its index.
                int iIndex = m_PetList.GetItemIndexByUserData(petData.petInstID, false);
                if (iIndex == -1)
                {
                    AddPet(petData);
                }
                else
                {
                    m_PetList.UpdateItemAt(iIndex, petData);
                }
            }
        }

        public override void Clear()
        {
            base.Clear();
            RemoveAllPet();
            // The virtual call reaches the subclass override. For example, on PetInfoPage it
            // blanks that page's labels and, through its base chain, the attribute and consume
            // areas.
            ClearSelPetInfo();
            if (m_PetIcon != null)
            {
                m_PetIcon.DeleteItem();
            }
        }

        /// <summary>
        /// 清空存放当前选中宠物的信息
        /// </summary>
        public virtual void ClearSelPetInfo()
        {
            if (m_PetIcon != null)
            {
                m_PetIcon.DeleteItem();
            }
        }
	}
}
