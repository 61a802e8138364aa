/*
 * Shows the selected pet's details on one tab of the pet screen. Awake looks up each label, bar,
 * star control and button by child path and wires the exp-item list. The public setters then write
 * caller-supplied strings and numbers into those widgets, and each setter does nothing when its
 * widget was not found. Exp-item rows are keyed by the item's globalIndex, which ties add, remove
 * and update together. Clearing runs through the base pages first and then blanks this page's own
 * fields, and the carry button passes its click to the pet remake logic singleton.
 */
using Engine.UI;
using UnityEngine;
using Game.GameLogic;
namespace Game.UI
{
	public class PetInfoPage : PetPropertyPage
	{
        private UILabel m_CombatValue;
        private GameObject m_JobContainer;
        private UILabel m_PetName;
        private UILabel m_PetLevel;
        private UILabel m_PetQuality;
        private UILabel m_PetAttack;
        private UILabel m_PetExp;
        private UIProgressBar m_PetExpBar;
        private UIStarCtrl m_PetStar;
        private UIButton m_DropPet;
        private UILabel m_PetCount;
        private UILabel m_PetGrowth;
        private UIListCtrl m_ExpItemList;
        private UILabel m_MainProperty;
        //界面加载的处理
        protected override void Awake()
        {
            // The base Awake runs first, so the pet list, remake button, attribute list and
            // consume slots of the parent pages exist before this page adds its own widgets.
            base.Awake();

            //战斗力
            m_CombatValue = GetChild<UILabel>("CombatValue", true);

            //人物模型容器
            m_JobContainer = GetChildObject("AvatarContainer", true);
           
            //名字
            m_PetName = GetChild<UILabel>("PetName", true);
        
            //等级
            m_PetLevel = GetChild<UILabel>("PetLevel", true);

            //品质
            m_PetQuality = GetChild<UILabel>("PetQuality", true);

            //攻击力
            m_PetAttack = GetChild<UILabel>("PetAttack", true);

            //经验描述
            m_PetExp = GetChild<UILabel>("PetExp", true);

            //经验进度条
            m_PetExpBar = GetChild<UIProgressBar>("PetExpBar", true);

            //星级控制
            m_PetStar = AddComponentToChild<UIStarCtrl>("PetStar", true);

            //携带出战按钮
            m_DropPet = GetChild<UIButton>("DropPet", true);
            //绑定事件
            if (m_DropPet != null)
            {
                // The click only reaches OnTriggerDropPet; the page keeps no state about the
                // result.
                EventDelegate.Add(m_DropPet.onClick, OnTriggerDropPet);
            }

            //数量
            m_PetCount = GetChild<UILabel>("PetCount", true);

            //成长
            m_PetGrowth = GetChild<UILabel>("PetGrowth", true);

            //主属性
            m_MainProperty = GetChild<UILabel>("MainProperty", true);

            //经验道具列表
            m_ExpItemList = AddComponentToChild<UIListCtrl>("PetExpListPanel/List", true);
            GameObject listItemTemplate = GetChildObject("PetExpListPanel/List/ListItem", true);
            // Both the list and its template row must exist; the listener then builds
            // ItemUseListItem rows from that template under the list's GameObject.
            if (m_ExpItemList != null && listItemTemplate != null)
            {
                ListCtrlListener<ItemUseListItem, ItemUseListItemData> listener = new ListCtrlListener<ItemUseListItem, ItemUseListItemData>(listItemTemplate, m_ExpItemList.gameObject);
                m_ExpItemList.SetListener(listener);
            }
        }

        //设置主属性值
        public void SetMainProperty(string propertyText)
        {
            // This uses Unity's object-to-bool conversion, which is false for a null or destroyed
            // label, unlike the plain null checks in the other setters.
            if (m_MainProperty)
            {
                m_MainProperty.text = propertyText;
            }
        }

        //清空经验列表
        public void RemoveAllPetExpItem()
        {
            if (m_ExpItemList != null)
            {
                m_ExpItemList.RemoveAllItem();
            }
        }
        //增加经验列表项
        public void AddPetExpItem(ItemUseListItemData data)
        {
            if (m_ExpItemList != null)
            {
                // The item's globalIndex is stored as the row's user data, and RemovePetExpItem
                // and UpdatePetExpItem look rows up by that key.
                m_ExpItemList.AddItem(data, data.globalIndex, false);
            }
        }
        //删除经验列表项
        public void RemovePetExpItem(ushort globalIndex)
        {
            if (m_ExpItemList != null)
            {
                m_ExpItemList.RemoveItemByUserData(globalIndex, true);
            }
        }
        //更新经验列表项
        public void UpdatePetExpItem(ItemUseListItemData itemData)
        {
            if (m_ExpItemList != null)
            {
                // This is an update-or-add: for globalIndex 12, an existing row with key 12 is
                // redrawn at its index, and a missing one (-1) is appended through AddPetExpItem.
                int itemIndex = m_ExpItemList.GetItemIndexByUserData(itemData.globalIndex, true);
                if (itemIndex != -1)
                {
                    m_ExpItemList.UpdateItemAt(itemIndex, itemData);
                }
                else
                {
                    AddPetExpItem(itemData);
                }
            }
        }
        //获得角色容器的gameobject
        public GameObject JobContainer
        {
            get{ return m_JobContainer;}
        }

        //点击携带按钮
        private void OnTriggerDropPet()
        {
            // Only forwards the click; what carrying the pet into battle means is decided in
            // PetRemakeLogic.
            PetRemakeLogic.Instance().OnTriggerDropPet();
        }

        //成长
        public void SetPetGrowth(string growth)
        {
            if (m_PetGrowth != null)
            {
                m_PetGrowth.text = growth;
            }
        }

        //数量
        public void SetPetCount(string count)
        {
            if (m_PetCount != null)
            {
                m_PetCount.text = count;
            }
        }

        //战斗力
        public void SetCombatValue(string combat)
        {
            if (m_CombatValue != null)
            {
                m_CombatValue.text = combat;
            }
        }

        //显示名字
        public void SetPetName(string petName)
        {
            if (m_PetName != null)
            {
                m_PetName.text = petName;
            }
        }

        //显示等级
        public void SetPetLevel(string petLevel)
        {
            if (m_PetLevel != null)
            {
                m_PetLevel.text = petLevel;
            }
        }

        //显示品质
        public void SetPetQuality(string petQuality)
        {
            if (m_PetQuality != null)
            {
                m_PetQuality.text = petQuality;
            }
        }

        //显示攻击力
        public void SetPetAttack(string petAttack)
        {
            if (m_PetAttack != null)
            {
                m_PetAttack.text = petAttack;
            }
        }

        //显示经验
        public void SetPetExp(string petExp)
        {
            if (m_PetExp != null)
            {
                m_PetExp.text = petExp;
            }
        }

        //显示经验进度条
        public void SetExpBar(float progress)
        {
            if (m_PetExpBar != null)
            {
                // The progress value goes straight into the bar, so the caller supplies the
                // ready-made fraction; ClearSelPetInfo passes 0.
                m_PetExpBar.value = progress;
            }
        }

        //设置星级
        public void SetPetStar(int star)
        {
            if (m_PetStar != null)
            {
                // The star count is handed to the star control as is; ClearSelPetInfo passes 0 to
                // reset it.
                m_PetStar.ShowStar(star);
            }
        }

        /// <summary>
        /// 清空信息
        /// </summary>
        public override void ClearSelPetInfo()
        {
            // The base chain first deletes the pet icon, empties the attribute list and clears the
            // consume area, then this page blanks its labels, bar and stars. The pet count, main
            // property and exp-item list are left as they are.
            base.ClearSelPetInfo();
            SetCombatValue(string.Empty);
            SetPetName(string.Empty);
            SetPetLevel(string.Empty);
            SetPetQuality(string.Empty);
            SetPetAttack(string.Empty);
            SetPetExp(string.Empty);
            SetPetGrowth(string.Empty);
            SetExpBar(0.0f);
            SetPetStar(0);
            // Resets the base page's remake button label to the PET_SET_FIGHT string.
            SetRemakeButtonText(Data.GlobalStringData.PET_SET_FIGHT);
        }

    }
}
