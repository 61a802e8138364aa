/*
 * Red packets are added and updated as instances and removed by uint ID.
 */
namespace World
{
    public interface IRedPacketListener
    {
        void OnRedPacketAdd(RedPacketInst inst);

        void OnRedPacketRemove(uint redPacketID);

        void OnRedPacketUpdate(RedPacketInst inst);
    }
}
