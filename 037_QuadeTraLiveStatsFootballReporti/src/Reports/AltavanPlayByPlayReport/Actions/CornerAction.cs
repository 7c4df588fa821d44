/*
 * Formats a corner kick as a sentence with the taking team's short name and the action's clock
 * time in square brackets.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class CornerAction : PlayByPlayAction
{
    private readonly Team team;

    public CornerAction(Team team, TimeSpan time)
        : base(time)
    {
        this.team = team;
    }

    public override string GetFormattedMessage()
    {
        return $"Corner kick by {team.ShortName} [{FormatTime()}].";
    }
}
