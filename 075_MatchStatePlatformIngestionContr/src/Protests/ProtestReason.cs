/*
 * Coded reason for a protest; Other and Unknown are separate members.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Protests;

public enum ProtestReason
{
    Unknown,
    Scorekeeping,
    Timekeeping,
    ShotClock,
    Other,
}
