/*
 * Single no-argument callback that is fired to claim a reward.
 */
using Game.UI;

namespace Game.UI
{
    public interface ISocialRewardUIListener
    {
        void OnTriggerGetReward();
    }
}
