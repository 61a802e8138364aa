/*
 * Nearby team list callbacks: clear all, or add and update one team.
 */
namespace World
{
    public interface INearbyTeamListener
    {
        void OnRemoveAllTeam();

        void OnNearbyTeamAdd(NearbyTeam team);

        void OnNearbyTeamUpdate(NearbyTeam team);
    }
}
