/*
 * Overall state of a match; Unknown, value zero, is the default.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.MatchStatusChange;

public enum MatchStatusType
{
    Unknown,
    NotStarted,
    Warmup,
    InProgress,
    Finished,
    Interrupted,
    Cancelled,
    Abandoned,
    EarlyEnd,
}
