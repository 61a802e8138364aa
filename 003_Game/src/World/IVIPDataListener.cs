/*
 * VIP callbacks for level, total exchange and a uint gift-get flag value.
 */
namespace World
{
    public interface IVIPDataListener
    {
        void OnVIPLevelChange(ushort value);

        void OnTotalExchangeChange(int value);

        void OnGiftGetFlagChange(uint value);
    }
}
