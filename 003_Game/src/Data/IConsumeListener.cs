/*
 * Contract for a consumer that reports what it costs, whether it can pay, and which items or
 * values fall short.
 */
using System.Collections.Generic;

namespace Data
{
    public interface IConsumeListener
    {
        List<PublicConsumeInfo> GetAllConsume();
        uint CantConsume();
        void GetInsufficientItem(List<ItemCountInfo> items);
        void GetInsufficentValue(ushort type, out int insufficientValue);
    }
}
