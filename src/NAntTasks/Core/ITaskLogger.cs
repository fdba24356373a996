/*
 * One logging call at a NAnt Level; TaskBase meets it through Task.Log.
 */
using NAnt.Core;

namespace Brarito.NAnt.Core
{
    public interface ITaskLogger
    {
        void Log(Level messageLevel, string message);
    }
}
