/*
 * Guild activity callbacks, each passing the changed GuildActivityInst for an update, activation,
 * start or count change; OnGuildActivityWeekReset takes no instance.
 */
namespace World.Guild
{
    public interface IGuildActivityListener
    {
        void OnUpdateGuildActivityInst(GuildActivityInst inst);

        void OnGuildActivityActivatedChange(GuildActivityInst inst);

        void OnGuildActivityStartChange(GuildActivityInst inst);

        void OnGuildActivityCountChange(GuildActivityInst inst);

        void OnGuildActivityWeekReset();
    }
}
