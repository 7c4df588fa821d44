/*
 * Lists a team's starting players for a period as numbered names joined with commas after the
 * team's short name.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using System;
using System.Linq;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class PeriodStartersAction : PlayByPlayAction
{
    private readonly Player[] starters;
    private readonly Team team;

    public PeriodStartersAction(Team team, Player[] starters, TimeSpan time) : base(time)
    {
        this.starters = starters;
        this.team = team;
    }

    public override string GetFormattedMessage()
    {
        return $"For {team.ShortName}: {FormatStarters()}.";
    }

    public string FormatStarters()
    {
        // Aggregate without a seed throws InvalidOperationException on an empty array, so at least
        // one starter is required; three starters give "#1 <a>, #2 <b>, #3 <c>".
        return starters.Select(FormatFullNameWithNumber)
            .Aggregate((total, p) => $"{total}, {p}");
    }
}
