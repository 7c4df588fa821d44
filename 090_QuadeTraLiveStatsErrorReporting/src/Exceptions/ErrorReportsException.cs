/*
 * Exception type for error-report failures, optionally wrapping the underlying exception as its
 * inner exception.
 */
using System;

namespace QuadeTra.LiveStats.ErrorReporting.Exceptions;

public sealed class ErrorReportsException : Exception
{
    public ErrorReportsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public ErrorReportsException(string message)
        : base(message)
    {
    }
}
