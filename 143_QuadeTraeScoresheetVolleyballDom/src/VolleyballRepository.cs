/*
 * Rebuilds volleyball aggregates from a fixture's event stream and writes their pending events
 * back to it. Every read loads the whole fixture stream from the injected IEventStore and filters
 * it in memory by aggregate id, event type or aggregate type. It then creates the aggregate type
 * the first matching event reports and replays the events into it. Writes collect each aggregate's
 * TransactionEvents and stamp them with metadata from the current CommandExecutionContext. They
 * append the events in one store call and clear the pending events only after that call returns,
 * so a throwing store leaves them pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.Properties;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Synchronization;

namespace QuadeTra.eScoresheet.Volleyball.Domain
{
    public class VolleyballRepository : IVolleyballRepository
    {
        /// <summary>
        /// Source of all events. No results are cached here, so every call sees the current stream
        /// and pays for a full load.
        /// </summary>
        private readonly IEventStore _eventStore;
        /// <summary>
        /// Handed only to aggregates built by GetStaticAggregate. The other read paths replay
        /// without it.
        /// </summary>
        private readonly IEventBackwardsResolver _eventBackwardsResolver;

        public VolleyballRepository(IEventStore eventStore, IEventBackwardsResolver eventBackwardsResolver)
        {
            _eventStore = eventStore;
            _eventBackwardsResolver = eventBackwardsResolver;
        }

        public VolleyballAggregateRoot Get(string fixtureId, Guid aggregateId)
        {
            return Get<VolleyballAggregateRoot>(fixtureId, aggregateId);
        }

        /// <summary>
        /// Throws NotFound when the id has no events or replays into a type other than
        /// TAggregateRoot. Throws Deleted when it replays into a deleted aggregate.
        /// </summary>
        public TAggregateRoot Get<TAggregateRoot>(string fixtureId, Guid aggregateId)
            where TAggregateRoot : class, IVolleyballAggregateRoot
        {
            Guard.ArgumentNotNull(fixtureId, nameof(fixtureId));

            VolleyballEvent[] aggregateEvents = LoadEventsFromEventStore(fixtureId, aggregateId);
            TAggregateRoot aggregateRoot = ResolveAggregate<TAggregateRoot>(fixtureId, aggregateId, aggregateEvents);
            
            // A deleted aggregate still has events, so ResolveAggregate succeeds for it. This
            // check turns it into an error, and GetOrDefault does not swallow this code.
            if (aggregateRoot.Deleted)
            {
                throw ErrorCodes.FormatException(ErrorCodes.Aggregate.Deleted, Resources.Aggregate_AlreadyDeleted);
            }

            return aggregateRoot;
        }

        /// <summary>
        /// Deleted rally actions are skipped here rather than thrown, unlike Get. Results follow
        /// the store order of the rally-action-added events, and each one triggers another full
        /// load at LoadEventsFromEventStore.
        /// </summary>
        public IVolleyballAggregateRoot[] GetRallyActions(string fixtureId, Guid rallyId)
        {
            Guard.ArgumentNotNull(fixtureId, nameof(fixtureId));

            VolleyballEvent[] fixtureEvens = _eventStore.Load(fixtureId).Cast<VolleyballEvent>().ToArray();
            VolleyballEvent[] rallyActionEvents = fixtureEvens.OfType<IRallyActionAddedEvent>()
                .Where(e => e.RallyId == rallyId)
                .Cast<VolleyballEvent>()
                .ToArray();

            var aggregates = new List<IVolleyballAggregateRoot>();

            foreach (VolleyballEvent rallyActionEvent in rallyActionEvents)
            {
                VolleyballEvent[] aggregateEvents = LoadEventsFromEventStore(fixtureId, rallyActionEvent.AggregateId);
                IVolleyballAggregateRoot aggregate =
                    ResolveAggregate<IVolleyballAggregateRoot>(fixtureId, rallyActionEvent.AggregateId, aggregateEvents);

                if (!aggregate.Deleted)
                {
                    aggregates.Add(aggregate);
                }
            }

            return aggregates.ToArray();
        }

        public Point GetPointByRallyId(string fixtureId, Guid rallyId)
        {
            Guard.ArgumentNotNull(fixtureId, nameof(fixtureId));

            VolleyballEvent[] fixtureEvents = _eventStore.Load(fixtureId).Cast<VolleyballEvent>().ToArray();

            // The property pattern { } requires a non-null RallyId, so points without a rally
            // never match. Added and inserted points are both candidates, taken in store order.
            IEnumerable<VolleyballEvent> pointCreatedEvents = fixtureEvents
                .Where(e => e is PointAddedEvent { RallyId: { } } p && p.RallyId == rallyId ||
                            e is PointInsertedEvent { RallyId: { } } i && i.RallyId == rallyId);

            return GetFirstNotDeletedPoint(pointCreatedEvents, fixtureEvents);
        }

        public Point GetPointCreatedByActionId(string fixtureId, Guid createdByActionId)
        {
            Guard.ArgumentNotNull(fixtureId, nameof(fixtureId));

            VolleyballEvent[] fixtureEvents = _eventStore.Load(fixtureId).Cast<VolleyballEvent>().ToArray();

            IEnumerable<VolleyballEvent> pointCreatedEvents = fixtureEvents
                .Where(e => e is PointAddedEvent { CreatedByActionId: { } } p &&
                            p.CreatedByActionId == createdByActionId ||
                            e is PointInsertedEvent { CreatedByActionId: { } } i &&
                            i.CreatedByActionId == createdByActionId);

            return GetFirstNotDeletedPoint(pointCreatedEvents, fixtureEvents);
        }

        /// <summary>
        /// Candidate events are used in the order given. Each point's events are cut from the
        /// already loaded array, so there is no extra store load. The first candidate that replays
        /// as not deleted wins, and null comes back when there are no candidates or all are
        /// deleted. A candidate whose aggregate type is not Point makes ResolveAggregate throw
        /// NotFound.
        /// </summary>
        private Point GetFirstNotDeletedPoint(IEnumerable<VolleyballEvent> pointCreatedEvents, VolleyballEvent[] eventsFromStore)
        {
            foreach (VolleyballEvent pointCreatedEvent in pointCreatedEvents)
            {
                VolleyballEvent[] pointEvents = eventsFromStore.Where(
                    x => Equals(pointCreatedEvent.AggregateId, x.AggregateId)).ToArray();

                Point point =
                    ResolveAggregate<Point>(pointCreatedEvent.FixtureId, pointCreatedEvent.AggregateId, pointEvents);

                if (!point.Deleted)
                {
                    return point;
                }
            }

            return null;
        }

        /// <summary>
        /// This is an iterator, so nothing is loaded until enumeration starts. Each yielded point
        /// comes from Get, which reloads the stream and throws if that point replays as deleted.
        /// </summary>
        public IEnumerable<Point> GetUnconfirmedPoints(string fixtureId)
        {
            IEnumerable<VolleyballEvent> fixtureEvents = _eventStore.Load(fixtureId).Cast<VolleyballEvent>();

            Guid[] unconfirmedPointIds = GetUnconfirmedPointIds(fixtureEvents);

            foreach (Guid pointId in unconfirmedPointIds)
            {
                yield return Get<Point>(fixtureId, pointId);
            }
        }

        /// <summary>
        /// Walks the stream in store order. An added or inserted point pushes its id, and a Point
        /// confirmation or cancel-and-delete removes it. List.Remove drops only the first matching
        /// id. Example: Added(A), Inserted(B), Confirmed(A) gives [B]. A confirmation stored before
        /// its point was added removes nothing, so that point stays listed.
        /// </summary>
        private Guid[] GetUnconfirmedPointIds(IEnumerable<VolleyballEvent> fixtureEvents)
        {
            var unconfirmedPointIds = new List<Guid>();

            foreach (VolleyballEvent fixtureEvent in fixtureEvents)
            {
                if (fixtureEvent is PointAddedEvent)
                {
                    unconfirmedPointIds.Add(fixtureEvent.AggregateId);
                }

                if (fixtureEvent is PointInsertedEvent)
                {
                    unconfirmedPointIds.Add(fixtureEvent.AggregateId);
                }
                else if (fixtureEvent is GameActionConfirmedEvent &&
                         fixtureEvent.GetAggregateType() == typeof(Point))
                {
                    unconfirmedPointIds.Remove(fixtureEvent.AggregateId);
                }
                else if (fixtureEvent is GameActionCancelledAndDeletedEvent &&
                         fixtureEvent.GetAggregateType() == typeof(Point))
                {
                    unconfirmedPointIds.Remove(fixtureEvent.AggregateId);
                }
            }

            return unconfirmedPointIds.ToArray();
        }

        /// <summary>
        /// Keeps only events whose aggregate type is TAggregateRoot, and takes the id from the
        /// first of them. With no such events, a fresh random id gives a new empty aggregate
        /// instead of a NotFound error. TAggregateRoot needs a public constructor taking the
        /// fixture id and a Guid.
        /// </summary>
        public TAggregateRoot GetStaticAggregate<TAggregateRoot>(string fixtureId)
            where TAggregateRoot : class, IStaticAggregate, IVolleyballAggregateRoot
        {
            Guard.ArgumentNotNull(fixtureId, nameof(fixtureId));

            VolleyballEvent[] fixtureEvens = _eventStore.Load(fixtureId)
                .Cast<VolleyballEvent>()
                .Where(x => x.GetAggregateType() == typeof(TAggregateRoot))
                .ToArray();

            Guid aggregateId = fixtureEvens.FirstOrDefault()?.AggregateId ?? Guid.NewGuid();
            var createdAggregateObject = Activator.CreateInstance(typeof(TAggregateRoot), fixtureId, aggregateId);

            if (createdAggregateObject is not VolleyballAggregateRoot aggregate)
            {
                throw new InvalidOperationException($"Aggregate root {typeof(TAggregateRoot)} was not created.");
            }

            // Attached before Replay so the resolver is already in place while the events are
            // applied.
            aggregate.EventBackwardsResolver = _eventBackwardsResolver;
            aggregate.Replay(fixtureEvens);

            var result = aggregate as TAggregateRoot;
            ArgumentNullException.ThrowIfNull(result, nameof(aggregate));

            return result;
        }

        /// <summary>
        /// Only NotFound becomes null. Deleted aggregates and every other failure still throw.
        /// </summary>
        public TAggregateRoot? GetOrDefault<TAggregateRoot>(string fixtureId, Guid aggregateId)
            where TAggregateRoot : class, IVolleyballAggregateRoot
        {
            try
            {
                return Get<TAggregateRoot>(fixtureId, aggregateId);
            }
            catch (DomainException e) when (e.Code == (int)ErrorCodes.Aggregate.NotFound)
            {
                return default!;
            }
        }

        public void Store(IVolleyballAggregateRoot aggregate)
        {
            Store(new[] { aggregate });
        }

        /// <summary>
        /// An empty array or one with no pending events returns without touching the store. Events
        /// are gathered in array order and all share one metadata instance. They are written under
        /// the first aggregate's FixtureId, whatever fixture the others belong to.
        /// </summary>
        public void Store(params IVolleyballAggregateRoot[] aggregates)
        {
            Guard.ArgumentNotNull(aggregates, nameof(aggregates));

            if (!aggregates.Any())
            {
                return;
            }

            // Sanity check
            IVolleyballAggregateRoot invalidAggregate = aggregates.FirstOrDefault(x => x as AggregateRoot<Guid> == null);
            // Every element must be an AggregateRoot<Guid>. One that is not aborts the whole call
            // before any events are gathered.
            if (invalidAggregate != null)
            {
                throw ErrorCodes.FormatException(ErrorCodes.Aggregate.WrongType, Resources.Aggregate_CannotBeCast,
                    invalidAggregate.GetType().Name);
            }

            var aggregateEvents = new List<LiveStats.DataContracts.Events.Event>();

            aggregates.ForEach(x => aggregateEvents.AddRange(x.TransactionEvents));

            if (!aggregateEvents.Any())
            {
                return;
            }

            EventMetadata metadata = GetCurrentEventMetadata();

            aggregateEvents.ForEach(x => x.Metadata = metadata);

            // A single store call carries the events of every aggregate passed in.
            _eventStore.Store(aggregates.First().FixtureId, aggregateEvents.ToArray());

            // Reached only after the store call returns. If it throws, the events stay pending on
            // each aggregate and a later Store sends them again.
            aggregates.ForEach(x => x.ClearTransactionEvents());
        }

        /// <summary>
        /// Same flow as the array overload for one aggregate, without the type check.
        /// </summary>
        public void Store(AggregateRoot<Guid> aggregate)
        {
            Guard.ArgumentNotNull(aggregate, nameof(aggregate));

            LiveStats.DataContracts.Events.Event[] transactionEvents = aggregate.TransactionEvents;

            if (!transactionEvents.Any())
            {
                return;
            }

            EventMetadata metadata = GetCurrentEventMetadata();

            transactionEvents.ForEach(x => x.Metadata = metadata);

            _eventStore.Store(aggregate.FixtureId, transactionEvents);

            aggregate.ClearTransactionEvents();
        }

        /// <summary>
        /// Nothing to reset, since no state is kept between calls.
        /// </summary>
        public void Reset()
        {
            // do nothing
        }

        /// <summary>
        /// Ignores both arguments and behaves exactly like Reset().
        /// </summary>
        public void Reset(string fixtureId, Guid aggregateId)
        {
            Reset();
        }

        /// <summary>
        /// Uses the started event with the highest GamesetNumber. Example: started numbers 1 and 2
        /// resolve gameset 2. Because OrderBy is stable, equal numbers resolve to the one stored
        /// last. With no started events, it falls back to the last initialized gameset.
        /// </summary>
        public Gameset GetLastStartedGamesetOrDefault(string fixtureId)
        {
            VolleyballEvent[] fixtureEvens = _eventStore.Load(fixtureId).Cast<VolleyballEvent>().ToArray();
            GamesetStartedEvent[] allGamesetInitializedEvents = fixtureEvens.OfType<GamesetStartedEvent>().ToArray();

            if (!allGamesetInitializedEvents.Any())
            {
                return GetLastGamesetOrDefault(fixtureId, fixtureEvens);
            }

            Guid lastGamesetAggregateId = allGamesetInitializedEvents.OrderBy(x => x.GamesetNumber).Last().AggregateId;
            IEnumerable<VolleyballEvent> aggregateEvents = fixtureEvens.Where(x => x.AggregateId == lastGamesetAggregateId);

            // This throws NotFound if that aggregate's first event reports a type other than
            // Gameset.
            return ResolveAggregate<Gameset>(fixtureId, lastGamesetAggregateId, aggregateEvents.ToArray());
        }

        public Gameset GetLastGamesetOrDefault(string fixtureId)
        {
            VolleyballEvent[] fixtureEvens = _eventStore.Load(fixtureId).Cast<VolleyballEvent>().ToArray();
            return GetLastGamesetOrDefault(fixtureId, fixtureEvens);
        }

        /// <summary>
        /// Returns null when no gameset has been initialized. Otherwise it picks the highest
        /// GamesetNumber the same way as the started lookup.
        /// </summary>
        private Gameset GetLastGamesetOrDefault(string fixtureId, VolleyballEvent[] eventsFromStore)
        {
            GamesetInitializedEvent[] allGamesetInitializedEvents = eventsFromStore.OfType<GamesetInitializedEvent>().ToArray();
            if (!allGamesetInitializedEvents.Any())
            {
                return null;
            }

            Guid lastGamesetAggregateId = allGamesetInitializedEvents.OrderBy(x => x.GamesetNumber).Last().AggregateId;
            IEnumerable<VolleyballEvent> aggregateEvents = eventsFromStore.Where(x => x.AggregateId == lastGamesetAggregateId);

            return ResolveAggregate<Gameset>(fixtureId, lastGamesetAggregateId, aggregateEvents.ToArray());
        }

        /// <summary>
        /// Returns confirmed gamesets in ascending GamesetNumber, so confirmed events for 3, 1, 2
        /// give gamesets 1, 2, 3. Instances are always built as Gameset rather than from the
        /// event's aggregate type, with no deleted check.
        /// </summary>
        public List<Gameset> GetAllEndedGamesets(string fixtureId)
        {
            VolleyballEvent[] fixtureEvens = _eventStore.Load(fixtureId).Cast<VolleyballEvent>().ToArray();
            GamesetConfirmedEvent[] gamesetConfirmedEvents = fixtureEvens.OfType<GamesetConfirmedEvent>().ToArray();

            if (!gamesetConfirmedEvents.Any())
            {
                return new List<Gameset>();
            }

            // Holds aggregate ids sorted by GamesetNumber, not the numbers themselves.
            IEnumerable<Guid> gamesetNumbers = gamesetConfirmedEvents.OrderBy(x => x.GamesetNumber).Select(x => x.AggregateId);
            var gamesets = new List<Gameset>();

            foreach (Guid aggregateId in gamesetNumbers)
            {
                var gameset = Activator.CreateInstance(typeof(Gameset), fixtureId, aggregateId) as VolleyballAggregateRoot;

                IEnumerable<VolleyballEvent> allGamesetEvents = fixtureEvens.Where(x => x.AggregateId == aggregateId);

                gameset?.Replay(allGamesetEvents);

                gamesets.Add((Gameset)gameset);
            }

            return gamesets;
        }

        /// <summary>
        /// Pages the raw stream in store order without casting, so events of every type are
        /// included. LINQ Skip treats a negative count as zero, and Take with zero or less returns
        /// nothing.
        /// </summary>
        public LiveStats.DataContracts.Events.Event[] GetEvents(string fixtureId, int skip, int take)
        {
            return _eventStore.Load(fixtureId)
                .Skip(skip)
                .Take(take)
                .ToArray();
        }

        /// <summary>
        /// Equals(object, object) boxes the id, which compares Guids by value.
        /// </summary>
        private VolleyballEvent[] LoadEventsFromEventStore<TAggregateId>(string fixtureId, TAggregateId aggregateId)
        {
            return _eventStore.Load(fixtureId)
                .Cast<VolleyballEvent>()
                .Where(x => Equals(aggregateId, x.AggregateId))
                .ToArray();
        }

        /// <summary>
        /// The concrete type comes from the first event, not from TAggregateRoot. TAggregateRoot
        /// only checks the result, so a type mismatch is reported as NotFound, just like an empty
        /// event list.
        /// </summary>
        private TAggregateRoot ResolveAggregate<TAggregateRoot>(string fixtureId, Guid aggregateId,
            VolleyballEvent[] aggregateEvents)
            where TAggregateRoot : class, IVolleyballAggregateRoot
        {
            if (!aggregateEvents.Any())
            {
                throw ErrorCodes.FormatException(ErrorCodes.Aggregate.NotFound, Resources.Aggregate_NotFound,
                    typeof(TAggregateRoot).Name, aggregateId, fixtureId);
            }

            var createdAggregateObject =
                Activator.CreateInstance(aggregateEvents.First().GetAggregateType(), fixtureId, aggregateId) as VolleyballAggregateRoot;
            createdAggregateObject?.Replay(aggregateEvents);

            var aggregate = createdAggregateObject as TAggregateRoot;

            if (aggregate == null)
            {
                throw ErrorCodes.FormatException(ErrorCodes.Aggregate.NotFound, Resources.Aggregate_NotFound,
                    typeof(TAggregateRoot).Name, aggregateId, fixtureId);
            }

            return aggregate;
        }

        /// <summary>
        /// Reads the ambient CommandExecutionContext.Current, so the correlation, user and command
        /// ids stamped on events come from whichever command is executing when Store runs.
        /// </summary>
        private static EventMetadata GetCurrentEventMetadata()
        {
            CommandExecutionContext executionContext = CommandExecutionContext.Current;

            return new EventMetadata
            {
                CorrelationId = executionContext.CorrelationId,
                UserId = executionContext.UserId,
                CommandId = executionContext.CommandId
            };
        }
    }
}
