/*
 * Event data carrying a fixture's comments as a string array, stored by reference as passed.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class CommentsUpdatedArgs : MatchChangedEventArgs
{
    public string[] Comments { get; }
    
    public CommentsUpdatedArgs(
        Guid correlationId,
        string fixtureId,
        string[] comments)
        : base(correlationId, fixtureId)
    {
        Comments = comments;
    }
}
