/*
 * Carries a fixture id and its pre-match test results to event handlers; both are fixed at
 * construction.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests
{
    public class PreMatchTestsStatusUpdatedEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public Test[] Tests { get; }

        public PreMatchTestsStatusUpdatedEventArgs(string fixtureId, Test[] tests)
        {
            FixtureId = fixtureId;
            Tests = tests;
        }
    }
}
