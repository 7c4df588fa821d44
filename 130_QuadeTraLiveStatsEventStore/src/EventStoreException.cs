/*
 * Exception type for event store failures, with an optional inner exception.
 */
using System;

namespace QuadeTra.LiveStats.EventStore
{
    public sealed class EventStoreException : Exception
    {
        public EventStoreException(string message) : base(message) { }
        public EventStoreException(string message, Exception innerException) : base(message, innerException) { }
    }
}
