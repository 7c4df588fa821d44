/*
 * Formats a goal from open play, assembling the team's short name, the scorer, the first-goal
 * marker, up to two assists and the scorer's season goal count into one sentence. Each optional
 * part carries its own leading separator, so absent parts vanish from the line.
 */
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class RegularGoalAction : GoalAction
{
    private readonly Player assistPlayer;
    private readonly Player secondAssistPlayer;

    /// <summary>
    /// Null when the season tally is unknown, and then no season clause is printed.
    /// </summary>
    private readonly int? goalsScoredPerSeason;

    public RegularGoalAction(Team team,
        Player scorer,
        int? goalsScoredPerSeason,
        Player assistPlayer,
        Player secondAssistPlayer,
        bool isFirst,
        Stats scoreAfterAction,
        TimeSpan time,
        string description)
        : base(team, isFirst, scoreAfterAction, time, description)
    {
        Scorer = scorer;
        this.goalsScoredPerSeason = goalsScoredPerSeason;
        this.assistPlayer = assistPlayer;
        this.secondAssistPlayer = secondAssistPlayer;
    }

    public Player Scorer { get; }

    public override string GetFormattedMessage()
    {
        var playerName = Formatter.FormatIfNotNull(Scorer, s => " " + FormatFullName(s));
        var assistText = Formatter.FormatIfNotNull(assistPlayer, s => ", Assist by " + FormatFullName(s));
        // The second assist is printed whenever it is set and follows the first assist text after
        // a bare comma.
        var secondAssistText = Formatter.FormatIfNotNull(secondAssistPlayer, s => ", " + FormatFullName(s));
        var firstGoal = GetFormattedFirstGoal().WithPrefixIfNotEmpty(" ");

        var goalsScoredPerSeasonString = Formatter.FormatIfNotNull<int>(goalsScoredPerSeason, g => $", goal number {g} for season");

        // Example with every part set and 3 season goals: "GOAL by <short> <scorer> (FIRST GOAL),
        // Assist by <a1>, <a2>, goal number 3 for season."
        return $"GOAL by {Team.ShortName}{playerName}{firstGoal}{assistText}{secondAssistText}{goalsScoredPerSeasonString}.";
    }
}
