/*
 * Builds the acupoint screen: a large acupoint image, two overlaid lists (acupoint images and
 * acupoint names), a property list, and a panel showing the requirements and costs of the next
 * acupoint. The file also holds the list item views and the pooled data classes that feed each
 * list. Awake finds every widget by child path and binds each list to its item prefab and item
 * class. Any widget that is not found stays null, and every setter then does nothing. Callers fill
 * the dialog through the public setters and the Add, Update and RemoveAll calls, and the three
 * buttons forward their clicks to PulseLogic.
 */
namespace Game.UI
{
    using Game.GameLogic;
    using Engine;
    using Engine.UI;
    using UnityEngine;


    /// <summary>
    /// Every widget field may be null if its child path is missing from the prefab, so each public
    /// method checks its widget before touching it.
    /// </summary>
    public class AcupointDialog : Dialog
    {
        //acupoint
        private UISprite mAcupointImg;
        //property
        private UILabel mTitle;
        private UIButton mTipsButton;
        private UIListCtrl mPropertyList;

        //passAcupoint
        private UILabel mPassAcupointTitle;
        /// <summary>
        /// Labels inside PassAcupointContainer. Hiding that container hides all of them together.
        /// </summary>
        private UILabel mPassAcupointRequire;
        private UILabel mPassAcupointRoleLevel;
        private UILabel mPublicSpellExp;
        private UILabel mMoney;
        private UILabel mSuccessRate;
        private UILabel mPassAcupointButtonLabel;
        private UIButton mAddButton;
        private UIButton mPassAcupointButton;
        private UIWidget mPassAcupointContainer;

        //banner
        private UIListCtrl mAcupointImgList;
        /// <summary>
        /// Name overlay list. Its rows are keyed by the same acupointID as mAcupointImgList, so one
        /// id can address a row in both lists.
        /// </summary>
        private UIListCtrl mAcupointNameList;

        public AcupointDialog()
        {
        }

        /// <summary>
        /// base.Awake must run first, because the child lookups below depend on the dialog being
        /// set up.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            mAcupointImg = this.GetChild<UISprite>("AcupointImg");

            mPassAcupointContainer = this.GetChild<UIWidget>("PassAcupointContainer");
            mPassAcupointTitle = this.GetChild<UILabel>("PassAcupointContainer/Title");
            mPassAcupointRequire = this.GetChild<UILabel>("PassAcupointContainer/Require");
            mPassAcupointRoleLevel = this.GetChild<UILabel>("PassAcupointContainer/Level");
            mPublicSpellExp = this.GetChild<UILabel>("PassAcupointContainer/PublicSpellExp");
            mMoney = this.GetChild<UILabel>("PassAcupointContainer/Money");
            mSuccessRate = this.GetChild<UILabel>("PassAcupointContainer/Success");
            mPassAcupointButtonLabel = this.GetChild<UILabel>("PassAcupointContainer/PassAcupointButton/Label");
            mAddButton = this.GetChild<UIButton>("PassAcupointContainer/AddButton");
            mPassAcupointButton = this.GetChild<UIButton>("PassAcupointContainer/PassAcupointButton");

            // AddComponentToChild can come back null, so the listener is bound only when the list
            // exists. The prefab is the row template that the listener clones for each item.
            mAcupointImgList = this.AddComponentToChild<UIListCtrl>("AcupointContainer");
            var prefab = GetChildObject("AcupointContainer/AcupointListItem");
            if (mAcupointImgList != null)
            {
                var listener = new ListCtrlListener<AcupointItem, AcupointItemData>(prefab, mAcupointImgList.gameObject);
                mAcupointImgList.SetListener(listener);
            }
            
            // A second list is attached under the same AcupointContainer child but uses the
            // name-item prefab, so the names are laid over the acupoint images.
            mAcupointNameList = this.AddComponentToChild<UIListCtrl>("AcupointContainer");
            prefab = GetChildObject("AcupointContainer/AcupointNameListItem");
            if (mAcupointNameList != null)
            {
                var listener = new ListCtrlListener<AcupointNameItem, AcupointNameItemData>(prefab, mAcupointNameList.gameObject);
                mAcupointNameList.SetListener(listener);
            }


            mTitle = this.GetChild<UILabel>("PropertyContainer/Title");
            mTipsButton = this.GetChild<UIButton>("PropertyContainer/TipsButton");
            // Property rows are bound to PulsePropertyItem views and keyed by
            // PulsePropertyItemData.type.
            mPropertyList = this.AddComponentToChild<UIListCtrl>("PropertyContainer/PropertyPanel/Grid");
            prefab = this.GetChildObject("PropertyContainer/PropertyPanel/Grid/ListItem");
            if (mPropertyList != null)
            {
                var propertyListListener = new ListCtrlListener<PulsePropertyItem, PulsePropertyItemData>(prefab, mPropertyList.gameObject);
                mPropertyList.SetListener(propertyListListener);
            }

            // Each click handler is registered only if its button was found, so a missing button
            // leaves no dangling delegate.
            if (mAddButton != null)
                EventDelegate.Add(this.mAddButton.onClick, OnClickAddPublicSpellExpButton);

            if (mPassAcupointButton != null)
                EventDelegate.Add(this.mPassAcupointButton.onClick, OnClickedPassAcupointButton);

            if (mTipsButton != null)
                EventDelegate.Add(this.mTipsButton.onClick, OnClickTipsButton);

            // The success rate is shown only when both conditions hold. If GameConfig.GOV_REVIEW
            // is true, or SystemParamLogic reports no success rate, the label and the add button
            // are hidden for the whole life of this dialog.
            bool hasSuccessRateLab = !GameConfig.GOV_REVIEW && SystemParamLogic.Instance().HasSuccessRate();

            SetSuccessRateLabel(hasSuccessRateLab);
        }

        /// <summary>
        /// The success-rate label and the add-exp button always share one visibility flag.
        /// ResetPassAcupointInfo clears the label text but never changes this flag.
        /// </summary>
        void SetSuccessRateLabel(bool isVisible)
        {
            if (mSuccessRate != null)
                mSuccessRate.isVisible = isVisible;

            if (mAddButton != null)
                mAddButton.isVisible = isVisible;
        }

        /// <summary>
        /// The three click handlers carry no state of their own and hand off to PulseLogic, which
        /// decides what each click does.
        /// </summary>
        private void OnClickAddPublicSpellExpButton()
        {
            PulseLogic.Instance().OnClickAddPublicSpellExpButton();
        }

        private void OnClickedPassAcupointButton()
        {
            PulseLogic.Instance().OnClickedPassAcupointButton();
        }

        private void OnClickTipsButton()
        {
            PulseLogic.Instance().OnClickTipsButton();
        }

        /// <summary>
        /// Sets the sprite by name. The name must exist in the sprite's atlas for anything to show.
        /// </summary>
        public void SetAcupointImg(string img)
        {
            if (mAcupointImg != null)
            {
                mAcupointImg.spriteName = img;
            }
        }

        /// <summary>
        /// Hides or shows the whole pass-acupoint panel in one call, including its buttons.
        /// </summary>
        public void SetPassAcupointContainerVisible(bool visible)
        {
            if (mPassAcupointContainer != null)
            {
                mPassAcupointContainer.isVisible = visible;
            }
        }

        public void SetPassAcupointTitle(string name)
        {
            if (mPassAcupointTitle != null)
            {
                mPassAcupointTitle.text = name;
            }
        }

        public void SetPassAcupointRequire(string catg)
        {
            if (mPassAcupointRequire != null)
            {
                mPassAcupointRequire.text = catg;
            }
        }

        public void SetPassAcupointRoleLevel(string level)
        {
            if (mPassAcupointRoleLevel != null)
            {
                mPassAcupointRoleLevel.text = level;
            }
        }

        public void SetPublicSpellExp(string exp)
        {
            if (mPublicSpellExp != null)
            {
                mPublicSpellExp.text = exp;
            }
        }

        public void SetMoney(string money)
        {
            if (mMoney != null)
            {
                mMoney.text = money;
            }
        }

        public void SetSuccessRate(string rate)
        {
            if (mSuccessRate != null)
            {
                mSuccessRate.text = rate;
            }
        }

        public void SetPassAcupointButtonInfo(string str)
        {
            if (mPassAcupointButtonLabel != null)
            {
                mPassAcupointButtonLabel.text = str;
            }
        }

        /// <summary>
        /// Hides the pass panel and blanks every label in it, so stale costs from a previous
        /// acupoint never show. Success-rate visibility set in Awake is left as it was.
        /// </summary>
        public void ResetPassAcupointInfo()
        {
            SetPassAcupointContainerVisible(false);

            SetPassAcupointTitle(string.Empty);
            SetPassAcupointRequire(string.Empty);
            SetPassAcupointRoleLevel(string.Empty);
            SetPublicSpellExp(string.Empty);
            SetMoney(string.Empty);
            SetSuccessRate(string.Empty);
            SetPassAcupointButtonInfo(string.Empty);
        }

        /// <summary>
        /// The row is keyed by acupointID, which is a ushort. Later updates must look it up with a
        /// ushort key too, because AcupointItemData.IsUserDataEqual unboxes the key as a ushort.
        /// </summary>
        public void AddAcupointItem(AcupointItemData data)
        {
            if (mAcupointImgList != null)
            {
                this.mAcupointImgList.AddItem(data, data.acupointID);
            }
        }

        /// <summary>
        /// Finds the row by acupointID and redraws it in place. If no row has that id, the call
        /// does nothing; it does not add the row.
        /// </summary>
        public void UpdateAcupointItem(AcupointItemData data)
        {
            if(mAcupointImgList != null)
            {
                int index = mAcupointImgList.GetItemIndexByUserData(data.acupointID);
                if(index != -1)
                {
                    mAcupointImgList.UpdateItemAt(index, data);
                }
            }
        }

        /// <summary>
        /// Empties the image list. To rebuild it, call this and then AddAcupointItem once per
        /// acupoint.
        /// </summary>
        public void RemoveAllAcupointItem()
        {
            if(mAcupointImgList != null)
            {
                mAcupointImgList.RemoveAllItem();
            }
        }

        public void AddAcupointNameItem(AcupointNameItemData data)
        {
            if(mAcupointNameList != null)
            {
                this.mAcupointNameList.AddItem(data, data.acupointID);
            }
        }

        /// <summary>
        /// Same lookup as UpdateAcupointItem, but against the name list. A missing id is ignored.
        /// </summary>
        public void UpdateAcupointNameItem(AcupointNameItemData data)
        {
            if(mAcupointNameList != null)
            {
                int index = mAcupointNameList.GetItemIndexByUserData(data.acupointID);
                if (index != -1)
                {
                    mAcupointNameList.UpdateItemAt(index, data);
                }
            }
        }

        public void RemoveAllAcupointNameItem()
        {
            if (mAcupointNameList != null)
            {
                mAcupointNameList.RemoveAllItem();
            }
        }

        public void SetPropertyTitle(string title)
        {
            if (this.mTitle != null)
            {
                this.mTitle.text = title;
            }
        }

        /// <summary>
        /// Rows are keyed by type, an int. Adding two items with the same type gives two rows that
        /// share one key.
        /// </summary>
        public void AddPropertyItem(PulsePropertyItemData data)
        {
            if(mPropertyList != null)
            {
                this.mPropertyList.AddItem(data, data.type);
            }
        }

        public void RemoveAllPropertyItem()
        {
            if (this.mPropertyList != null)
            {
                this.mPropertyList.RemoveAllItem();
            }
        }

    }

    /// <summary>
    /// One acupoint marker. Its sprite and effects depend on the acupoint's state, and it is placed
    /// at the position given in its data.
    /// </summary>
    public class AcupointItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<AcupointItemData>
    {
        private UISprite mImgSprite;

        private GameObject mPassingEff;
        private GameObject mPassEff;

        public AcupointItem()
        {
            
        }

        /// <summary>
        /// Both effect objects are looked up with a second argument of false. Either one may be
        /// null, and SetEffState checks for that.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this.mImgSprite = this.GetChild<UISprite>("AcupointImg");
        
            this.mPassEff = this.GetChildObject("Acupoint_eff/Pass", false);
            this.mPassingEff = this.GetChildObject("Acupoint_eff/Passing", false);
        }

        /// <summary>
        /// The acupoint id is stored as the row's user data. The marker is then moved to
        /// acupointPos in its parent's local space, so the layout comes from the data rather than
        /// from a grid.
        /// </summary>
        public void Assign(AcupointItemData data)
        {
            SetUserData(data.acupointID);


            SetAcupointImg(data.acupointImg, data.acupointState);
            this.transform.localPosition = data.acupointPos;

            SetEffState(data.acupointState);
        }

        /// <summary>
        /// The sprite name is made by formatting Data.GlobalStringData.PULSE_CONNECT_URL with the
        /// image name and the state. A change in state therefore changes the sprite.
        /// </summary>
        private void SetAcupointImg(string img, ushort state)
        {
            if (mImgSprite != null)
            {
                this.mImgSprite.spriteName = string.Format(Data.GlobalStringData.PULSE_CONNECT_URL, img, state);
            }

           
        }

        /// <summary>
        /// State 3 turns on the Pass effect and state 2 turns on the Passing effect. Any other
        /// value, such as 0 or 1, turns both off.
        /// </summary>
        private void SetEffState(ushort state)
        {
            if (this.mPassEff != null)
            {
                this.mPassEff.SetActive(state == 3);
            }

            if(this.mPassingEff != null)
            {
                this.mPassingEff.SetActive(state == 2);
            }
        }
    }

    /// <summary>
    /// Pooled row data for the acupoint image list. The fields are public and are filled by the
    /// caller before AddItem or UpdateItemAt.
    /// </summary>
    public class AcupointItemData : Engine.Pool.SimplePool<AcupointItemData>, Engine.UI.IListItemDataListener, Engine.Pool.IPool<AcupointItemData>
    {
        public ushort acupointID;
        public string acupointImg;
        public ushort acupointState;
        public Vector3 acupointPos;
        public AcupointItemData()
        {
        }

        /// <summary>
        /// Restores every field to its default and returns this, so a call can be chained.
        /// </summary>
        public AcupointItemData Reset()
        {
            this.acupointID = 0;
            this.acupointImg = string.Empty;
            this.acupointState = 0;
            this.acupointPos = Vector3.zero;

            return this;
        }

        /// <summary>
        /// The cast is an unbox, so userData must be a boxed ushort. A boxed int here, even with
        /// the same value, throws InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return acupointID == (ushort)userData;
        }

        /// <summary>
        /// Returns this instance to the shared SimplePool for AcupointItemData.
        /// </summary>
        public void ToPool()
        {
            Engine.Pool.SimplePool<AcupointItemData>.ToPool(this);
        }
    }

    /// <summary>
    /// Name label row placed over its acupoint. It uses the same acupointID key and the same local
    /// positioning as AcupointItem.
    /// </summary>
    public class AcupointNameItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<AcupointNameItemData>
    {
        private UILabel mNameLabel;
        private UILabel mLevelLabel;

        public AcupointNameItem()
        {
            
        }

        protected override void Awake()
        {
            base.Awake();

            this.mNameLabel = this.GetChild<UILabel>("Name");
            this.mLevelLabel = this.GetChild<UILabel>("Level");
        }

        /// <summary>
        /// Stores the id as the row's user data, then moves the label to acupointPos and sets its
        /// name and level text.
        /// </summary>
        public void Assign(AcupointNameItemData data)
        {

            base.SetUserData(data.acupointID);

            this.transform.localPosition = data.acupointPos;
            SetAcupointName(data.acupointName);
            SetAcupointLevel(data.acupointLevel);
        }

        private void SetAcupointName(string name)
        {
            if (this.mNameLabel != null)
            {
                this.mNameLabel.text = name;
            }
        }

        private void SetAcupointLevel(string level)
        {
            if (this.mLevelLabel != null)
            {
                this.mLevelLabel.text = level;
            }
        }
    }

    /// <summary>
    /// Pooled data for the name overlay list. The level field is a preformatted string, not a
    /// number.
    /// </summary>
    public class AcupointNameItemData : Engine.Pool.SimplePool<AcupointNameItemData>, Engine.UI.IListItemDataListener, Engine.Pool.IPool<AcupointNameItemData>
    {
        public ushort acupointID;
        public string acupointName;
        public string acupointLevel;
        public Vector3 acupointPos;
        public AcupointNameItemData()
        {
        }

        public AcupointNameItemData Reset()
        {
            this.acupointID = 0;
            this.acupointName = string.Empty;
            this.acupointLevel = string.Empty;
            this.acupointPos = Vector3.zero;

            return this;
        }

        /// <summary>
        /// Unboxes the key as a ushort, matching the acupointID passed to AddItem.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return this.acupointID == (ushort)userData;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<AcupointNameItemData>.ToPool(this);
        }
    }

    /// <summary>
    /// One name and value row in the property grid.
    /// </summary>
    public class PulsePropertyItem : Engine.UI.UIListItem, Engine.UI.IListItemListener<PulsePropertyItemData>
    {
        private UILabel mPropertyNameLabel;
        private UILabel mPropertyValueLabel;

        public PulsePropertyItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            this.mPropertyNameLabel = this.GetChild<UILabel>("PropertyName");
            this.mPropertyValueLabel = this.GetChild<UILabel>("PropertyValue");

            
        }


        /// <summary>
        /// Unlike the acupoint rows, this Assign does not call SetUserData. It only writes the two
        /// labels.
        /// </summary>
        public void Assign(PulsePropertyItemData data)
        {
            SetPropertyName(data.propertyName);
            SetPropertyValue(data.propertyValue);
        }

        private void SetPropertyName(string name)
        {
            if (this.mPropertyNameLabel != null)
            {
                this.mPropertyNameLabel.text = name;
            }
        }

        private void SetPropertyValue(string value)
        {
            if (this.mPropertyValueLabel != null)
            {
                this.mPropertyValueLabel.text = value; 
            }
        }
    }

    /// <summary>
    /// Pooled data for a property row. type is the list key, and name and value are shown as given.
    /// </summary>
    public class PulsePropertyItemData : Engine.Pool.SimplePool<PulsePropertyItemData>, Engine.UI.IListItemDataListener, Engine.Pool.IPool<PulsePropertyItemData>
    {
        public int type;
        public string propertyName;
        public string propertyValue;

        public PulsePropertyItemData()
        {
        }

        public PulsePropertyItemData Reset()
        {
            this.type = 0;
            this.propertyName = string.Empty;
            this.propertyValue = string.Empty;
            return this;
        }

        /// <summary>
        /// userData must be a boxed int, matching the int type passed to AddItem in
        /// AddPropertyItem.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return type == (int)userData;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<PulsePropertyItemData>.ToPool(this);
        }
    }
}
