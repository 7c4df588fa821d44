namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// Whether a person has fouled out of the game.
/// </summary>
internal enum FouledOutState
{
    NotFouledOut,
    FouledOutInGame
}
