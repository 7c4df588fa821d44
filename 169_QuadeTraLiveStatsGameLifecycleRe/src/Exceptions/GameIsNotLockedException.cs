/*
 * Thrown when the fixture is unlocked or locked by this machine itself.
 */
namespace QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;

public sealed class GameIsNotLockedException : GameTakeOverException
{
    public GameIsNotLockedException()
        : base("Game cannot taken over - it is not locked by other machine.")
    {
    }
}
