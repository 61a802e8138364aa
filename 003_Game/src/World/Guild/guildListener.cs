/*
 * Declares callback contracts for guild state: one interface for the guild's own data, and others
 * for resources, manor NPCs and tech level, domains, members, tech entries, other guilds and join
 * applications, and applicants. Implementers get one callback for each kind of change. Additions
 * and updates pass the full instance, while removals pass only an ID, plus a name for members.
 */
using UnityEngine;

namespace World.Guild
{
    public interface IGuildDataListener
    {
        void OnAuthorityChange();
        void OnGuildTitleChange();
        void OnGuildDataChange();
        void OnGuildTenetchange();
        void OnGuildBulletinChange();
        /// <summary>
        /// Receives the previous leader's ID and name along with the new role ID and name, so a
        /// handler can name both sides of the handover from the arguments alone.
        /// </summary>
        void OnGuildLeaderChange(ulong oldLeaderID, string olLeaderName, ulong roleID, string leaderName);
        void OnGuildScaleChange();
        /// <summary>
        /// Passes an int offset, the same shape as the wood, mine and jade callbacks, so one
        /// handler style can cover fund and resource changes.
        /// </summary>
        void OnGuildFundChange(int offset);
        void OnGuildCombatValueChange();
        void OnManorWarStatusChange();
        void OnDeclaredProtectCDChange();
        /// <summary>
        /// Pairs with OnDeclaredProtectCDChange: that one reports an update to the cooldown, and
        /// this one reports its end.
        /// </summary>
        void OnDeclaredProtectCDEnd();
    }

    public interface IGuildResouceListener
    {
        void OnGuildWoodChange(int offset);
        void OnGuildMineChange(int offset);
        void OnGuildJadeChange(int offset);
    }

    public interface IGuildManorListener
    {
        /// <summary>
        /// Each manor NPC callback passes the affected ManorNpcInst itself, so a handler can read
        /// the instance's state from the argument.
        /// </summary>
        void OnUpdateManorNpcInst(ManorNpcInst inst);
        void OnManorNpcInstEndCD(ManorNpcInst inst);
        void OnManorNpcInstDeath(ManorNpcInst inst);
        void OnManorNpcInstRefresh(ManorNpcInst inst);
        void OnTechLevelChange();
    }
    public interface IGuildDomainListener
    {
        void OnUpdateGuildDomainInst(GuildDomainInst inst);
        void OnGiveUpGuildDomainInst(GuildDomainInst inst);
        void OnGuildDomainInstCDEnd(GuildDomainInst inst);
        void OnDomainFakeOccupyChange(GuildDomainInst inst);
        /// <summary>
        /// Owned domains are identified by a ushort ID rather than a GuildDomainInst, and
        /// OnOwnGuildDomainRemoveAll clears them all in one call.
        /// </summary>
        void OnOwnGuildDomainAdd(ushort domainID);
        void OnOwnGuildDomainRemove(ushort domainID);
        void OnOwnGuildDomainRemoveAll();
    }

    public interface IGuildMemberListener
    {
        void OnGuildMemberAdd(GuildMember member);
        void OnGuildMemberUpdate(GuildMember member);
        /// <summary>
        /// Removal passes the role ID and name rather than a GuildMember, so the handler still has
        /// a name to display.
        /// </summary>
        void OnGuildMemberRemove(ulong roleID,string memberName);
        void OnRemoveAllGuildMember();
        void OnGuildMemberOnlineChange(ulong roleID, string memberName, bool online);
        void OnGuildMemberAuthorityChange(GuildMember member);
        void OnGuildMemberTitleChange(GuildMember member);
        void OnGuildMemberCountChange(int count);
    }
    public interface IGuildTechListener
    {
        /// <summary>
        /// The bool flag lets a handler tell a level-up apart from other updates to the same tech
        /// entry.
        /// </summary>
        void OnUpdateGuildTech(GuildTechInst inst, bool upLevel);
        void OnOpenGuildTech(GuildTechInst inst, bool upLevel);

    }
    public interface IOtherGuildListener
    {
        void OnApplyJoinGuildAdd(ulong  id);
        void OnApplyJoinGuildRemove(ulong id);
        void OnApplyJoinGuildRemoveAll();
        void OnRemoveAllOtherGuildInfo();
        void OnOtherGuildAdd(OtherGuildInfo guildInfo);
        /// <summary>
        /// Current and total page numbers arrive through separate callbacks, so a pager must handle
        /// either one changing on its own.
        /// </summary>
        void OnOtherGuildCurPageChange(int page);
        void OnOtherGuildTotalPageChange(int page);
    }
    public interface IGuildApplyMemberListener
    {
        void OnApplyMemberAdd(GuildApplyMember member);
        void OnApplyMemberRemove(ulong roleID);
        void OnApplyMemberUpdate(GuildApplyMember member);
        void OnApplyMemberRemoveAll();
    }
}
