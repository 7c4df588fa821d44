/*
 * Thrown when a live event skips past the next expected sequence number; the message names the
 * throwing object's type and both numbers.
 */
using System;

namespace QuadeTra.LiveStats.Aggregation
{
    public sealed class EventStreamSequenceException : Exception
    {
        public EventStreamSequenceException(object source, int receivedEventSequenceNo, int expectedEventSequenceNo)
            : base($"Received events must be ordered by their sequence numbers. {source.GetType().FullName} expected event {expectedEventSequenceNo} but received {receivedEventSequenceNo}.")
        {
        }
    }
}
