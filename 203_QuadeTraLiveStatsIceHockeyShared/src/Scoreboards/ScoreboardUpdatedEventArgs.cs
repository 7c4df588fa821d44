/*
 * Carries one ScoreboardUpdated notification. It holds the fixture id, the correlation id of the
 * event or action change that caused it, and the scoreboard snapshot built right after that
 * change.
 */
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards
{
    public class ScoreboardUpdatedEventArgs : EventArgs
    {
        public string FixtureId { get; }
        
        /// <summary>
        /// Commandline command Correlation ID
        /// </summary>
        public Guid CorrelationId { get; }

        /// <summary>
        /// The current scoreboard
        /// </summary>
        public Scoreboard Scoreboard { get; }

        /// <summary>
        /// The values are stored as given, with no checks.
        /// </summary>
        public ScoreboardUpdatedEventArgs(string fixtureId, Guid correlationId, Scoreboard scoreboard)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            Scoreboard = scoreboard;
        }
    }
}
