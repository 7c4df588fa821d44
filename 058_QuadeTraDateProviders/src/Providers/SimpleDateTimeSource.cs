/*
 * Default clock source, reading the system clock's current UTC time.
 */
using System;

namespace QuadeTra.DateProviders.Providers
{
    public class SimpleDateTimeSource : IDateTimeSource
    {
        public DateTime GetUtcNow()
        {
            return DateTime.UtcNow;
        }
    }
}
