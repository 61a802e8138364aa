using Module;
using UnityEngine;

namespace Game.External
{
    internal class UserDefine
    {
        /// <summary>
        /// Codes sent by the SDK in the "code" field; the values must match what the SDK sends.
        /// </summary>
        public enum ResultCode
        { 
		    kInitSuccess = 0, 	//SDK init success
		    kInitFail = 1, 		//SDK init fail
		    kLoginSuccess = 2,	//login result 
		    kLoginNetworkError = 3,	
		    kLoginNoNeed = 4,
		    kLoginFail = 5,
		    kLoginCancel = 6,
		    kLogoutSuccess = 7,	//logout result
		    kLogoutFail = 8,
		    kPlatformEnter = 9,	//callback for entering the platform's Logo
		    kPlatformBack = 10,	//from the platform's Logo back Game
		    kPausePage = 11,	//pause the Game
		    kExitPage = 12,		//exit the Game
		    kAntiAddictionQuery = 13,	//antiaddiction query
		    kRealNameRegister = 14,  //realname register
		    kAccountSwitchSuccess = 15,	//account switch success
		    kAccountSwitchFail = 16,		//account switch fail
		    kOpenShop = 17,          //user want to shop
		    /// <summary>
		    /// Start of the range for SDK extension codes.
		    /// </summary>
		    kUserExtension = 50000
        }

        /// <summary>
        /// confirm true means ask the player before quitting.
        /// </summary>
        public delegate void DoExitInGame(bool confirm);

        /// <summary>
        /// Values sent as "dataType" in role reports.
        /// </summary>
        public const int ROLEINFO_ENTERGAME = 1;
        public const int ROLEINFO_CREATEROLE = 2;
        public const int ROLEINFO_LEVELUP = 3;
        public const int ROLEINFO_QUIT = 4;
    }
}
