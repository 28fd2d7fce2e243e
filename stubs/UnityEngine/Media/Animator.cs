// Stand-in for UnityEngine (engine): Animator keeping its parameters (no clips are played), StateMachineBehaviour.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        // Set up like the controller asset would: its parameters and state machine behaviours.
        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];
        public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];

        Dictionary<int, object> values = new Dictionary<int, object>();

        // CRC-32 of the name, as the engine hashes parameter names.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            return (int)~crc;
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => behaviours.OfType<T>().ToArray();

        /// <summary>
        /// Values are stored under any name, listed in parameters or not, and a trigger stays set
        /// until ResetTrigger because no transition runs here to consume it; Unity clears a trigger
        /// when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => values[StringToHash(name)] = true;
        public void ResetTrigger(string name) => values[StringToHash(name)] = false;
        public void SetBool(string name, bool value) => values[StringToHash(name)] = value;
        public void SetInteger(string name, int value) => values[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => values[id] = value;
        public bool GetBool(string name) => values.TryGetValue(StringToHash(name), out var v) && v is bool b && b;
        public int GetInteger(string name) => values.TryGetValue(StringToHash(name), out var v) && v is int i ? i : 0;
    }
}
