/*
 * Exception type for prematch failures, with the three standard exception constructors.
 */
using System;

namespace QuadeTra.LiveStats.Api.Exceptions;

public sealed class PrematchException : Exception
{
    public PrematchException()
    {
    }

    public PrematchException(string message) : base(message)
    {
    }

    public PrematchException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
