using NAnt.Core;
using NAnt.Core.Attributes;
using Brarito.NAnt.Core;

namespace Brarito.NAnt.TimeKeeper.Tasks
{
    /// <summary>
    /// Calls the TimeKeeper web service to have a kiosk time normalize to server time.
    /// </summary>
    [TaskName("time-keeper")]
    public class TimeKeeperTask : TaskBase
    {
        private long _kioskId;
        private string _url;
        private int _timeOut;

        /// <summary>
        /// The url where the TimeKeeper service is found listening.
        /// </summary>
        [TaskAttribute("url", Required = true)]
        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// The time in ms to wait for a reply from the TimeKeeper service.
        /// </summary>
        [TaskAttribute("timeout", Required = true)]
        public int TimeOut
        {
            get { return _timeOut; }
            // Milliseconds. Zero or a negative value leaves the 30000 ms default in effect.
            set { _timeOut = value; }
        }

        /// <summary>
        /// This kiosk id that needs to have its time reported to TimeKeeper.
        /// </summary>
        [TaskAttribute("kioskid", Required = true)]
        public long KioskId
        {
            get { return _kioskId; }
            set { _kioskId = value; }
        }

        protected override void ExecuteTask()
        {
            // The task acts as its own logger. Report swallows service errors, so an unreachable
            // service logs a warning instead of failing the build.
            new TimeKeeper(_kioskId, _timeOut, _url, this).Report();
        }
    }
}
