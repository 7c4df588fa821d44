/*
 * Gives read access to a fixture's stored events, started and finalized status, finalization
 * sequence number, event count and metadata, all keyed by fixture id. It raises events when events
 * are added or metadata is updated.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public interface IFixtureDataProvider
{
    event EventHandler<EventsAddedArgs>? EventsAdded;

    event EventHandler<MetadataUpdatedEventArgs>? MetadataUpdated;

    Event[] GetEvents(string fixtureId, int fromSequenceNoExclusive, int limit);

    bool IsMatchStarted(string fixtureId);

    bool IsMatchFinalized(string fixtureId);

	int? GetFinalizationEventSeqNo(string fixtureId);

	int GetTotalEventsCount(string fixtureId);

    string GetMetadata(string fixtureId);
}
