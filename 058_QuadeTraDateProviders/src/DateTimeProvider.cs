/*
 * Holds a process-wide replaceable clock: UtcNow reads the current IDateTimeSource, SetSource
 * swaps it, and Reset restores the system clock.
 */
using System;
using QuadeTra.DateProviders.Providers;

namespace QuadeTra.DateProviders
{
    public static class DateTimeProvider
    {
        static DateTimeProvider()
        {
            Reset();
        }

        public static IDateTimeSource Source { get; private set; }

        public static DateTime UtcNow => Source.GetUtcNow();

        public static void SetSource(IDateTimeSource dateTimeSource)
        {
            Source = dateTimeSource;
        }

        public static void Reset()
        {
            if (Source != null)
            {
                // Disposes the outgoing source if it is disposable and ignores any exception, so
                // the default source is still installed.
                try
                {
                    (Source as IDisposable)?.Dispose();
                }
                catch
                {
                }
            }
            Source = new SimpleDateTimeSource();
        }
    }
}
