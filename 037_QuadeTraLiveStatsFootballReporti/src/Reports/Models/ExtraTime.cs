/*
 * Records the stoppage time added to one phase and turns that phase into a display name.
 */
using System;
using System.ComponentModel;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models;

public sealed class ExtraTime
{
    public ExtraTime(Phase phase, TimeSpan timeAdded)
    {
        Phase = phase;
        TimeAdded = timeAdded;
    }

    public Phase Phase { get; }
    public TimeSpan TimeAdded { get; }
    public string PhaseName => GetFormattedPhase();
    /// <summary>
    /// Truncates toward zero, so 2 minutes 45 seconds gives 2.
    /// </summary>
    public int MinutesAdded => (int)TimeAdded.TotalMinutes;

    #region FormatingHelpers

    /// <summary>
    /// A Regular phase numbered 2 becomes "2 Half". Any type other than Regular or ExtraTime
    /// throws, so reading PhaseName fails for such phases.
    /// </summary>
    private string GetFormattedPhase()
        => Phase.Type switch
        {
            PhaseType.Regular => $"{Phase.Number} Half",
            PhaseType.ExtraTime => $"{Phase.Number} Extra Time",
            _ => throw new InvalidEnumArgumentException(nameof(Phase.Type), (int)Phase.Type, typeof(PhaseType))
        };

    #endregion
}
