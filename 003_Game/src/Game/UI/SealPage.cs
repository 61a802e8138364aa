/*
 * Shows the seal screen. Awake finds the labels, panels, item slots and buttons and binds each
 * button to a SealLogic request, while SealLogic pushes values back through the Set and Show
 * methods. The level-up condition, strengthen condition, wake info and renew cost panels are
 * toggled separately, a countdown shows the remaining time, and a list control shows attribute
 * rows keyed by propertyIndex. Clicking either consume-item slot opens the item source view for
 * the item id that SetConsumeItemInfo stored in that slot. Up to ten effect objects are collected
 * hidden and later switched on one at a time by ShowSealEffect.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Engine;
using Engine.UI;
using Data;
using Utils;
using Game.GameLogic;

namespace Game.UI
{
    public class SealPage : UIPage
    {
        UIWidget level_up_panel_;
        UIWidget strengthen_panel_;
        UIWidget seal_info_panel_;
        UIWidget consume_info_panel_;
        UIDigitCountDown remain_time_;
        UILabel remaintime_text_;
        UISprite curr_seal_icon_;
        UILabel max_level_;
        UILabel levelup_level_;
        UILabel levelup_faction_;
        UILabel levelup_credit_;
        UIItemSlot conucmetm_;
        UIButton levelup_button_;
        UILabel strengthen_level_;
        UILabel strengthen_credit_;
        UIItemSlot conucmestrengt_;
        UIButton strengthen_button_;
        UISprite next_seal_icon_;
        UIWidget next_seal_icon_widget_;
        UIButton close_next_seal_button_;
        UILabel faction_level_;
        UILabel role_level_;
        UILabel wake_credit_;
        UILabel consume_credit_value_;
        UILabel consume_money_value_;
        UIButton consume_credit_button_;
        UIButton consume_money_button_;
        UIButton show_next_seal_button_;
        UIButton wake_button_;
        UIListCtrl attr_items_;
        UILabel seal_name_;
        List<GameObject> sealeffectlist_ = null;
        public SealPage()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            //封印名称
            seal_name_ = GetChild<UILabel>("SealLevelName/Name");
            //升级条件
            level_up_panel_ = GetChild<UIWidget>("LevelUpCondition");
            //觉醒封印信息
            seal_info_panel_ = GetChild<UIWidget>("WakeSealInfo");
            //消耗信息
            consume_info_panel_ = GetChild<UIWidget>("ConsumeInfo");
            //强化条件
            strengthen_panel_ = GetChild<UIWidget>("StrengthenCondition");
            //剩余时间                                                                   
            remain_time_ = AddComponentToChild<UIDigitCountDown>("RemainTimeText/SealRemainTime", true);

            // The label around the countdown; SetRemainTimeVisible toggles this label rather than
            // the countdown component.
            remaintime_text_ = GetChild<UILabel>("RemainTimeText", true);

            //5封印图标
            curr_seal_icon_ = GetChild<UISprite>("SealIcon", true);

            //最大等级
            max_level_ = GetChild<UILabel>("MaxLevel", true);

            //升级条件部分 等级
            levelup_level_ = GetChild<UILabel>("LevelUpCondition/Level", true);

            //升级条件部分 家族等级
            levelup_faction_ = GetChild<UILabel>("LevelUpCondition/Faction", true);

            //升级条件部分 功勋值
            levelup_credit_ = GetChild<UILabel>("LevelUpCondition/Credit", true);

            //升级条件 消耗的物品
            conucmetm_ = AddComponentToChild<UIItemSlot>("LevelUpCondition/ConsumeItem", true);

            // The level-up slot and the strengthen slot share OnItemClick, which reads
            // UIItemSlot.current to tell which one was pressed.
            if (conucmetm_ != null)
            {
                EventDelegate.Add(conucmetm_.onClick, OnItemClick);
            }
            //强化条件 满足强化
            strengthen_level_ = GetChild<UILabel>("StrengthenCondition/Level", true);


            strengthen_credit_ = GetChild<UILabel>("StrengthenCondition/Credit", true);

            conucmestrengt_ = AddComponentToChild<UIItemSlot>("StrengthenCondition/ConsumeItem1", true);

            if (conucmestrengt_ != null)
            {
                EventDelegate.Add(conucmestrengt_.onClick, OnItemClick);
            }

            //封印信息部分，家族等级要求
            faction_level_ = GetChild<UILabel>("WakeSealInfo/FactionLevel", true);

            //封印信息部分，角色等级要求
            role_level_ = GetChild<UILabel>("WakeSealInfo/RoleLevel", true);

            //封印信息部分，功勋值
            wake_credit_ = GetChild<UILabel>("WakeSealInfo/Credit", true);

            //封印信息部分，消耗功勋值
            consume_credit_value_ = GetChild<UILabel>("ConsumeInfo/ConsumeCreditValue", true);

            consume_money_value_ = GetChild<UILabel>("ConsumeInfo/ConsumeMoneyValue", true);


            //下一个图标
            next_seal_icon_ = GetChild<UISprite>("NextSealIcon/SealIcon/Icon", true);

            // Holds the next-seal icon and its close button; SetNextSealIconVisible toggles this
            // widget, while SetNextSealIcon only changes the sprite on its child.
            next_seal_icon_widget_ = GetChild<UIWidget>("NextSealIcon/SealIcon", true);


            close_next_seal_button_ = GetChild<UIButton>("NextSealIcon/SealIcon/Close", true);

            if (close_next_seal_button_ != null)
            {
                EventDelegate.Add(close_next_seal_button_.onClick, OnCloseNextSealClicked);
            }

            //升级按钮
            levelup_button_ = GetChild<UIButton>("LevelUpCondition/LevelUpBtn");
            if (levelup_button_ != null)
            {
                EventDelegate.Add(levelup_button_.onClick, OnLevelUpClicked);
            }
            //强化按钮
            strengthen_button_ = GetChild<UIButton>("StrengthenCondition/StrengthenBtn", true);
            if (strengthen_button_ != null)
            {
                EventDelegate.Add(strengthen_button_.onClick, OnStrengthenClicked);
            }
             
            //消耗信息按钮

            consume_credit_button_ = GetChild<UIButton>("ConsumeInfo/ConsumeCredit");

            if (consume_credit_button_ != null)
            {
                EventDelegate.Add(consume_credit_button_.onClick, OnConsumeCreditClicked);
            }

            consume_money_button_ = GetChild<UIButton>("ConsumeInfo/ConsumeMoney");

            if (consume_money_button_ != null)
            {
                EventDelegate.Add(consume_money_button_.onClick, OnConsumeMoneyClicked);
            }

            //下一个按钮
            show_next_seal_button_ = GetChild<UIButton>("NextSeal");
            if (show_next_seal_button_ != null)
            {
                EventDelegate.Add(show_next_seal_button_.onClick, OnShowNextSealClicked);
            }

            //觉醒按钮
            wake_button_ = GetChild<UIButton>("WakeSealInfo/WakeBtn");
            if (wake_button_ != null)
            {
                EventDelegate.Add(wake_button_.onClick, OnWakeClicked);
            }

            
            // The attribute list is created only if the "ListItem" template child exists;
            // otherwise attr_items_ stays null and AddProperty and RemoveAllProperty do nothing.
            string panel_path = "PropertyListPanel/PropertyList";
            {
                GameObject template = GetChildObject(panel_path + "/ListItem", false);
                if (template != null)
                {
                    attr_items_ = AddComponentToChild<UIListCtrl>(panel_path);
                    // Each row is a WingPropertyListItem built from the template and filled from a
                    // WingPropertyListItemData.
                    attr_items_.SetListener(new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(template, attr_items_.gameObject));
                   
                }
            }

		sealeffectlist_ = new List<GameObject>();
            // Each effect object found is hidden and appended, so positions close up over missing
            // ones: if only effects 1, 2 and 4 exist, effect 4 sits at position 2.
            for(int itpr =0; itpr < 10; itpr++)
            {
		        GameObject obj = GetChildObject("xiaoguangci_effect_"+(itpr+1) , true);
                if (obj == null)
                {
                    continue;
                }
                 
                obj.SetActive(false);                
                sealeffectlist_.Add(obj);
            }


        }

        /// <summary>
        /// Activates only the effect at list position index and deactivates the rest; an index
        /// outside the list, such as -1, hides them all.
        /// </summary>
        public void ShowSealEffect(int index)
        {
            for (int i = 0; i < sealeffectlist_.Count; ++i)
            {
                GameObject obj = sealeffectlist_[i];
                if (obj == null)
                {
                    continue;
                }
                obj.SetActive(index == i);
            }
        }

        /// <summary>
        /// The row's user data is its propertyIndex, which UpdatePropertyItem later uses to find
        /// the row.
        /// </summary>
        public void AddProperty(WingPropertyListItemData data)
        {
            if (attr_items_ != null)
            {
                attr_items_.AddItem(data, data.propertyIndex);
            }
        }

        public void RemoveAllProperty()
        {
            if (attr_items_ != null)
            {
                attr_items_.RemoveAllItem();
            }
        }

        /// <summary>
        /// Finds the row by propertyIndex, adds a new row when none has it, and otherwise replaces
        /// the found row's data in place; updating property 3 twice therefore leaves one row, not
        /// two.
        /// </summary>
        public void UpdatePropertyItem(WingPropertyListItemData data)
        {
            int index = attr_items_.GetItemIndexByUserData(data.propertyIndex);
            if(index == -1)
            {
                attr_items_.AddItem(data, data.propertyIndex);
            }
            else
            {
                attr_items_.UpdateItemAt(index, data);
            }
        }

        #region 类方法

        /// <summary>
        /// Each handler in this region only forwards the click to the SealLogic singleton; results
        /// come back through the setters.
        /// </summary>
        void OnWakeClicked()
        {
            SealLogic.Instance().RequestActive();
        }

        void OnStrengthenClicked()
        {
            SealLogic.Instance().RequestStrengthenLevel();
        }

        void OnLevelUpClicked()
        {
            SealLogic.Instance().RequestLevelUp();
        }

        void OnConsumeMoneyClicked()
        {
            SealLogic.Instance().RequestRenewBySmoney();
        }

        void OnConsumeCreditClicked()
        {
            SealLogic.Instance().RequestRenewByCredit();
        }

        void OnShowNextSealClicked()
        {
            SealLogic.Instance().ShowNextSeal();
        }

        void OnCloseNextSealClicked()
        {
            SealLogic.Instance().CloseNextSeal();
        }

        
        public void SetNextSealIcon(string icon_name)
        {
            if (next_seal_icon_ != null)
            {
                next_seal_icon_.spriteName = icon_name;
            }
        }

        public void SetNextSealIconVisible(bool visible)
        {
            if (next_seal_icon_widget_ != null)
            {
                next_seal_icon_widget_.isVisible = visible;
            }
        }

        /// <summary>
        /// Toggles the consume info panel, which holds both renew buttons and their cost labels.
        /// </summary>
        public void SetRenewInfoVisible(bool visible)
        {
            if (consume_info_panel_ != null)
            {
                consume_info_panel_.isVisible = visible;
            }
        }

        public void SetLevelUpVisible(bool visible)
        {
            if (level_up_panel_ != null)
            {
                level_up_panel_.isVisible = visible;
            }
        }

        public void SetStrengthenVisible(bool visible)
        {
            if (strengthen_panel_ != null)
            {
                strengthen_panel_.isVisible = visible;
            }
        }

        /// <summary>
        /// Toggles the wake info panel with the wake button and its faction level, role level and
        /// credit requirements.
        /// </summary>
        public void SetSealInfoVisible(bool visible)
        {
            if (seal_info_panel_ != null)
            {
                seal_info_panel_.isVisible = visible;
            }
        }

        /// <summary>
        /// The display type is set on every call before the remaining seconds are passed to the
        /// countdown.
        /// </summary>
        public void RemainTime(int seconds)
        {

            if (remain_time_ != null)
            {
                remain_time_.SetShowType(4);
                remain_time_.SetRemainTime(seconds);
            }

        }

        public void SetRemainTimeVisible(bool visible)
        {
            if (remaintime_text_ != null)
            {
                remaintime_text_.isVisible = visible;
            }
        }

        public void SetSealIcon(string icon_name)
        {
            if (curr_seal_icon_ != null)
            {
                curr_seal_icon_.spriteName = icon_name;
            }
        }

        public void ShowMaxLevel(bool visible)
        {
            if (max_level_ != null)
            {
                max_level_.isVisible = visible;
            }
        }

        /// <summary>
        /// Writes the level-up panel's faction requirement; SetFationLevel below writes the wake
        /// panel's one instead.
        /// </summary>
        public void SetPerFationLevel(string level)
        {
            if (levelup_faction_ != null)
            {
                levelup_faction_.text = level;
            }
        }

        /// <summary>
        /// Writes the level-up panel's "Level" label; the wake panel's role level goes through
        /// SetRoleLevel.
        /// </summary>
        public void SetPerRoleLevel(string level)
        {
            if (levelup_level_ != null)
            {
                levelup_level_.text = level;
            }
        }

        /// <summary>
        /// Level-up credit requirement; the wake panel's credit goes through SetCreditValue and the
        /// renew cost through SetRenewCredit.
        /// </summary>
        public void SetCredit(string value)
        {
            if (levelup_credit_ != null)
            {
                levelup_credit_.text = value;
            }
        }

        public void SetSealName(string name)
        {
            if(seal_name_ != null)
            {
                seal_name_.text = name;
            }    
        }

        /// <summary>
        /// Strengthen panel labels are separate from the level-up ones, and each has its own
        /// setter.
        /// </summary>
        public void SetStrengthenLevel(string value)
        {
            if (strengthen_level_ != null)
            {
                strengthen_level_.text = value;
            }
        }

        public void SetStrengthenCredit(string value)
        {
            if (strengthen_credit_ != null)
            {
                strengthen_credit_.text = value;
            }
        }

        public void SetCreditValue(string value)
        {
            if (wake_credit_ != null)
            {
                wake_credit_.text = value;
            }
        }

        public void SetFationLevel(string level)
        {
            if (faction_level_ != null)
            {
                faction_level_.text = level;
            }
        }

        public void SetRoleLevel(string level)
        {
            if (role_level_ != null)
            {
                role_level_.text = level;
            }
        }

        /// <summary>
        /// Renew cost in money, shown in the consume info panel next to the credit cost from
        /// SetRenewCredit.
        /// </summary>
        public void SetRenewBySmoney(string money)
        {
            if (consume_money_value_ != null)
            {
                consume_money_value_.text = money;
            }
        }
        public void SetRenewCredit(string credit)
        {
            if (consume_credit_value_ != null)
            {
                consume_credit_value_.text = credit;
            }
        }

        void OnItemClick()
        {
            // current is the slot whose click is being handled; a slot with no user data is
            // ignored.
            UIItemSlot current = Engine.UI.UIItemSlot.current;
            object userdata = current.GetUserData();
            if (userdata == null)
                return;
            // SetConsumeItemInfo stores the id as a UInt16, so the conversion returns the same
            // item id.
            ushort id = Convert.ToUInt16(userdata);
            ItemSourceLogic.Instance().ShowItemSource(id);
        }

        /// <summary>
        /// isFirst picks the level-up panel slot, otherwise the strengthen panel slot; if that slot
        /// was not found nothing is set. The item id becomes the slot's user data for OnItemClick,
        /// and equipLevel defaults to 0.
        /// </summary>
        public void SetConsumeItemInfo(bool isFirst, UIAtlas atlas, string iconName, string text, string qualityName, string qualityFxName, UInt16 itemid, UInt16 equipLevel=0)
        {
            UIItemSlot slot = null;

            if (isFirst)
            {
                slot = conucmetm_;
            }
            else
            {
                slot = conucmestrengt_;
            }

            if (slot == null)
            {

                return;
            }
            slot.SetAtlas(atlas);
            slot.SetIcon(iconName);
            slot.SetQuality(qualityName);
            slot.SetCount(text);
            slot.SetQualityFX(qualityFxName);
            slot.SetUserData(itemid);
            slot.SetLevel(equipLevel);
            
        }

        
        #endregion
    }
}
