/*
 * Returns the provider's current time as a DateTime of Utc kind.
 */
using System;

namespace QuadeTra.LiveStats.Core
{
    public static class TimeProviderExtensions
    {
        public static DateTime UtcNow(this TimeProvider timeProvider)
        {
            return timeProvider.GetUtcNow().UtcDateTime;
        }
    }
}
