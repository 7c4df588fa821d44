using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.DateProviders;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.Logging;
using LiteDB;

namespace QuadeTra.LiveStats.EventStore.LiteDB
{
    /// <summary>
    /// Event store using LiteDb http://www.litedb.org/api/.
    /// </summary>
    public class LiteDbEventStore : IEventStore
    {
        /// <summary>
        /// Batch size handed to InsertBulk. For example, 12000 entries are inserted in batches of
        /// 5000, 5000 and 2000.
        /// </summary>
        private const int ChunkSize = 5000;

        private static readonly QuadeTra.Logging.ILogger Logger = LoggerManager.GetLogger<LiteDbEventStore>();

        private readonly ConnectionString connectionString;

        private readonly ISequenceNumberProvider sequenceNumberProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="LiteDbEventStore"/> class.
        /// </summary>
        /// <param name="connectionString">
        /// The database connection string.
        /// </param>
        /// <param name="sequenceNumberCachingEnabled">
        /// Whether sequence number caching should be used.
        /// </param>
        public LiteDbEventStore(ConnectionString connectionString, bool sequenceNumberCachingEnabled = false)
        {
            Guard.ArgumentNotNull(connectionString, "connectionString");

            this.connectionString = connectionString;

            sequenceNumberProvider = sequenceNumberCachingEnabled
                ? (ISequenceNumberProvider)new SequenceNumberProvider()
                : new NullSequenceNumberProvider();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LiteDbEventStore"/> class.
        /// </summary>
        /// <param name="databaseFilePath">
        /// The path to the database file.
        /// </param>
        /// <param name="sequenceNumberCachingEnabled">
        /// Whether sequence number caching should be used.
        /// </param>
        public LiteDbEventStore(string databaseFilePath, bool sequenceNumberCachingEnabled = false)
            : this(new ConnectionString(databaseFilePath), sequenceNumberCachingEnabled)
        {
        }

        /// <summary>
        /// Notifies that a set of events have been stored.
        /// </summary>
        public event EventsStoredHandler EventsStored;

        /// <summary>
        /// Stores the specified events as a set in database.
        /// </summary>
        /// <param name="fixtureId">
        /// The fixture id.
        /// </param>
        /// <param name="events">
        /// The events to store.
        /// </param>
        public void Store(string fixtureId, Event[] events)
        {
            try
            {
                // Returning before GetEventEntries means no sequence numbers are used, the cache
                // is untouched and EventsStored is not raised.
                if (!events.Any())
                {
                    return;
                }

                // This also writes SequenceNo onto the caller's Event objects, before the insert
                // and even if the insert then fails.
                var eventEntries = GetEventEntries(fixtureId, events);

                using (var database = GetDatabase())
                {
                    var collection = database.GetCollection<EventEntry>().EnsureIndices();
                    collection.InsertBulk(eventEntries, ChunkSize);
                }

                // The cache is updated only after the insert succeeds. The last entry has the
                // highest number because numbers rise one by one.
                sequenceNumberProvider.UpdateCache(fixtureId, eventEntries.Last().SequenceNo);

                // Subscribers are told only after both the write and the cache update are done.
                EventsStored?.Invoke(fixtureId, events);
            }
            catch (LiteException ex)
            {
                Logger.Error(ex, "LiteDB error occured while storing events for fixtureId {0}", fixtureId);
                // On a LiteDB failure the cached number is dropped, so the next lookup is not
                // based on a write that may not have happened.
                sequenceNumberProvider.ClearCache(fixtureId);
                throw;
            }
        }

        /// <summary>
        /// Loads all events for a fixture.
        /// </summary>
        /// <param name="fixtureId">
        /// The fixture id.
        /// </param>
        /// <returns>
        /// The events.
        /// </returns>
        public Event[] Load(string fixtureId)
        {
            try
            {
                using (var database = GetDatabase())
                {
                    var collection = database.GetCollection<EventEntry>();
                    var events = collection
                        .Find(e => e.FixtureId == fixtureId)
                        .OrderBy(e => e.SequenceNo)
                        .Select(GetDomainEvent)
                        .ToArray();

                    // Events are sorted by SequenceNo, so the last one holds the highest number.
                    // For example, 1, 2, 3 gives 3. With no events the value is 0.
                    var lastSequenceNo = events.Length > 0 ? events[events.Length - 1].SequenceNo : 0;
                    sequenceNumberProvider.UpdateCache(fixtureId, lastSequenceNo);

                    return events;
                }
            }
            catch (LiteException ex)
            {
                Logger.Error(ex, "LiteDB error occured while loading events for fixtureId {0}", fixtureId);
                sequenceNumberProvider.ClearCache(fixtureId);
                throw;
            }
        }

        /// <summary>
        /// Deletes the existing fixture events and stores the new set in the database.
        /// </summary>
        /// <param name="fixtureId">
        /// The fixture id.
        /// </param>
        /// <param name="events">
        /// The events.
        /// </param>
        public void Replace(string fixtureId, Event[] events)
        {
            try
            {
                int lastSeqNo;

                using (var database = GetDatabase())
                {
                    var collection = database.GetCollection<EventEntry>().EnsureIndices();

                    collection.DeleteMany(x => x.FixtureId == fixtureId);
                    // After the delete the fixture holds no events, so the cache is set to 0
                    // before new numbers are taken for the replacement set.
                    sequenceNumberProvider.UpdateCache(fixtureId, 0);

                    // An empty set leaves the fixture with no events and a cached value of 0.
                    if (!events.Any())
                    {
                        return;
                    }

                    var eventEntries = GetEventEntries(fixtureId, events);
                    collection.InsertBulk(eventEntries, ChunkSize);
                    lastSeqNo = eventEntries.Last().SequenceNo;
                }

                //note: not storing in cache until end in case we crash or something above, it might get out of sync
                sequenceNumberProvider.UpdateCache(fixtureId, lastSeqNo);
            }
            catch (LiteException ex)
            {
                Logger.Error(ex, "LiteDB error occured while replacing events for fixtureId {0}", fixtureId);
                sequenceNumberProvider.ClearCache(fixtureId);
                throw;
            }
        }

        /// <summary>
        /// Gets the last sequence number that has saved in the event stream (stock) for a fixture.
        /// </summary>
        /// <param name="fixtureId">
        /// The fixture id.
        /// </param>
        /// <returns>
        /// The sequence number.
        /// </returns>
        public int GetLastSequenceNo(string fixtureId)
        {
            try
            {
                using (var database = GetDatabase())
                {
                    var collection = database.GetCollection<EventEntry>();
                    // Every entry for the fixture is loaded just to read the largest SequenceNo.
                    var sequenceNumbers = collection.Find(e => e.FixtureId == fixtureId).ToArray();
                    // With no entries this returns 0, matching Load and Replace.
                    var maxSequenceNumber = sequenceNumbers.Length != 0 ? sequenceNumbers.Max(x => x.SequenceNo) : 0;
                    sequenceNumberProvider.UpdateCache(fixtureId, maxSequenceNumber);
                    return maxSequenceNumber;
                }
            }
            catch (LiteException ex)
            {
                Logger.Error(ex, "LiteDB error occured while fetching last sequence number for fixtureId {0}", fixtureId);
                sequenceNumberProvider.ClearCache(fixtureId);
                throw;
            }
        }

        /// <summary>
        /// Deletes all events for the specified fixture from the database.
        /// </summary>
        /// <param name="fixtureId">
        /// The fixture id.
        /// </param>
        public void Delete(string fixtureId)
        {
            try
            {
                using (var database = GetDatabase())
                {
                    var collection = database.GetCollection<EventEntry>();
                    collection.DeleteMany(e => e.FixtureId == fixtureId);
                }

                // The cache is cleared rather than set to 0, so the next request for a number
                // reads it again.
                sequenceNumberProvider.ClearCache(fixtureId);
            }
            catch (LiteException ex)
            {
                Logger.Error(ex, "LiteDB error occured while deleting events for fixtureId {0}", fixtureId);
                sequenceNumberProvider.ClearCache(fixtureId);
                throw;
            }
        }

        /// <summary>
        /// Drops the cached sequence number of the fixture; the next number is read from the
        /// database again.
        /// </summary>
        public void ClearCache(string fixtureId)
        {
            sequenceNumberProvider.ClearCache(fixtureId);
        }

        /// <summary>
        /// Each operation opens its own database and disposes it when done, so no connection is
        /// kept between calls. UtcDate makes dates written here come back as UTC.
        /// </summary>
        private LiteDatabase GetDatabase() => new LiteDatabase(connectionString) { UtcDate = true };

        private Event GetDomainEvent(EventEntry storedEvent) => storedEvent.Event;

        private List<EventEntry> GetEventEntries(string fixtureId, IReadOnlyCollection<Event> events)
        {
            var eventEntries = new List<EventEntry>(events.Count);

            // Numbers are consecutive from this starting value. For example, if the next number is
            // 8, three events get 8, 9 and 10.
            var sequenceNo = sequenceNumberProvider.GetNextSequenceNumber(fixtureId, this);

            foreach (var @event in events)
            {
                @event.SequenceNo = sequenceNo;

                var eventEntry = new EventEntry
                {
                    FixtureId = @event.FixtureId,
                    SequenceNo = @event.SequenceNo,
                    Event = @event,
                    RaisedAt = @event.UtcEventTime,
                    InsertedAt = DateTimeProvider.UtcNow
                };

                eventEntries.Add(eventEntry);

                sequenceNo++;
            }

            return eventEntries;
        }
    }
}
