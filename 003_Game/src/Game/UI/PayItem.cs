/*
 * One payment-option row. Awake finds its labels, sprites and button, and Assign copies a
 * PayItemData into them and stores payID as the row's user data. A button click reads that payID
 * back and passes it to GameLogic.PayLogic. PayItemData is a pooled record matched by payID.
 */
using UnityEngine;  
using Engine;
using Engine.Utility;
using Engine.Ext; 
using EData;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    public class PayItem : UIListItem, IListItemListener<PayItemData>
    {
        private UILabel LevelLabel;
        private UILabel InfoLabel;
        private UILabel PriceLabel;
        private UISprite ItemSprite;
        private UISprite ImageLimit;
        private UIButton PayButton;
  
        protected override void Awake()
        {
            base.Awake();
            LevelLabel  = this.GetChild<UILabel>("Name", true);
            InfoLabel   = this.GetChild<UILabel>("Info", true);
            PriceLabel  = this.GetChild<UILabel>("Price", true);
            ItemSprite  = this.GetChild<UISprite>("Item", true);
            ImageLimit  = this.GetChild<UISprite>("Limit", true);
            PayButton   = this.GetChild<UIButton>("Button", true); 
            if (this.PayButton != null)
            {
                EventDelegate.Add(this.PayButton.onClick, new EventDelegate.Callback(this.OnPayButtonClick));
            }
        }

        public void Assign(PayItemData data)
        {
            // The fields cross over: data.info goes to the Info label through SetTitle, data.name
            // goes to the Name label through SetInfo, and price fills the Price label.
            SetTitle(data.info);
            SetItemIcon(data.item);
            SetIconLimit(data.limit);
            SetInfo(data.name);
            SetButton(data.price);
            // payID is stored as a boxed ushort, which OnPayButtonClick unboxes.
            SetUserData(data.payID);
        }

        private void OnPayButtonClick()
        {
            // Unboxing needs a boxed ushort exactly. User data of any other type, such as a boxed
            // int, throws InvalidCastException.
            ushort payID = (ushort)this.GetUserData();
            GameLogic.PayLogic.Instance().OnTriggerButton(payID); 
        }

        private void SetInfo(string strInfo)
        {
            if (null != LevelLabel)
                LevelLabel.text = strInfo;
        }

        private void SetTitle(string strTitle)
        {
            if (null != InfoLabel)
                InfoLabel.text = strTitle;
        }

        private void SetItemIcon(string iconStr)
        {
            if (null != ItemSprite)
                ItemSprite.spriteName = iconStr;
        }

        private void SetButton(string ButtonStr)
        {
            if (null != PriceLabel)
                PriceLabel.text = ButtonStr;
        }

        private void SetIconLimit(bool bFlag)
        {
            // The limit marker is toggled through isActive rather than isVisible.
            if (null != ImageLimit)
                ImageLimit.isActive = bFlag;
        }
    }
 
    public class PayItemData : SimplePool<PayItemData>, IListItemDataListener
    { 

        public string name;
        public string price;
        public string info;
        public ushort payID;
        public string item;
        public bool limit;

        public bool IsUserDataEqual(object rhsUid)
        {
            // (ushort)rhsUid is an unboxing cast, so the key must be a boxed ushort.
            // AddPayTypeItem passes data.payID, which is one.
            return (ushort)this.payID == (ushort)rhsUid;
        }

        public PayItemData Reset()
        { 
            // Returns this so the reset object can be used in the same expression.
            name = string.Empty;
            price = string.Empty;
            info = string.Empty;
            payID = 0;
            item = string.Empty;
            limit = false;
            return this;
        }

        public void ToPool()
        {
            PayItemData.ToPool(this);
        }
    }
}
