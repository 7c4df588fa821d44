/*
 * Formats an own goal as a sentence with the team's short name and, for the first goal, the
 * first-goal marker; the score and comment live in GoalAction.
 */
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class OwnGoalAction : GoalAction
{
    public OwnGoalAction(Team team,
        bool isFirst,
        Stats scoreAfterAction,
        TimeSpan time,
        string description)
        : base(team, isFirst, scoreAfterAction, time, description)
    {
    }

    public override string GetFormattedMessage()
    {
        // Example: a first goal gives "GOAL by <short> OWN GOAL (FIRST GOAL).", otherwise the
        // marker and its space drop out.
        var firstGoal = GetFormattedFirstGoal()
            .WithPrefixIfNotEmpty(" ");
        return $"GOAL by {Team.ShortName} OWN GOAL{firstGoal}.";
    }
}
