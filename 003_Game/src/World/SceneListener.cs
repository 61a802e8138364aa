/*
 * Scene callbacks for just before unloading and just after loading.
 */
namespace World
{
    public interface SceneListener
    {
        void OnScenePreUnload();

        void OnSceneLoaded();
    }

}
