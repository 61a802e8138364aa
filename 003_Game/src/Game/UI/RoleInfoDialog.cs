/*
 * Drives the role info panel on the main screen. Awake finds child widgets by path, wires their
 * clicks to logic singletons, and builds a buff list only when a template child exists. Game logic
 * then pushes state in through the public setters: name, level, HP and power bars with labels,
 * currency, VIP and PvP state. Buff entries are pooled BuffListItemData objects keyed by buffId,
 * each shown by a BuffListItem that renders icon, stack count and a timed mask tween. Clicking a
 * buff item opens the buff list dialog for the current target or for the main player.
 */
using UnityEngine;
using Engine.UI;
using System;
using Game.GameLogic;
using Game.UI;
using Engine;

namespace Game.UI
{
    // 主界面上角角色信息界面
    public class RoleInfoDialog : Dialog, IBuffListHelper
	{
        private UILabel mLabName = null;
        private UILabel mLabLevel = null;
        private UILabel mLabCombatValue = null;	//战斗力数值标签
        private UISprite mSpriteHeadImg = null;
        private UIHealthBar mHealthBar = null;
        private UIHealthBar mPowerBar = null;
        private UILabel mLabPowerProgress = null;   //魔法进度
        private UILabel mLabHPProgress = null;  //血量进度
        private UIWidget mBarContainer = null;	//血蓝条binding组件
        private UIButton mPvPButton = null;     
        private UILabel mLabPvPButtonText = null;  //pvp按钮文本
        private UISprite mRedPoint = null;     // 红点
        private UISprite mVIPButton = null;		//vip按钮图标
        private UISprite mVIPBG = null;			//vip按钮背景
        private UISprite mNoVIPBG = null;       //非vip按钮背景
        private UIButton mVIPButtonObj = null;	//vip按钮
        private UIButton mRoleImproveButton = null; //提升实力按钮
        private GameObject m_RoleImproveFx = null;     // 提升实力按钮特效
        private UIButton m_AntiAddictionBtn = null;	//防沉迷按钮
        private UILabel mSMoney = null;	//游戏币
        private UILabel mBindSMoney = null;	//绑定游戏币
        /// <summary>
        /// Stays null when the BuffItem template child is missing, which turns every buff method
        /// below into a no-op that returns null or 0.
        /// </summary>
        private UIListCtrl mBuffCtrl = null;// Buff列表

        /// <summary>
        /// Every widget lookup happens here, so it must run before any setter. SetRoleLevel,
        /// SetCombatValue, SetRoleImage, SetHP and SetPower use their widgets without a null check.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            mLabName = GetChild<UILabel>("RoleName");
            mLabLevel = GetChild<UILabel>("LevelLab");
            mSpriteHeadImg = GetChild<UISprite>("HeadImg");
            mLabCombatValue = GetChild<UILabel>("BarContainer/CombatValue");
            mLabPowerProgress = GetChild<UILabel>("BarContainer/PowerProgress");
            mLabHPProgress = GetChild<UILabel>("BarContainer/HPProgress");
            mRedPoint = GetChild<UISprite>("RedPoint");

            mHealthBar = AddComponentToChild<UIHealthBar>("BarContainer/HPBar");
            mPowerBar = AddComponentToChild<UIHealthBar>("BarContainer/PowerBar");
            mBarContainer = GetChild<UIWidget>("BarContainer");
            mPvPButton = GetChild<UIButton>("PvPMode");
            mLabPvPButtonText = GetChild<UILabel>("PvPMode/Label");

            mVIPButtonObj = GetChild<UIButton>("BarContainer/VIPButton");
            mVIPButton = GetChild<UISprite>("BarContainer/VIPButtonItem");
            mVIPBG = GetChild<UISprite>("BarContainer/VIPBG");
            mNoVIPBG = GetChild<UISprite>("BarContainer/NoVIPBG");
            // These lookups pass false as a second argument, as do the anti-addiction button, the
            // buff template and the buff list. The code null-checks these before touching them.
            mRoleImproveButton = GetChild<UIButton>("BarContainer/RoleImproveButton", false);
            m_RoleImproveFx = GetChildObject("BarContainer/RoleImproveButton/LightFX", false);
            mSMoney = GetChild<UILabel>("BarContainer/Assets/Smoney");
            mBindSMoney = GetChild<UILabel>("BarContainer/Assets/BindSmoney");

            // The non-VIP background starts hidden; only ShowVIPButton(false) makes it visible.
            if (mNoVIPBG != null)
            {
                mNoVIPBG.isVisible = false;
            }

            m_AntiAddictionBtn = GetChild<UIButton>("BarContainer/AntiAddiction", false);
            if (m_AntiAddictionBtn != null)
            {
                // The button's visibility comes from a system parameter rather than the prefab.
                m_AntiAddictionBtn.isVisible = SystemParamLogic.Instance().IsShowReviewIcon();
                EventDelegate.Add(m_AntiAddictionBtn.onClick, OnClickAntiAddictionBtn);
            }

            if (mRoleImproveButton != null)
            {
                EventDelegate.Add(mRoleImproveButton.onClick, OnRoleImproveBtn);
            }

            if (mPvPButton != null)
            {
                EventDelegate.Add(mPvPButton.onClick, OnPvPButton);
            }

            //头像（功能设置）
            UIEventListener imageListener = UIEventListener.Get(mSpriteHeadImg.gameObject);
            imageListener.onClick = OnImageClick;

            if (mVIPButtonObj != null)
            {
                EventDelegate.Add(mVIPButtonObj.onClick, OnVIPButton);
            }

            //去掉审核忽略vip系统限制
            if (GameConfig.REVIEW)
            {
                // Only review builds consult this parameter. Otherwise the VIP widgets keep
                // whatever visibility the prefab gave them.
                if (SystemParamLogic.Instance().IsShowVIPButton() == false)
                {
                    ShowVIPButton(false);
                }
            }

            {
                // The list control is attached only when the item template exists, and the
                // listener is given that template to build BuffListItem entries from.
                GameObject buffPrefab = GetChildObject("BarContainer/BuffList/BuffItem", false);
                if (null != buffPrefab)
                {
                    mBuffCtrl = AddComponentToChild<UIListCtrl>("BarContainer/BuffList", false);
                    mBuffCtrl.SetListener(new ListCtrlListener<BuffListItem, BuffListItemData>(buffPrefab, mBuffCtrl.gameObject));
                }
            }
        }

        private void OnClickAntiAddictionBtn()
        {
            AntiAddictionLogic.Instance().ShowAntiAddictionNotice();
        }

        private void OnRoleImproveBtn()
        {
            RoleImproveLogic.Instance().OpenRoleImproveDialog();
        }

        /// <summary>
        /// Toggles only the effect object. The improve button's own visibility is set separately by
        /// SetRoleImproveBtnVisible.
        /// </summary>
        public void ShowFx(bool show)
        {
            if(m_RoleImproveFx != null)
            {
                m_RoleImproveFx.SetActive(show);
             }

        }

        public void SetRoleImproveBtnVisible(bool show)
        {
            if (mRoleImproveButton != null)
            {
                mRoleImproveButton.isVisible = show;
            }
        }

        /// <summary>
        /// The VIP background, icon and button follow show, while the non-VIP background takes the
        /// opposite. For example, false hides the three VIP widgets and shows the non-VIP
        /// background.
        /// </summary>
        public void ShowVIPButton(bool show)
        {
            if (mVIPBG != null)
            {
                mVIPBG.isVisible = show;
            }

            if (mNoVIPBG != null)
            {
                mNoVIPBG.isVisible = !show;
            }

            if (mVIPButton != null)
            {
                mVIPButton.isVisible = show;
            }

            if(mVIPButtonObj != null)
            {
                mVIPButtonObj.isVisible = show;
            }
        }

        private void OnVIPButton()
        {
            RoleDataLogic.Instance().OnVIPButton();
        }

        public void SetVIPButtonItem(string imageName)
        {
            if (mVIPButton != null)
            {
                mVIPButton.spriteName = imageName;
            }
        }

        private void OnPvPButton()
        {
            PvPLogic.Instance().OpenPvPModeChoiceDialog();
        }

        public void EnablePvPMode(bool enbale)
        {
            if (mPvPButton != null)
            {
                mPvPButton.isEnabled = enbale;
            }
        }

        /// <summary>
        /// Only the button's normal sprite is swapped, so the current mode is shown as an image,
        /// not as label text.
        /// </summary>
        public void SetPvPMode(string spriteName)
        {

            if (mPvPButton != null)
            {
                mPvPButton.normalSprite = spriteName;
            }
        }

        //显示血量、蓝量框
        public void ShowBarContainer()
        {
            if (mBarContainer != null)
            {
                mBarContainer.isVisible = true;
            }
        }

        //隐藏血量、蓝量框
        public void HideBarContainer()
        {
            if (mBarContainer != null)
            {
                mBarContainer.isVisible = false;
            }
        }

        private void OnImageClick(GameObject go)
        {
            Game.GameLogic.RoleDataLogic.Instance().OnTriggerRoleFace();
        }

        //设置角色名字
        public void SetRoleName(string roleName)
        {
            if (mLabName)
            {
                mLabName.text = roleName;
            }
        }

        //设置角色等级
        public void SetRoleLevel(string roleLevel)
        {
            mLabLevel.text = roleLevel;
        }

        //设置角色战斗力
        public void SetCombatValue(string combatValue)
        {
            mLabCombatValue.text = combatValue;
        }

        // 设置角色头像
        public void SetRoleImage(string imageName, string atlasName = "")
        {
            mSpriteHeadImg.spriteName = imageName;
            // With the default empty atlasName, only the sprite name changes and the current atlas
            // stays. When the lookup fails, an error is logged and the looked-up value is still
            // assigned to the sprite.
            if(atlasName != string.Empty)
            {
                UIAtlas atlas = UIAssets.GetAltas(atlasName);
                if(!atlas) { Module.Log.Error("RoleInfoDialog.SetRoleImage can't find atlas" + atlasName); }
                mSpriteHeadImg.atlas = atlas;
            }
        }

        //设置生命值
        public void SetHP(int curHP, int maxHP)
        {
            // The fill is the float ratio: 350 of 500 gives 0.7, and the label reads "350/500". A
            // maxHP of 0 makes the float division yield NaN or infinity instead of throwing.
            mHealthBar.SetValue((float)curHP / (float)maxHP, true);
            mLabHPProgress.text = string.Format("{0}/{1}", curHP, maxHP);
        }

        //设置魔法值
        public void SetPower(int curPower, int maxPower)
        {
            // Same scheme as SetHP: 40 of 160 gives a fill of 0.25 and the label "40/160".
            mPowerBar.SetValue((float)curPower / (float)maxPower, true);
            mLabPowerProgress.text = string.Format("{0}/{1}", curPower, maxPower);
        }

        //设置红点显示 
        public void SetRedPointVisible(bool visible)
        {
            if (mRedPoint != null)
            {
                mRedPoint.isVisible = visible;
            }
        }

        //设置游戏币数量
        public void SetSmoneyCount(string count)
        {
            if (null != mSMoney)
            {
                mSMoney.text = count;
            }
        }

        //设置绑定游戏币数量
        public void SetBindSmoneyCount(string count)
        {
            if (null != mBindSMoney)
            {
                mBindSMoney.text = count;
            }
        }

        public void RemoveAllBuff()
        {
            if (null != mBuffCtrl)
            {
                mBuffCtrl.RemoveAllItem();
            }
        }

        public void AddBuff(BuffListItemData data)
        {
            if (null != mBuffCtrl)
            {
                // The buffId is stored as the item's user data. RemoveBuff and GetBuffItem find
                // entries again by that same id.
                mBuffCtrl.AddItem(data, data.buffId);
            }
        }

        public void RemoveBuff(uint buffId)
        {
            if (null != mBuffCtrl)
            {
                mBuffCtrl.RemoveItemByUserData(buffId);
            }
        }

        public BuffListItem GetBuffItem(ushort buffId)
        {
            if (null != mBuffCtrl)
            {
                var itemData = mBuffCtrl.GetItemByUserData(buffId);
                // The as cast returns null when the stored item is not a BuffListItem.
                return (null == itemData) ? null : itemData as BuffListItem;
            }
            return null;
        }

        public int GetBuffItemCount()
        {
            if (null != mBuffCtrl)
            {
                return mBuffCtrl.items.Count;
            }
            return 0;
        }
    }

    /// <summary>
    /// A pooled record for one buff entry. ToPool returns it to the SimplePool, and Reset clears
    /// its fields for reuse.
    /// </summary>
    public class BuffListItemData : Engine.Pool.SimplePool<BuffListItemData>, Engine.UI.IListItemDataListener
    {
        public ushort buffId = 0;
        public string buffIcon;
        public float from = 0;
        public float overTime = 0;
        public uint overlieCount = 0;
        public bool isMainPlayer = false;

        public bool IsUserDataEqual(object userData)
        {
            // userData goes through Convert.ToUInt16, so a boxed uint or ushort id matches buffId.
            // A value above 65535 makes the conversion throw OverflowException.
            return buffId == Convert.ToUInt16(userData);
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<BuffListItemData>.ToPool(this);
        }

        /// <summary>
        /// Returns this, so a caller can reset and fill the same object in one expression.
        /// </summary>
        public BuffListItemData Reset()
        {
            buffId = 0;
            buffIcon = string.Empty;
            overTime = 0;
            overlieCount = 0;
            isMainPlayer = false;

            return this;
        }
    }

    public class BuffListItem : Engine.UI.UIListItem, IListItemListener<BuffListItemData>
    {
        /// <summary>
        /// Holds the last stack count passed to SetBuffCount and is exposed read-only through
        /// buffCount.
        /// </summary>
        private uint m_buffCount = 0;
        public uint buffCount { get { return m_buffCount; } }

        private UISprite mIcon;
        private UILabel mCount;
        private TweenProgressBar mMask;
        private UIButton mBtn;
        /// <summary>
        /// Copied from the data in Assign. It decides whose buffs the click handler opens.
        /// </summary>
        private bool isMainPlayer = false;

        protected override void Awake()
        {
            base.Awake();
            mIcon = GetChild<UISprite>("Icon");
            mCount = GetChild<UILabel>("Count");
            mMask = GetChild<TweenProgressBar>("Mask");
            mBtn = GetChild<UIButton>("Button");

            if (null != mBtn)
            {
                EventDelegate.Add(mBtn.onClick, Handler_OnClick);
            }
        }

        /// <summary>
        /// Pushes one data record into the widgets. The mask tween is restarted on each call, so
        /// reassigning an item restarts its timer.
        /// </summary>
        public void Assign(BuffListItemData data)
        {
            if (mIcon != null)
            {
                mIcon.spriteName = data.buffIcon;
            }

            SetBuffCount(data.overlieCount);
            SetMask(data.overTime, data.from);

            isMainPlayer = data.isMainPlayer;
        }

        private void Handler_OnClick()
        {
            // Defaults to whatever the AoI logic currently targets. For an item marked as the main
            // player's, the main player's own id replaces it.
            ulong targetAoiId = AoILogic.Instance().GetTarget();

            if(isMainPlayer)
            {
                targetAoiId = World.AoI.MainPlayer.Instance().GetAoIID();
            }

            // The target id is set before the dialog is opened, so it is already in place when the
            // dialog opens.
            BuffListLogic.Instance().SetTargetID(targetAoiId);
            BuffListLogic.Instance().OpenBuffListDialog();
        }

        public void SetBuffCount(uint count)
        {
            m_buffCount = count;

            // A count of 0 or 1 shows no text, and 3 shows "3". The raw count is stored either
            // way.
            string str = (count > 1) ? count.ToString() : string.Empty;
            if (null != mCount)
            {
                mCount.text = str;
            }
        }

        public void SetMask(float time, float from = 1)
        {
            if (null != mMask)
            {
                // The tween is reset before its duration and start value change, so each call
                // begins from the start and does not continue the previous run.
                mMask.ResetToBeginning();
                mMask.duration = time;
                mMask.from = from;
                mMask.PlayForward();
            }
        }
   }
}
