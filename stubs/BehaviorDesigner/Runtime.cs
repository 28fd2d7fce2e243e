// Stand-in for Behavior Designer (BehaviorDesigner.Runtime): shared variables, the behavior tree component with
// its variables and events, external trees. Tree graphs are editor assets and there is no tree interpreter:
// the host binds tasks to a tree (Task.Bind) and calls their callbacks in the order the tree would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public string Name { get; set; }
        public bool IsShared { get; set; }
        // A field set to "(None)" in the inspector: shared, but bound to no variable.
        public bool IsNone => IsShared && string.IsNullOrEmpty(Name);
        public abstract object GetValue();
        public abstract void SetValue(object value);
        internal SharedVariable Clone() { return (SharedVariable)MemberwiseClone(); }
    }

    public abstract class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }
        public override object GetValue() { return Value; }
        public override void SetValue(object value) { Value = (T)value; }
    }

    public class SharedBool : SharedVariable<bool>
    {
        public static implicit operator SharedBool(bool value) { return new SharedBool { Value = value }; }
    }

    public class SharedString : SharedVariable<string>
    {
        public static implicit operator SharedString(string value) { return new SharedString { Value = value }; }
    }

    public class SharedFloat : SharedVariable<float> { }
    public class SharedInt : SharedVariable<int> { }
    public class SharedGameObject : SharedVariable<GameObject> { }
    public class SharedVector2 : SharedVariable<Vector2> { }

    public class ExternalBehavior : ScriptableObject { }

    public abstract class Behavior : MonoBehaviour
    {
        List<SharedVariable> variables = new List<SharedVariable>();
        Dictionary<(string, Type), Delegate> events = new Dictionary<(string, Type), Delegate>();

        // Each tree instance owns its variables, also when it was copied from a prefab holding them. Its events stay: a
        // tree woken while its scene is still being built (before this Awake) keeps the handlers its tasks registered.
        void Awake()
        {
            variables = variables.ConvertAll(v => v.Clone());
        }

        public SharedVariable GetVariable(string name) { return variables.Find(v => v.Name == name); }

        public void SetVariable(string name, SharedVariable item)
        {
            item.Name = name;
            item.IsShared = true;
            variables.RemoveAll(v => v.Name == name);
            variables.Add(item);
        }

        public void SetVariableValue(string name, object value)
        {
            var variable = GetVariable(name);
            if (variable != null) variable.SetValue(value);
            else Debug.LogError("Error: No variable exists with name " + name);
        }

        void Register(string name, Delegate handler)
        {
            var key = (name, handler.GetType());
            events[key] = Delegate.Combine(events.GetValueOrDefault(key), handler);
        }

        void Unregister(string name, Delegate handler)
        {
            var key = (name, handler.GetType());
            if (events.TryGetValue(key, out var d)) events[key] = Delegate.Remove(d, handler);
        }

        // A handler receives the events sent with the same argument types it was registered with.
        D Handler<D>(string name) where D : Delegate { return events.GetValueOrDefault((name, typeof(D))) as D; }

        public void RegisterEvent(string name, System.Action handler) { Register(name, handler); }
        public void RegisterEvent<T>(string name, System.Action<T> handler) { Register(name, handler); }
        public void UnregisterEvent(string name, System.Action handler) { Unregister(name, handler); }
        public void UnregisterEvent<T>(string name, System.Action<T> handler) { Unregister(name, handler); }
        public void SendEvent(string name) { Handler<System.Action>(name)?.Invoke(); }
        public void SendEvent<T>(string name, T arg1) { Handler<System.Action<T>>(name)?.Invoke(arg1); }
        public void SendEvent<T, U>(string name, T arg1, U arg2) { Handler<System.Action<T, U>>(name)?.Invoke(arg1, arg2); }

        public void SendEvent<T, U, V>(string name, T arg1, U arg2, V arg3)
        {
            Handler<System.Action<T, U, V>>(name)?.Invoke(arg1, arg2, arg3);
        }
    }

    public class BehaviorTree : Behavior { }
}

namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject { internal static class NamespaceAnchor { } }
namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityString { internal static class NamespaceAnchor { } }
