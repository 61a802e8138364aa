using UnityEngine;

namespace Game.GameLogic
{
    /// <summary>
    /// Bridge to the Android activity the game runs in: the activity object and its UI thread.
    /// </summary>
    public static class AndroidHelper
    {
        public static AndroidJavaObject CurrentActivity()
        {
            using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                return player.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        /// <summary>Off Android there is no activity whose UI thread could run it: nothing is posted.</summary>
        public static void RunOnUIThread(AndroidJavaRunnable runnable)
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            CurrentActivity().Call("runOnUiThread", runnable);
        }
    }
}
