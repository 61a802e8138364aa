/*
 * Resolves a typed role or guild name, optionally written as name@platform@portal, to an ID by
 * asking the server, then sends a friend, guild invite or brotherhood intake request for it. A
 * request sets a querying flag in RepeatNameManager that blocks overlapping queries until a reply
 * arrives or Update's 3-second countdown runs out. Each reply replaces the stored candidate list.
 * One match triggers the pending operation at once, while several open a list dialog, and the pick
 * comes back through OnTriggerRepeatNameIndex. A separate input dialog collects text and routes it
 * by invite type.
 */
using System.Text;
using TELNERIO.Common;
using TELNERIO.Proto.C2OS_Common;
using TELNERIO.Proto.C2OS_MG;
using PKit;
using World;
using Module;
using Data;
using TELNERIO.Proto.OS2C_Common;
using UnityEngine;

namespace Game.GameLogic
{
    public class RepeatNameLogic : LogicBase
    {
        /// <summary>
        /// Chooses what TriggerOperation sends once a name resolves to one ID. OT_NONE sends
        /// nothing.
        /// </summary>
        public enum OperationType : ushort
        {
            OT_NONE = 0,
            OT_FRIEND = 1,
            OT_GUILD_INVITE = 2,
            OT_BROTHERHOOD_INVITE = 3,
        }

        /// <summary>
        /// Selects both the input dialog's title and what OnTriggerInvite does with the entered
        /// text.
        /// </summary>
        public enum InviteType
        {
            IT_REPEAT_NAME,
            IT_REPEAT_GUILD,
            IT_REPEAT_BROTHERHOOD,
        }

        /// <summary>
        /// Seconds the querying flag may stay set without a reply before Update clears it.
        /// </summary>
        private const float REPEAT_RESPONESE_MAX_TIME = 3.0f; //最长重名检测时间限制:3s
        private static RepeatNameLogic _instance;                
        /// <summary>
        /// Remaining seconds of the current query's timeout. At zero or below, no countdown runs.
        /// </summary>
        private float _delta;                             
        private OperationType _operationType = OperationType.OT_NONE;
        private InviteType _inviteType; 
        private Game.UI.PlayerInviteDialog _inviteDlg;
        
        private Game.UI.RepeatNameListDialog _roleNameListDlg;
        /// <summary>
        /// One builder is shared by every list row and emptied before each use.
        /// </summary>
        private static StringBuilder buildString = new StringBuilder();
        public RepeatNameLogic()
        {
            // Both the role-list reply and the guild-check reply are registered here.
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Common.ReplyRoleList>(OnNetReplyRoleList);
            MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_MG.ReplyCheckMG>(OnNetReplyCheckMG);
        }

        /// <summary>
        /// The single instance is created lazily on the first call, and the reply handlers are
        /// registered at that point.
        /// </summary>
        public static RepeatNameLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new RepeatNameLogic();
            }
            return _instance;
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            // The timer counts down only while positive, and it releases the querying flag once it
            // drops below zero even if no reply came. For example, 3.0 with 0.5-second frames
            // reaches exactly 0 after six frames without releasing, and the seventh frame takes it
            // to -0.5 and releases.
            if (_delta > 0)
            {
                _delta -= deltaTime;
                if (_delta < 0)
                {
                    RepeatNameManager.Instance().SetQuering(false);
                }
            }
        }

        private void OnNetReplyRoleList(ReplyRoleList msg)
        {
            // Any reply ends the query and discards the previous candidates before the new ones
            // are added.
            RepeatNameManager.Instance().SetQuering(false);
            RepeatNameManager.Instance().RemoveAllRepeatName();
            // An empty result only shows a system message and leaves the candidate list empty.
            if (msg.role_list.Count == 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(9004, null);
                return;
            }

            foreach (RoleDef.RoleIDAndName info in msg.role_list)
            {
                RepeatNameManager.Instance().AddRepeatName(info.role_id, info.name, info.platform_flag, info.portal_flag, info.account_name);
            }

            // A single match runs the pending operation immediately. Several matches open the list
            // so the player chooses.
            if (msg.role_list.Count == 1)
            {
                TriggerOperation(msg.role_list[0].role_id);
            }
            else
            {
                OpenRepeatNameListDialog();
            }
        }

        private void OnNetReplyCheckMG(TELNERIO.Proto.OS2C_MG.ReplyCheckMG msg)
        {
            RepeatNameManager.Instance().SetQuering(false);
            RepeatNameManager.Instance().RemoveAllRepeatName();
            // An empty guild result is only logged, with no message to the player.
            if (msg.target_mg_list.Count == 0)
            {
                Log.Error("RepeatNameLogic.OnNetReplyCheckMG no guild");
                return;
            }

            foreach (MediumGuildDef.MGIDAndName info in msg.target_mg_list)
            {
                RepeatNameManager.Instance().AddRepeatName(info.mg_id, info.mg_name, info.platform_flag, info.portal_flag);
            }

            // As with roles, the guild's ID goes to the same TriggerOperation dispatch.
            if (msg.target_mg_list.Count == 1)
            {
                TriggerOperation(msg.target_mg_list[0].mg_id);
            }
            else
            {
                OpenRepeatNameListDialog();
            }
        }

        private void TriggerOperation(ulong roleID)
        {
            switch (_operationType)
            {
                case OperationType.OT_FRIEND:
                    FriendLogic.Instance().RequestAddFriend(roleID);
                    break;
                case OperationType.OT_GUILD_INVITE:
                    GuildLogic.Instance().RequestInviteRole(roleID);
                    break;
                case OperationType.OT_BROTHERHOOD_INVITE:
                    BrotherhoodLogic.Instance().RequestIntakeMember(roleID);
                    break;
            }
        }

        public void RequestRoleRepeatName(OperationType operationType, string name)
        {
            // While a query is outstanding the new request is dropped, and _operationType keeps
            // its earlier value.
            if (RepeatNameManager.Instance().GetQuering())
            {
                return;
            }
            _operationType = operationType;
            RepeatNameManager.Instance().SetQuering(true);
            // Each accepted request restarts the full timeout.
            _delta = REPEAT_RESPONESE_MAX_TIME;

            string targetName;
            string targetPlatform;
            string targetPortal;
            // Input "abc@x@y" sends name abc, platform x and portal y. A bare "abc" sends empty
            // platform and portal.
            NameSplitHelper.Split(name, out targetName, out targetPlatform, out targetPortal);

            RequestRoleList request = new RequestRoleList();
            request.target_name = targetName;
            request.target_platform_flag = targetPlatform;
            request.target_portal_flag = targetPortal;
            CommManager.Instance().Send(request);
        }

        public void RequestGuildRepeatName(OperationType operationType , string name)
        {
            if (RepeatNameManager.Instance().GetQuering())
            {
                return;
            }
            _operationType = operationType;
            RepeatNameManager.Instance().SetQuering(true);
            _delta = REPEAT_RESPONESE_MAX_TIME;

            string targetName;
            string targetPlatform;
            string targetPortal;
            NameSplitHelper.Split(name, out targetName, out targetPlatform, out targetPortal);

            RequestCheckMG request = new RequestCheckMG();
            request.target_mg_name = targetName;
            request.target_platform_flag = targetPlatform;
            request.target_portal_flag = targetPortal;
            CommManager.Instance().Send(request);
        }

        public void OpenInviteDialog(InviteType type)
        {
            _inviteType = type;
            OpenInviteDialog();
        }

        private void OpenInviteDialog()
        {
            // The dialog is created and registered with AddDialog on the first open only, then
            // reused.
            if (_inviteDlg == null)
            {
                _inviteDlg = Game.UI.UIAssets.CreateDialog<Game.UI.PlayerInviteDialog>("ConfirmPanel.dat", "PlayerInviteDialog");
                AddDialog(_inviteDlg);
            }
            _inviteDlg.Show();
            RefreshInviteDialog();
        }

        public void CloseInviteDialog()
        {
            if (_inviteDlg != null)
            {
                _inviteDlg.Close();
            }
        }

		public void OnTriggerInvite(string content)
		{
			if (string.IsNullOrEmpty(content))
			{
				return;
			}

            // Brotherhood text goes through the name lookup and ends in an intake request. The
            // other two types send the text directly as a rename request.
            switch (_inviteType)
            {
                case InviteType.IT_REPEAT_NAME:
                    RoleSelectLogic.Instance().RequestRename(content);
                    break;
                case InviteType.IT_REPEAT_GUILD:
                    GuildLogic.Instance().RequestChangeName(content);
                    break;
                case InviteType.IT_REPEAT_BROTHERHOOD:
                    RequestRoleRepeatName(OperationType.OT_BROTHERHOOD_INVITE, content);
                    break;
                default:
                    break;
            }
		}
        
        private void RefreshInviteDialog()
        {
            // Names and guilds share one title, while brotherhood uses the intake text. The input
            // is cleared on every open, so earlier text never remains.
            string title = GlobalStringData.REPEAT_NAME_TITLE;
            switch (_inviteType)
            {
                case InviteType.IT_REPEAT_NAME:
                case InviteType.IT_REPEAT_GUILD:
                    title = GlobalStringData.REPEAT_NAME_TITLE;
                    break;
                case InviteType.IT_REPEAT_BROTHERHOOD:
                    title = GlobalStringData.INTAKE_TEXT;
                    break;
            }
            _inviteDlg.SetTitle(title);
            _inviteDlg.SetInputName(string.Empty);
        }

        public void OnTriggerRepeatNameIndex(int selectIndex)
        {
            // A negative index means no row was selected.
            if (selectIndex < 0)
            {
                Log.Error("RepeatNameLogic.OnTriggerRepeatNameIndex no select");
                return;
            }
            RepeatName info = RepeatNameManager.Instance().GetRepeatNameByIndex(selectIndex);
            // An index with no stored entry returns without closing the list.
            if (info == null)
            {
                return;
            }

            TriggerOperation(info.roleID);

            // The list closes only after the operation has been dispatched.
            CloseRepeatNameListDialog();
        }

        public void OpenRepeatNameListDialog()
        {
            OpenRepeatNameListDlg();
        }

        public void CloseRepeatNameListDialog()
        {
            if (_roleNameListDlg != null)
            {
                _roleNameListDlg.Close();
            }
        }

        private void OpenRepeatNameListDlg()
        {
            if (_roleNameListDlg == null)
            {
                _roleNameListDlg = Game.UI.UIAssets.CreateDialog<Game.UI.RepeatNameListDialog>("ConfirmPanel.dat", "RepeatNameListDialog");
                AddDialog(_roleNameListDlg);
            }
            _roleNameListDlg.Show();
            RefreshRepeatNameListDlg();
        }

        private void RefreshRepeatNameListDlg()
        {
            // The rows are rebuilt from scratch on every open from the manager's current
            // candidates.
            _roleNameListDlg.RemoveAllRole();

            System.Collections.Generic.List<RepeatName> datas = RepeatNameManager.Instance().RepeatNameList;
            foreach(RepeatName data in datas)
            {
                buildString.Remove(0, buildString.Length);
                Game.UI.RoleNameListItemData item = Engine.Pool.SimplePool<Game.UI.RoleNameListItemData>.FromPool();
                item.roleID = data.roleID;
                // Rows join the parts with the same '@' that NameSplitHelper splits on. For
                // example, abc, x and y display as "abc@x@y".
                buildString.Append(data.roleName).Append('@').Append(data.platform).Append('@').Append(data.portal);
                item.roleName = buildString.ToString();

                _roleNameListDlg.AddRole(item);
            }

            // The first row is preselected, so confirming without a choice uses index 0.
            _roleNameListDlg.SetSelectItem(0);
        }
    }
}
