/*
 * Event data carrying a GameMessageViewModel for a fixture, together with the shared correlation
 * and fixture ids.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class GameMessageChangedEventArgs : MatchChangedEventArgs
{
    public GameMessageViewModel Message { get; }

    public GameMessageChangedEventArgs(Guid correlationId, string fixtureId, GameMessageViewModel message)
        : base(correlationId, fixtureId)
    {
        Message = message;
    }
}
