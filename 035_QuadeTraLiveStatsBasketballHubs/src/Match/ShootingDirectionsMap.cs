/*
 * Keeps the latest shooting directions for each period, keyed by Period.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

public class ShootingDirectionsMap
{
    private readonly Dictionary<Period, PeriodShootingDirections> _map;

    public ShootingDirectionsMap()
    {
        _map = new Dictionary<Period, PeriodShootingDirections>();
    }

    public void AddOrUpdatePeriodValues(Period period, LocationDto team1ShootingDirection, LocationDto team2ShootingDirection)
    {
        // Indexer assignment overwrites any earlier entry for the same period, so repeated calls
        // never duplicate it.
        _map[period] = new PeriodShootingDirections(period, team1ShootingDirection, team2ShootingDirection);
    }

    public PeriodShootingDirections[] GetPeriodShootingDirections()
    {
        // Returns a new array on each call, in dictionary enumeration order rather than sorted by
        // period.
        return _map.Values.ToArray();
    }
}
