/*
 * Polls one NTP server on a timer and hands each clock correction to the DateTimeOffsetUpdated
 * subscribers. The timer fires immediately, then every period, on thread-pool threads.
 */
using System;
using System.Net;
using System.Threading;
using GuerrillaNtp;

namespace QuadeTra.DateProviders.Providers.NtpDateTime
{
    public class NtpDateTimeSynchronizer : IDisposable
    {
        public EventHandler<TimeSpan> DateTimeOffsetUpdated;

        private readonly NtpClient ntpClient;

        private readonly Timer offsetTimer;

        public NtpDateTimeSynchronizer(IPAddress ipAddress, TimeSpan period)
        {
            this.ntpClient = new NtpClient(ipAddress);
            this.offsetTimer = new Timer(this.TryUpdateDateTimeOffset, null, TimeSpan.Zero, period);
        }

        private void TryUpdateDateTimeOffset(object state)
        {
            // Exceptions from the query or from a subscriber are swallowed, so a failed poll
            // reports nothing and waits for the next tick.
            try
            {
                var offset = ntpClient.GetCorrectionOffset();
                this.DateTimeOffsetUpdated?.Invoke(this, offset);
            }
            catch
            {
            }
        }

        public void Dispose()
        {
            this.ntpClient?.Dispose();
            this.offsetTimer?.Dispose();
        }
    }
}
