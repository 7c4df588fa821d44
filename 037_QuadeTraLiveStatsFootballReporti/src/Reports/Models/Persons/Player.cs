/*
 * A Person with a shirt number, position, lineup, discipline and substitution state, plus season
 * statistics.
 */
using System.Diagnostics;
using System;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Formations;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

/// <summary>
/// The debugger shows a player as the full name followed by "#" and the number.
/// </summary>
[DebuggerDisplay("{FullName} #{Number}")]
public sealed class Player : Person
{
    /// <summary>
    /// Kept as text; BookingEvent prints it after "#".
    /// </summary>
    public string Number { get; init; }
    public bool IsCaptain { get; set; }
    public PlayingPosition PlayingPosition { get; init; } = null!;
    public bool IsStarter { get; init; }
    public bool IsSuspended { get; set; }
    public bool MissesNextMatchIfBooked { get; set; }
    public bool PlayedInPenaltyShootout { get; set; }
    public Statistics? CompetitionStatistics { get; init; }
    public TimeSpan? SubInTime { get; set; }
    public TimeSpan? SubOutTime { get; set; }
    /// <summary>
    /// Reads PlayingPosition, so a Player built without one throws here.
    /// </summary>
    public bool IsGoalkeeper => PlayingPosition.Role == PlayingRole.GoalKeeper;
}
