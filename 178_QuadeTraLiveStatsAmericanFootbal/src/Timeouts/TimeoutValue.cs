/*
 * Per-fixture timeout state: every recorded timeout keyed by id, the current period, and the
 * derived per-team counts and limit. Every change to a timeout or to the period ends with a full
 * recount, so the counts are never adjusted incrementally.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.Core;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Timeouts
{
    public class TimeoutValue: AggregatedValueBase
    {
        private readonly KeyedList<Guid, TakenTimeout> _takenTimeouts = new KeyedList<Guid, TakenTimeout>();
        /// <summary>
        /// Stays null until UpdatePeriod is called; while it is null the recount reports 0 for both
        /// teams.
        /// </summary>
        private Period _currentPeriod;

        public int TimeoutLimit { get; private set; }
        public int TeamOneUsedTimeouts { get; private set; }
        public int TeamTwoUsedTimeouts { get; private set; }

        /// <summary>
        /// Clears the timeouts and the derived values before the base reset, so replayed events
        /// rebuild the counts from nothing.
        /// </summary>
        public override void StartRebootstrapping()
        {
            _takenTimeouts.Clear();

            TeamOneUsedTimeouts = 0;
            TeamTwoUsedTimeouts = 0;
            TimeoutLimit = 0;

            base.StartRebootstrapping();
        }

        public TimeoutValue(string fixtureId)
        {
            FixtureId = fixtureId;
        }

        public void AddTimeout(Guid id, TeamId? teamId, Period period)
        {
            // Keyed by action id, so the Guid must be unique within the fixture.
            _takenTimeouts.Add(new TakenTimeout(id, teamId, period));

            RecalculateTeamTimeouts();
        }

        /// <summary>
        /// Changes only the team; the period recorded when the timeout was added is kept.
        /// </summary>
        public void UpdateTimeout(Guid id, TeamId? teamId)
        {
            _takenTimeouts[id].TeamId = teamId;

            RecalculateTeamTimeouts();
        }

        public void RemoveTimeout(Guid id)
        {
            _takenTimeouts.Remove(id);

            RecalculateTeamTimeouts();
        }

        public void UpdatePeriod(Period period, GameType? gameType, ILeagueRuleset leagueRuleset)
        {
            _currentPeriod = period;

            // Regular periods use the per-half limit, and every other period type uses the
            // overtime limit for the given game type. For example, one ruleset can give 3 per half
            // but a different number per overtime period.
            TimeoutLimit = period.Type == PeriodType.Regular
                ? leagueRuleset.Timeout.LimitPerHalf
                : leagueRuleset.Overtime.GetGameTypeOvertimeRules(gameType).TimeoutLimitPerPeriod;

            RecalculateTeamTimeouts();
        }

        /// <summary>
        /// Resets both counts, then counts the stored timeouts that fall in the current window;
        /// entries with a null or other team id are skipped.
        /// </summary>
        private void RecalculateTeamTimeouts()
        {
            TeamOneUsedTimeouts = 0;
            TeamTwoUsedTimeouts = 0;

            if (_currentPeriod == null)
            {
                return;
            }

            foreach (var takenTimeout in GetTakenTimeouts(_currentPeriod))
            {
                switch (takenTimeout.TeamId)
                {
                    case TeamId.TeamOne:
                        TeamOneUsedTimeouts++;
                        break;
                    case TeamId.TeamTwo:
                        TeamTwoUsedTimeouts++;
                        break;
                }
            }
        }

        /// <summary>
        /// For regular periods the window is the half: period 2 gives {1, 2}, and period 3, or any
        /// number other than 1 or 2, gives {3, 4}. For other types it is that one period number, so
        /// overtime 2 counts only overtime 2 timeouts. The period type must match too.
        /// </summary>
        private TakenTimeout[] GetTakenTimeouts(Period period)
        {
            int[] includePeriodNumbers = {period.Number};
            var firstHalfPeriodNumbers = new[] { 1, 2 };
            var secondHalfPeriodNumbers = new[] { 3, 4 };

            if (period.Type == PeriodType.Regular)
            {
                includePeriodNumbers = period.Number.In(firstHalfPeriodNumbers) ? firstHalfPeriodNumbers : secondHalfPeriodNumbers;
            }

            return _takenTimeouts.Where(x => x.Period.Type == period.Type && x.Period.Number.In(includePeriodNumbers)).ToArray();
        }

    }
}
