/*
 * Achievement callbacks; completion carries an isInit flag alongside the ID, and condition
 * instances arrive through add and update.
 */
using Data;

namespace World
{
    public interface IAchievementListener
    {
        void OnAchievementComplete(ushort id, bool isInit);

        void OnAchievementGain(ushort id);

        void OnConditionInstAdd(AchievementConditionInst inst);

        void OnConditionInstUpdate(AchievementConditionInst inst);

        void OnCompletedCountUpdate(AchievementTemplate template);
    }
}
