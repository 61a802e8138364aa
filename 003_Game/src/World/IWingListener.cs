/*
 * Wing callbacks for strengthen, level, ghost and soul levels as ushort, and for a stone's
 * strengthen level with its index and instance.
 */
namespace World
{
    public interface IWingListener
    {
        void OnWingStrengthenLevelChange(ushort strengthenLevel);

        void OnWingLevelChange(ushort level);

        void OnWingGhostLevelChange(ushort level);

        void OnWingSoulLevelChange(ushort level);

        void OnStoneStrengthenLevelChange(int stoneIndex, WingStoneInst stoneInst);
    }
}
