/*
 * Owns the main-menu system buttons. It keeps a fixed array of SystemButtonCore objects indexed by
 * the button constants, and a dictionary of SystemButtonCoreGroup entries built from
 * SystemButtonData, so that grouped buttons share one item on the bar. Init fills both the first
 * time it runs, then loads the main UI panel and shows the dialog; later refreshes rebuild or
 * update dialog items from the groups. Pressing a grouped button opens a second sub-button dialog
 * placed at that button, and CheckClick closes it on a later click. Update ticks every group and,
 * after any change has marked the bar dirty, refreshes the role head red point once in that
 * Update.
 */
using System.Collections.Generic;
using UnityEngine;
using VFS;
using Game.UI;
using Data;
using Game.GameLogic;
using Engine.Pool;
using Module;

namespace Game.GameLogic
{
    /// <summary>
    /// 系统按钮
    /// </summary>
    public class SystemButtonLogic : LogicBase
    {
        // 按钮枚举
        public const int ROLE           = 1;
        /// <summary>
        /// Each constant is both the button id used in SystemButtonData and the index into
        /// mAllSysButtonCore, so every value must stay below COUNT.
        /// </summary>
        public const int MARTIAL_ART    = 2;
        public const int ITEM_REMAKE    = 3;
        public const int GUILD          = 4;
        public const int FACTION        = 5;
        public const int FRIEND         = 6;
        public const int BILLBOARD      = 7;
        public const int AUCTION        = 8;
        public const int SETTING        = 9;
        public const int WING           = 10;
        public const int PULSE          = 11; 
        public const int PET            = 12;
        public const int FATE           = 13;
        public const int LADDER         = 14;
        public const int ITEM_COMPOSE   = 15;
        public const int JOB            = 16;
        public const int GUILD_DOMAIN   = 17;
        public const int ACHIEVEMENT    = 18;
        public const int COUPLE         = 19;
        public const int BROHTERHOOD    = 20;
        public const int RIDE           = 21;
        public const int SEAL           = 22;
        public const int GOD_WEAPON     = 23;
        /// <summary>
        /// A new button needs a constant below COUNT, or COUNT must be raised; otherwise
        /// UpdateOneSystemButton, SetSystemButtonHide and GetCoreLogic reject its id.
        /// </summary>
        public const int COUNT          = 24; // 数组大小,注意最大值

        /// <summary>
        /// Created on the first Instance call and reused afterwards.
        /// </summary>
        private static SystemButtonLogic mInstance = null;

        private SystemButtonDialog      mSystemButtonDialog = null;

        /// <summary>
        /// Set by UpdateAllSystemButton and UpdateOneSystemButton and consumed in Update, which
        /// clears it, so several changes between two Updates cause a single head red-point refresh.
        /// </summary>
        private bool                    mDirty              = false;

        // 子系统面板
        private SystemButtonDialog      mSubGroupBtnDialog  = null;
        /// <summary>
        /// The group whose sub dialog was opened last. _updateSubGroupList and _updateSubDialogPos
        /// both read it, so it must be set before either runs, as _openSubGroupDialog does.
        /// </summary>
        private ushort                  mCurSubGroupID      = 0;
        /// <summary>
        /// Set when the sub dialog opens so that the next CheckClick only clears it and leaves the
        /// dialog open; the call after that closes the dialog.
        /// </summary>
        private bool                    mOpenOnTrigger      = false;

        /// <summary>
        /// Looked up once in _updateSubDialogPos and cached; while the lookup yields null the sub
        /// dialog is not repositioned.
        /// </summary>
        private Camera                  mSystemCamera       = null;

        /// <summary>
        /// Slot 0 holds a plain SystemButtonCore; slots 1 to COUNT-1 hold the subclass for each
        /// constant.
        /// </summary>
        private SystemButtonCore[]                      mAllSysButtonCore = new SystemButtonCore[COUNT];    // 所有Logic
        private Dictionary<ushort, SystemButtonCoreGroup> mSystemButtonGroupDict = new Dictionary<ushort, SystemButtonCoreGroup>(); // 按GroupID存储组信息，no group为自己编辑的ID

        public SystemButtonLogic()
        {
        }

        /// <summary>
        /// Scratch vector that _updateSubDialogPos fills and assigns as the sub dialog's position.
        /// </summary>
        static Vector3 mTmpSubDlgPos = Vector3.zero;
        static Vector3 mTmpSubBtnPos = Vector3.zero;
        public static SystemButtonLogic Instance()
        {
            if (mInstance == null)
            {
                mInstance = new SystemButtonLogic();
            }
            return mInstance;
        }

        public override void Init()
        {
            base.Init();

            // The null test on slot 1 makes the core and group setup run only on the first Init;
            // later Init calls skip straight to reopening the button dialog.
            if (null == mAllSysButtonCore[1])
            {
                // Slot 0 gets a base-class core carrying id 1; GetCoreLogic refuses index 0, and
                // IsShowAnyRedPoint starts its loop at 1.
                mAllSysButtonCore[0] = new SystemButtonCore(1);
                mAllSysButtonCore[1] = new SystemButton_Role(1);
                mAllSysButtonCore[2] = new SystemButton_MartialArt(2);
                mAllSysButtonCore[3] = new SystemButton_ItemRemake(3);
                mAllSysButtonCore[4] = new SystemButton_Guild(4);
                mAllSysButtonCore[5] = new SystemButton_Faction(5);
                mAllSysButtonCore[6] = new SystemButton_Friend(6);
                mAllSysButtonCore[7] = new SystemButton_Billboard(7);
                mAllSysButtonCore[8] = new SystemButton_Auction(8);
                mAllSysButtonCore[9] = new SystemButton_Setting(9);
                mAllSysButtonCore[WING] = new SystemButton_Wing(WING);
                mAllSysButtonCore[PULSE] = new SystemButton_Pulse(PULSE);
                mAllSysButtonCore[PET] = new SystemButton_Pet(PET);
                mAllSysButtonCore[FATE] = new SystemButton_Fate(FATE);
                mAllSysButtonCore[LADDER] = new SystemButton_Ladder(LADDER);
                mAllSysButtonCore[ITEM_COMPOSE] = new SystemButton_ItemCompose(ITEM_COMPOSE);
                mAllSysButtonCore[JOB] = new SystemButton_JOB(JOB);
                mAllSysButtonCore[GUILD_DOMAIN] = new SystemButton_GuildDomain(GUILD_DOMAIN);
                mAllSysButtonCore[ACHIEVEMENT] = new SystemButton_Achievement(ACHIEVEMENT);
                mAllSysButtonCore[COUPLE] = new SystemButton_Couple(COUPLE);
                mAllSysButtonCore[BROHTERHOOD] = new SystemButton_Brotherhood(BROHTERHOOD);
                mAllSysButtonCore[RIDE] = new SystemButton_Ride(RIDE);
                mAllSysButtonCore[SEAL] = new SystemButton_Seal(SEAL);
                mAllSysButtonCore[GOD_WEAPON] = new SystemButton_GodWeapon(GOD_WEAPON);
                Dictionary<ushort, SystemButtonGroup> groupDict = SystemButtonData.Instance().Groups;
                foreach (KeyValuePair<ushort, SystemButtonGroup> kvp in groupDict)
                {
                    SystemButtonGroup template = kvp.Value;
                    SystemButtonCoreGroup groupCore;
                    // TryGetValue leaves groupCore null when the id is absent, so a group id that
                    // appears twice in the data reuses one group object and both lists of buttons
                    // are added to it.
                    mSystemButtonGroupDict.TryGetValue(template.groupID, out groupCore);
                    if (null == groupCore)
                    {
                        groupCore = new SystemButtonCoreGroup();
                        groupCore.groupID = template.groupID;
                        mSystemButtonGroupDict[groupCore.groupID] = groupCore;
                    }
                    foreach (SystemButtonTemplate sysBtnTemplate in template.btns)
                    {
                        // GetCoreLogic logs an error and returns null for ids outside 1 to
                        // COUNT-1, so a data row with no matching constant is skipped instead of
                        // throwing.
                        SystemButtonCore core = GetCoreLogic(sysBtnTemplate.ID);
                        if (null == core)
                            continue;
                        groupCore.AddSubLogic(core);
                    }
                }
            }
            // Runs on every Init. The first time it loads the panel; later it only reshows the
            // existing dialog and rebuilds its items.
            _openSystemButton();
        }

        public override void Update(float delta)
        {
            base.Update(delta);
            // Groups are ticked every frame, even before the dialog exists.
            foreach (KeyValuePair<ushort, SystemButtonCoreGroup> pair in mSystemButtonGroupDict)
            {
                SystemButtonCoreGroup sysBtnGroup = pair.Value;
                sysBtnGroup.Update(delta);
            }
            if (mDirty)
            {
                mDirty = false;
                RoleDataLogic.Instance().UpdateRoleHeadRedPoint();
            }
        }

        public UIAtlas GetSystemButtonAtlas()
        {
            if (mSystemButtonDialog == null)
            {
                return null;
            }

            return mSystemButtonDialog.GetAtlas();
        }

        /// <summary>
        /// Returns null until the dialog exists, which makes _updateSubDialogPos stop early.
        /// </summary>
        public GameObject GetSystemButton(int buttonId)
        {
            if (null == mSystemButtonDialog)
                return null;
            return mSystemButtonDialog.GetSystemButtonObject(buttonId);
        }

        /// <summary>
        /// A grouped button maps to its group id, an ungrouped one to itself, and an id missing
        /// from the data also maps to itself. Example: a button listed under group 5 returns 5.
        /// </summary>
        public int GetBelongSystemID(int buttonID)
        {
            SystemButtonTemplate core = SystemButtonData.Instance().GetSystemButton(buttonID);
            if (null == core)
                return buttonID;
            if (core.hasGroup)
                return core.GroupID;
            return buttonID;
        }

        // key function
        private void _openSystemButton()
        {
            if(null == mSystemButtonDialog)
            {
                // The panel loads asynchronously and the dialog is created only in the load
                // callback. Until then mSystemButtonDialog stays null, and the update methods
                // below return early.
                UIAssets.LoadUIPanel("MainUIPanel.dat", _onLoadSystemButtonPanelFinish);
            }
            else
            {
                _openSystemButtonDialog();
            }
        }

        private void _openSystemButtonDialog()
        {
            if(null == mSystemButtonDialog)
            {
                // Created and registered with AddDialog only once; later opens reuse the same
                // dialog.
                mSystemButtonDialog = UIAssets.CreateDialog<SystemButtonDialog>("MainUIPanel.dat", "SystemButtonDialog");
                this.AddDialog(mSystemButtonDialog);
            }
            mSystemButtonDialog.Show();

            // Items are rebuilt after every show, so a reopened bar reflects current visibility.
            UpdateAllSystemButton();
        }

        public void ShowSystemButtonDialog()
        {
            if (null != mSystemButtonDialog)
            {
                mSystemButtonDialog.ShowSystemButton();
            }
            // Showing the bar also hides the activity notice; HideSystemButtonDialog does not
            // restore the notice.
            ActivityNoticeLogic.Instance().HideActivityNotice();
        }

        public void HideSystemButtonDialog()
        {
            if (null != mSystemButtonDialog)
            {
                mSystemButtonDialog.HideSystemButton();
            }
        }

        // listener
        private void _onLoadSystemButtonPanelFinish(float process)
        {
            // The callback can report partial progress; only progress of 1 or more goes on to
            // create the dialog.
            if (process >= 1)
            {
                _openSystemButtonDialog();
            }
        }

        /// <summary>
        /// Clears the bar, then adds one pooled item for each group whose IsShowButton is true,
        /// filled by that group. Item order follows the dictionary's enumeration.
        /// </summary>
        public void UpdateAllSystemButton() 
        {
            if (null == mSystemButtonDialog)
                return;

            mSystemButtonDialog.RemoveAllItem();
            foreach (KeyValuePair<ushort, SystemButtonCoreGroup> pair in mSystemButtonGroupDict)
            {
                SystemButtonCoreGroup sysBtnGroup = pair.Value;
                if (null == sysBtnGroup)
                    continue;
                if (!sysBtnGroup.IsShowButton())
                    continue;
                SystemButtonItemData data = SimplePool<SystemButtonItemData>.FromPool();
                sysBtnGroup.UpdateSystemButtonData(data);
                mSystemButtonDialog.AddItem(data);
            }
            mDirty = true;
        }

        public void UpdateOneSystemButton(int buttonID)
        {
            if (null == mSystemButtonDialog)
                return;
            // Only the upper bound is checked here, so the id must not be negative.
            if (buttonID >= COUNT)
            {
                return;
            }
            SystemButtonCore core = mAllSysButtonCore[buttonID];
            if (null == core)
                return;
            // A hidden button is removed from the bar at once by its id. A visible one does not
            // touch the dialog here; it only marks its group dirty and sets mDirty for the head
            // red point.
            if (!core.IsShowButton())
            {
                mSystemButtonDialog.RemoveItemByUserData(buttonID);
                return;
            }
            SystemButtonCoreGroup group = _getOneSystemGroup(buttonID);
            if (null != group)
            {
                group.MakeDirty();
            }
            mDirty = true;
        }
        /// <summary>
        /// Refreshes the single bar item of the given group through UpdateItem, using a new pooled
        /// data object. No visibility check is made here.
        /// </summary>
        public void UpdateOneSystemGroup(SystemButtonCoreGroup group)
        {
            if (null == mSystemButtonDialog)
                return;
            SystemButtonItemData data = SimplePool<SystemButtonItemData>.FromPool();
            group.UpdateSystemButtonData(data);
            mSystemButtonDialog.UpdateItem(data);
        }
        /// <summary>
        /// Ungrouped buttons are looked up under their own id and grouped ones under GroupID. The
        /// result is null when the template or the dictionary entry is missing.
        /// </summary>
        SystemButtonCoreGroup _getOneSystemGroup(int buttonID)
        {
            SystemButtonTemplate template = SystemButtonData.Instance().GetSystemButton(buttonID);
            if (null == template)
                return null;
            SystemButtonCoreGroup sysBtnGroup;
            if (!template.hasGroup)
            {
                mSystemButtonGroupDict.TryGetValue(template.ID, out sysBtnGroup);
            }
            else
            {
                mSystemButtonGroupDict.TryGetValue(template.GroupID, out sysBtnGroup);
            }
            return sysBtnGroup;
        }

        /// <summary>
        /// Sets only the core's hiding flag and marks its group dirty; the bar is not rebuilt here,
        /// and nothing happens before the dialog exists.
        /// </summary>
        public void SetSystemButtonHide(int buttonId, bool value)
        {
            if (null == mSystemButtonDialog)
                return;
            if (buttonId >= COUNT)
            {
                return;
            }
            SystemButtonCore core = mAllSysButtonCore[buttonId];
            if (null == core)
                return;
            core.SetHiding(value);
            SystemButtonCoreGroup sysBtnGroup = _getOneSystemGroup(buttonId);
            {
                if (null != sysBtnGroup)
                {
                    sysBtnGroup.MakeDirty();
                }
            }
        }

        /// <summary>
        /// 预测按钮索引
        /// </summary>
        public int PredictSystemButtonIndex(int buttonId)
        {
            // Walks all templates in data order and counts only buttons that have a core and are
            // visible, so the result is the zero-based position of buttonId among them. Example:
            // with templates 1, 2, 3 and button 2 hidden, asking for 3 returns 1. If buttonId is
            // hidden or absent, the loop runs to the end and returns the visible count minus one,
            // which is -1 when nothing is visible.
            int index = -1;
            List<SystemButtonTemplate> allData = SystemButtonData.Instance().AllData;
            SystemButtonCore core;
            foreach (SystemButtonTemplate template in allData)
            {
                if (null == template)
                    continue;
                if (template.ID >= SystemButtonLogic.COUNT)
                {
                    Log.Error("SystemButtonLogic.UpdateAllSystemButton unhandle id:" + template.ID);
                    continue;
                }
                core = mAllSysButtonCore[template.ID];
                if (null == core)
                    continue;
                if (!core.IsShowButton())
                    continue;
                ++index;
                if (buttonId == template.ID)
                {
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Sub-buttons always fire their own core. A top-level button that has a group opens the
        /// sub dialog instead; any other top-level button fires its core and closes an open sub
        /// dialog. In both cases id must index a non-null core, since no range or null check is
        /// made before the call.
        /// </summary>
        public void OnTriggerSystemButton(int id, bool isSubButton)
        {
            if (isSubButton)
            {
                mAllSysButtonCore[id].OnTriggerClick();
                this.CloseSubGroupDialog();
            }
            else
            {
                SystemButtonTemplate core = SystemButtonData.Instance().GetSystemButton(id);
                if(null == core)
                {
                    Log.Error("SystemButtonLogic.OnTriggerSystemButton no template:" + id);
                    return;
                }
                if (core.hasGroup)
                {
                    _openSubGroupDialog(core.GroupID);
                }
                else
                {
                    mAllSysButtonCore[id].OnTriggerClick();
                    this.CloseSubGroupDialog();
                }
            }
        }

        // 打开子按钮组
        private void _openSubGroupDialog(ushort groudID)
        {
            // Stored first, because _updateSubGroupList and _updateSubDialogPos both read it.
            mCurSubGroupID = groudID;
            if (null == mSubGroupBtnDialog)
            {
                mSubGroupBtnDialog = UIAssets.CreateDialog<SystemButtonDialog>("MainUIPanel.dat", "SubSystemButtonDialog");
                this.AddDialog(mSubGroupBtnDialog);
            }			
			mSubGroupBtnDialog.Show();
            // Makes the first CheckClick after opening leave the dialog open.
            mOpenOnTrigger = true;
            _updateSubGroupList();

            _updateSubDialogPos();
        }

        public void CheckClick()
        {
            // Does nothing while the sub dialog is missing or hidden.
            if (null == mSubGroupBtnDialog || !mSubGroupBtnDialog.IsShow())
                return;
            if (mOpenOnTrigger)
            {
                mOpenOnTrigger = false;
                return;
            }                  
            this.CloseSubGroupDialog(); 
        }

        private void _updateSubDialogPos()
        {
            // The group id is used as a button id here: the anchor is the bar button whose
            // template has that id. If there is none, the dialog keeps its previous position.
            SystemButtonTemplate core = SystemButtonData.Instance().GetSystemButton(mCurSubGroupID);
            if (null == core)
                return;
            GameObject sysBtnObject = GetSystemButton(core.ID);
            if (null == sysBtnObject)
                return;
            if (null == mSystemCamera)
            {
                mSystemCamera = NGUITools.FindCameraForLayer(sysBtnObject.layer);
            }
            if (null == mSystemCamera)
                return;
            UIWidget sysWidget = sysBtnObject.GetComponent<UIWidget>();
            if (null == sysWidget)
                return;

            mTmpSubDlgPos.Set(sysWidget.transform.position.x, sysWidget.transform.position.y, 0);
            // Shifts by half the widget size divided by the screen size. Example: a widget 100
            // wide on a 1000-pixel-wide screen moves x by 100 / 1000 / 2 = 0.05.
            mTmpSubDlgPos.x -= (float)sysWidget.width / (float)Screen.width/2;
            mTmpSubDlgPos.y -= (float)sysWidget.height / (float)Screen.height/2;
            mSubGroupBtnDialog.transform.position = mTmpSubDlgPos;
        }

        public void CloseSubGroupDialog()
        {
            if (null != mSubGroupBtnDialog)
            {
                mSubGroupBtnDialog.Close();
            }
        }

        /// <summary>
        /// Needs mSubGroupBtnDialog to exist, which _openSubGroupDialog ensures. It rebuilds the
        /// sub dialog from the group's button list, skipping ids without a core and hidden buttons,
        /// then calls RepositionBackground.
        /// </summary>
        private void _updateSubGroupList()
        {
            SystemButtonGroup template = SystemButtonData.Instance().GetSystemButtonGroup(mCurSubGroupID);
            if (null == template)
                return;
            mSubGroupBtnDialog.RemoveAllItem();
            List<SystemButtonTemplate> templateList = template.btns;
            foreach (SystemButtonTemplate t in templateList)
            {
                SystemButtonCore core = GetCoreLogic(t.ID);
                if (null == core)
                    continue;
                if (!core.IsShowButton())
                    continue;
                SystemButtonItemData data = SimplePool<SystemButtonItemData>.FromPool();
                core.UpdateSystemButtonData(data);
                mSubGroupBtnDialog.UpdateItem(data);
            }
            mSubGroupBtnDialog.RepositionBackground();
        }

        public bool IsShowAnyRedPoint()
        {
            // True as soon as any visible button from 1 to COUNT-1 reports a red point; the loop
            // stops at the first one.
            bool point = false;
            {
                SystemButtonCore core;
                for (int i = 1; i < COUNT; ++i)
                {
                    core = mAllSysButtonCore[i];
                    if (null == core)
                        continue;
                    if (!core.IsShowButton())
                        continue;
                    if (core.IsShowRedPoint())
                    {
                        point = true;
                        break;
                    }
                }
            }
            return point;
        }

        public bool IsShowSystemButtonObject(int buttonID)
        {
            // Returns true while the dialog does not exist yet; it returns false only when the
            // dialog exists but has no object for that id.
            if (null != mSystemButtonDialog && null == mSystemButtonDialog.GetSystemButtonObject(buttonID))
                return false;
            return true;
        }

        public void ShowAllSystemButton()
        {
            // forceShowButton is a static flag shared by all cores, and nothing shown here clears
            // it again.
            SystemButtonCore.forceShowButton = true;
            UpdateAllSystemButton();
        }

        // 用对应ID取logic时用
        public SystemButtonCore GetCoreLogic(int buttonId)
        {
            // The valid range is 1 to COUNT-1, so index 0 is refused even though slot 0 is filled.
            if (buttonId <= 0 || buttonId >= mAllSysButtonCore.Length)
            {
                Log.Error("SystemButtonLogic.GetCoreLogic index out of range:" + buttonId);
                return null;
            }
            return mAllSysButtonCore[buttonId];
        }
    }
}
