// Stand-in for Behavior Designer (BehaviorDesigner.Runtime.Tasks): the task base classes with their virtual
// callbacks and the task attributes. The host attaches a task to its tree with Task.Bind(owner) and then calls
// OnAwake/OnStart/OnUpdate/OnEnd... itself, as the tree would.
using System;
using System.Collections;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    public abstract class Task
    {
        protected GameObject gameObject;
        protected Transform transform;
        public Behavior Owner { get; set; }

        public void Bind(Behavior owner)
        {
            Owner = owner;
            gameObject = owner.gameObject;
            transform = owner.transform;
        }

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        public virtual void OnEnd() { }
        public virtual void OnReset() { }
        public virtual void OnBehaviorComplete() { }
        public virtual void OnCollisionEnter2D(Collision2D collision) { }

        protected T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        protected GameObject GetDefaultGameObject(GameObject go) { return go == null ? gameObject : go; }
        protected Coroutine StartCoroutine(IEnumerator routine) { return Owner.StartCoroutine(routine); }
    }

    public abstract class Action : Task { }
    public abstract class Conditional : Task { }

    public abstract class ParentTask : Task
    {
        public virtual bool CanExecute() { return true; }
        public virtual void OnChildExecuted(TaskStatus childStatus) { }
        public virtual TaskStatus Decorate(TaskStatus status) { return status; }
    }

    public abstract class Decorator : ParentTask { }

    public abstract class BehaviorReference : Action
    {
        public ExternalBehavior[] externalBehaviors;
        public virtual ExternalBehavior[] GetExternalBehaviors() { return externalBehaviors; }
    }

    /// <summary>
    /// Each of these three attributes drops its argument; Behavior Designer's keep the text or path
    /// for its editor's task list and inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskIconAttribute : Attribute
    {
        public TaskIconAttribute(string iconPath) { }
    }
}
