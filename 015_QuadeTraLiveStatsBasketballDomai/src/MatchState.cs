/*
 * Match states in declared order. NotStarted is 0, so an unset MatchState reads as NotStarted.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

public enum MatchState
{
    NotStarted,
    PreGame,
    InGame,
    Cancelled,
    Finished,
    Completed
}
