/*
 * Shows a list of parties to apply to, plus the rule text and two owned-money amounts. Selection
 * changes and the apply button are reported to an ISocialApplyUIListener given through
 * SetListener. Until a listener is set, both events are dropped. Each list entry is keyed by its
 * partyID, and the selection handler converts that key back to ushort before reporting it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Game.UI
{
    public class SocialApplyDialog : Dialog
    {
        private UILabel mRule;
        private Engine.UI.UIListCtrl mPartyList;
        private UILabel mOwnSMoney;
        private UILabel mOwnMoney;
        private UIButton mApplyButton;

        private ISocialApplyUIListener mListener;

        public SocialApplyDialog()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            // The list control, its row listener and the change callback are set up only when the
            // list child exists.
            mPartyList = this.AddComponentToChild<Engine.UI.UIListCtrl>("PartyListPanel/List");
            if (mPartyList != null)
            {
                GameObject itemPrefab = this.GetChildObject("PartyListPanel/List/ListItem");
                Engine.UI.ListCtrlListener<SocialPartyListItem, SocialPartyListItemData> listener = 
                    new Engine.UI.ListCtrlListener<SocialPartyListItem, SocialPartyListItemData>(
                    itemPrefab, mPartyList.gameObject);
                mPartyList.SetListener(listener);
                EventDelegate.Add(mPartyList.onChange, this.OnChangeParty);
            }

            mRule = this.GetChild<UILabel>("Rule");
            mOwnSMoney = this.GetChild<UILabel>("OwnSMoney");
            mOwnMoney = this.GetChild<UILabel>("OwnMoney");
            mApplyButton = this.GetChild<UIButton>("ApplyButton");

            if (mApplyButton != null)
            {
                EventDelegate.Add(mApplyButton.onClick, this.OnTriggerApply);
            }
        }

        /// <summary>
        /// Replaces any earlier listener. Passing null silences both events.
        /// </summary>
        public void SetListener(ISocialApplyUIListener listener)
        {
            this.mListener = listener;
        }

        #region Event
        private void OnChangeParty()
        {
            // Despite the name, the value is the selected entry's partyID. Convert.ToUInt16
            // accepts any convertible numeric user data, turns null into 0, and throws
            // OverflowException outside 0 to 65535.
            ushort index = Convert.ToUInt16(mPartyList.GetSelItemUserData());
            if (mListener != null)
            {
                mListener.OnSelPartyChange(index);
            }
        }

        private void OnTriggerApply()
        {
            if (mListener != null)
            {
                mListener.OnTriggerApply();
            }
        }
        #endregion

        public void SetOwnMoney(string content)
        {
            if (mOwnMoney != null)
            {
                mOwnMoney.text = content;
            }
        }

        public void SetOwnSMoney(string content)
        {
            if (mOwnSMoney != null)
            {
                mOwnSMoney.text = content;
            }
        }

        public void SetRule(string content)
        {
            if (mRule != null)
            {
                mRule.text = content;
            }
        }

        public void RemoveAllSocialParty()
        {
            if (mPartyList != null)
            {
                mPartyList.RemoveAllItem();
            }
        }

        public void AddSocialParty(SocialPartyListItemData data)
        {
            if (mPartyList != null)
            {
                mPartyList.AddItem(data, data.partyID);
            }
        }

        /// <summary>
        /// Upsert by partyID. It appends through AddSocialParty when the lookup returns -1, and
        /// otherwise replaces the entry's data in place.
        /// </summary>
        public void UpdateSocialParty(SocialPartyListItemData data)
        {
            if (mPartyList != null)
            {
                int index = mPartyList.GetItemIndexByUserData(data.partyID, true);
                if (index == -1)
                {
                    this.AddSocialParty(data);
                }
                else
                {
                    mPartyList.UpdateItemAt(index, data);
                }
            }
        }

        /// <summary>
        /// Takes a list position, not a partyID.
        /// </summary>
        public void SetSelectItem(int index)
        {
            if (null != mPartyList)
            {
                mPartyList.SetSelItem(index);
            }
        }
    }

    /// <summary>
    /// Party row. It shows the name, description, icon sprite and cost, and it stores partyID as
    /// its user data so selection can be reported by ID.
    /// </summary>
    public class SocialPartyListItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<SocialPartyListItemData>
    {
        private UILabel mPartyName;
        private UILabel mPartyDesc;
        private UISprite mPartyIcon;
        private Engine.UI.UIMoneyCtrl mConsume;

        public SocialPartyListItem()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            mPartyName = this.GetChild<UILabel>("PartyName");
            mPartyDesc = this.GetChild<UILabel>("PartyDesc");
            mPartyIcon = this.GetChild<UISprite>("PartyIcon");
            mConsume = this.AddComponentToChild<Engine.UI.UIMoneyCtrl>("Consume");
        }

        public void Assign(SocialPartyListItemData info)
        {
            this.SetUserData(info.partyID);

            if (mPartyIcon != null)
            {
                mPartyIcon.spriteName = info.partyIcon;
            }
            if (mPartyDesc != null)
            {
                mPartyDesc.text = info.partyDesc;
            }
            if (mPartyName != null)
            {
                mPartyName.text = info.partyName;
            }
            if (mConsume != null)
            {
                // The cost goes to the money control as a numeric type code plus a display string.
                mConsume.SetAnyConsume(info.consumeType, info.consumeValue);
            }
        }
    }

    /// <summary>
    /// Pooled record for one party row. It has no explicit constructor.
    /// </summary>
    public class SocialPartyListItemData : Engine.Pool.SimplePool<SocialPartyListItemData>,
        Engine.UI.IListItemDataListener, Engine.Pool.IPool<SocialPartyListItemData>
    {
        public ushort partyID;
        public string partyName;
        public string partyIcon;
        public string partyDesc;
        public ushort consumeType;
        public string consumeValue;

        #region IListItemDataListener
        /// <summary>
        /// Convert.ToUInt16 lets the key arrive as any boxed integer type within ushort range, not
        /// only as ushort.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return this.partyID == Convert.ToUInt16(userData);
        }
        #endregion

        #region IPool
        public void ToPool()
        {
            SocialPartyListItemData.ToPool(this);
        }

        /// <summary>
        /// Leaves every field unchanged and returns this. A record taken from the pool keeps its
        /// previous values until the caller overwrites each one.
        /// </summary>
        public SocialPartyListItemData Reset()
        {
            return this;
        }
        #endregion
    }
}
