/*
 * Event data pairing a fixture id with its scoreboard view model, both fixed at construction and
 * read-only after.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard
{
    public class ScoreboardUpdatedEventArgs : EventArgs
    {
        public string FixtureId { get; }

        public ScoreboardViewModel Scoreboard { get; }

        public ScoreboardUpdatedEventArgs(string fixtureId, ScoreboardViewModel scoreboard)
        {
            FixtureId = fixtureId;
            this.Scoreboard = scoreboard;
        }
    }
}
