/*
 * Supplies the current UTC time corrected by an offset that an NtpDateTimeSynchronizer refreshes
 * in the background. The constructor resolves the server name, starts the synchronizer on the
 * first address and subscribes to its updates. Each update goes into a lock-guarded value that
 * GetUtcNow reads.
 */
using System;
using System.Linq;
using System.Net;
using QuadeTra.DateProviders.Providers.NtpDateTime;

namespace QuadeTra.DateProviders.Providers
{
    public class NtpDateTimeSource : IDateTimeSource, IDisposable
    {
        private readonly NtpDateTimeSynchronizer ntpDateTimeSynchronizer;

        public NtpDateTimeSource()
            : this("pool.ntp.org", TimeSpan.FromMinutes(5))
        { }

        public NtpDateTimeSource(string ntpServerName)
            : this(ntpServerName, TimeSpan.FromMinutes(5))
        { }

        /// <summary>
        /// The offset starts at zero, so until the first successful poll GetUtcNow returns the
        /// unadjusted system clock.
        /// </summary>
        private readonly ReadWriteLockedValue<TimeSpan> offsetValue = new ReadWriteLockedValue<TimeSpan>(TimeSpan.Zero);

        public NtpDateTimeSource(string ntpServerName, TimeSpan period)
        {
            var ipAdresses = Dns.GetHostAddresses(ntpServerName);
            // An empty address list is rejected here, and only element 0 is used below.
            if (!ipAdresses.Any())
            {
                throw new ArgumentException($"Failed to resolve ip address for {ntpServerName} server", nameof(ntpServerName));
            }

            this.ntpDateTimeSynchronizer = new NtpDateTimeSynchronizer(ipAdresses[0], period);
            this.ntpDateTimeSynchronizer.DateTimeOffsetUpdated += this.DateTimeOffsetUpdated;
        }

        public DateTime GetUtcNow()
        {
            // For example, an offset of +2 s turns a local reading of 10:00:00 into 10:00:02.
            return DateTime.UtcNow + offsetValue.GetValue();
        }

        private void DateTimeOffsetUpdated(object sender, TimeSpan newOffset)
        {
            offsetValue.SetValue(newOffset);
        }

        public void Dispose()
        {
            if (ntpDateTimeSynchronizer != null) {
                this.ntpDateTimeSynchronizer.DateTimeOffsetUpdated -= DateTimeOffsetUpdated;
                this.ntpDateTimeSynchronizer.Dispose();
            }
        }
    }
}
