/*
 * Payment callbacks with a ushort ID and an int invest-plan time.
 */
namespace World
{
    public interface IPayDataListener
    {
        void OnPay(ushort ID);

        void OnInvestPlanTimeChange(int time);
    }
}
