// Stand-in for NAnt, the host program that loads this task library: only the members the task calls,
// plus Execute(), which a host uses to run a task. It is not NAnt.
using System;

namespace NAnt.Core
{
    public enum Level
    {
        Verbose,
        Warning
    }

    public abstract class Task
    {
        /// <summary>
        /// Unlike NAnt's, skips if, unless and failonerror handling.
        /// </summary>
        public void Execute()
        {
            ExecuteTask();
        }

        protected abstract void ExecuteTask();

        public virtual void Log(Level messageLevel, string message)
        {
            Console.WriteLine("[{0}] {1}", messageLevel, message);
        }
    }
}

namespace NAnt.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TaskNameAttribute : Attribute
    {
        public TaskNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TaskAttributeAttribute : Attribute
    {
        public TaskAttributeAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool Required { get; set; }
    }
}
