using System;

namespace Brarito.NAnt.TimeKeeper.Tasks
{
    /// <summary>
    /// Simple encapsulation class for the current time zone
    /// </summary>
    public class TimeZonePrimitive
    {
        /// <summary>
        /// Virtual so a subclass can supply a fixed zone.
        /// </summary>
        public virtual TimeZone CurrentTimeZone
        {
            get { return TimeZone.CurrentTimeZone; }
        }

        public virtual Boolean IsDaylightSavingTime()
        {
            // Reads the real clock, not DateTimePrimitive.Now, so a pinned time does not change
            // this flag.
            return TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now);
        }
    }
}
