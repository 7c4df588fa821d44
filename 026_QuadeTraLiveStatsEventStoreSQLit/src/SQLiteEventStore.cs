/*
 * Persists a per-fixture stream of live-stats events in one SQLite table, one row per event, with
 * the event body as JSON and its metadata in separate columns. The constructor opens a single
 * connection, creating the table if needed, and every read and write shares it until Dispose.
 * Store and Replace number events consecutively through the sequence number provider. Load, Store
 * and Replace then record the fixture's last number in that provider's cache, and failures and
 * Delete drop it. SQLite failures are logged and rethrown wrapped in EventStoreException.
 */
using System;
using System.Linq;
using System.Reflection;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using Newtonsoft.Json;
using QuadeTra.LiveStats.DataContracts.Events;
using Newtonsoft.Json.Converters;
using SQLite;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.EventStore.SQLite
{
    /// <summary>
    /// Row shape mapped by sqlite-net. The table name given here is read back by GetEventsTableName
    /// for the raw DELETE statement. The indexes serve the fixture filter and sequence ordering in
    /// Load.
    /// </summary>
    [Table("Event")]
    internal sealed class EventStorage
    {
        [Indexed]
        public string FixtureId { get; set; }

        [Indexed]
        public int SequenceNo { get; set; }

        public string EventData { get; set; }

        public DateTime RaisedAt { get; set; }

        public DateTime InsertedAt { get; set; }

        public Guid CommandId { get; set; }

        public Guid CorrelationId { get; set; }

        public string UserId { get; set; }

        public string Source { get; set; }
    }

    public sealed class SQLiteEventStore : IEventStore, IDisposable
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<SQLiteEventStore>();
        private readonly string _databaseFilePath;
        private readonly string _databasePassword;
        private readonly ISequenceNumberProvider _sequenceNumberProvider;
        private readonly JsonSerializerSettings _settings;
        private bool _isInitialized;

        public event EventsStoredHandler EventsStored;

        public SQLiteEventStore(string databaseFilePath, string databasePassword,
            Action<JsonSerializerSettings> applyOptions)
        {
            Guard.ArgumentNotEmpty(databaseFilePath, nameof(databaseFilePath));
            Guard.ArgumentNotEmpty(databasePassword, nameof(databasePassword));
            Guard.ArgumentNotNull(applyOptions, nameof(applyOptions));

            _databaseFilePath = databaseFilePath;
            _databasePassword = databasePassword;
            // TypeNameHandling.Auto writes a type marker only when an event's runtime type differs
            // from the declared Event type, which is what lets DeserializeObject<Event> rebuild
            // derived event classes; enums are written as names.
            _settings = new()
            {
                TypeNameHandling = TypeNameHandling.Auto,
                Converters = [new StringEnumConverter()]
            };
            _sequenceNumberProvider = new SequenceNumberProvider();

            // Applied after the defaults, so the caller can override them.
            applyOptions(_settings);
            
            try
            {
                // A connection failure is logged and rethrown unchanged, so construction fails.
                _connection = GetConnection();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to connect to SQLite database.");
                throw;
            }

        }

        public SQLiteEventStore(string databaseFilePath, string databasePassword)
            : this(databaseFilePath, databasePassword, _ => { }) { }

        public void Store(string fixtureId, Event[] events)
        {
            try
            {
                // An empty batch returns before touching the database or raising EventsStored.
                if (events.Length == 0) return;
                StoreEvents(fixtureId, events, _connection);
                // Subscribers are notified only after the insert succeeded, and the events they
                // receive already carry their assigned SequenceNo.
                EventsStored?.Invoke(fixtureId, events);
            }
            catch (SQLiteException e)
            {
                // Drops the cached last number so a failed write cannot leave a number for rows
                // that were never stored.
                _sequenceNumberProvider.ClearCache(fixtureId);
                _logger.Error(e, "Failed to store event stream for match {0}.", fixtureId);
                throw new EventStoreException($"Failed to store event stream for match {fixtureId}. For more information check inner exception details.", e);
            }
        }

        public Event[] Load(string fixtureId)
        {
            try
            {
                var storedEvents = _connection
                    .Table<EventStorage>()
                    .Where(e => e.FixtureId == fixtureId)
                    .OrderBy(e => e.SequenceNo);

                var events = storedEvents.Select(CreateDomainEvent).ToArray();

                // Rows are ordered by SequenceNo, so the last one holds the highest number; rows 1
                // to 4 cache 4, and an empty stream caches 0.
                var maxSequenceNumber = events.Length == 0 ? 0 : events[^1].SequenceNo;
                _sequenceNumberProvider.UpdateCache(fixtureId, maxSequenceNumber);

                return events;
            }
            catch (SQLiteException e)
            {
                _sequenceNumberProvider.ClearCache(fixtureId);
                _logger.Error(e, "Failed to load event stream for match {0}.", fixtureId);
                throw new EventStoreException($"Failed to load event stream for match {fixtureId}. For more information check inner exception details.", e);
            }
        }

        private void StoreEvents(string fixtureId, ReadOnlySpan<Event> events, SQLiteConnection connection)
        {
            if (events.Length == 0) return;
            var storedEvents = new EventStorage[events.Length];

            // Numbers run consecutively from here: if the provider returns 5 for a batch of three,
            // the events get 5, 6 and 7, and 7 is cached afterwards.
            var sequenceNumber = _sequenceNumberProvider.GetNextSequenceNumber(fixtureId, this);
            for (var i = 0; i < events.Length; ++i)
            {
                // This sets SequenceNo on the caller's own event objects before serialising, so
                // both the JSON and the caller see the number.
                events[i].SequenceNo = sequenceNumber;
                // Serialising against the declared Event type makes Auto type handling emit the
                // marker for derived events.
                var json = JsonConvert.SerializeObject(events[i], typeof(Event), _settings);
                var storedEvent = new EventStorage
                {
                    FixtureId = events[i].FixtureId,
                    SequenceNo = events[i].SequenceNo,
                    EventData = json,
                    RaisedAt = events[i].UtcEventTime,
                    InsertedAt = DateTime.UtcNow
                };
                if (events[i].Metadata != null)
                {
                    storedEvent.CommandId = events[i].Metadata.CommandId;
                    storedEvent.CorrelationId = events[i].Metadata.CorrelationId;
                    storedEvent.UserId = events[i].Metadata.UserId;
                    storedEvent.Source = events[i].Metadata.Source;
                }
                storedEvents[i] = storedEvent;
                ++sequenceNumber;
            }
            // The whole batch goes to the database in a single InsertAll call.
            connection.InsertAll(storedEvents);

            // The cache advances only once the insert has returned.
            _sequenceNumberProvider.UpdateCache(fixtureId, storedEvents.Last().SequenceNo);
        }

        private static void DeleteEvents(string fixtureId, SQLiteConnection connection)
        {
            var eventsTableName = GetEventsTableName(connection);
            // A table name cannot be a bound parameter, so it is interpolated from the attribute,
            // while the fixture id is bound through the placeholder.
            var cmdText = $@"DELETE FROM {eventsTableName} WHERE {nameof(EventStorage.FixtureId)} = ?";
            connection.Execute(cmdText, fixtureId);
        }

        private Event CreateDomainEvent(EventStorage storedEvent)
        {
            var evt = JsonConvert.DeserializeObject<Event>(storedEvent.EventData, _settings);
            // Metadata is always rebuilt from the columns, so a row stored without metadata comes
            // back with empty Guids and null strings.
            evt.Metadata = new EventMetadata
            {
                CommandId = storedEvent.CommandId,
                CorrelationId = storedEvent.CorrelationId,
                UserId = storedEvent.UserId,
                Source = storedEvent.Source
            };
            evt.SequenceNo = storedEvent.SequenceNo;
            return evt;
        }

        private static string GetEventsTableName(SQLiteConnection connection)
        {
            // Throws EventStoreException if the class has no Table attribute or the connection
            // reports no such table.
            if (typeof(EventStorage).GetCustomAttribute(typeof(TableAttribute)) is not TableAttribute attr)
            {
                throw new EventStoreException("Event Storage table not found");
            }

            if (connection.GetTableInfo(attr.Name) == null)
            {
                throw new EventStoreException($"Event Storage table not found with name [{attr.Name}]");
            }
            return attr.Name;
        }

        private SQLiteConnection GetConnection()
        {
            // An empty password becomes a null key.
            var key = !string.IsNullOrEmpty(_databasePassword) ? _databasePassword : null;
            var options = new SQLiteConnectionString(_databaseFilePath, true, key);
            var connection = new SQLiteConnection(options);
            // CreateTable creates the table or adds missing columns. It runs at most once per
            // instance.
            if (!_isInitialized)
            {
                connection.CreateTable<EventStorage>();
                _isInitialized = true;
            }
                
            return connection;
        }

        public void Replace(string fixtureId, Event[] events)
        {
            try
            {
                DeleteEvents(fixtureId, _connection);
                // Runs after the delete and before StoreEvents, so the cached last number matches
                // the emptied stream before renumbering starts.
                _sequenceNumberProvider.UpdateCache(fixtureId, 0);
                StoreEvents(fixtureId, events, _connection);
            }
            catch (SQLiteException e)
            {
                _sequenceNumberProvider.ClearCache(fixtureId);
                _logger.Error(e, "Failed to store event stream for match {0}.", fixtureId);
                throw new EventStoreException($"Failed to store event stream for match {fixtureId}. For more information check inner exception details.", e);
            }
        }

        public int GetLastSequenceNo(string fixtureId)
        {
            var events = Load(fixtureId);
            // Reads the full stream through Load, which also refreshes the cached last number as a
            // side effect.
            return events.Length == 0 ? 0 : events.Max(e => e.SequenceNo);
        }

        public void Delete(string fixtureId)
        {
            Guard.ArgumentNotEmpty(fixtureId, nameof(fixtureId));

            try
            {
                DeleteEvents(fixtureId, _connection);
            }
            catch (SQLiteException e)
            {
                var message = $"Failed to delete events for fixture {fixtureId}. For more information check inner exception details.";
                _logger.Error(e, message);
                throw new EventStoreException(message, e);
            }
            finally
            {
                // Runs whether the delete succeeded or failed, so the cache never outlives the
                // fixture's rows.
                _sequenceNumberProvider.ClearCache(fixtureId);
            }
        }

        public void ClearCache(string fixtureId)
        {
        }

        private readonly SQLiteConnection _connection;

        /// <summary>
        /// Closes the shared connection, after which no store operation can run.
        /// </summary>
        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
