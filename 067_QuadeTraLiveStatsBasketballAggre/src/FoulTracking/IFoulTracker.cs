/*
 * Contract for a foul tracker that also answers ejection queries. It takes the period and gender
 * through setters, and exposes a FoulsUpdated event, a full recalculation over all fouls and a
 * direct calculation that returns a model.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using GenderDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.GenderDto;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public interface IFoulTracker : IPlayerEjectionCalculator
{
    event EventHandler<FoulsUpdatedEventArgs> FoulsUpdated;

    void SetPeriod(Period period);

    void SetGender(GenderDto gender);

    void RecalculateFouls(string fixtureId, Foul[] allFouls);

    public CalculatedFoulsModel CalculateFouls(string fixtureId, Foul[] fouls);
}
