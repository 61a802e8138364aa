/*
 * Builds and drives a right-click context menu for a role. OpenRightMenu records the menu type and
 * target role ID, loads the UI panel on first use, and fills the dialog with the entries for that
 * type. Entries are filtered by CanShow and placed at the last UI click position. When the player
 * picks an entry, OnTriggerMenu checks it against the current type and hands the stored role ID to
 * the matching game system. Closing the dialog clears the stored type and role.
 */
namespace Game.GameLogic
{
    using Data;
    using Engine;
    using Engine.Pool;
    using Engine.UI;
    using Game.UI;
    using System.Collections.Generic;
    using UnityEngine;
    using VFS;
    using World;

    public class RightMenuLogic : LogicBase
    {
        public const int MENU_TYPE_SELF = 1;
        public const int MENU_TYPE_TARGET = 2;
        public const int MENU_TYPE_TEAM = 3;
        public const int MENU_TYPE_CHAT = 4;
        public const int MENU_TYPE_FRIEND = 5;
        public const int MENU_TYPE_GUILD_MEMBER = 6;
        public const int MENU_TYPE_FOE = 7;
        public const int MENU_TYPE_SHIELD = 8;
        public const int MENU_TYPE_TEAM_AOI_PLAYER = 11;
        public const int MENU_TYPE_TEAM_NEARBY_TEAM = 12;
        private const ushort MENU_FUNCTION_ID_INVITE = 0x65;
        private const ushort MENU_FUNCTION_ID_SET_LEADER = 0x6b;
        private const ushort MENU_FUNCTION_ID_KICK_TEAM = 0x6c;
        private const ushort MENU_FUNCTION_ID_PRIVATE_CHAT = 0xc9;
        private const ushort MENU_FUNCTION_ID_FRIEND = 0xca;
        private const ushort MENU_FUNCTION_ID_INVITE_GUILD = 0xcb;
        private const ushort MENU_FUNCTION_ID_GUILD_TITLE = 0xcd;
        private const ushort MENU_FUNCTION_ID_KICK_OUT = 0xce;
        private const ushort MENU_FUNCTION_ID_VIEW_EQUIP = 0x12e;
        private const ushort MENU_FUNCTION_ID_ADD_SHIELD = 0x132;
        private const ushort MENU_FUNCTION_ID_REMOVE_SHIELD = 0x133;
        private const ushort MENU_FUNCTION_ID_ADD_FRIEND = 0x191;
        private const ushort MENU_FUNCTION_ID_ADD_FOE = 0x192;
        private const ushort MENU_FUNCTION_ID_DEL_FRIEND = 0x195;
        private const ushort MENU_FUNCTION_ID_DEL_FOE = 0x196;
        private const ushort MENU_FUNCTION_ID_DEL_SHIELD = 0x197;
        private const ushort MENU_FUNCTION_ID_ADD_TEAM = 0x198;
        /// <summary>
        /// Created on the first call to Instance() and reused after that.
        /// </summary>
        private static RightMenuLogic mInstance;
        private RightMenuDialog mMenu;
        /// <summary>
        /// Set to true when the menu opens, so that the first CheckClick call after opening is
        /// ignored. Without it, the click that opened the menu would close it at once.
        /// </summary>
        private bool isClicked;
        /// <summary>
        /// The role that every triggered function acts on. It is reset to 0 when the dialog closes.
        /// </summary>
        private ulong mRoleID;
        private int mType;
        /// <summary>
        /// Reused every time the menu is placed, so placing it does not build a new vector.
        /// </summary>
        private Vector3 m_cacheVector3 = new Vector3();

        public RightMenuLogic()
        {
        }

        public static RightMenuLogic Instance()
        {
            if (mInstance == null)
            {
                mInstance = new RightMenuLogic();
            }
            return mInstance;
        }

        /// <summary>
        /// The type and role are stored before the dialog exists, because showRightMenu reads them
        /// after the asynchronous load finishes. If the dialog already exists, it is shown again
        /// straight away with progress 1.
        /// </summary>
        public void OpenRightMenu(int type, ulong roleID)
        {
            this.mType = type;
            this.mRoleID = roleID;
            if (this.mMenu != null)
            {
                this.LoadUIComplete(1f);
            }
            else
            {
                UIAssets.LoadUIPanel("MainUITopPanel.dat", new AssetBundleManager.LoadProgress(this.onProgressUpdate));
            }
        }

        /// <summary>
        /// Registered as the dialog's close handler. After it runs, a later OnTriggerMenu looks up
        /// templates for type 0.
        /// </summary>
        private void onMenuClosed()
        {
            this.mType = 0;
            this.mRoleID = 0L;
        }

        /// <summary>
        /// Only a finished load (progress of 1 or more) goes on to build the dialog. Partial
        /// progress reports are ignored.
        /// </summary>
        private void onProgressUpdate(float progress)
        {
            if (progress >= 1f)
            {
                this.LoadUIComplete(progress);
            }
        }

        /// <summary>
        /// The dialog is created, added and hooked to the close handler only once. Later opens skip
        /// that block and only show and refill it.
        /// </summary>
        private void LoadUIComplete(float progress)
        {
            if (this.mMenu == null)
            {
                this.mMenu = UIAssets.CreateDialog<RightMenuDialog>("MainUITopPanel.dat", "RightMenuDialog");
                this.AddDialog(this.mMenu);
                this.mMenu.closeDialogHandle += new global::Game.UI.Dialog.DialogCloseDeleate(this.onMenuClosed);
            }
            this.mMenu.Show();
            this.isClicked = true;
            this.showRightMenu();
        }

        private void closeRightMenu()
        {
            if (this.mMenu != null)
            {
                this.mMenu.Close();
            }
        }

        /// <summary>
        /// If the current type has no templates, the method returns without clearing the old items
        /// or moving the dialog.
        /// </summary>
        private void showRightMenu()
        {
            List<RightMenuTemplate> arrayTemplate = RightMenuData.Instance().GetRightMenuTemplate((ushort)this.mType);
            if ((arrayTemplate != null) && (arrayTemplate.Count != 0))
            {
                this.mMenu.RemoveAllMenu();
                foreach (RightMenuTemplate itor in arrayTemplate)
                {
                    // A template whose text is the literal string "null" gets no button.
                    if (itor.FunctionText != "null")
                    {
                        if (!this.CanShow(itor.FunctionID))
                        {
                            continue;
                        }
                        // Item objects come from a shared pool and are passed to the dialog.
                        RightMenuItemData d = SimplePool<RightMenuItemData>.FromPool();
                        d.functionID = itor.FunctionID;
                        d.buttonText = itor.FunctionText;
                        this.mMenu.AddMenu(d);
                    }
                    continue;
                }
                // Z is set to 0 so that only the click's x and y place the menu. UpdateRegionBound
                // then runs against the new position.
                this.m_cacheVector3.Set(UICamera.lastWorldPosition.x, UICamera.lastWorldPosition.y, 0f);
                this.mMenu.gameObject.transform.position = this.m_cacheVector3;
                this.mMenu.UpdateRegionBound();
            }
        }

        /// <summary>
        /// Hiding only happens when the client pre-check is on. In that case the set-leader and
        /// kick-team entries (0x6b, 0x6c) are shown only to the team leader. Every other entry, and
        /// every entry when the check is off, is allowed.
        /// </summary>
        private bool CanShow(ushort menu)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                switch (menu)
                {
                    case 0x6b:
                    case 0x6c:
                        if (!WorldSingleton<TeamDataManager>.Instance().IsLeader())
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        public void Test()
        {
            // Opens a chat-type menu (type 4) for role ID 1.
            this.OpenRightMenu(4, 1L);
        }

        /// <summary>
        /// The first call after the menu opens only clears isClicked. A later call closes the menu
        /// if it is showing.
        /// </summary>
        public void CheckClick()
        {
            if (!this.isClicked)
            {
                if ((this.mMenu != null) && this.mMenu.IsShow())
                {
                    if (UIManager.Instance().IsMouseOnUI())
                    {
                        this.closeRightMenu();
                    }
                    else
                    {
                        this.closeRightMenu();
                    }
                }
            }
            else
            {
                this.isClicked = false;
            }
        }

        /// <summary>
        /// The chosen function must exist in the templates for the current mType. The menu closes
        /// whether or not it is found.
        /// </summary>
        public void OnTriggerMenu(ushort function)
        {
            RightMenuTemplate template = RightMenuData.Instance().GetRightMenuTemplate((ushort)this.mType, function);
            if (template == null)
            {
                this.closeRightMenu();
            }
            else
            {
                this.TriggerFunction(function);
                this.closeRightMenu();
            }
        }

        /// <summary>
        /// Each case reaches a system singleton with the stored role ID, except equipment viewing,
        /// which takes no argument. The three delete IDs (friend, foe, shield) all go to the same
        /// remove call. Friend, add-friend and add-foe differ only in the first argument to
        /// RequestAddFriend.
        /// </summary>
        private void TriggerFunction(ushort function)
        {
            switch (function)
            {
                case 0xc9:
                    FriendLogic.Instance().CloseFriendDialog();
                    ChatLogic.Instance().PrivateChatTo(this.mRoleID);
                    return;

                case 0xca:
                    FriendLogic.Instance().RequestAddFriend(1, this.mRoleID);
                    return;

                case 0x191:
                    FriendLogic.Instance().RequestAddFriend(3, this.mRoleID);
                    return;

                case 0x192:
                    FriendLogic.Instance().RequestAddFriend(2, this.mRoleID);
                    return;

                case 0xce:
                    GuildLogic.Instance().OnTriggerKickMember(this.mRoleID);
                    return;

                case 0xcd:
                    GuildTitleGrantLogic.Instance().GrantGuildTitle(this.mRoleID);
                    return;

                case 0x65:
                    RequestLogic.Instance().InviteTeamByRoleID(this.mRoleID);
                    return;

                case 0x6b:
                    TeamLogic.Instance().RequestSetLeader(this.mRoleID);
                    return;

                case 0x6c:
                    TeamLogic.Instance().RequestKickMember(this.mRoleID);
                    return;

                case 0x195:
                case 0x196:
                case 0x197:
                    FriendLogic.Instance().OnTriggerRemoveFriend(this.mRoleID);
                    return;

                case 0x12e:
                    AoILogic.Instance().ObserveTargetEquip();
                    return;

                case 0xcb:
                    GuildLogic.Instance().RequestInviteRole(this.mRoleID);
                    return;
            }
            // Reached only for a function ID that no case handles. It shows system message 0x12
            // with no arguments or callbacks.
            SystemInfoManager.Instance().ShowSystemInfo(0x12, (SystemInfoArgs)null, (Callback)null, (Callback)null);
        }
    }
}
