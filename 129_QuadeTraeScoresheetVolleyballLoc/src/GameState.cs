/*
 * Game lifecycle states with explicit integer values, ordered zero through four.
 */
namespace QuadeTra.eScoresheet.Volleyball.LocalStorage;

public enum GameState
{
    NotStarted = 0,
    SetupCompleted = 1,
    InProgress = 2,
    Finished = 3,
    Finalized = 4
}
