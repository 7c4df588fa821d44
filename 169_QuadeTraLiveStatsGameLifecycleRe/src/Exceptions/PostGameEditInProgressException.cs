/*
 * Thrown when a live-stream post-game edit submission is already running.
 */
using System;

namespace QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;

public sealed class PostGameEditInProgressException : Exception
{
    public PostGameEditInProgressException(string message)
        : base(message)
    {
    }
}
