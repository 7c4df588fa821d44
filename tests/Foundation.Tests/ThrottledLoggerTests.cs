/*
 * Checks ThrottledLogger, which passes messages to an inner logger but drops repeats of a key
 * beyond a count within a time window. Each test instance points the global DateTimeProvider at
 * the mutable now field, so moving now moves the logger's clock, and Dispose restores the provider
 * after each test. RecordingLogger keeps the formatted text of each message that reaches it.
 */
using System;
using System.Collections.Generic;
using QuadeTra.DateProviders;
using QuadeTra.DateProviders.Providers;
using QuadeTra.Logging;
using Xunit;

namespace Foundation.Tests
{
    public class ThrottledLoggerTests : IDisposable
    {
        private DateTime now = new DateTime(2024, 3, 1, 12, 0, 0, DateTimeKind.Utc);

        private readonly RecordingLogger inner = new RecordingLogger();

        public ThrottledLoggerTests()
        {
            DateTimeProvider.SetSource(new InjectableDateTimeSource(() => now));
        }

        public void Dispose() => DateTimeProvider.Reset();

        [Fact]
        public void Drops_messages_over_the_count_until_the_window_ends()
        {
            var logger = new ThrottledLogger(inner, TimeSpan.FromMinutes(1), 2);
            var key = new ThrottledLogKey("clock", 7);

            for (var i = 0; i < 5; i++)
            {
                // With a count of 2 per minute, only tick 0 and tick 1 get through and ticks 2 to
                // 4 are dropped.
                logger.Warn(key, "tick {0}", i);
            }
            // The same key at another level, and a null key, are expected to get past the Warn
            // limit.
            logger.Error(key, "other level");
            logger.Warn(null, "unkeyed");
            now += TimeSpan.FromMinutes(2);
            // Two minutes on, the one-minute window has ended, so the key logs again.
            logger.Warn(new ThrottledLogKey("clock", 7), "after window");

            Assert.Equal(new[] { "tick 0", "tick 1", "other level", "unkeyed", "after window" }, inner.Messages);
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(60, 0)]
        public void A_zero_window_or_count_turns_throttling_off(int seconds, int count)
        {
            // A zero window (0 s with count 1) and a zero count (60 s) each let all three messages
            // through.
            var logger = new ThrottledLogger(inner, TimeSpan.FromSeconds(seconds), count);
            for (var i = 0; i < 3; i++)
            {
                logger.Info("key", "message");
            }
            Assert.Equal(3, inner.Messages.Count);
        }

        [Fact]
        public void The_filter_throttles_only_the_matching_key()
        {
            // The last argument is the hash of the key to throttle. With a count of 1, noisy
            // passes once while quiet, which does not match the filter, passes every time.
            var logger = new ThrottledLogger(inner, TimeSpan.FromMinutes(1), 1, "noisy".GetHashCode());
            for (var i = 0; i < 3; i++)
            {
                logger.Info("noisy", "noisy");
                logger.Info("quiet", "quiet");
            }
            Assert.Equal(new[] { "noisy", "quiet", "quiet", "quiet" }, inner.Messages);
        }

        private class RecordingLogger : LoggerBase
        {
            public List<string> Messages { get; } = new List<string>();

            /// <summary>
            /// Every level is enabled, so no message is lost before throttling is judged.
            /// </summary>
            protected override bool IsLevelEnabled(LogLevel level) => true;

            protected override void InternalLog(LogLevel level, Exception exception, string logMessage) => Messages.Add(logMessage);
        }
    }
}
