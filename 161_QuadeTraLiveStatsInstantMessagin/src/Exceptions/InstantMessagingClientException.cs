namespace QuadeTra.LiveStats.InstantMessaging.Client.Exceptions;

/// <summary>
/// Base exception type for this client library. It offers the three standard constructors so
/// callers can throw it with or without a message and can wrap a lower-level cause.
/// </summary>
public class InstantMessagingClientException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InstantMessagingClientException"/> class.
    /// </summary>
    public InstantMessagingClientException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InstantMessagingClientException"/> class.
    /// </summary>
    /// <param name="message">The exception message.</param>
    public InstantMessagingClientException(string message) : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InstantMessagingClientException"/> class.
    /// </summary>
    /// <param name="message">The exception message.</param>
    /// <param name="innerException">The inner exception.</param>
    public InstantMessagingClientException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
