/*
 * Thrown when a takeover is refused because the fixture was not found.
 */
namespace QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;

public sealed class GameDoesNotExistException : GameTakeOverException
{
    public GameDoesNotExistException()
        : base("Game cannot taken over - it does not exist.")
    {
    }
}
