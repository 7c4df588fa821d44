/*
 * Carries the fixture, feed and message of a publisher or subscriber connection error raised by
 * the aggregator's error events.
 */
using System;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection.Models
{
    public sealed class ConnectionErrorEventArgs : EventArgs
    {
        public string FixtureId { get; }

        public FeedType Feed { get; }

        public string Message { get; }

        public ConnectionErrorEventArgs(string fixtureId, FeedType feed, string message)
        {
            FixtureId = fixtureId;
            Feed = feed;
            Message = message;
        }
    }
}
