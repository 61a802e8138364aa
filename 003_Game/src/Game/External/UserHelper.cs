/*
 * Posts a form to an authentication URL and passes the callback the "ext" user id from an "ok"
 * JSON reply, or null otherwise.
 */
using Module;
using System;
using UnityEngine;

namespace Game.External
{
    class UserHelper
    {
        public delegate void AuthResult(string userID);

        public static void DoAuth(string url, WWWForm postData, AuthResult callback)
        {
            const int MAX_RETRY = 1;
            const float TIMEOUT = 0.5f;

            // With no URL or no callback, nothing is sent and the callback never runs.
            if (string.IsNullOrEmpty(url) || callback == null)
                return;

            ExtHelper.GetURL(url, false, delegate(object param)
            {
                // A null response is parsed as an empty string, which falls into the catch and
                // gives null.
                if (param == null)
                    param = string.Empty;
                string userID = null;
                try
                {
                    LitJson.JsonData json = LitJson.JsonMapper.ToObject((string)param);
                    string status = (string)json["status"];
                    if (status == "ok")
                    {
                        userID = (string)json["ext"];
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    userID = null;
                }
                // Runs once whenever the response delegate fires, with null on failure or a
                // non-"ok" status.
                callback(userID);
            }, MAX_RETRY, TIMEOUT, null, postData);
        }
    }
}
