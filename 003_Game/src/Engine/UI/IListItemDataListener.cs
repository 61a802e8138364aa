/*
 * Item data that can be compared with other user data and returned to a pool.
 */
using Engine.Pool;

namespace Engine.UI
{
    public interface IListItemDataListener
    {
        bool IsUserDataEqual(object anotherUserData);

        void ToPool();
    }
}
