/*
 * Works out phase numbers for a match from a configured count of halves. A shootout is always
 * treated as having a single half.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;

[PublicAPI]
public sealed class HalvesProvider
{
    public HalvesProvider(int numberOfHalves)
    {
        NumberOfHalves = numberOfHalves;
    }

    public int NumberOfHalves { get; }

    /// <summary>
    /// Returns the middle half by integer division, raised to at least 1. With 2 halves, Regular
    /// gives half 1; a shootout gives max(1/2 = 0, 1) = 1.
    /// </summary>
    public Phase GetHalfOf(PhaseType phaseType)
        => new (Math.Max(GetMaxNumberOfHalvesOf(phaseType) / 2, 1), phaseType);

    public Phase GetLastHalfOf(PhaseType phaseType)
        => new (GetMaxNumberOfHalvesOf(phaseType), phaseType);

    private int GetMaxNumberOfHalvesOf(PhaseType phaseType)
        => phaseType == PhaseType.Shootout ? 1 : NumberOfHalves;
}
