/*
 * Announces a team's starting goalkeeper by name together with the team's full name, or states
 * that the team has no goalie when the keeper is null.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class StartingGoalKeeperAction : PlayByPlayAction
{
    private readonly Team team;
    private readonly Player goalKeeper;

    public StartingGoalKeeperAction(Team team, Player goalKeeper, TimeSpan time) : base(time)
    {
        this.team = team;
        this.goalKeeper = goalKeeper;
    }

    public override string GetFormattedMessage()
    {
        // A null keeper is handled here, so it is never passed to FormatFullName.
        if (goalKeeper != null)
        {
            return $"{FormatFullName(goalKeeper)} at goalie for {team.Name}.";
        }

        return $"No goalie for {team.Name}.";
    }
}
