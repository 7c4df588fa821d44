namespace MatchState.Platform.Ingestion.Contracts.Basketball.Common;

/// <summary>
/// Role of a participant within a single event, such as shooter, assister or substituted player;
/// Unknown is the default.
/// </summary>
public enum ParticipantType
{
    Unknown,
    Shooter,
    Blocker,
    Assister,
    Rebounder,
    TurnoverBy,
    Stealer,
    FoulBy,
    FoulOn,
    WonBy,
    LostBy,
    SubstitutedIn,
    SubstitutedOut,
    Ejected,
    Participant,
    Starter,
    Bench,
}
