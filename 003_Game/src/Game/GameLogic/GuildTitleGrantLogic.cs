/*
 * Drives the dialog for changing one guild member's title and for handing over leadership.
 * GrantGuildTitle stores the target member and then shows the dialog, loading its panel
 * asynchronously the first time. mMemberRoleId is the shared target read by every request and
 * refresh. Closing the dialog clears it, and disposing the dialog clears the cached dialog so the
 * next call loads it again. Promote, demote and leader requests go to the server through
 * CommManager, and when the debug pre-check is on they are checked locally first.
 */
using System.Text;
using Game.UI;
using League.Template;
using TELNERIO.Proto;
using VFS;

namespace Game.GameLogic
{
    public class GuildTitleGrantLogic : LogicBase
    {
        /// <summary>
        /// This is the number of authority bits tested, bits 0 to 19. It must not exceed the length
        /// of GUILD_AUTHORITY_TEXT.
        /// </summary>
        private const int MAX_AUTHORITY_COUNT = 20;
        private static GuildTitleGrantLogic m_instance;
        private GuildTitleGrantDialog mGrantDialog;
        /// <summary>
        /// The target member's role id is set by GrantGuildTitle and reset to 0 when the dialog
        /// closes.
        /// </summary>
        private ulong mMemberRoleId;

        public GuildTitleGrantLogic()
        {
        }

        public static GuildTitleGrantLogic Instance()
        {
            if (m_instance == null)
            {
                m_instance = new GuildTitleGrantLogic();
            }
            return m_instance;
        }

        /// <summary>
        /// 公会用户职位改变
        /// </summary>
        /// <param name="memberRoleId"></param>
        public void OnMemberGuildTitleChange(ulong memberRoleId)
        {
            // A title change triggers a refresh only when the dialog is visible and shows that
            // same member.
            if (mGrantDialog != null && mGrantDialog.IsShow() && memberRoleId == mMemberRoleId)
            {
                UpdateGrantMemberInfo();
            }
        }

        public void OnTriggerNextTitle()
        {
            TriggerUpdateTitle(true);
        }

        public void OnTriggerPreTitle()
        {
            TriggerUpdateTitle(false);
        }

        private void TriggerUpdateTitle(bool isUp)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!World.Guild.GuildDataManager.Instance().CanGrantTitle())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoTemplate.SystemInfo.NoGuildAuthority);
                    return;
                }
                World.Guild.GuildMember member = World.Guild.GuildMemberManager.Instance().GetMember(mMemberRoleId);
                if (member == null)
                {
                    return;
                }
                // The leader's title is the highest number, and 0 is the default title.
                ushort maxDefTitle = World.Guild.GuildDataManager.Instance().GetGuildTitle(); //会长职位编号 0=默认 会长=工会职位最大编号
                if (isUp)
                {
                    //检测上限
                    if (member.guildTitle + 1 >= maxDefTitle)
                    {
                        SystemInfoManager.Instance()
                            .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildTitleCantUpGrant);
                        return;
                    }
                }
                else
                {
                    //检测下限
                    if (member.guildTitle <= 1)
                    {
                        SystemInfoManager.Instance()
                            .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildTitleCantDownGrant);
                        return;
                    }
                }
            }
            // The server gets only the target and the direction; the new title is decided there.
            TELNERIO.Proto.C2OS_MG.RequestSetOfficer request = new TELNERIO.Proto.C2OS_MG.RequestSetOfficer();
            request.target_role_id = mMemberRoleId;
            request.is_up = isUp;
            World.CommManager.Instance().Send(request);
        }

        public void OnTriggerSetLeader()
        {
            // The leader check runs only under the debug pre-check, but the warning below is still
            // shown first in every case.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!World.Guild.GuildDataManager.Instance().IsLeader())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoTemplate.SystemInfo.NoGuildAuthority);
                    return;
                }
            }
            World.Guild.GuildMember member = World.Guild.GuildMemberManager.Instance().GetMember(mMemberRoleId);
            if (member != null)
            {
                World.SystemInfoArgs args = new World.SystemInfoArgs(1);
                args.SetValue(0, member.roleName);
                // The warning names the member, and the actual appoint request is sent only from
                // the OnClickLeader callback.
                SystemInfoManager.Instance()
                    .ShowSystemInfo(SystemInfoTemplate.SystemInfo.GuildLeaderGrantWarn, args, OnClickLeader);
            }
        }

        /// <summary>
        /// This reads mMemberRoleId when the callback runs, so it targets whoever is the current
        /// target at that moment.
        /// </summary>
        private void OnClickLeader()
        {
            TELNERIO.Proto.C2OS_MG.RequestAppointMGLeader request = new TELNERIO.Proto.C2OS_MG.RequestAppointMGLeader();
            request.role_id = mMemberRoleId;
            World.CommManager.Instance().Send(request);
        }

        public void GrantGuildTitle(ulong memberId)
        {
            // The target must be set before the dialog is shown, because ShowDialog refreshes from
            // it straight away.
            mMemberRoleId = memberId;
            CreateDialog();
        }

        private void CreateDialog()
        {
            if (mGrantDialog == null)
            {
                // The panel is loaded asynchronously, and ShowDialog runs from the progress
                // callback once loading reaches 1.
                UIAssets.LoadUIPanel("PopupPanel.dat", OnLoadProgress);
                return;
            }
            ShowDialog();
        }

        private void OnLoadProgress(float progress)
        {
            if (progress >= 1.0f)
            {
                ShowDialog();
            }
        }

        private void ShowDialog()
        {
            // The dialog is created and hooked once and then reused for later members until it is
            // disposed.
            if (mGrantDialog == null)
            {
                mGrantDialog = UIAssets.CreateDialog<GuildTitleGrantDialog>("PopupPanel.dat", "GuildTitleGrantDialog");
                AddDialog(mGrantDialog);
                mGrantDialog.closeDialogHandle += OnCloseGrantDialog;
                mGrantDialog.disposeHandle += OnDisposeDialog;
            }
            mGrantDialog.Show();
            UpdateGrantMemberInfo();
        }

        private void OnCloseGrantDialog()
        {
            mMemberRoleId = 0;
        }

        private void OnDisposeDialog()
        {
            mGrantDialog = null;
        }

        private void UpdateGrantMemberInfo()
        {
            World.Guild.GuildMember member = World.Guild.GuildMemberManager.Instance().GetMember(mMemberRoleId);
            if (member == null)
            {
                // The member is looked up on every refresh, so a member who has left the guild
                // leaves the dialog unchanged.
                Module.Log.Error("GuildLogic.UpdateGrantMemberInfo can't find the member:" + mMemberRoleId);
                return;
            }
            //职位
            Data.GuildTitleTemplate titleTemplate = Data.GuildTitleData.Instance().GetTitleTemplate(member.guildTitle);
            if (titleTemplate == null)
            {
                return;
            }
            string title = string.Format(Data.GlobalStringData.GUILD_TITLE_FORMAT, titleTemplate.TitleName);
            mGrantDialog.SetGuildTitle(title);
            //权限
            string authority = string.Format(Data.GlobalStringData.GUILD_AUTHORITY_FORMAT, GetMyGuildAuthority(member.authority));
            mGrantDialog.SetAuthority(authority);
        }

        /// <summary>
        /// This shared builder is cleared on each call, so the returned string must be built before
        /// the next call.
        /// </summary>
        private static StringBuilder s_AuthorityBuilder = new StringBuilder();

        private string GetMyGuildAuthority(uint myAuthority)
        {
            s_AuthorityBuilder.Remove(0, s_AuthorityBuilder.Length);
            uint bitValue = 0;
            for (int i = 0; i < MAX_AUTHORITY_COUNT; i++)
            {
                // Bit i is tested with the mask 1u << i; for example, i = 2 uses mask 4, and each
                // set bit adds its text on its own line.
                bitValue = 1u << i;
                if (BitHelper.CheckBit(myAuthority, bitValue) != 0)
                {
                    s_AuthorityBuilder.AppendLine(Data.GlobalStringData.GUILD_AUTHORITY_TEXT[i]);
                }
            }
            // With no authority bits set, the placeholder text is returned instead of an empty
            // string.
            if (s_AuthorityBuilder.Length == 0)
            {
                s_AuthorityBuilder.Append(Data.GlobalStringData.NO_GEM);
            }
            return s_AuthorityBuilder.ToString();
        }
    }
}
