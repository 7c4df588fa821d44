/*
 * Phase of the match a period belongs to; Unknown is the default.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Common;

public enum PeriodType
{
    Unknown,
    Pregame,
    Regular,
    Overtime,
}
