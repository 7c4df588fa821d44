/*
 * Clock source that returns whatever the delegate given at construction produces.
 */
using System;

namespace QuadeTra.DateProviders.Providers
{
    public class InjectableDateTimeSource : IDateTimeSource
    {
        private readonly Func<DateTime> getDateTimeUtc;

        public InjectableDateTimeSource(Func<DateTime> getDateTimeUtc)
        {
            this.getDateTimeUtc = getDateTimeUtc;
        }

        public DateTime GetUtcNow()
        {
            // The delegate runs on every call, so no result is cached.
            return getDateTimeUtc.Invoke();
        }
    }
}
