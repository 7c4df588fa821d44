/*
 * Carries one changed game action together with its fixture id, correlation id and actual UTC
 * time; every value is set once in the constructor and exposed read-only.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    [Internal]
    public class ActionLogChangedEventArgs
    {
        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public DateTime TimeActualUtc { get; }

        public GameAction GameAction { get; }
        /// <summary>
        /// Arguments are stored as given, without null or empty checks.
        /// </summary>
        public ActionLogChangedEventArgs(string fixtureId, Guid correlationId, DateTime timeActualUtc, GameAction gameAction)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
            GameAction = gameAction;
        }
    }
}
