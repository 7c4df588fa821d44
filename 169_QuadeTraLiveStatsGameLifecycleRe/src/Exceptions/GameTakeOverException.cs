/*
 * Common base for takeover refusals, so one catch handles them all; an inner exception can be
 * wrapped.
 */
using System;

namespace QuadeTra.LiveStats.GameLifecycle.Remote.Exceptions;

public class GameTakeOverException : Exception
{
    public GameTakeOverException(string message) : base(message)
    {
    }

    public GameTakeOverException(string message, Exception inner) : base(message, inner)
    {
    }
}
