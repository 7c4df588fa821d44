using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Aggregators
{
    /// <summary>
    /// Event arguments for post notifications from match messages
    /// </summary>
    public class MatchEventArgs : EventArgs
    {
        /// <summary>
        /// Identifies the match that the notification belongs to.
        /// </summary>
        public MatchEventArgs(string fixtureId)
        {
            FixtureId = fixtureId;
        }

        public string FixtureId { get; }
    }
}
