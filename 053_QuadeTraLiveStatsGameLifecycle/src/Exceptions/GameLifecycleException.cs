#nullable enable

namespace QuadeTra.LiveStats.GameLifecycle.Exceptions;

/// <summary>
/// BaseException class for Game creation exceptions
/// </summary>
public class GameLifecycleException : Exception
{
    /// <inheritdoc />
    public GameLifecycleException(string message)
        : base(message)
    {
    }

    /// <inheritdoc />
    public GameLifecycleException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
