/*
 * Lazily created shared ItemInstManager whose slot limit is set to 150 when it is constructed.
 */
using ItemEventType = World.Item;

namespace World.Item
{
    public class RepositoryManager : ItemInstManager
    {
        static RepositoryManager s_instance;

        public RepositoryManager()
        {
            SetMaxSlotCount(150);
        }

        public static RepositoryManager Instance()
        {
            return s_instance ?? (s_instance = new RepositoryManager());
        }
    }
}
