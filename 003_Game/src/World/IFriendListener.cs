/*
 * Friend list callbacks; removal needs friend type, role ID and name, while the others pass
 * FriendData.
 */
namespace World
{
    public interface IFriendListener
    {
        void OnFriendAdd(FriendData friendData);

        void OnFriendRemove(int friendType, ulong roleID, string roleName);

        void OnFriendUpdate(FriendData friendData);

        void OnFriendOnlineChange(FriendData friendData);
    }
}
