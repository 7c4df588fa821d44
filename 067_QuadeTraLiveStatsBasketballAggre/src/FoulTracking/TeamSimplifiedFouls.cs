/*
 * Result for one team, holding simplified fouls keyed by player id and by credited team-member id.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed record TeamSimplifiedFouls
{
    public required Dictionary<long, SimplifiedFoul[]> PlayerFouls { get; init; }
    public required Dictionary<long, SimplifiedFoul[]> CoachFouls { get; init; }
}
