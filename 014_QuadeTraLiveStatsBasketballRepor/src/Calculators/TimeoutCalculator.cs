/*
 * Places each team timeout into the first-half, second-half or overtime box list of the
 * scoresheet, then pads, trims and crosses out those lists as periods end. UpdateScoresheetModel
 * routes a timeout by period to AssignTimeout, which may first add completed placeholder boxes for
 * the last-two-minutes rule or for earlier overtimes before it appends the taken box.
 * CrossOutCompletedPeriods runs the same placeholder checks from game state, then cuts or fills
 * every list to its configured count, completing the filler boxes only for halves that are over.
 * Placeholders are added before padding, so they count toward the configured length.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.Timeouts;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Timeouts;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using System.Drawing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Calculators;

public static class TimeoutCalculator
{
    public static void UpdateScoresheetModel(TimeOutModel timeout, ScoresheetModel model, IGameRuleset rules)
    {
        // Periods one and two share the first-half list, and three and four share the second-half
        // list; only the second half passes the last-two-minutes flag.
        if (timeout.InGameTime.IsPeriodNumber(1) || timeout.InGameTime.IsPeriodNumber(2))
        {
            AssignTimeout(timeout, model, model.HomeTeam.TimeoutsInfo.FirstHalf, model.AwayTeam.TimeoutsInfo.FirstHalf, rules);
        }

        if (timeout.InGameTime.IsPeriodNumber(3) || timeout.InGameTime.IsPeriodNumber(4))
        {
            AssignTimeout(timeout, model, model.HomeTeam.TimeoutsInfo.SecondHalf, model.AwayTeam.TimeoutsInfo.SecondHalf, rules, true);
        }

        if (timeout.InGameTime.Period.IsOvertime)
        {
            AssignTimeout(timeout, model, model.HomeTeam.TimeoutsInfo.Overtimes, model.AwayTeam.TimeoutsInfo.Overtimes, rules);
        }
    }

    private static void AssignTimeout(
        TimeOutModel timeout,
        ScoresheetModel model,
        List<TimeoutBox> homeTeamTimeouts,
        List<TimeoutBox> awayTeamTimeouts,
        IGameRuleset rules,
        bool shouldEliminateTimeoutInLastTwoMinutes = false)
    {
        // In case the rule exists and the game has reached the point where the last two minutes have become relevant
        void HandleLastTwoMinutesCrossOutBox(List<TimeoutBox> timeoutBoxes)
        {
            // Only a team with no second-half box yet gets the completed box, so a team that
            // already took a timeout keeps its boxes as they are.
            if (timeoutBoxes.Count == 0)
            {
                timeoutBoxes.Add(CreateEmptyBox(rules.Report.Configuration.Scoresheet.ReportInk.FourthPeriodInk, true));
            }
        }

        // The code automatically crosses out the first box of the last half if the timeout was not taken until the last two minutes of the game
        if (timeout.InGameTime.IsPeriodNumber(4) &&
            timeout.InGameTime.PeriodTime.Time < TimeSpan.FromMinutes(2) &&
            shouldEliminateTimeoutInLastTwoMinutes &&
            rules.Timeout.EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes.Value)
        {
            // Both teams are checked on any qualifying timeout, not only the team taking it.
            HandleLastTwoMinutesCrossOutBox(homeTeamTimeouts);
            HandleLastTwoMinutesCrossOutBox(awayTeamTimeouts);
        }

        // If a timeout is taken in overtime, ensure there is a box available in each prior overtime period
        if (timeout.InGameTime.Period.IsOvertime)
        {
            // The timeout's own period is passed with isPeriodEnded false, so boxes are added only
            // for overtimes before it; for a period Number of 3 and an empty list, two completed
            // boxes are added.
            var lastEndedPeriod = timeout.InGameTime.Period;
            EnsureTimeoutBoxPerOvertimePeriod(model.HomeTeam.TimeoutsInfo.Overtimes, lastEndedPeriod, false, rules.Report.Configuration.Scoresheet);
            EnsureTimeoutBoxPerOvertimePeriod(model.AwayTeam.TimeoutsInfo.Overtimes, lastEndedPeriod, false, rules.Report.Configuration.Scoresheet);
        }

        // A team id that is neither home nor away adds no box, though placeholder boxes from the
        // steps above may already be in place.
        if (timeout.TeamId.IsHome(model))
        {
            homeTeamTimeouts.Add(CreateBox(timeout, rules));
        }
        else if (timeout.TeamId.IsAway(model))
        {
            awayTeamTimeouts.Add(CreateBox(timeout, rules));
        }
    }

    private static TimeoutBox CreateBox(TimeOutModel timeout, IGameRuleset rules)
    {
        // The box records the minute from TakenAtTime and a foreground colour chosen by the
        // timeout's period.
        var takenAt = timeout.InGameTime.PeriodTime.TakenAtTime(rules);
        return new TimeoutBox
        {
            ForegroundColor = timeout.InGameTime.Period.GetForegroundColor(rules.Report.Configuration.Scoresheet),
            TakenAtGameMinute = takenAt
        };
    }

    /// <summary>
    /// Builds a placeholder with no taken minute; when completed is true it is also marked
    /// complete.
    /// </summary>
    private static TimeoutBox CreateEmptyBox(Color crossOutColor, bool completed)
    {
        var box = new TimeoutBox { CrossStrokeColor = crossOutColor };
        if (completed)
        {
            box.Complete();
        }

        return box;
    }

    public static void CrossOutCompletedPeriods(
        ScoresheetModel model,
        TimeSpan? lastGameActionTime,
        ScoresheetConfiguration configuration,
        TimeoutRules timeoutRules,
        GameValue gameValue)
    {
        // Trims the list to requiredLength, then pads it with empty boxes in the given ink; with a
        // count of 2 and one timeout taken, one box is added, completed only if the half is over.
        void CompleteHalf(List<TimeoutBox> timeouts, int requiredLength, bool completed, Color crossOutInk)
        {
            if (timeouts.Count > requiredLength)
            {
                timeouts.RemoveRange(requiredLength, timeouts.Count - requiredLength);
            }

            for (var i = timeouts.Count; i < requiredLength; i++)
            {
                timeouts.Add(CreateEmptyBox(crossOutInk, completed));
            }
        }

        // These run before CompleteHalf so the boxes they add are counted by the padding and not
        // added twice.
        EnsureLastTwoMinutesTimeoutTaken(model.HomeTeam.TimeoutsInfo.SecondHalf, lastGameActionTime, configuration, timeoutRules, gameValue);
        EnsureLastTwoMinutesTimeoutTaken(model.AwayTeam.TimeoutsInfo.SecondHalf, lastGameActionTime, configuration, timeoutRules, gameValue);

        // isPeriodEnded is true here, so the count includes the last ended overtime itself.
        EnsureTimeoutBoxPerOvertimePeriod(model.HomeTeam.TimeoutsInfo.Overtimes, gameValue.GameState.LastEndedPeriod, true, configuration);
        EnsureTimeoutBoxPerOvertimePeriod(model.AwayTeam.TimeoutsInfo.Overtimes, gameValue.GameState.LastEndedPeriod, true, configuration);

        // Halves are judged by LastConfirmedPeriod, unlike team fouls, which use LastEndedPeriod;
        // overtime boxes are completed only when the match is finished.
        var firstHalfCompleted = gameValue.GameState.MatchInfo.IsFinished || gameValue.GameState.LastConfirmedPeriod?.IsExactOrAfter(Period.Regular(2)) == true;
        var secondHalfCompleted = gameValue.GameState.MatchInfo.IsFinished || gameValue.GameState.LastConfirmedPeriod?.IsExactOrAfter(Period.Regular(4)) == true;
        var overtimeCompleted = gameValue.GameState.MatchInfo.IsFinished;
        CompleteHalf(model.HomeTeam.TimeoutsInfo.FirstHalf, configuration.Timeouts.FirstHalfTimeoutsCount, firstHalfCompleted, configuration.ReportInk.SecondPeriodInk);
        CompleteHalf(model.AwayTeam.TimeoutsInfo.FirstHalf, configuration.Timeouts.FirstHalfTimeoutsCount, firstHalfCompleted, configuration.ReportInk.SecondPeriodInk);

        CompleteHalf(model.HomeTeam.TimeoutsInfo.SecondHalf, configuration.Timeouts.SecondHalfTimeoutsCount, secondHalfCompleted, configuration.ReportInk.FourthPeriodInk);
        CompleteHalf(model.AwayTeam.TimeoutsInfo.SecondHalf, configuration.Timeouts.SecondHalfTimeoutsCount, secondHalfCompleted, configuration.ReportInk.FourthPeriodInk);

        // Overtime boxes beyond OvertimesTimeoutsCount, placeholders included, are removed by the
        // trim.
        CompleteHalf(model.HomeTeam.TimeoutsInfo.Overtimes, configuration.Timeouts.OvertimesTimeoutsCount, overtimeCompleted, configuration.ReportInk.OvertimePeriodsInk);
        CompleteHalf(model.AwayTeam.TimeoutsInfo.Overtimes, configuration.Timeouts.OvertimesTimeoutsCount, overtimeCompleted, configuration.ReportInk.OvertimePeriodsInk);
    }

    private static void EnsureTimeoutBoxPerOvertimePeriod(List<TimeoutBox> timeoutsInfoOvertimes, Period? period, bool isPeriodEnded, ScoresheetConfiguration configuration)
    {
        // A null period or a regular period leaves the list as it is.
        if (period?.IsOvertime != true)
        {
            return;
        }

        // Only missing boxes are appended, so an existing box for an overtime is never replaced;
        // these use fourth-period ink, not the overtime ink used by CompleteHalf.
        var count = isPeriodEnded ? period.Number : period.Number - 1;
        if (count > timeoutsInfoOvertimes.Count)
        {
            for (var i = timeoutsInfoOvertimes.Count; i < count; i++)
            {
                timeoutsInfoOvertimes.Add(CreateEmptyBox(configuration.ReportInk.FourthPeriodInk, true));
            }
        }
    }

    private static void EnsureLastTwoMinutesTimeoutTaken(
        List<TimeoutBox> timeouts,
        TimeSpan? lastGameActionTime,
        ScoresheetConfiguration scoresheetConfiguration,
        TimeoutRules timeoutRules,
        GameValue gameValue)
    {
        // A null lastGameActionTime makes the lifted < comparison false, so then only a finished
        // match adds the box, and only when the team has no second-half box yet.
        if (timeoutRules.EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes.Value &&
            gameValue.GameState.LastStartedPeriod?.Period.IsNumber(4) == true &&
            (lastGameActionTime < TimeSpan.FromMinutes(2) || gameValue.GameState.MatchInfo.IsFinished) &&
            timeouts.Count == 0)
        {
            timeouts.Add(CreateEmptyBox(scoresheetConfiguration.ReportInk.FourthPeriodInk, true));
        }
    }
}
