/*
 * Cause of an ejection; Unknown is the default value.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Ejections;

public enum EjectionType
{
    Unknown,
    Disqualification,
    FouledOut,
}
