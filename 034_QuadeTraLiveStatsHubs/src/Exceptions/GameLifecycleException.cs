/*
 * Sealed exception type with the three usual constructors: no arguments, a message, and a message
 * with an inner exception.
 */
using System;

namespace QuadeTra.LiveStats.Hubs.Exceptions;

public sealed class GameLifecycleException: Exception
{
    public GameLifecycleException()
    {}

    public GameLifecycleException(string message)
    : base(message)
    {}

    public GameLifecycleException(string message, Exception innerException)
    : base(message, innerException)
    {}
}
