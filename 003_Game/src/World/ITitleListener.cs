/*
 * Title callbacks for adding and removing one title by ushort ID.
 */
namespace World
{
    public interface ITitleListener
    {
        void OnTitleAdd(ushort titleID);

        void OnTitleRemove(ushort titleID);
    }
}
