/*
 * God weapon callbacks for visibility, enabled-state and level changes.
 */
namespace World
{
    public interface IGodWeaponListener
    {
        void OnGodWeaponIsVisibleChange(bool value);

        void OnEnableGodWeaponChange(GodWeaponInst instance);

        void OnGodWeaponLevelChange(GodWeaponInst instance);
    }
}
