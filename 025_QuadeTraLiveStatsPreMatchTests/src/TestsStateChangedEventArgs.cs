/*
 * Event data for TestsStateChanged, pairing a fixture and a run's correlation ID with its tests.
 */
#nullable enable

using System;

namespace QuadeTra.LiveStats.PreMatchTests;

public sealed class TestsStateChangedEventArgs : EventArgs
{
    #region Construction

    public TestsStateChangedEventArgs(string fixtureId, Guid correlationId, Test[] tests)
    {
        FixtureId = fixtureId;
        CorrelationId = correlationId;
        // Stores the caller's array reference, so later changes to its elements show through here.
        Tests = tests;
    }

    #endregion

    #region Properties

    public string FixtureId { get; }

    public Guid CorrelationId { get; }

    public Test[] Tests { get; }

    #endregion
}
