/*
 * Runs the friend system as a lazily created singleton with three relation tabs: friends, foes and
 * the shield list. Network handlers registered in the constructor write server replies into
 * FriendDataManager. The manager then calls back through IFriendListener, and those callbacks
 * refresh the active tab only while the friend dialog is shown. _allFriendLogics holds one
 * FriendLogicCore per tab, _friendCore is the active one, and SetCurTag switches tabs by calling
 * OnLeave on the old core before OnEnter on the new one. Both dialogs are loaded from panel assets
 * on first use and then reused.
 */
using UnityEngine;
using TELNERIO.Proto;
using Module;
using Game.UI;
using Engine.Utility;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common;
using Game.GameLogic;

namespace Game.GameLogic
{
    /// <summary>
    /// Instance() keeps one lazily created object; every construction registers the network
    /// handlers and the data listener again.
    /// </summary>
    public class FriendLogic : LogicBase, World.IFriendListener
    {
        /// <summary>
        /// Tab indices into _allFriendLogics and into FRIEND_OP_NAME; FRIEND_NONE means no tab is
        /// active.
        /// </summary>
        private const int FRIEND_NONE = -1;
        private const int FRIEND_CORE = 0;
        private const int FRIEND_FOE = 1;
        private const int FRIEND_SHIELD = 2;

        private static FriendLogic s_Instance = null;

        //inner add 
        private FriendAddDialog _addDialog;
        private ulong _selFriendID;
        private FriendDialog _friendPage;

        /// <summary>
        /// The active tab's core, which is one of the three below or null. Update, add, trigger and
        /// remove actions go through it.
        /// </summary>
        private FriendLogicCore _friendCore;
        private FriendLogicCore _friendLogicCore;
        private FriendLogicFoe _friendLogicFoe;
        private FriendLogicShield _friendLogicShield;

        //------------------------------------------------------------------------------
        private int _curTag = FRIEND_NONE;

        /// <summary>
        /// Indexed by the tab constants and filled in the constructor with the same objects as the
        /// three typed fields.
        /// </summary>
        private FriendLogicCore[] _allFriendLogics = new FriendLogicCore[3];

        //------------------------------------------------------------------------------
        public FriendLogic()
            : base()
        {
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Friend.ReplyHandlePersonalRelation>(OnNetReplyHandlePersonalRelation);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Friend.ReplyViewPersonalRelation>(OnReplyViewPersonalRelation);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Friend.NotifyShieldListProfile>(OnNetNotifyShieldList);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Friend.NotifyOnOffLine>(OnNetNotifyOnOffLine);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Friend.NotifyAddFriend>(OnNetNotifyAddFriend);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Friend.NotifyAutoAddFoe>(OnNetNotifyAutoAddFoe);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Friend.ReplyViewPersonalRelationChange>(OnNetReplyViewPersonalRelationChange);
            World.FriendDataManager.Instance().SetListener(this);

            // Each core is built with its relation type; the friend tab uses the base
            // FriendLogicCore class.
            _allFriendLogics[FRIEND_CORE] = _friendLogicCore = new FriendLogicCore((int)TELNERIO.Common.FriendDef.PersonalRelationType.PRT_FRIEND);
            _allFriendLogics[FRIEND_FOE] = _friendLogicFoe = new FriendLogicFoe((int)TELNERIO.Common.FriendDef.PersonalRelationType.PRT_FOE);
            _allFriendLogics[FRIEND_SHIELD] = _friendLogicShield = new FriendLogicShield((int)TELNERIO.Common.FriendDef.PersonalRelationType.PRT_SHIELD);
        }

        	//------------------------------------------------------------------------------
        public static FriendLogic Instance()
        {
            if (s_Instance == null)
            {
                s_Instance = new FriendLogic();
            }
            return s_Instance;
        }

        	//------------------------------------------------------------------------------
        public override void Clear()
        {
            base.Clear();

            World.FriendDataManager.Instance().Clear();

            // The active tab and tag are reset without calling OnLeave. Because _curTag becomes
            // -1, a later SetCurTag(0) enters the friend tab again.
            _friendCore = null;

            _curTag = FRIEND_NONE;
        }

        	//------------------------------------------------------------------------------
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            // Only the active tab's core receives per-frame updates.
            if(_friendCore != null)
            {
                _friendCore.Update(deltaTime);
            }
        }

        	//------------------------------------------------------------------------------
        private void OnNetReplyViewPersonalRelationChange(TELNERIO.Proto.OS2C_Friend.ReplyViewPersonalRelationChange msg)
        {
            // Each change entry updates that role's level, map and combat fields within the
            // relation type named by the message.
            foreach(TELNERIO.Proto.OS2C_Friend.PersonalRelationChange item in msg.role_changes)
            {
                World.FriendDataManager.Instance().UpdateFriendData(
                    (int)msg.personal_relation_type,
                    item.role_id,
                    item.level,
                    item.map_id,
                    item.tencent_yellow,
                    item.combat_value);
            }
        }

        //------------------------------------------------------------------------------
        private void OnNetReplyHandlePersonalRelation(TELNERIO.Proto.OS2C_Friend.ReplyHandlePersonalRelation msg)
        {
            // A result code of 1 means success: an add stores the data and tells the core the
            // role's name, and a removal deletes the data and notifies the core. Any other code is
            // only logged.
            if (msg.result_code == 1)
            {
                if (msg.is_add)
                {
                    // The data is stored before the core is notified, so the core already sees the
                    // new entry.
                    World.FriendDataManager.Instance().AddFriendData((int)msg.personal_relation_type, msg.pr_data);

                    FriendLogicCore friend = GetFriendCoreByFriendType(msg.personal_relation_type);
                    if (friend == null)
                    {
                        return;
                    }

                    friend.OnAddFriend(msg.pr_data.role_name);
                }
                else
                {
                    World.FriendDataManager.Instance().RemoveFriendData(msg.personal_relation_type, msg.pr_data.role_id);
                    
                    FriendLogicCore friend = GetFriendCoreByFriendType(msg.personal_relation_type);
                    if (friend == null)
                    {
                        return;
                    }

                    friend.OnRemoveFriend();
                }
            }
            else
            {
                Module.Log.Error("FriendLogic.OnNetReplyHandlePersonalRelation not implement errorCode:" + msg.result_code);
            }
        }

        //------------------------------------------------------------------------------
        private void OnReplyViewPersonalRelation(TELNERIO.Proto.OS2C_Friend.ReplyViewPersonalRelation msg)
        {
            // A view reply carries a full list for one relation type, and each entry is added in
            // turn.
            foreach (TELNERIO.Common.FriendDef.PersonalRelationData playerItem in msg.players)
            {
                World.FriendDataManager.Instance().AddFriendData((int)msg.personal_relation_type, playerItem);
            }
        }

        //------------------------------------------------------------------------------
        private void OnNetNotifyShieldList(TELNERIO.Proto.OS2C_Friend.NotifyShieldListProfile msg)
        {
            // The shield list carries only role ids, so the AddFriendData overload that takes an
            // id is used.
            foreach (ulong roleId in msg.shield_list)
            {
                World.FriendDataManager.Instance().AddFriendData((int)TELNERIO.Common.FriendDef.PersonalRelationType.PRT_SHIELD, roleId);
            }
        }

        //------------------------------------------------------------------------------
        private void OnNetNotifyOnOffLine(TELNERIO.Proto.OS2C_Friend.NotifyOnOffLine msg)
        {
            // The data is updated first, and then the matching core reports the role's online
            // state by name.
            World.FriendDataManager.Instance().UpdateFriendData(
                (int)msg.personal_relation_type, 
                msg.role_id, 
                msg.role_name,
                msg.online, 
                msg.job, 
                msg.sex, 
                msg.tencent_yellow, 
                msg.combat_value);

            FriendLogicCore friend = GetFriendCoreByFriendType(msg.personal_relation_type);
            if (friend == null)
            {
                return;
            }

            friend.FriendOnlineState(msg.role_name, msg.online);
        }

        //------------------------------------------------------------------------------
        private void OnNetNotifyAddFriend(TELNERIO.Proto.OS2C_Friend.NotifyAddFriend msg)
        {
            Log.Error("FriendLogic.OnNetNotifyAddFriend not implement");
        }
        

        //------------------------------------------------------------------------------
        private void OnNetNotifyAutoAddFoe(TELNERIO.Proto.OS2C_Friend.NotifyAutoAddFoe msg)
        {
            // An automatically added foe is stored without any core notice; any UI refresh comes
            // through the data listener.
            World.FriendDataManager.Instance().AddFriendData((int)TELNERIO.Common.FriendDef.PersonalRelationType.PRT_FOE, msg.foe_data);
        }

        //------------------------------------------------------------------------------
        public void OnFriendAdd(World.FriendData friendData)
        {
            // The name is registered with PlayerInfoManager even when the friend dialog is closed.
            World.PlayerInfoManager.Instance().AddPlayerInfo(friendData.role_id, friendData.role_name);

            //update ui 
            if (_friendPage != null && _friendPage.IsShow() && _friendCore != null)
            {
                _friendCore.UpdateOneFriend(friendData);
            }
        }

        //------------------------------------------------------------------------------
        public void OnFriendRemove(int friendType, ulong friendId, string friendName)
        {
            if (_friendPage != null && _friendPage.IsShow() && _friendCore != null)
            {
                _friendCore.RemoveFriend(friendId);
            }
        }

        //------------------------------------------------------------------------------
        public void OnFriendUpdate(World.FriendData friendData)
        {
            if (_friendPage != null && _friendPage.IsShow() && _friendCore != null)
            {
                _friendCore.UpdateOneFriend(friendData);
            }
        }

        //------------------------------------------------------------------------------
        public void OnFriendOnlineChange(World.FriendData friendData)
        {
            if (_friendPage != null && _friendPage.IsShow() && _friendCore != null)
            {
                // The row is refreshed only when the changed role belongs to the relation type of
                // the active tab.
                FriendLogicCore core = GetFriendCoreByFriendType(friendData.friendType);
                if (_friendCore == core)
                {
                    _friendCore.UpdateOneFriend(friendData);
                }
            }
        }

        //------------------------------------------------------------------------------
        public void OpenFriendAddDialog()
        {
            if (_addDialog == null)
            {
                // The first open loads the panel asset asynchronously; OnPopupPanelLoaded creates
                // the dialog once progress reaches 1.
                UIAssets.LoadUIPanel("PopupPanel.dat", OnPopupPanelLoaded);
                return;
            }

            InnerOpenAddDialog();
        }

        //------------------------------------------------------------------------------
        private void CloseFriendAddDialog()
        {
            if (_addDialog != null)
            {
                _addDialog.Close();
            }
        }

        //------------------------------------------------------------------------------
        private void OnPopupPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                InnerOpenAddDialog();
            }
        }

        //------------------------------------------------------------------------------
        private void InnerOpenAddDialog()
        {
            if (_addDialog == null)
            {
                // The dialog is created once and registered with AddDialog; later opens reuse it.
                _addDialog = UIAssets.CreateDialog<FriendAddDialog>("PopupPanel.dat", "FriendAddDialog");
                AddDialog(_addDialog);
            }
            _addDialog.Show();
            GUIDialogManager.Instance().AddDialog(_addDialog, true);
            // The title comes from FRIEND_OP_NAME indexed by the active tab, and the name field is
            // cleared on every open.
            _addDialog.SetTitle(Data.GlobalStringData.FRIEND_OP_NAME[_curTag]);
            _addDialog.SetInputName(string.Empty);
        }

        	//------------------------------------------------------------------------------
        public void OnTriggerAddFriend(string tips)
        {
            //check the common info
            if (!string.IsNullOrEmpty(tips))
            {
                char[] tipsArray = tips.ToCharArray();
                if (tipsArray[0] == '/')
                {
                    string cmdTips = tips.Substring(1).ToLower();
                    if (cmdTips == "showlog")
                    {
                        DebugLogic.Instance().OpenConsoleDialog();
                    }
                    else if (cmdTips == "showconsole")
                    {
                        DebugLogic.Instance().OpenDebugDialog();
                    } 
                    return;
                }
            }

            if (_friendCore == null)
            {
                return;
            }

            // Adding by name passes id 0 and the typed name to the active tab's precheck.
            if (!_friendCore.PreCheckFriendAdd(0, tips))
            {
                return;
            }

            // The dialog closes before the lookup, and RepeatNameLogic turns the name into a role
            // for the friend operation.
            CloseFriendAddDialog();

            RepeatNameLogic.Instance().RequestRoleRepeatName(
                RepeatNameLogic.OperationType.OT_FRIEND, tips);
        }

        	//------------------------------------------------------------------------------
        public void RequestAddFriend(ulong friendId)
        {
            if (_friendCore == null)
            {
                return;
            }

            // This overload always uses the active tab. The overload below chooses the core by
            // relation type, so it can add to a list that is not shown.
            if (!_friendCore.PreCheckFriendAdd(friendId, null))
            {
                return;
            }

            _friendCore.RequestAddFriend(friendId);
        }

        //------------------------------------------------------------------------------
        public void RequestAddFriend(int roleType, ulong roleId)
        {
            FriendLogicCore curFriend = GetFriendCoreByFriendType(roleType);
            if (curFriend == null)
            {
                return;
            }

            if (!curFriend.PreCheckFriendAdd(roleId, string.Empty))
            {
                return;
            }

            curFriend.RequestAddFriend(roleId);
        }

        	//------------------------------------------------------------------------------
        public void OnTriggerFriend(ulong friendId)
        {
            // The selection is stored even with no active tab, so OnTriggerChat can still use it.
            _selFriendID = friendId;
            if (_friendCore != null)
            {
                _friendCore.OnTriggerRole(friendId);
            }
        }

        	//------------------------------------------------------------------------------
        public void OnTriggerChat()
        {
            if (_selFriendID != 0)
            {
                // Chat looks only in the friend list, so a role selected on the foe or shield tab
                // finds no data and nothing happens.
                World.FriendData friendData = World.FriendDataManager.Instance().GetFriendData((int)TELNERIO.Common.FriendDef.PersonalRelationType.PRT_FRIEND, _selFriendID);
                if (friendData != null)
                {
                    ChatLogic.Instance().PrivateChatTo(friendData.role_name);
                }
            }
        }

        	//------------------------------------------------------------------------------
        private FriendLogicCore GetFriendCoreByFriendType(int friendType)
        {
            // Maps a relation type to its core. An unknown type is logged and gives null, and
            // every caller returns on null.
            switch( friendType )
            {
                case (int)TELNERIO.Common.FriendDef.PersonalRelationType.PRT_FRIEND:
                    {
                        return _friendLogicCore;
                    }
                case (int)TELNERIO.Common.FriendDef.PersonalRelationType.PRT_FOE:
                    {
                        return _friendLogicFoe;
                    }
                case (int)TELNERIO.Common.FriendDef.PersonalRelationType.PRT_SHIELD:
                    {
                        return _friendLogicShield;
                    }
            }

            Log.Error("FriendLogic.GetFriendCoreByFriendType can't find the friendCore:" + friendType);
            return null;
        }

        //------------------------------------------------------------------------------
        public void OnTriggerRemoveFriend(ulong friendId)
        {
            if (_friendCore == null)
            {
                return;
            }

            _friendCore.OnTriggerRemoveFriend(friendId);
        }

        //------------------------------------------------------------------------------
        public void OpenFriendDialog()
        {
            if (_friendPage == null)
            {
                // Same lazy pattern as the add dialog: the panel is loaded first, and
                // OnFriendPanelLoaded opens the dialog once progress reaches 1.
                UIAssets.LoadUIPanel("FriendPanel.dat", OnFriendPanelLoaded);
                return;
            }

            InnerOpenFriendDialog();
        }

        //------------------------------------------------------------------------------
        public void CloseFriendDialog()
        {
            if (_friendPage != null)
            {
                _friendPage.Close();
            }
        }

        //------------------------------------------------------------------------------
        private void OnFriendPanelLoaded(float progress)
        {
            if (progress >= 1.0f)
            {
                InnerOpenFriendDialog();
            }
        }

        //------------------------------------------------------------------------------
        private void InnerOpenFriendDialog()
        {
            bool newCreate = false;
            if (_friendPage == null)
            {
                newCreate = true;

                // On first creation, the close and dispose handlers are attached and the dialog is
                // registered with AddDialog.
                _friendPage = UIAssets.CreateDialog<FriendDialog>("FriendPanel.dat", "FriendDialog");
                _friendPage.closeDialogHandle += OnFriendDialogCloseHandle;
                _friendPage.disposeHandle += OnFriendDialogDisposeHandle;
                AddDialog(_friendPage);
            }
            else
            {
                // A page that already exists counts as new again once it has been closed, so the list
                // pages are rebound and reset to the first tab.
                newCreate = _friendPage.HasClose;
            }
            _friendPage.Show();

            //new created 
            if (newCreate)
            {
                // The tab pages are bound to their cores only when the dialog counts as new; a
                // plain re-show keeps the existing bindings.
                _friendLogicCore.SetFriendPage(_friendPage.Friend);
                _friendLogicFoe.SetFriendPage(_friendPage.Foe);
                _friendLogicShield.SetFriendPage(_friendPage.Shield);
            }

            // The first page is always selected. A new dialog goes through SetCurTag(0), while a
            // re-shown one re-enters the current core.
            _friendPage.SetCurSelPage(0);
            if (newCreate)
            {
                SetCurTag(0);
            }
            else
            {
                if (_friendCore != null)
                {
                    _friendCore.OnEnter();
                }
            }
        }

        //------------------------------------------------------------------------------
        private void OnFriendDialogDisposeHandle()
        {
            // Disposal makes every core leave and drop its page, then clears the page and tag, so
            // the next open rebuilds everything.
            foreach(FriendLogicCore core in _allFriendLogics)
            {
                core.OnLeave();
                core.SetFriendPage(null);
            }
            _friendPage = null;
            _curTag = FRIEND_NONE;
        }

        //------------------------------------------------------------------------------
        private void OnFriendDialogCloseHandle()
        {
            // Closing only makes the active core leave; the page bindings and _curTag stay for the
            // next open.
            if (_friendCore != null)
            {
                _friendCore.OnLeave();
            }
        }

        //------------------------------------------------------------------------------
        public void OnTriggerFriendPage(int tag)
        {
            SetCurTag(tag);
        }

        	//------------------------------------------------------------------------------
        private void SetCurTag(int tag)
        {
	        // Selecting the tab that is already active does nothing, so the core is not entered a
	        // second time.
	        if ( _curTag == tag ) 
            {
		        return ;
	        }
            
            _curTag = tag ;

	        if ( _curTag >= 0 ) 
            {
                // A tag of 0 or above is used directly as an index into _allFriendLogics, so it
                // must be 0, 1 or 2.
                SetCurFriend(_allFriendLogics[_curTag]);
	        }
            else 
            {
                SetCurFriend(null);
	        }
        }

        	//------------------------------------------------------------------------------
        private void SetCurFriend(FriendLogicCore friendCore)
        {
            // The old core always leaves before the new one enters, so at most one tab is active
            // at a time.
            if( _friendCore != null)
	        {
                _friendCore.OnLeave();
                _friendCore = null;
	        }

            _friendCore = friendCore;
	        if( _friendCore != null)
	        {
                _friendCore.OnEnter();
	        }
        }

        //------------------------------------------------------------------------------
        private void UpdateCurFriendList()
        {
	        if ( _friendCore == null ) 
            {
		        return ;
	        }
            
            // Rebuilds the whole list of the active tab; without an active tab, this does nothing.
            _friendCore.UpdateFriendList();
        }
    }
}
