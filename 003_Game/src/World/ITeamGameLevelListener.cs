/*
 * Team game level callbacks: add and update instances, and cooldown change and end.
 */
namespace World
{
    public interface ITeamGameLevelListener
    {
        void OnAddTeamGameLevelInst(TeamGameLevelInst inst);

        void OnUpdateTeamGameLevelInst(TeamGameLevelInst inst);

        void OnCDTimeChange();

        void OnCDTimeEnd();
    }
}
