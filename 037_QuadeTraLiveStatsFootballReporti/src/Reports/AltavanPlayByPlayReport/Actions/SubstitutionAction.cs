/*
 * Formats a substitution as "<short> substitution: <in> for <out>."; both players are optional,
 * and each missing one leaves an empty slot between the fixed words.
 */
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class SubstitutionAction : PlayByPlayAction
{
    private readonly Team team;
    private readonly Player? inPlayer;
    private readonly Player? outPlayer;

    public SubstitutionAction(Team team, Player? inPlayer, Player? outPlayer, TimeSpan time)
        : base(time)
    {
        this.team = team;
        this.inPlayer = inPlayer;
        this.outPlayer = outPlayer;
    }

    public override string GetFormattedMessage()
    {
        // No prefix step is used here, because the fixed words around each name already supply the
        // spaces.
        return $"{team.ShortName} substitution: {Formatter.FormatIfNotNull(inPlayer, FormatFullName)} for " +
               $"{Formatter.FormatIfNotNull(outPlayer, FormatFullName)}.";
    }
}
