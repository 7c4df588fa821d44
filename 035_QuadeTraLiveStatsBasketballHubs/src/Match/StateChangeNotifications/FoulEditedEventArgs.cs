/*
 * Event data for an edited foul, identifying the foul and its container by int id and carrying a
 * FreeThrowSuggestionModel stored as given.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class FoulEditedEventArgs : MatchChangedEventArgs
{
    public int FoulId { get; }

    public int ContainerId { get; }

    public FreeThrowSuggestionModel FreeThrowSuggestion { get; }

    public FoulEditedEventArgs(
        Guid correlationId,
        string fixtureId,
        int foulId,
        int containerId,
        FreeThrowSuggestionModel freeThrowSuggestion)
        : base(correlationId, fixtureId)
    {
        FoulId = foulId;
        ContainerId = containerId;
        FreeThrowSuggestion = freeThrowSuggestion;
    }
}
