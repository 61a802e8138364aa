/*
 * Integer result codes 0, 1 and 2, held as constants in a class that does not derive from Message.
 */
using PKit;

namespace TELNERIO.Proto.OS2C_Common
{
    public class ReplyEnrollLightMountainResultCode
    {
        public const int SUCCESS = 0;

        public const int FAIL_TIME_LIMIT = 1;

        public const int FAIL_NOT_LEADER = 2;
    }
}
