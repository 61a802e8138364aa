/*
 * Game level instances are added and updated whole, and removed by type, ID and mode together.
 */
namespace World
{
    public interface IGameLevelListener
    {
        void OnGameLevelInstAdd(GameLevelInst inst);

        void OnGameLevelInstUpdate(GameLevelInst inst);

        void OnGameLevelInstRemove(ushort gameLevelType, ushort gameLevelID, ushort gameLevelMode);
    }
}
