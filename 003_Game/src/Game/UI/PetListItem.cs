/*
 * Draws one row of the pet list and reports clicks on it. Assign stores the row's pet instance ID.
 * It takes template and display data from the live pet instance when PetManager knows it, or else
 * from the static tables by template ID. It then fills the icon, quality frame, colored name,
 * level, fight flag, status, check box and red point from the row data. A click passes the stored
 * instance ID to PetRemakeLogic.
 */
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    public class PetListItem : UIListItem, IListItemListener<PetListItemData>
    {
        //宠物名字
        private UILabel m_PetName;
        //宠物等级
        private UILabel m_PetLevel;
        //宠物图标
        private UIItemSlot m_ItemSlot;
        //出战标记
        private UISprite m_FightFlag;
        //宠物状态
        private UILabel m_PetStatus;
        //勾选框
        private UIToggle m_CheckBox;
        //红点
        private UISprite m_RedPoint;
        //宠物实例ID
        private ulong m_PetInstID;

        //界面加载的处理
        protected override void Awake()
        {
            base.Awake();
            m_PetName = GetChild<UILabel>("PetName", true);
            m_PetLevel = GetChild<UILabel>("PetLevel", false);
            m_ItemSlot = AddComponentToChild<UIItemSlot>("ItemSlot", false);
            m_FightFlag = GetChild<UISprite>("PetFightFlag", false);
            m_PetStatus = GetChild<UILabel>("PetStatus", false);
            m_CheckBox = GetChild<UIToggle>("Check", false);
            m_RedPoint = GetChild<UISprite>("RedPoint", false);
        }

        //点击宠物
        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();
            // m_PetInstID holds whatever the last Assign stored, so the click names the pet whose
            // data this row currently shows.
            PetRemakeLogic.Instance().OnTriggerPet(m_PetInstID);
        }

        //显示列表项
        public void Assign(PetListItemData itemData)
        {
            // The ID is saved before any lookup, so clicks still report this pet even when the
            // early return below skips the drawing.
            m_PetInstID = itemData.petInstID;
            Data.PetTemplate petTemplate = null;
            Data.PetDisplay petDisplay = null;
            World.PetInst petInst = World.PetManager.Instance().GetPetInst(itemData.petInstID);
            if (petInst != null)
            {
                petTemplate = petInst.GetPetTemplate();
                petDisplay = petInst.GetPetDisplay();
            }
            else
            {
                // With no live instance for the ID, both tables are queried by petTemplateID with
                // a second argument of 0.
                petTemplate = Data.PetTemplateData.Instance().GetPetTemplate(itemData.petTemplateID, 0);
                petDisplay = Data.PetDisplayData.Instance().GetPetDisplay(itemData.petTemplateID, 0);
            }
            if (petTemplate == null || petDisplay == null)
            {
                // With template or display data missing, the widgets keep whatever an earlier
                // Assign put in them.
                return;
            }
            m_ItemSlot.SetIcon(petDisplay.Icon);
            // The PetQualityType value indexes both ITEM_QUALITY_SPRITE and PET_QUALITY_COLOR, so
            // each quality value needs an entry in both arrays.
            m_ItemSlot.SetQuality(Data.GlobalStringData.ITEM_QUALITY_SPRITE[(int)petTemplate.PetQualityType]);
            if (m_PetName != null)
            {
                m_PetName.text = Data.GlobalStringData.FormatColorText(petTemplate.PetName, Data.GlobalStringData.PET_QUALITY_COLOR[(int)petTemplate.PetQualityType]);
            }
            if (m_PetLevel != null)
            {
                m_PetLevel.text = itemData.petLevel;
            }
            if (m_FightFlag != null)
            {
                m_FightFlag.isVisible = itemData.isFightPet;
            }
            if (m_PetStatus != null)
            {
                m_PetStatus.text = itemData.petStatus;
            }
            if (m_CheckBox != null)
            {
                m_CheckBox.isVisible = itemData.showCheckBox;
                m_CheckBox.value = itemData.isCheck;
            }
            if (m_RedPoint != null)
            {
                m_RedPoint.isVisible = itemData.showRedPoint;
            }
        }
    }
}
