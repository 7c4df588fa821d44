/*
 * Immutable event data naming the fixture and feed that a connection error concerns, with its
 * message.
 */
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Connection.Models.Arguments;

public sealed class ConnectionErrorEventArgs(string fixtureId, FeedType feed, string message) : EventArgs
{
    public string FixtureId { get; } = fixtureId;
    public FeedType Feed { get; } = feed;
    public string Message { get; } = message;
}
