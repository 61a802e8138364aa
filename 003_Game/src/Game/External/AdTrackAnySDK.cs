/*
 * Adapts the ad-tracking interface to GameAdTracking by packing each event's values into a string
 * dictionary with fixed keys. init must run first, because adTracking is only assigned there. Each
 * event method does nothing when not on a mobile platform.
 */
using System.Collections.Generic;

using game;
using Game.GameLogic;
using World.AoI;

namespace Game.External
{
    public class AdTrackAnySDK : AdTrackInterface
    {
        GameAdTracking adTracking;

        public AdTrackAnySDK() { }

        // implement AdTrackInterface

        public void init()
        {
            adTracking = GameAdTracking.getInstance();
        }

        public void onRegister(string user)
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            adTracking.onRegister(user);
        }

        public void onLogin(string user, string roleId, string roleName)
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            var info = new Dictionary<string, string>();
            info["User_Id"] = user;
            info["Role_Id"] = roleId;
            info["Role_Name"] = roleName;

            adTracking.onLogin(info);
        }

        public void onYap(string user, string orderId, string iapId, float yapValue, long time)
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            var info = new Dictionary<string, string>();
            info["User_Id"] = user;
            // Order_Id is filled from the current local time string, and the orderId and iapId
            // parameters are not used.
            info["Order_Id"] = System.DateTime.Now.ToString();
            info["Currency_Amount"] = yapValue.ToString();
            info["Currency_Type"] = "CNY";
            info["Payment_Type"] = "UNKNOWN";
            // time is read as whole seconds and multiplied into ticks; a value of 0 or less uses
            // the current UTC time instead.
            System.DateTime dateTimeUtc = time <= 0L ? System.DateTime.UtcNow :
                new System.DateTime(time * System.TimeSpan.TicksPerSecond, System.DateTimeKind.Utc);
            // The payment time is converted to the device's local zone before being written out as
            // a string.
            System.DateTime dateTimeServer = dateTimeUtc.ToLocalTime();
            info["Payment_Time"] = dateTimeServer.ToString();

            adTracking.onPay(info);
        }

        public void onLevelUp(string user, string roleId, string roleName, int level)
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            var info = new Dictionary<string, string>();
            info["User_Id"] = user;
            info["Role_Id"] = roleId;
            info["Role_Name"] = roleName;
            info["Level"] = level.ToString();

            // Level-ups go out as a generic tracked event named onLevelUp, not through a dedicated
            // call.
            adTracking.trackEvent("onLevelUp", info);
        }
    }
}
