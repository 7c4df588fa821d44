/*
 * Roles a participant can take in an event, from shooter and assister to substitution and
 * ejection; Unknown is the zero default.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common
{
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
    }

}
