/*
 * Carries the outcome of a timeout recount: each team's used timeouts, the limit in force, and the
 * fixture and correlation ids.
 */
using System;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Timeouts
{
    public class TimeoutsChangedEventArgs : EventArgs
    {
        public int TeamOneUsedTimeouts { get; }
        public int TeamTwoUsedTimeouts { get; }
        public int TimeoutLimit { get; }
        public string FixtureId { get; }
        public Guid CorrelationId { get; }

        /// <summary>
        /// The parameter order differs from the property order: the ids come first, then the team
        /// one count, the team two count and the limit.
        /// </summary>
        public TimeoutsChangedEventArgs(string fixtureId, Guid correlationId, int teamOneUsedTimeouts, int teamTwoUsedTimeouts, int timeoutLimit)
        {
            TeamOneUsedTimeouts = teamOneUsedTimeouts;
            TeamTwoUsedTimeouts = teamTwoUsedTimeouts;
            TimeoutLimit = timeoutLimit;
            FixtureId = fixtureId;
            CorrelationId = correlationId;
        }
    }
}
