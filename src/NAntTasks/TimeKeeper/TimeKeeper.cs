/*
 * Reports this kiosk's current time, its time zone's standard name and its daylight saving flag to
 * a time keeper service, logging the report verbosely first. The short constructor builds the
 * remoting-backed service and the real time zone, while the other accepts substitutes. Report logs
 * any exception as a warning instead of throwing it.
 */
using System;
using NAnt.Core;
using Brarito.NAnt.Core;
using Brarito.TimeKeeperGateway;

namespace Brarito.NAnt.TimeKeeper.Tasks
{
    public class TimeKeeper
    {
        private ITimeKeeperService _service;
        private long _kioskId;
        private TimeZonePrimitive _timeZone;
        private ITaskLogger _logger;

        public TimeKeeper(long kioskId, int timeOut, string url, ITaskLogger logger) : this(kioskId, new TimeKeeperService(url, timeOut), new TimeZonePrimitive(), logger)
        {
        }

        public TimeKeeper(long kioskId, ITimeKeeperService service, TimeZonePrimitive timeZone, ITaskLogger logger)
        {
            _service = service;
            _kioskId = kioskId;
            _timeZone = timeZone;
            _logger = logger;
        }

        public void Report()
        {
            try
            {
                // Uses the fixed time in DateTimePrimitive.Now when set, so tests get a
                // predictable value, and sends it as a string in the current culture's format.
                String date = DateTimePrimitive.GetNow().ToString();
                _logger.Log(Level.Verbose, String.Format("Reporting kiosk time - KioskId: {0} Time: {1} TimeZone: {2} IsDayLightSavingTime: {3}", _kioskId, date, _timeZone.CurrentTimeZone.StandardName, _timeZone.IsDaylightSavingTime()));
                _service.ReportTime(_kioskId, date, _timeZone.CurrentTimeZone.StandardName, _timeZone.IsDaylightSavingTime());
            }
            catch (Exception e)
            {
                _logger.Log(Level.Warning, e.ToString());
            }
        }
    }
}
