/*
 * Web activity callbacks: instances are added, updated, status-changed or removed by uint ID;
 * conditions report complete value, gain count and gain status; day pass and reward count have
 * their own calls.
 */
namespace World
{
    public interface IWebActivityListener
    {
        void OnWebActivityStatusChange(WebActivityInst inst);

        void OnWebActivityUpdate(WebActivityInst inst);

        void OnWebActivityAdd(WebActivityInst inst);

        void OnWebActivityRemove(uint ID);

        void OnDayPass();

        void OnCompleteValueChange(WebActivityCondition inst);

        void OnGetRewardCountChange(int count);

        void OnGainGiftCountChange(WebActivityCondition inst);

        void OnGainStatusChange(WebActivityCondition inst);
    }
}
