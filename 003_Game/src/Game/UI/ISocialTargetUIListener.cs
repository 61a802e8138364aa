/*
 * Display sink for a member's name, level, job, guild and combat value, each already formatted as
 * a string.
 */
namespace Game.UI
{
    public interface ISocialTargetUIListener
    {
        void SetMemberName(string value);

        void SetMemberLevel(string value);

        void SetMemberJob(string value);

        void SetMemberGuild(string value);

        void SetMemberCombatValue(string value);
    }
}
