/*
 * Billboard activity events; after an add with the full instance, show-time end, end and removal
 * each identify the activity by ID and billboard type.
 */
using Net;

namespace World
{
    public interface IBillboardActivityListener
    {
        void OnActivityAdd(BillboardActivityInst inst);

        void OnActivityShowTimeEnd(uint id, ushort billboardType);

        void OnActivityEnd(uint id, ushort billboardType);

        void OnActivityRemove(uint id, ushort billboardType);
    }
}
