/*
 * Exception type with the three standard constructors: none, a message, or a message with an inner
 * exception.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Exceptions;

public sealed class DataMismatchException : Exception
{
    public DataMismatchException() { }

    public DataMismatchException(string message) : base(message) { }

    public DataMismatchException(string message, Exception innerException) : base(message, innerException) { }
}
