using System;

namespace QuadeTra.LiveStats.LiveAccess.Client.Exceptions;

/// <summary>
/// Thrown when something goes wrong with LiveAccessClient
/// </summary>
public sealed class LiveAccessException : Exception
{
    /// <inheritdoc />
    public LiveAccessException()
    {
    }

    /// <inheritdoc />
    /// <param name="message">The message that describes the error.</param>
    public LiveAccessException(string message)
        : base(message)
    {
    }

    /// <inheritdoc />
    /// <param name="message">The message that describes the error.</param>
    /// <param name="innerException">The exception that is the cause of the current errors</param>
    public LiveAccessException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
