/*
 * Faction-map NPC entries are added and updated with full info and removed by ulong ID.
 */
namespace World.BattleField
{
    public interface IFactionNPCListener
    {
        void OnNPCAdd(BattleFiledMapNPC info);

        void OnNpcUpdate(BattleFiledMapNPC info);

        void OnNpcRemove(ulong id);
    }
}
