/*
 * Abstraction over the current UTC time, letting callers substitute the clock DateTimeProvider
 * reads.
 */
using System;

namespace QuadeTra.DateProviders
{
    public interface IDateTimeSource
    {
        DateTime GetUtcNow();
    }
}
