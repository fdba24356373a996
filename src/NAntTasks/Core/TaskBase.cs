using NAnt.Core;

namespace Brarito.NAnt.Core
{
    /// <summary>
    /// Base of Brarito's NAnt tasks: a task that can be handed on as the logger of the work it runs.
    /// </summary>
    public abstract class TaskBase : Task, ITaskLogger
    {
    }
}
