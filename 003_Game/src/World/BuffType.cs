/*
 * BT_BUFF is 0 and BT_DEBUFF is 1; BT_INVALID is 2 and BT_COUNT aliases it, so BT_COUNT equals the
 * number of valid types.
 */
using UnityEngine;

namespace World
{
    public enum BuffType
    {
        BT_BUFF,
        BT_DEBUFF,

        BT_INVALID,
        BT_COUNT = BT_INVALID,
    }

}
