/*
 * Event data holding one fixture identifier, set once at construction and read-only afterward.
 */
using System;

namespace QuadeTra.LiveStats.RemoteStorage.Services
{
    public class MatchStateEventArgs : EventArgs
    {
        public string FixtureId { get; }

        public MatchStateEventArgs(string fixtureId)
        {
            // Stored as given, with no null or empty check.
            FixtureId = fixtureId;
        }
    }
}
