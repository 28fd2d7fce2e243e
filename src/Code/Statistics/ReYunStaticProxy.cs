/*
 * Sends statistics through the ReYunGame singleton. Init must run before the other calls, and
 * GameStatistics does this when it is created.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Code.Statistics
{
    public class ReYunStaticProxy : IGameStaticProxy
    {
        public void Init()
        {
            // The platform name passed here is fixed to "Android".
            ReYunGame.Instance.Game_Init("YOUR_REYUN_APP_KEY", "Android");
        }

        public void Register()
        {
            // The device id serves as the account id, and the other registration arguments are
            // constants.
            var accountId = ReYunGame.Instance.Game_getDeviceId();
            ReYunGame.Instance.Game_Register(accountId, ReYunGame.Gender.reyun_o, "-1", "unknown", "unknown", "unknown");
            Debug.Log("ReYun Call Register");
        }

        public void Login()
        {
            var accountId = ReYunGame.Instance.Game_getDeviceId();
            // Login uses the same device id as Register, so both events are tied to one account.
            ReYunGame.Instance.Game_Login(accountId, ReYunGame.Gender.reyun_o, "-1", "unknown", -1, "unknown");
            Debug.Log("ReYun Call Login");
        }

        public void CustomEvent(string _eventName, Dictionary<string, string> _data)
        {
            ReYunGame.Instance.Game_SetEvent(_eventName, _data);
            Debug.Log("ReYun Call CustomEvent");
        }
    }
}
