/*
 * Forwards custom events to Unity Analytics. Init, Register and Login do nothing here.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Analytics;

namespace Code.Statistics
{
    public class UnityStaticProxy : IGameStaticProxy
    {
        public void Init()
        {
        }

        public void Register()
        {
        }

        public void Login()
        {
        }

        public void CustomEvent(string _eventName, Dictionary<string, string> _data)
        {
            if (_data != null)
            {
                // The string values are copied into a dictionary with object values, which is the
                // type Analytics.CustomEvent expects. The keys stay the same.
                var upperDic = _data.ToDictionary(pair => pair.Key, pair => (object) pair.Value);
                Analytics.CustomEvent(_eventName, upperDic);
            }
            else
            {
                // A null data dictionary is passed straight through as an event without
                // parameters.
                Analytics.CustomEvent(_eventName, null);
            }
        }
    }
}
