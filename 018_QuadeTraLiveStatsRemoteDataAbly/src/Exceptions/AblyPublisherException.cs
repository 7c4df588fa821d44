/*
 * Exception type for publisher failures, carrying only a message string.
 */
using System;

namespace QuadeTra.LiveStats.RemoteData.Ably.Exceptions;

public class AblyPublisherException : Exception
{
    public AblyPublisherException(string message) : base(message)
    {
    }
}
