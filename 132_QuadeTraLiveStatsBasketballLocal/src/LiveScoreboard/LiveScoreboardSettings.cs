/*
 * Holds one fixture's scoreboard choice, with an IP address and bot number for connecting.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.LiveScoreboard
{
    public class LiveScoreboardSettings
    {
        public string FixtureId { get; set; }

        /// <summary>
        /// Nullable fields let a fixture have no scoreboard type or bot number set.
        /// </summary>
        public ScoreboardType? Type { get; set; }

        public string IpAddress { get; set; }

        public int? BotNumber { get; set; }
    }
}
