// Stand-in for the Behavior Designer runtime (the host of the tasks under src/BehaviorDesigner,
// which cannot run here): the base types the tasks and shared variables derive from. There is no
// tree runner; a host drives a decorator through these members as the runtime would.
using System;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable { }

    public abstract class SharedVariable<T> : SharedVariable
    {
        protected T mValue;
        public T Value { get { return mValue; } set { mValue = value; } }
    }

    public abstract class ExternalBehavior : UnityEngine.ScriptableObject { }
}

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    public abstract class Task
    {
        public virtual void OnEnd() { }
    }

    public abstract class ParentTask : Task
    {
        public virtual int MaxChildren() { return int.MaxValue; }
        public virtual bool CanExecute() { return true; }
        public virtual void OnChildExecuted(TaskStatus childStatus) { }
        public virtual TaskStatus Decorate(TaskStatus status) { return status; }
    }

    public abstract class Decorator : ParentTask
    {
        public override int MaxChildren() { return 1; }
    }

    public class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description) { }
    }

    public class TaskIconAttribute : Attribute
    {
        public TaskIconAttribute(string iconPath) { }
    }
}
