/*
 * Main category of a foul; Unknown is the default.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Fouls;

public enum FoulType
{
    Unknown,
    Personal,
    Technical,
    Unsportsmanlike,
    Disqualifying,
    Intentional,
    ThrowIn,
}
