/*
 * Seal callbacks for level, strengthen level, expiry time as an int, and expiry itself.
 */
using Ark4;

namespace World
{
    public interface ISealListener
    {
        void OnSealLevelChange(ushort level);

        void OnSealStrengthenLevel(ushort level);

        void OnSealExpiredTimeChange(int expireTime);

        void OnSealExpired();
    }
}
