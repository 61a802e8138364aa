/*
 * Per-player appearance and status callbacks, each passing the Player and its new value: gem and
 * improve levels, dress, god weapon and titles.
 */
namespace World.AoI
{
    public interface IPlayerListener
    {
        void OnTotalGemLevelChange(Player player, ushort level);

        void OnTotalImproveLevelChange(Player player, ushort level);

        void OnShowDressChange(Player player, bool showDress);

        void OnDressIDChange(Player player, uint dressID);

        void OnGodWeaponIDChange(Player player, ushort weaponID);

        void OnGodWeaponLevelChange(Player player, ushort weaponLevel);

        void OnShowGodWeaponChange(Player player, bool value);

        void OnTitleChange(Player player, ushort titleID);

        /// <summary>
        /// Used titles change through add, single remove and remove-all, separately from
        /// OnTitleChange, which passes one title ID.
        /// </summary>
        void OnAddUsingTitle(Player player, ushort titleID);

        void OnRemoveUsingTitle(Player player, ushort titleID);

        void OnRemoveAllUsingTitle(Player player);
    }
}
