/*
 * State change carried by a clock event; Unknown is the default.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Clocks;

public enum ClockStatus
{
    Unknown,
    Started,
    Stopped,
    Adjusted,
}
