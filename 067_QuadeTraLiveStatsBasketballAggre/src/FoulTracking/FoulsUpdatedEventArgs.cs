/*
 * Event data that pairs a fixture id with its calculated fouls, so subscribers know which
 * fixture's fouls changed.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed class FoulsUpdatedEventArgs : EventArgs
{
    public string FixtureId { get; }

    public CalculatedFoulsModel CalculatedFoulsModel { get; }

    public FoulsUpdatedEventArgs(string fixtureId, CalculatedFoulsModel calculatedFoulsModel)
    {
        FixtureId = fixtureId;
        CalculatedFoulsModel = calculatedFoulsModel;
    }
}
