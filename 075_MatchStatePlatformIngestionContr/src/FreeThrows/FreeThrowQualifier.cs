/*
 * Context labels for a free throw; several may apply in one attribute array.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.FreeThrows;

public enum FreeThrowQualifier
{
    Unknown,
    SecondChance,
    FastBreak,
    FromTurnover,
}
