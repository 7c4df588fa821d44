/*
 * Tracks one player's time on court as closed intervals plus at most one open stint. SubIn opens a
 * stint by storing its start time and substitution id. SubOut closes the stint into an interval
 * and clears the start. FinalizePlayingInterval closes the open stint at a final time.
 * CalculatePlayingTime sums only the closed intervals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model
{
    public class Player
    {
        private readonly List<PlayerOnCourtInterval> onCourtIntervals;

        public int Id { get; }

        public TeamIdDto TeamId { get; private set; }

        public TimeSpan? OnCourtFromMatchTime { get; private set; }

        public int? OnCourtFromSubId { get; private set; }

        public IEnumerable<PlayerOnCourtInterval> OnCourtIntervals => onCourtIntervals;

        /// <summary>
        /// A non-null startedAt opens a stint immediately; null leaves the player off court.
        /// </summary>
        public Player(int id, TeamIdDto teamId, TimeSpan? startedAt, int? subId = null)
        {
            Id = id;
            TeamId = teamId;
            onCourtIntervals = new List<PlayerOnCourtInterval>();

            if (startedAt.HasValue)
            {
                SubIn(startedAt.Value, subId);
            }
        }

        public TimeSpan CalculatePlayingTime()
        {
            return OnCourtIntervals
                .Aggregate(TimeSpan.Zero, (total, item) => total + item.PlayingTime);
        }

        /// <summary>
        /// A second SubIn while a stint is open is ignored, so the earliest start is kept.
        /// </summary>
        internal void SubIn(TimeSpan matchTime, int? subId)
        {
            if (OnCourtFromMatchTime.HasValue)
            {
                return;
            }

            OnCourtFromMatchTime = matchTime;
            OnCourtFromSubId = subId;
        }

        /// <summary>
        /// Ignored when no stint is open. Example: in at 5:00 and out at 9:30 gives an interval
        /// from 5:00 to 9:30 and clears the start.
        /// </summary>
        internal void SubOut(TimeSpan matchTime, int? subId)
        {
            if (!OnCourtFromMatchTime.HasValue)
            {
                return;
            }

            onCourtIntervals.Add(new PlayerOnCourtInterval(OnCourtFromMatchTime.Value, matchTime, OnCourtFromSubId, subId));
            OnCourtFromMatchTime = default;
            OnCourtFromSubId = default;
        }

        /// <summary>
        /// Records the open stint with no ending substitution id, but leaves the start set.
        /// </summary>
        internal void FinalizePlayingInterval(TimeSpan matchTime)
        {
            if (OnCourtFromMatchTime.HasValue)
            {
                onCourtIntervals.Add(new PlayerOnCourtInterval(OnCourtFromMatchTime.Value, matchTime, OnCourtFromSubId, null));
            }
        }
    }
}
