/*
 * Runs the role-selection screen. Init builds a filtered copy of the account's roles from
 * LoginLogic and opens the list and entry dialogs when any role exists. Update counts down
 * deletion timers once per second. The list dialog's SELECT_ROLE_COUNT slots use the same indexes
 * as _roleList, and _selectIndex links the highlighted slot to the role whose scene and avatar
 * RoleCreateLogic shows. Button handlers send enter, recover and rename requests through
 * CommManager, and the reply handlers registered in the constructor patch role data and redraw
 * slots. Picking an empty slot, or running out of roles, hands control to role creation.
 */
using System.Collections.Generic;
using Game.UI;
using World;
using Module;
using PKit;
using TELNERIO.Proto.C2WS_Login;
using TELNERIO.Proto.WS2C_Login;
using UnityEngine;
using Data;
using TELNERIO.Common.RoleDef;
using Ark;

namespace Game.GameLogic
{
    public class RoleSelectLogic : LogicBase
    {
        #region Fields

        /// <summary>
        /// Created on the first call to Instance(). Each construction registers both reply handlers
        /// with MessageCenter.
        /// </summary>
        static RoleSelectLogic _instance;
        float _currentTime;                                                 // 用于控制时间走动，计算角色删除的剩余时间

        private SelectRoleEnterDialog _selectRoleEnterDialog;            // 角色选择入口界面
        /// <summary>
        /// CreateRoleItem refreshes exactly this many slots, so list entries past this count never
        /// get a slot drawn there.
        /// </summary>
        public const int    SELECT_ROLE_COUNT = 4;                          // 角色水晶个数
        public const int    SELECT_ROLE_DEFAULT_INDEX = 0;                  // 默认选择角色

        /// <summary>
        /// Indexes both _roleList and the dialog's slots. Disposing the list dialog sets it to -1,
        /// and GetSelectRoleInfo then returns null.
        /// </summary>
        int _selectIndex = SELECT_ROLE_DEFAULT_INDEX; 

        SelectRoleListDialog _SelectRoleListDialog;                         // 角色选择列表界面
        List<RoleSelectData> _roleList = new List<RoleSelectData>();        // 当前账号中的角色列表
        /// <summary>
        /// Holds the role id between the confirm prompt and its callback. 0 means no delete is
        /// pending, so confirming does nothing.
        /// </summary>
        ulong _deleteRoleID;                                                // 角色删除选定的ID

        #endregion;

        public RoleSelectLogic()
        {
            // Replies arrive through MessageCenter and are handled for the life of this instance.
            MessageCenter.Instance().Register<ReplyRecoverRole>(OnReplyRecoverRole);
            MessageCenter.Instance().Register<ReplyRoleRename>(OnReplyRoleRename);
        }

        public static RoleSelectLogic Instance()
        {
            if(_instance == null)
            {
                _instance = new RoleSelectLogic();
            }
            return _instance;
        }

        /// <summary>
        /// The role list must be rebuilt before HasAnyRole decides whether to open the selection
        /// dialogs. Resetting _currentTime makes the first countdown tick come a full second later.
        /// </summary>
        public override void Init()
        {
            base.Init();
            InitRoleList();
            _currentTime = 0.0f;
            if(HasAnyRole())
                OpenSelectRoleDialog();
            AntiAddictionLogic.Instance().OpenAntiAddictionTipsDialog2();
        }

        public override void Update(float dt)
        {
            base.Update(dt);
            // 每隔 1秒走一次，可以控制 角色删除的剩余时间
            _currentTime += dt;
            if(_currentTime >= 1.0f)
            {
                // The remainder past each whole second is carried over. For example, 0.7 + 0.5 =
                // 1.2 ticks once and leaves 0.2.
                _currentTime -= 1.0f;
                for(int i=0; i<_roleList.Count; ++i)
                {
                    RoleSelectData item = _roleList[i];
                    if(item == null)
                        continue;
                    if(RoleStatusHelper.IsDeleting(item.role_ws.role_status))
                    {
                        // destroy_time drops by one on each one-second tick. When it reaches 0 the
                        // role is marked deleted locally and removed from the list.
                        --item.role_ws.destroy_time;
                        if(item.role_ws.destroy_time <= 0)
                        {
                            item.role_ws.destroy_time = 0;
                            RoleStatusHelper.SetBaseRoleStatus(ref item.role_ws.role_status, RoleStatusHelper.FS_DELETED);
                            _roleList.RemoveAt(i);
                            if(IsSelectRoleListDialogShow())
                            {
                                if(HasAnyRole())
                                {
                                    // Removing a role shifts later roles down one index, so the
                                    // selection goes back to slot 0 and every slot is redrawn.
                                    // With no roles left, the screen switches to role creation.
                                    _selectIndex = 0;
                                   
                                    CreateRoleItem();
                                }
                                else
                                {
                                    _CloseSelectRoleDialog();
                                    RoleCreateLogic.Instance().OpenCreateRoleDialog();
                                }
                            }
                        }
                    }
                }
            }          
        }
        /// <summary>
        /// 账号里的角色表
        /// </summary>
        void InitRoleList()
        {
            // Rebuilt from LoginLogic's full role list on every call, so slot indexes follow the
            // latest filtered order.
            _roleList.Clear();
            AccountInfo account = LoginLogic.Instance().GetAccountInfo();
            RoleSelectData roleSelectData;
            List<RoleSelectData> roleSelect = LoginLogic.Instance().GetAllRole();
            for(int i=0; i<roleSelect.Count; ++i)
            {
                roleSelectData = roleSelect[i];
                if(roleSelectData == null)
                    continue;
                if(RoleStatusHelper.IsDeleted(roleSelectData.role_ws.role_status))
                    continue;
                // Outside internal-account and BETA builds, when the account has a non-empty sid,
                // only roles whose portal_flag equals that sid (ignoring case) are kept.
                if(!External.ExtSDK.User().UseInternalAccount() && 
                    !GameConfig.BETA &&
                    account != null && 
                    !string.IsNullOrEmpty(account.sid) && 
                    string.Compare(roleSelectData.role_ws.portal_flag, account.sid, true) != 0)
                    continue;
                _roleList.Add(roleSelectData);
            }
        }

        public bool HasAnyRole()
        {
            if (_roleList != null && _roleList.Count > 0)
                return true;
            return false;
        }

        RoleSelectData GetSelectRoleInfo(int roleIndex)
        {
            if (_roleList == null)
                return null;
            // Callers treat null as an empty slot. For example, index 3 with two roles gives null.
            if (roleIndex < 0 || roleIndex >= _roleList.Count)
                return null;
            return _roleList[roleIndex];
        }

        /// <summary>
        /// Linear search by id. Returns null when no listed role matches, for example a role the
        /// filter left out.
        /// </summary>
        RoleSelectData GetRoleByID(ulong roleID)
        {
            RoleSelectData roleSelectData;
            for(int i=0; i<_roleList.Count; ++i)
            {
                roleSelectData = _roleList[i];
                if(roleSelectData == null)
                    continue;
                if(roleSelectData.role_ws.id == roleID)
                    return roleSelectData;
            }
            return null;
        }

        /// <summary>
        /// 删除角色后的操作
        /// </summary>
        public void OnDeleteRole()
        {
            // Re-reads roles from LoginLogic, so the deleted role disappears only if LoginLogic's
            // data now marks it deleted or no longer holds it.
            InitRoleList();

            if (IsSelectRoleListDialogShow())
            {
                if (HasAnyRole())
                {
                    _selectIndex = 0;

                    CreateRoleItem();
                }
                else
                {
                    _CloseSelectRoleDialog();
                    RoleCreateLogic.Instance().OpenCreateRoleDialog();
                }
            }
        }
        /// <summary>
        /// 恢复被删除的角色
        /// </summary>
        void OnReplyRecoverRole(ReplyRecoverRole message)
        {
            // A result of 0 is success. Any other code is passed to RoleCreateLogic's result
            // handling.
            if(message.result == 0)
            {
                RoleSelectData roleSelectData;
                // Patches the matching entry in LoginLogic's full role list, the same list
                // InitRoleList filters from.
                List<RoleSelectData> roleSelect = LoginLogic.Instance().GetAllRole();
                for(int i=0; i<roleSelect.Count; ++i)
                {
                    roleSelectData = roleSelect[i];
                    if(roleSelectData == null)
                        continue;
                    if(roleSelectData.role_ws.id == message.role_id)
                    {
                        RoleStatusHelper.SetBaseRoleStatus(ref roleSelectData.role_ws.role_status, RoleStatusHelper.FS_NORMAL);
                        // Setting destroy_time to 0 switches off the slot countdown, the same
                        // value empty slots pass to SetDeleteCD.
                        roleSelectData.role_ws.destroy_time = 0;
                        if (IsSelectRoleListDialogShow())
                            UpdateOneRoleItemDeleteState(i);
                    }
                }
            }
            else
            {
                RoleCreateLogic.Instance().ReplyCreateRoleResult(message.result);
            }
        }

        void RequestRecoverRole(ulong roleID)
        {
            RequestRecoverRole message = new RequestRecoverRole();
            message.role_id = roleID;
            CommManager.Instance().Send(message);
        }

        #region 界面展示
        public void OpenSelectRoleDialog()
        {
            // Both dialogs may have to load their panel first. In that case they are shown from
            // the load callback, not here.
            _OpenSelectRoleListDialog();
            _OpenSelectRoleEnterDialog();
        }

        void _CloseSelectRoleDialog()
        {
            _CloseSelectRoleListDialog();
            _CloseSelectRoleEnterDialog();
        }
        // 角色选择入口
        void _OpenSelectRoleEnterDialog()
        {
            // If the dialog doesn't exist yet, the panel asset is loaded and the dialog is shown
            // from the completion callback. Otherwise it is shown at once.
            if (_selectRoleEnterDialog == null)
            {
                UIAssets.LoadUIPanel("RoleCreatePanel.dat", _OnLoadSelectRoleEnterDialogFinished);
                return;
            }
            _ShowSelectRoleEnterDialog();
        }

        void _OnLoadSelectRoleEnterDialogFinished(float f)
        {
            // Progress callback: only a value of 1.0 or more means loading has finished.
            if (f >= 1.0f)
                _ShowSelectRoleEnterDialog();
        }
        void _ShowSelectRoleEnterDialog()
        {
            if (_selectRoleEnterDialog == null)
            {
                // Created once and then reused. The dispose handler clears the field so a later
                // open creates it again.
                _selectRoleEnterDialog = UIAssets.CreateDialog<SelectRoleEnterDialog>("RoleCreatePanel.dat", "SelectRoleEnterDialog");
                if (_selectRoleEnterDialog == null)
                    return;
                AddDialog(_selectRoleEnterDialog);
                _selectRoleEnterDialog.disposeHandle += _OnSelectRoleEnterDialogDispose;
            }
            _selectRoleEnterDialog.Show();
        }
        void _OnSelectRoleEnterDialogDispose()
        {
            _selectRoleEnterDialog = null;
        }
        bool IsSelectRoleEnterDialogShow()
        {
            if (_selectRoleEnterDialog == null || !_selectRoleEnterDialog.IsShow())
                return false;
            return true;
        }

        void _CloseSelectRoleEnterDialog()
        {
            if (IsSelectRoleEnterDialogShow())
                _selectRoleEnterDialog.Close();
        }
        /// <summary>
        /// 返回账号登录
        /// </summary>
        public void OnClickedReturnButton()
        {
            // Hands control back to account login through a logout request.
            LoginLogic.Instance().RequestAccountLogout(true);
        }
        // 角色选择列表
        void _OpenSelectRoleListDialog()
        {
            // Same load-then-show path as the entry dialog, sharing the same panel asset.
            if (_SelectRoleListDialog == null)
            {
                UIAssets.LoadUIPanel("RoleCreatePanel.dat", _OnLoadSelectRoleListDialogFinished);
                return;
            }
            _ShowSelectRoleListDialog();
        }

        void _OnLoadSelectRoleListDialogFinished(float f)
        {
            if (f >= 1.0f)
                _ShowSelectRoleListDialog();
        }
        void _ShowSelectRoleListDialog()
        {
            if (_SelectRoleListDialog == null)
            {
                _SelectRoleListDialog = UIAssets.CreateDialog<SelectRoleListDialog>("RoleCreatePanel.dat", "SelectRoleListDialog");
                if (_SelectRoleListDialog == null)
                    return;
                AddDialog(_SelectRoleListDialog);
                _SelectRoleListDialog.disposeHandle += _OnSelectRoleListDialogDispose;
            }
            // Every show resets the selection to the default slot, then draws the slots, then
            // loads that role's scene.
            _selectIndex = SELECT_ROLE_DEFAULT_INDEX;
            _SelectRoleListDialog.Show();
            CreateRoleItem();
            RoleCreateLogic.Instance().PlayBGM();
            RoleCreateLogic.Instance().InitCamera();
        }
        void _OnSelectRoleListDialogDispose()
        {
            // -1 matches no slot, so no item counts as selected until the next show resets it.
            _selectIndex = -1;
            _SelectRoleListDialog = null;
        }
        bool IsSelectRoleListDialogShow()
        {
            if(_SelectRoleListDialog == null || !_SelectRoleListDialog.IsShow())
                return false;
            return true;
        }

        void _CloseSelectRoleListDialog()
        {
            if (IsSelectRoleListDialogShow())
                _SelectRoleListDialog.Close();
        }
        /// <summary>
        /// 角色场景加载完成
        /// </summary>
        public void OnRoleCreateSceneLoaded()
        {
            // Reapplies the selected role's job scene and avatar, but only while the list is
            // visible and holds a role.
            if(IsSelectRoleListDialogShow() && HasAnyRole())
                _SetRoleInfo();
        }

        /// <summary>
        /// 创建对应角色的UI界面
        /// </summary>
        void CreateRoleItem()
        {
            if (!IsSelectRoleListDialogShow())
                return;

            // Refreshes every fixed slot, including empty ones past the end of _roleList, and then
            // shows the selected role.
            for (int i = 0; i < SELECT_ROLE_COUNT; ++i )
            {
                UpdateOneRoleItemDeleteState(i);
            }
            _SetRoleInfo();

        }

        /// <summary>
        /// 刷新某个角色状态
        /// </summary>
        void UpdateOneRoleItemDeleteStateByID(ulong roleID)
        {
            int index = FindRoleIndexByRoleID(roleID);
            // -1 means the id isn't in _roleList, so no slot is touched.
            if (index == -1)
                return;

            UpdateOneRoleItemDeleteState(index);
        }

        int FindRoleIndexByRoleID(ulong roleID)
        {
            int num = _roleList.Count;
            RoleSelectData roleWSInfo;
            for (int i = 0; i < num; ++i)
            {
                roleWSInfo = _roleList[i];
                if (roleWSInfo == null)
                    continue;
                if (roleWSInfo.role_ws.id == roleID)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// 刷新某个角色状态
        /// </summary>
        void UpdateOneRoleItemDeleteState(int uiIndex)
        {
            if (_SelectRoleListDialog == null)
                return;
            RoleItem item = _SelectRoleListDialog.GetRoleItem(uiIndex);
            if (item == null)
                return;
            // The slot index is also used as the list index. A slot with no role is drawn as a
            // create entry with no role model and no countdown.
            RoleSelectData baseData = GetSelectRoleInfo(uiIndex);
            if (baseData == null)
            {
                item.SetNoramlRole(GlobalStringData.ROLECREATE_CREATE);
                item.SetSelectRole(string.Empty);
                item.SetRoleVisible(false);
                item.SetSelect((uiIndex == _selectIndex));
                // Only the selected slot shows its delete control.
                item.SetDeleteVisible((uiIndex == _selectIndex));
                item.SetDeleteCD(0);    // 0表示不启用角色删除剩余时间
            }
            else
            {
                item.SetNoramlRole(GlobalStringData.ROLECREATE_NORMAL);
                item.SetSelectRole(GlobalStringData.ROLECREATE_SELECT);
                item.SetRoleVisible(true);
                item.SetRoleName(baseData.role_ws.name);
                item.SetRoleLevel(RoleDataLogic.GetLevelText(baseData.role_ws.level));
                item.SetRoleNameImg(RoleCreateLogic.GetRoleNameImg(baseData.role_ws.job));
                item.SetSelect((uiIndex == _selectIndex));
                item.SetDeleteVisible((uiIndex == _selectIndex));
                // Passes the remaining deletion time, which Update decrements each second.
                item.SetDeleteCD(baseData.role_ws.destroy_time);
            }
        }

        void _SetRoleInfo()
        {
            RoleSelectData baseData = GetSelectRoleInfo(_selectIndex);
            if(baseData == null)
                return;
            RoleCreateLogic.Instance().UpdateScene(baseData.role_ws.job, false);
            RoleCreateLogic.Instance().UpdateAvatar(baseData);
            CameraManager.Instance().UseCamera("Camera_0", null, -1e+10f, -1e+10f);
        }

        public void OnChangeSelectRoleIndex(int index)
        {
            // Reselecting the current slot does nothing. Choosing an empty slot closes selection
            // and opens role creation, for example clicking slot 2 while two roles exist.
            if (_selectIndex == index)
                return;
            _selectIndex = index;
            RoleSelectData baseData = GetSelectRoleInfo(_selectIndex);
            if (baseData == null)
            {
                _CloseSelectRoleDialog();

                RoleCreateLogic.Instance().OpenCreateRoleDialog();
            }
            else
            {
                _SetRoleInfo();
            }
        }
        /// <summary>
        /// 按下删除按钮
        /// </summary>
        public void OnClickedDeleteRole()
        {
            RoleSelectData baseData = GetSelectRoleInfo(_selectIndex);
            if (baseData == null)
                return;
            // The name-repeat bit is masked off so the switch sees only the base status.
            ushort baseRoleStatus = RoleStatusHelper.GetRoleBaseStatus(baseData.role_ws.role_status);
            switch(baseRoleStatus)
            {
                case RoleStatusHelper.FS_NORMAL:
                    {
                        // Kept until the prompt's confirm or cancel callback runs.
                        _deleteRoleID = baseData.role_ws.id;
                        SystemInfoManager.Instance().ShowSystemInfo(1008, null,
                            _OnDeleteRoleConfirm, _OnDeleteRoleCancel);
                    }
                    break;
                case RoleStatusHelper.FS_DELETING:
                    {
                        // 角色已经进入倒计时中,等着吧
                        Log.Info("角色在删除倒计时中");
                    }
                    break;
                case RoleStatusHelper.FS_DELETED:
                    {
                        // 角色已经删除了,可以直接进行角色创建了
                        Log.Info("角色已经删除了");
                    }
                    break;
            }
        }
        /// <summary>
        /// 进入游戏
        /// </summary>
        public void OnClickedEnterButton()
        {
            RoleSelectData baseData = GetSelectRoleInfo(_selectIndex);
            if (baseData == null)
                return;
            // 如果名字重复，则提示改名
            if (RoleStatusHelper.IsNameRepeat(baseData.role_ws.role_status))
            {
                // Entering is blocked until the role is renamed. A successful rename reply calls
                // this method again.
                RepeatNameLogic.Instance().OpenInviteDialog(RepeatNameLogic.InviteType.IT_REPEAT_NAME);
                return;
            }
            // 显示进入游戏的提示
            ConfirmDialogManager.Instance().ShowGameStatus(GlobalStringData.GAME_STATUS_ENTERGAME);
            // A role still in its deletion countdown is recovered first, and the recover and enter
            // requests are sent one after the other.
            if (RoleStatusHelper.IsDeleting(baseData.role_ws.role_status))
                RequestRecoverRole(baseData.role_ws.id);
            RequestEnterScene message = new RequestEnterScene();
            message.role_id = baseData.role_ws.id;
            CommManager.Instance().Send(message);
        }

        #endregion

        #region rename
        /// <summary>
        /// 角色改名
        /// </summary>
        void OnReplyRoleRename(ReplyRoleRename message)
        {
            if(message.result == 0)
            {
                // 删除改名的界面
                RepeatNameLogic.Instance().CloseInviteDialog();
                // On success the new name and cleared flag are applied locally and the slot is
                // redrawn. Then entering is retried automatically.
                RoleSelectData baseData = GetRoleByID(message.role_id);
                if(baseData == null)
                    return;
                baseData.role_ws.name = message.new_name;
                RoleStatusHelper.UnsetNameRepeat(ref baseData.role_ws.role_status);
                UpdateOneRoleItemDeleteStateByID(message.role_id);
                OnClickedEnterButton();
            }
            else
            {
                // 改名指令出错，刷新界面
                RoleCreateLogic.Instance().ReplyCreateRoleResult(message.result);
            }
        }

        public bool RequestRename(string name)
        {
            // Trimmed before validation, so surrounding spaces are neither checked nor sent. A
            // false return means no request was sent.
            name = name.Trim();
            if(!RoleCreateLogic.Instance().CheckRoleName(name))
                return false;
            RoleSelectData baseData = GetSelectRoleInfo(_selectIndex);
            if(baseData == null)
                return false;
            RequestRoleRename message = new RequestRoleRename();
            message.role_id = baseData.role_ws.id;
            message.new_name = name;
            CommManager.Instance().Send(message);
            return true;
        }
        #endregion

        #region Delete Role
        void _OnDeleteRoleConfirm()
        {
            // Sends at most once per prompt, because the id is cleared right after sending.
            if(_deleteRoleID != 0)
            {
                LoginLogic.Instance().RequestDeleteRole(_deleteRoleID);
                _deleteRoleID = 0;
            }
        }
        void _OnDeleteRoleCancel()
        {
            _deleteRoleID = 0;
        }
        #endregion
    }
}
