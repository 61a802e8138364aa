/*
 * Name strings for the default camera and the prefixes used to find role-creation cameras,
 * positions and roles.
 */
namespace Game.Control
{
    public static class CameraDefine
    {
        public const string CAMERA_DEFAULT = "Camera_Default";
        public const string CAMERA_ROLECREATE = "Camera_";
        public const string POS_ROLECREATE = "Pos_";
        public const string JOB_ROLECREATE = "Role_";
    }
}
