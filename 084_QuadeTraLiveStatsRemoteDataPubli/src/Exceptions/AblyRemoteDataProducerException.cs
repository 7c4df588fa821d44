/*
 * Raised by the Ably producer when publishing fails or when an acknowledgement is missing or
 * unsuccessful. It can optionally wrap an inner exception.
 */
using System;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Exceptions;

public sealed class AblyRemoteDataProducerException : Exception
{
    public AblyRemoteDataProducerException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public AblyRemoteDataProducerException(string message)
        : base(message)
    {
    }
}
