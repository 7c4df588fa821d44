/*
 * Contract for reading a fixture's events and match state by fixture id. Two events report added
 * events and match start, and the methods query events in pages, start and finalization state,
 * totals and metadata.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public interface IEventsProvider
    {
        event EventHandler<EventsAddedArgs> EventsAdded;

        event EventHandler<MatchStateEventArgs> MatchStarted;

        EventDto[] GetEvents(string fixtureId, int fromSequenceNoExclusive, int limit);

        bool IsMatchStarted(string fixtureId);

        bool IsMatchFinalized(string fixtureId);

        /// <summary>
        /// The nullable return lets a fixture have no finalization sequence number.
        /// </summary>
        int? GetFinalizationEventSeqNo(string fixtureId);

        int GetTotalEventsCount(string fixtureId);

        Metadata GetMetadata(string fixtureId);
    }
}
