/*
 * Property callbacks keyed by AoI ID and object; property and experience changes carry an offset,
 * with experience as a long, while combat value passes both old and new values.
 */
namespace World.AoI
{
    public interface IPropertyChangeListener
    {
        void OnPropertyChange(ulong aoiID, AoIObject aoiObj, int prop, int offset);

        void OnExpChange(ulong aoiID, AoIObject aoiObj, long offset);

        void OnCombatValueChange(ulong aoiID, AoIObject aoiObj, int oldValue, int newValue);
    }
}
