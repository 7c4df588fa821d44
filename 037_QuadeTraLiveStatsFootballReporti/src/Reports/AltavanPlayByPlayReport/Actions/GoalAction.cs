/*
 * Shared base for goal lines: it stores the scoring team, the score after the goal and a free-text
 * comment exposed for IScoreChangingAction consumers, and gives subclasses the first-goal marker,
 * while each subclass writes its own sentence.
 */
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public abstract class GoalAction : PlayByPlayAction, IScoreChangingAction
{
    protected readonly Team Team;
    private readonly bool isFirst;

    protected GoalAction(Team team,
        bool isFirst,
        Stats scoreAfterAction,
        TimeSpan time,
        string description)
        : base(time)
    {
        Team = team;
        this.isFirst = isFirst;
        ScoreAfterAction = scoreAfterAction;
        Comment = description;
    }

    public string? Comment { get; }

    public Stats ScoreAfterAction { get; }

    /// <summary>
    /// Returns the marker only when the flag was set, otherwise empty, so subclasses can attach it
    /// with a prefix step.
    /// </summary>
    protected string GetFormattedFirstGoal()
    {
        if (!isFirst)
        {
            return string.Empty;
        }

        return "(FIRST GOAL)";
    }
}
