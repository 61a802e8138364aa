/*
 * Base for world managers; Update(dt) does nothing unless a subclass overrides it.
 */
namespace World
{
    public class WorldBaseManager
    {
        public WorldBaseManager()
        {
        }

        virtual public void Update(float dt)
        {

        }
    }
}
