/*
 * Fixed role-creation map constants; nothing derives one from another, so changing map ID 508
 * means editing the file name and path too.
 */
namespace World
{
    public static class SceneDefine
    {
        public const int ROLECREATE_MAPID = 508;
        public const string ROLECREATE_FILE = "508.dat";
        public const string ROLECREATE_PATH = "media/Map/508.dat";
    }
}
