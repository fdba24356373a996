/*
 * Forwards time reports to a remote ITimeKeeperService at the stored URL through .NET Remoting.
 */
using System;
using Brarito.TimeKeeperGateway;

namespace Brarito.NAnt.TimeKeeper.Tasks
{
    public class TimeKeeperService : Remoting, ITimeKeeperService
    {
        private string _url;
        private int _timeOut;

        public TimeKeeperService(string url, int timeOut)
        {
            _url = url;
            _timeOut = timeOut;
        }

        public void ReportTime(long kioskId, String currentKioskTime, String currentKioskTimeZone, Boolean isDaylightSavingsTime)
        {
            ActivateTimeKeeperExecution().ReportTime(kioskId, currentKioskTime, currentKioskTimeZone, isDaylightSavingsTime);
        }

        private ITimeKeeperService ActivateTimeKeeperExecution()
        {
            // Runs on every call so the HTTP channel is registered before the proxy is created;
            // after the first call it only resets the timeout field.
            Initialize(_timeOut);
            return (ITimeKeeperService) Activator.GetObject(typeof(ITimeKeeperService), _url);
        }
    }
}
