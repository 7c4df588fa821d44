/*
 * Tracks one player's time on court as a list of closed intervals plus at most one open start.
 * SubIn opens a stretch, SubOut closes it into an interval, and FinalizePlayingInterval closes an
 * open stretch at a given end. A repeated in while on court, or an out while off court, is
 * ignored. CalculatePlayingTime sums the intervals' playing times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    public class Player
    {
        private readonly List<PlayerOnCourtInterval> _onCourtIntervals;
        public long Id { get; }

        public TeamIdDto TeamId { get; private set; }

        public TimeSpan? OnCourtFromMatchTime { get; private set; }

        public int? OnCourtFromSubId { get; private set; }
        
        public IEnumerable<PlayerOnCourtInterval> OnCourtIntervals => _onCourtIntervals;

        public Player(long id, TeamIdDto teamId, TimeSpan? startedAt, int? subId)
        {
            Id = id;
            TeamId = teamId;
            _onCourtIntervals = new List<PlayerOnCourtInterval>();
            if (startedAt.HasValue)
            {
                // A start time puts the player on court at once; without one the player stays off
                // court until a SubIn.
                SubIn(startedAt.Value, subId);
            }
        }
        
        public TimeSpan CalculatePlayingTime() =>
            OnCourtIntervals.Aggregate(TimeSpan.Zero, (total, item) => total + item.PlayingTime);

        internal void SubIn(TimeSpan matchTime, int? subId)
        {
            if (OnCourtFromMatchTime != null)
            {
                return;
            }

            OnCourtFromMatchTime = matchTime;
            OnCourtFromSubId = subId;
        }

        internal void SubOut(TimeSpan matchTime, int? subId)
        {
            if (OnCourtFromMatchTime == null)
            {
                return;
            }
            
            _onCourtIntervals.Add(new PlayerOnCourtInterval(OnCourtFromMatchTime.Value, matchTime, OnCourtFromSubId, subId));

            OnCourtFromMatchTime = null;
            OnCourtFromSubId = null;
        }

        /// <summary>
        /// Unlike SubOut, this records no ending substitution ID and leaves OnCourtFromMatchTime
        /// set.
        /// </summary>
        internal void FinalizePlayingInterval(TimeSpan matchTime)
        {
            if (OnCourtFromMatchTime != null)
            {
                _onCourtIntervals.Add(
                    new PlayerOnCourtInterval(OnCourtFromMatchTime.Value, matchTime, OnCourtFromSubId, null));
            }
        }
    }
}
