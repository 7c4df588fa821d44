/*
 * Exception type for game lifecycle errors, offering the three standard exception constructors
 * with no added state.
 */
using System;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Exceptions;

public sealed class GameLifecycleException : Exception
{
    public GameLifecycleException() { }

    public GameLifecycleException(string message) : base(message) { }

    public GameLifecycleException(string message, Exception innerException) : base(message, innerException) { }
}
