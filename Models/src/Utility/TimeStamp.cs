using System;

namespace Utility
{
    public class TimeStamp
    {
        /// <summary>
        /// Whole seconds elapsed since 1970-01-01 00:00 UTC.
        /// </summary>
        public long UnixTimeNow()
        {
            var timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (long)timeSpan.TotalSeconds;
        }
    }
}
