/*
 * Formats a penalty that produced a goal, putting the team's short name and the taker before
 * "PENALTY KICK GOAL" and appending the first-goal marker when it applies.
 */
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class ScoredPenaltyAction : GoalAction
{
    private readonly Player taker;

    public ScoredPenaltyAction(Team team,
        Player taker,
        bool isFirst,
        Stats scoreAfterAction,
        TimeSpan time,
        string description)
        : base(team, isFirst, scoreAfterAction, time, description)
    {
        this.taker = taker;
    }

    public override string GetFormattedMessage()
    {
        var takerName = Formatter
            .FormatIfNotNull(taker, FormatFullName)
            .WithPrefixIfNotEmpty(" ");

        var firstGoal = GetFormattedFirstGoal()
            .WithPrefixIfNotEmpty(" ");

        // Example: "<short> <taker> PENALTY KICK GOAL (FIRST GOAL)."; without a taker the short
        // name is followed directly by a space and the phrase.
        return $"{Team.ShortName}{takerName} PENALTY KICK GOAL{firstGoal}.";
    }
}
