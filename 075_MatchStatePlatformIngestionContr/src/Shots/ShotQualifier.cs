/*
 * Context labels on a shot; one attribute array can hold several.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Shots;

public enum ShotQualifier
{
    Unknown,
    SecondChance,
    FastBreak,
    FromTurnover,
    PointsInThePaint,
    Blocked,
}
