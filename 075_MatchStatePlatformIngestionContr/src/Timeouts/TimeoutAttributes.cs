/*
 * Timeout attributes and TimeoutEvent. Type is nullable, so a missing timeout kind stays null.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;

namespace MatchState.Platform.Ingestion.Contracts.Basketball.Timeouts;

public sealed class TimeoutAttributes : AttributesBase
{
    public TimeoutType? Type { get; set; }
}

public sealed class TimeoutEvent : BasketballEvent<TimeoutAttributes>;
