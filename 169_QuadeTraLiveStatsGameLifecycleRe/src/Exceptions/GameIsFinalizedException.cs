/*
 * Thrown when a takeover is refused because the fixture is already finalized.
 */
namespace QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;

public sealed class GameIsFinalizedException : GameTakeOverException
{
    public GameIsFinalizedException()
        : base("Game cannot taken over - it is finalized.")
    {
    }
}
