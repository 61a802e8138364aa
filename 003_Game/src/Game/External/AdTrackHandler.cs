/*
 * Unity component that forwards register, login, payment and level-up events to an
 * AdTrackInterface created in Awake, filling in the user from LoginLogic's account info and the
 * role from MainPlayer. Every method returns silently off mobile or when account info is missing
 * or empty; login and level-up also need a valid main player.
 */
using Game.GameLogic;
using World.AoI;

namespace Game.External
{
    public class AdTrackHandler : UnityEngine.MonoBehaviour
    {
        private AdTrackInterface adTrackInterface;

        public AdTrackHandler()
        {
        }

        void Awake()
        {
            // Off mobile adTrackInterface stays null, so the later null checks turn every forward
            // into a no-op.
            if (!ExtSDK.IsMobilePlatform())
                return;

            adTrackInterface = new AdTrackAnySDK();
            if (adTrackInterface != null)
                adTrackInterface.init();
        }

        // onRegister/onLogin/onYap/onLevelUp

        public void onRegister()
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            AccountInfo accInfo = LoginLogic.Instance().GetAccountInfo();
            if (null == accInfo || accInfo.IsEmpty())
                return;

            if (adTrackInterface != null)
                adTrackInterface.onRegister(accInfo.GetUniqueUser());
        }

        public void onLogin()
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            AccountInfo accInfo = LoginLogic.Instance().GetAccountInfo();
            if (null == accInfo || accInfo.IsEmpty())
                return;

            MainPlayer mainPlayer = MainPlayer.Instance();
            if (null == mainPlayer || !MainPlayer.isValid)
                return;

            if (adTrackInterface != null)
                adTrackInterface.onLogin(accInfo.GetUniqueUser(), mainPlayer.GetRoleID().ToString(), mainPlayer.GetName());
        }

        public void onYap(string iapId, string yapType, float yapValue, long time)
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            AccountInfo accInfo = LoginLogic.Instance().GetAccountInfo();
            if (null == accInfo || accInfo.IsEmpty())
                return;

            // Unlike the other forwards this call has no null check on adTrackInterface, and it
            // passes iapId and yapType into the interface's order and item slots.
            adTrackInterface.onYap(accInfo.GetUniqueUser(), iapId, yapType, yapValue, time);
        }

        public void onLevelUp()
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            AccountInfo accInfo = LoginLogic.Instance().GetAccountInfo();
            if (null == accInfo || accInfo.IsEmpty())
                return;

            MainPlayer mainPlayer = MainPlayer.Instance();
            if (null == mainPlayer || !MainPlayer.isValid)
                return;

            // The level is read from MainPlayer at call time, so this should run after the new
            // level is applied.
            if (adTrackInterface != null)
                adTrackInterface.onLevelUp(accInfo.GetUniqueUser(), mainPlayer.GetRoleID().ToString(), mainPlayer.GetName(), mainPlayer.GetLevel());
        }
    }
}
