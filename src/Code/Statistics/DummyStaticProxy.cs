/*
 * An IGameStaticProxy whose methods all do nothing, so callers can use it wherever no statistics
 * should be sent.
 */
using System.Collections.Generic;

namespace Code.Statistics
{
    public class DummyStaticProxy : IGameStaticProxy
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
        }
    }
}
