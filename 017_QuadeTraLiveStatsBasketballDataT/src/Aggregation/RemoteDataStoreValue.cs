/*
 * Holds one fixture's remote data store state: metadata, play events keyed by sequence number, and
 * the sequence numbers of the game start and finalization events. Readers take a Monitor lock on
 * the instance, while the setters and AddEvent write without it. StartRebootstrapping takes the
 * lock and resets all state, and the lock stays held until FinishRebootstrapping, so readers on
 * other threads wait out a rebuild.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.Aggregation
{
    public class RemoteDataStoreValue : AggregatedValueBase
    {
        private Metadata _metadata = new Metadata();
        /// <summary>
        /// Keyed by sequence number. The field is not readonly because rebootstrapping replaces it
        /// with an empty dictionary.
        /// </summary>
        private ConcurrentDictionary<int, Event> _events = new ConcurrentDictionary<int, Event>();
        private int? _gameFinalizationEventSequenceNo;
        private int? _gameStartEventSequenceNo;

        /// <summary>
        /// True once a finalization sequence number has been set, zero included. Only
        /// StartRebootstrapping clears it.
        /// </summary>
        public bool IsGameFinalized
        {
            get { return GetGameFinalizationEventSequenceNo().HasValue; }
        }

        public bool IsGameStarted
        {
            get { return GetGameStartedEventSequenceNo().HasValue; }
        }
        
        public override void StartRebootstrapping()
        {
            // Entered here with no matching Exit, so FinishRebootstrapping must be called on the
            // same thread to release it; Monitor.Exit from another thread throws
            // SynchronizationLockException. Monitor is reentrant, so the reader methods still work
            // on that thread meanwhile.
            Monitor.Enter(this);

            _metadata = new Metadata();
            _gameFinalizationEventSequenceNo = null;
            _gameStartEventSequenceNo = null;
            _events = new ConcurrentDictionary<int, Event>();

            base.StartRebootstrapping();
        }

        public override void FinishRebootstrapping()
        {
            base.FinishRebootstrapping();
            Monitor.Exit(this);
        }

        public int? GetGameFinalizationEventSequenceNo()
        {
            Monitor.Enter(this);
            var result = _gameFinalizationEventSequenceNo;
            Monitor.Exit(this);
            return result;
        }

        public Metadata GetMetadata()
        {
            Monitor.Enter(this);
            var result = _metadata.Copy();
            Monitor.Exit(this);
            return result;
        }

        public void SetCompetitionName(string competitionName)
        {
            _metadata.CompetitionName = competitionName;
        }

        public void SetGameStartTimeUtc(DateTime? gameStartTimeUtc)
        {
            _metadata.GameStartTimeUtc = gameStartTimeUtc;
        }

        public void SetStatisticianName(string statisticiansName)
        {
            _metadata.StatisticianName = statisticiansName;
        }

        public void SetTeam1Name(string team1Name)
        {
            _metadata.Team1Name = team1Name;
        }
        
        public void SetTeam2Name(string team2Name)
        {
            _metadata.Team2Name = team2Name;
        }

        public void SetGameFinalizationEventSequenceNo(int seqNo)
        {
            _gameFinalizationEventSequenceNo = seqNo;
        }

        public void SetGameStartEventSequenceNo(int seqNo)
        {
            _gameStartEventSequenceNo = seqNo;
        }

        /// <summary>
        /// TryAdd ignores a second event with an existing sequence number, so the first one stays.
        /// </summary>
        public void AddEvent(EventDto @event)
        {
            _events.TryAdd(@event.SequenceNo, @event);
        }
        
        public void SetGameState(MatchStateDto state)
        {
            _metadata.MatchState = state;
        }
        
        public void SetGameFinishType(FinishStateDto state)
        {
            _metadata.MatchFinish = state;
        }
        
        public int GetEventCount()
        {
            Monitor.Enter(this);
            var result = _events.Count;
            Monitor.Exit(this);
            return result;
        }

        /// <summary>
        /// For example, stored keys 9, 3, 7, 5 with fromSequenceNoExclusive 4 and limit 2 keep 9,
        /// 7, 5, order them as 5, 7, 9, and return the events for 5 and 7. A limit of zero or less
        /// returns an empty array.
        /// </summary>
        public Event[] GetEvents(int fromSequenceNoExclusive, int limit)
        {
            Monitor.Enter(this);
            // Filters and orders by sequence number, since the dictionary does not guarantee
            // order and sequence numbers need not start at zero.
            var result = _events.Where(kv => kv.Key > fromSequenceNoExclusive).OrderBy(kv => kv.Key)
                .Take(limit).Select(kv => kv.Value).ToArray();
            Monitor.Exit(this);
            return result;
        }

        private int? GetGameStartedEventSequenceNo()
        {
            Monitor.Enter(this);
            var result = _gameStartEventSequenceNo;
            Monitor.Exit(this);
            return result;
        }
    }
}
