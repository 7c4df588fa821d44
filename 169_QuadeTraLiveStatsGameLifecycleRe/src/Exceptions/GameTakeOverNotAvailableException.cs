/*
 * Thrown when takeover is switched off in settings, before any remote call.
 */
namespace QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;

public sealed class GameTakeOverNotAvailableException : GameTakeOverException
{
    public GameTakeOverNotAvailableException()
        : base("Game cannot taken over - disabled.")
    {
    }
}
