/*
 * Event payload carrying a fixture id and its scoreboard view model, both fixed when the event
 * args are constructed.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    public class ScoreboardUpdatedEventArgs : EventArgs
    {
        public ScoreboardUpdatedEventArgs(string fixtureId, ScoreboardViewModel scoreboard)
        {
            FixtureId = fixtureId;
            Scoreboard = scoreboard;
        }

        public string FixtureId { get; }

        public ScoreboardViewModel Scoreboard { get; }
    }
}
