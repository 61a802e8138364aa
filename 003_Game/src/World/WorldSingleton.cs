/*
 * Gives each manager type T one lazily created instance: Instance builds it with new T() on the
 * first call and returns it afterwards.
 */
namespace World
{
    public class WorldSingleton<T> : WorldBaseManager where T : new()
    {
        public WorldSingleton() : base() { }

        static T _instance = default(T);
        public static T Instance()
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
