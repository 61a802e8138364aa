/*
 * Generic contract for a list item filled from data of type T.
 */
namespace Engine.UI
{
    public interface IListItemListener<T>
    {
        void Assign(T itemData);
    }
}
