/*
 * Ad-tracking hooks to initialize, then report registration, login, level-up and onYap events with
 * their user and role details.
 */
namespace Game.External
{
    interface AdTrackInterface
    {
        void init();

        void onRegister(string user);

        void onLogin(string user, string roleId, string roleName);

        void onYap(string user, string orderId, string productId, float money, long payTime);

        void onLevelUp(string user, string roleId, string roleName, int level);
    }
}
