/*
 * Formats a shot attempt as the team's short name, an optional shooter, then one detail clause.
 * When a saving goalkeeper is present the clause describes the save, by the team or by the keeper,
 * and the shot outcome is not used; otherwise FormatOutcome gives BLOCKED, a wide or high zone for
 * off-target shots, or nothing.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class ShotAction : PlayByPlayAction
{
    private readonly Team team;
    private readonly Player? shooter;
    private readonly ShotOutcome? outcome;
    private readonly ShotOutcomeZone? outcomeZone;
    private readonly Player? savedGoalkeeper;
    /// <summary>
    /// Read only when savedGoalkeeper is set, and then it replaces the keeper's name with "SAVE by
    /// team".
    /// </summary>
    private readonly bool isTeamSave;

    public ShotAction(Team team,
        Player? shooter,
        ShotOutcome? outcome,
        ShotOutcomeZone? outcomeZone,
        Player? savedGoalkeeper,
        TimeSpan time,
        bool isTeamSave)
        : base(time)
    {
        this.team = team;
        this.shooter = shooter;
        this.outcome = outcome;
        this.outcomeZone = outcomeZone;
        this.savedGoalkeeper = savedGoalkeeper;
        this.isTeamSave = isTeamSave;
    }

    public override string GetFormattedMessage()
    {
        var performerString = Formatter.FormatIfNotNull(shooter, s => " " + FormatFullName(s));
        // Separators differ by branch: a save follows a comma and an outcome follows a space, e.g.
        // "Shot by <short> <shooter>, SAVE <keeper>." versus "Shot by <short> <shooter> HIGH."
        var detailString = savedGoalkeeper != null
            ? FormatSave().WithPrefixIfNotEmpty(", ")
            : FormatOutcome().WithPrefixIfNotEmpty(" ");

        return $"Shot by {team.ShortName}{performerString}{detailString}.";
    }

    private string FormatOutcome()
    {
        // Only Blocked and OffTarget give detail text; every other outcome leaves the line ending after
        // the shooter.
        if (outcome == ShotOutcome.Blocked)
        {
            return "BLOCKED";
        }

        return outcome == ShotOutcome.OffTarget ? FormatOutcomeZone() : string.Empty;
    }

    /// <summary>
    /// Out-left, out-right and out-top zones get their wording, and any other or null zone falls back to "WIDE".
    /// </summary>
    private string FormatOutcomeZone() => outcomeZone switch
    {
        ShotOutcomeZone.OutLeft => "WIDE LEFT",
        ShotOutcomeZone.OutRight => "WIDE RIGHT",
        ShotOutcomeZone.OutTop => "HIGH",
        _ => "WIDE",
    };

    private string FormatSave()
    {
        if (isTeamSave)
        {
            return "SAVE by team";
        }

        return Formatter.FormatIfNotNull(
            savedGoalkeeper,
            gk => $"SAVE {FormatFullName(savedGoalkeeper)}");
    }
}
