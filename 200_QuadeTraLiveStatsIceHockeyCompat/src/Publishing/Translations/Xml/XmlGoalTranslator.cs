/*
 * Builds the score list of the XML feed from aggregated goals and from penalty shots that ended in
 * a goal. Each source is projected to an XmlGoal, and the two lists are merged and sorted by
 * action order. Each entry is then numbered in that order. Penalty-shot entries carry only the
 * shooter, with no assists and no players on ice. Names, times, sides and goal types go through
 * the shared translators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Goals;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Translators;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class XmlGoalTranslator
    {
        /// <summary>
        /// Returns an empty array when neither input yields a scoring entry.
        /// </summary>
        public static XmlGoal[] Translate(IEnumerable<AggregatedGoal> goals, IEnumerable<AggregatedPenaltyShot> penaltyShotValue)
        {
            // Each goal becomes one XmlGoal, and the projection is lazy: it runs only when the
            // final ToArray enumerates it. When GameClock is under one minute the time uses the
            // tenths format and passes true to ToReportTime; otherwise it uses whole seconds and
            // false. Goal types are comma-joined in report form, or null when there is no type
            // info. A missing assistant gives a null name and a count of 0. Ordering on-ice
            // players by the Goalie flag puts skaters (false) before the goalie (true) and keeps
            // skaters in input order, so skaters 8 and 19 with goalie 30 listed first give
            // "8,19,30".
            var xmlGoals = goals.Select(goal =>
                new XmlGoal
                {
                    ScoringTeamHomeAway = TeamAdvantageTranslator.Translate(goal.TeamAdvantage),
                    TeamShortCode = goal.TeamCode,
                    Time = goal.GameClock < TimeSpan.FromMinutes(1) ? TimeSpanTranslator.ToGameClockWithMillisecondsString(goal.GameClockElapsed.ToReportTime(goal.GameClock < TimeSpan.FromMinutes(1))) : TimeSpanTranslator.ToGameClockString(goal.GameClockElapsed.ToReportTime(false)),
                    Type = goal.GoalTypeInfo != null ? string.Join(",", goal.GoalTypeInfo.GoalTypes.Select(x => x.AsReportString())) : null,
                    PeriodSequenceNumber = goal.PeriodSequenceNumber,
                    ScorerFullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(goal.ScoringPlayer.FirstName, goal.ScoringPlayer.LastName),
                    SeasonGoalsCount = goal.ScoringPlayer.TotalGoals,
                    FirstAssistingPlayerFullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(goal.FirstAssistPlayer?.FirstName, goal.FirstAssistPlayer?.LastName),
                    FirstAssistingPlayerSeasonAssistsCount = goal.FirstAssistPlayer?.TotalAssists ?? 0,
                    SecondAssistingPlayerFullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(goal.SecondAssistPlayer?.FirstName, goal.SecondAssistPlayer?.LastName),
                    SecondAssistingPlayerSeasonAssistsCount = goal.SecondAssistPlayer?.TotalAssists ?? 0,
                    HomeTeamPlayersOnIceCount = goal.HomePlayersOnIce.Length,
                    AwayTeamPlayersOnIceCount = goal.AwayPlayersOnIce.Length,
                    HomeTeamPlayersOnIceJerseyNumbers = string.Join(",", goal.HomePlayersOnIce.OrderBy(x => x.Position == PlayerPosition.Goalie).Select(y => y.JerseyNumber)),
                    AwayTeamPlayersOnIceJerseyNumbers = string.Join(",", goal.AwayPlayersOnIce.OrderBy(x => x.Position == PlayerPosition.Goalie).Select(y => y.JerseyNumber)),
                    ActionOrderNumber = goal.ActionOrderNumber
                }
            );

            // Only penalty shots with a Goal outcome become scores, so misses, saves and null
            // outcomes are dropped. They follow the same time and goal-type rules as regular goals
            // and report the shooter as scorer. They have no assists or on-ice players.
            var xmlPenaltyShot = penaltyShotValue.Where(x => x.Outcome == PenaltyShotOutcome.Goal).Select(penaltyShot =>
                new XmlGoal
                {
                    ScoringTeamHomeAway = TeamAdvantageTranslator.Translate(penaltyShot.TeamAdvantage),
                    TeamShortCode = penaltyShot.TeamCode,
                    Time = penaltyShot.GameClock < TimeSpan.FromMinutes(1) ? TimeSpanTranslator.ToGameClockWithMillisecondsString(penaltyShot.GameClockElapsed.ToReportTime(penaltyShot.GameClock < TimeSpan.FromMinutes(1))) : TimeSpanTranslator.ToGameClockString(penaltyShot.GameClockElapsed.ToReportTime(false)),
                    Type = penaltyShot.GoalTypeInfo != null ? string.Join(",", penaltyShot.GoalTypeInfo.GoalTypes.Select(x => x.AsReportString())) : null,
                    PeriodSequenceNumber = penaltyShot.PeriodSequenceNumber,
                    ScorerFullName = PersonNameTranslator.FullNameStartingSurnameWithSeparator(penaltyShot.ShootingPlayerFirstName, penaltyShot.ShootingPlayerLastName),
                    SeasonGoalsCount = penaltyShot.ShootingPlayerTotalGoals,
                    AwayTeamPlayersOnIceCount = 0,
                    AwayTeamPlayersOnIceJerseyNumbers = null,
                    HomeTeamPlayersOnIceCount = 0,
                    HomeTeamPlayersOnIceJerseyNumbers = null,
                    FirstAssistingPlayerFullName = null,
                    FirstAssistingPlayerSeasonAssistsCount = 0,
                    SecondAssistingPlayerFullName = null,
                    SecondAssistingPlayerSeasonAssistsCount = 0,
                    ActionOrderNumber = penaltyShot.ActionOrderNumber
                }
            );

            // OrderBy is stable, so when action order numbers tie, regular goals stay ahead of
            // penalty shots.
            return xmlGoals
                .Concat(xmlPenaltyShot)
                .OrderBy(x => x.ActionOrderNumber)
                .Select((x, i) =>
                {
                    // SequenceNumber starts at 1 in sorted order and is written onto the XmlGoal
                    // objects themselves: a goal at action 40 and a penalty shot at action 25 get
                    // 2 and 1.
                    x.SequenceNumber = i + 1;
                    return x;
                })
                .ToArray();
        }
    }
}
