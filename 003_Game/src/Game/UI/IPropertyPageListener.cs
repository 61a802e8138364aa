/*
 * Single callback that adds one WingPropertyListItemData entry to a property page.
 */
namespace Game.UI
{
    public interface IPropertyPageListener
    {
        void AddProperty(WingPropertyListItemData itemData);
    }
}
