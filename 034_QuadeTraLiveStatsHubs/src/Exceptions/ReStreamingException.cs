/*
 * Sealed exception type offering the parameterless, message, and message-plus-inner-exception
 * constructors and nothing else.
 */
using System;

namespace QuadeTra.LiveStats.Hubs.Exceptions;

public sealed class ReStreamingException : Exception
{
    public ReStreamingException()
    {}

    public ReStreamingException(string message)
        : base(message)
    {}

    public ReStreamingException(string message, Exception innerException)
        : base(message, innerException)
    {}
}
