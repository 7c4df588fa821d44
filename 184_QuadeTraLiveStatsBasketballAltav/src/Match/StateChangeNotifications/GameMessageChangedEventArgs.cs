/*
 * Notification that the game message changed, carrying the new message as its base type. The
 * concrete subclass shows which status it announces.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class GameMessageChangedEventArgs : MatchChangedEventArgs
    {
        public GameMessageViewModel Message { get; }

        public GameMessageChangedEventArgs(Guid correlationId, string fixtureId, GameMessageViewModel message)
            : base(correlationId, fixtureId)
        {
            Message = message;
        }
    }
}
