using System;

namespace Brarito.TimeKeeperGateway
{
    /// <summary>
    /// Remoting contract of the TimeKeeper service.
    /// </summary>
    public interface ITimeKeeperService
    {
        /// <summary>
        /// Kiosk time travels as text, and the time zone as its standard name.
        /// </summary>
        void ReportTime(long kioskId, String currentKioskTime, String currentKioskTimeZone, Boolean isDaylightSavingsTime);
    }
}
