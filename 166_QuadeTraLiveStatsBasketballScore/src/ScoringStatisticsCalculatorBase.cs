/*
 * Turns a fixture's game actions into ScoringStatistics by replaying its shots against a running
 * Score. CalculateScoringStatistics takes the shots inside the requested range and starts from the
 * score the subclass reports for the range start. After each shot it updates scoring runs, last
 * field goals, biggest leads, lead changes, ties and open lead intervals. Subclasses supply the
 * starting score and the rule for what counts as a lead change. Lead time is kept as one open
 * interval per team, closed when that lead is lost or tied and again at the range end, and tie
 * time is whatever range time remains.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;
using QuadeTra.LiveStats.Utils.Extensions;


namespace QuadeTra.LiveStats.Basketball.ScoreAggregator
{
    public abstract class ScoringStatisticsCalculatorBase
    {
        /// <summary>
        /// Shots are taken in the order of gameActions and are not sorted here. Example with
        /// TieNotAsALeadChangeCalculator: start 0-0, Team1 scores 2 at 1:00, Team2 scores 3 at
        /// 4:00, and the range ends at 10:00. Team1 then leads for 3 minutes, Team2 for 6, there is
        /// one lead change, and tie time is 10 - 3 - 6 - 0 = 1 minute.
        /// </summary>
        internal ScoringStatistics CalculateScoringStatistics(GameAction[] gameActions, MatchTimeRange timeRange, GameRulesInfoDto gameRules, GameTime latestKnownGameTime)
        {
            IEnumerable<Shot> shots = ShotsFilterer.FilterShots(gameActions, timeRange, gameRules);
            Score score = GetStartScoreForCalculations(gameActions, timeRange, gameRules);
            var scoringStatistics = new ScoringStatistics(gameRules);
            // A non-null value is the match time at which that team's current lead interval
            // opened; null means the team is not leading or its interval is already closed.
            TimeSpan? lastKnownTeam1LeadTime = null, lastKnownTeam2LeadTime = null;
            // Run tracking: the team that scored last and the points it has scored since the other
            // team last scored.
            TeamIdDto lastScoredTeamId = 0;
            int runPoints = 0;
            // The most recent team to lead before the current shot; ties never overwrite it, so a
            // team that leads, is tied and leads again is still the previous leader.
            TeamIdDto lastLeadingTeam = 0;
            // The range end closes lead intervals still open after the last shot; without a range
            // end the latest known game time is used.
            var lastKnownPeriodTime = timeRange?.To ?? latestKnownGameTime?.PeriodTime;
            // Match time at which the range begins, or zero for a whole match; it is subtracted
            // from the tie time.
            var matchStartTime = timeRange?.From != null ? timeRange.From.CalculateMatchTime(gameRules) : TimeSpan.Zero;
            // If the starting score already has a leader, that team's lead interval opens at the
            // range start rather than at its first shot.
            var startLeadingTeam = GetLeadingTeamByScore(score);
            if (startLeadingTeam == TeamIdDto.Team1)
            {
                lastKnownTeam1LeadTime = matchStartTime;
            }
            else if (startLeadingTeam == TeamIdDto.Team2)
            {
                lastKnownTeam2LeadTime = matchStartTime;
            }
            foreach (var shot in shots)
            {
                // The leader is read before the shot is applied, so lastLeadingTeam holds the
                // previous non-tie leader when the lead change is checked.
                var leadingTeam = GetLeadingTeamByScore(score);

                if (leadingTeam != 0)
                {
                    lastLeadingTeam = leadingTeam;
                }

                shot.Apply(score);
                // Zero-point shots are skipped here, so a miss by either team neither ends nor
                // extends a run. Example: Team1 scores 2 and then 3, Team2 misses, Team1 scores 2,
                // and the run is 7.
                if (shot.Points != 0)
                {
                    // A scoring shot by a team other than the last scorer restarts the run at zero
                    // before its points are added.
                    if (lastScoredTeamId != shot.TeamId)
                    {
                        lastScoredTeamId = shot.TeamId;
                        runPoints = 0;
                    }

                    runPoints += shot.Points;
                    switch (shot.TeamId)
                    {
                        case TeamIdDto.Team1:
                            scoringStatistics.Team1.LastFieldGoal = shot.Time.PeriodTime;
                            break;
                        case TeamIdDto.Team2:
                            scoringStatistics.Team2.LastFieldGoal = shot.Time.PeriodTime;
                            break;
                    }
                    scoringStatistics.TryUpdateBiggestScoringRun(lastScoredTeamId, runPoints, score, shot.Time);
                }

                var leader = GetLeadingTeamByScore(score);
                var shotMatchTime = shot.MatchTime;
                // Compares the new score with the previous non-tie leader; the subclass decides
                // whether this counts as a lead change.
                var isLeadChanged = IsLeadChanged(lastLeadingTeam, score);
                if (isLeadChanged)
                {
                    scoringStatistics.LeadChangesCount++;
                }

                if (leader == TeamIdDto.Team1)
                {
                    scoringStatistics.Team1.UpdateBiggestLead(score, shot.Time);

                    // An interval is opened only when the lead changed or none is open, for
                    // example when Team1 goes ahead again after a tie closed its interval; a lead
                    // that only grows keeps its original start. Opening it closes Team2's interval
                    // at this shot's time.
                    if (isLeadChanged || lastKnownTeam1LeadTime == null)
                    {
                        lastKnownTeam1LeadTime = shotMatchTime;

                        if (lastKnownTeam2LeadTime != null)
                        {
                            scoringStatistics.Team2.TimeWithLead += shotMatchTime - lastKnownTeam2LeadTime.Value;
                            lastKnownTeam2LeadTime = null;
                        }
                    }
                }
                else if (leader == TeamIdDto.Team2)
                {
                    scoringStatistics.Team2.UpdateBiggestLead(score, shot.Time);

                    if (isLeadChanged || lastKnownTeam2LeadTime == null)
                    {
                        lastKnownTeam2LeadTime = shotMatchTime;

                        if (lastKnownTeam1LeadTime != null)
                        {
                            scoringStatistics.Team1.TimeWithLead += shotMatchTime - lastKnownTeam1LeadTime.Value;
                            lastKnownTeam1LeadTime = null;
                        }
                    }
                }
                else
                {
                    // A tied score ends both teams' lead intervals at this shot's match time.
                    if (lastKnownTeam1LeadTime != null)
                    {
                        scoringStatistics.Team1.TimeWithLead += shotMatchTime - lastKnownTeam1LeadTime.Value;
                        lastKnownTeam1LeadTime = null;
                    }
                    if (lastKnownTeam2LeadTime != null)
                    {
                        scoringStatistics.Team2.TimeWithLead += shotMatchTime - lastKnownTeam2LeadTime.Value;
                        lastKnownTeam2LeadTime = null;
                    }
                    // Counts a tie only when a scoring shot produced it and the score is not 0-0,
                    // so a zero-point shot at an already tied score is not counted again.
                    if (shot.Points != 0 && score.Team1Score == score.Team2Score && score.Team1Score > 0)
                    {
                        scoringStatistics.TimesTiedCount++;
                    }
                }
            }

            // With neither a range end nor a known game time, the closing time is zero minutes.
            var lastPeriodTime = lastKnownPeriodTime == null
                ? 0.Minutes()
                : lastKnownPeriodTime.CalculateMatchTime(gameRules);

            // Closes any lead still open at the end time; for example, Team1 leading since 30:00
            // with an end of 40:00 adds 10 minutes.
            if (lastKnownTeam1LeadTime != null)
            {
                scoringStatistics.Team1.TimeWithLead += lastPeriodTime - lastKnownTeam1LeadTime.Value;
            }
            if (lastKnownTeam2LeadTime != null)
            {
                scoringStatistics.Team2.TimeWithLead += lastPeriodTime - lastKnownTeam2LeadTime.Value;
            }
            // Runs only after every interval is closed, because it reads the finished TimeWithLead
            // totals.
            CalculateRoundedLeadTime(scoringStatistics);

            // Tie time is the range length (end minus start) minus both teams' lead time; the
            // obsolete value uses the unrounded leads and the new value uses the rounded ones.
            scoringStatistics.TimeTied = lastPeriodTime
                                         - scoringStatistics.Team1.TimeWithLead - scoringStatistics.Team2.TimeWithLead
                                         - matchStartTime;
            scoringStatistics.TimeTiedRounded = lastPeriodTime
                                         - scoringStatistics.Team1.TimeWithLeadRounded - scoringStatistics.Team2.TimeWithLeadRounded
                                         - matchStartTime;

            return scoringStatistics;
        }

        /// <summary>
        /// Rounds each team's lead to whole seconds, with half seconds going away from zero, except
        /// that Team2 is floored when both leads are exactly x.5. Example: 10.5 s and 20.5 s become
        /// 11 s and 20 s, which totals 31 s like the unrounded sum, where rounding both up would
        /// give 32 s.
        /// </summary>
        private static void CalculateRoundedLeadTime(ScoringStatistics stats)
        {
            var team1LeadSeconds = stats.Team1.TimeWithLead.TotalSeconds;
            var team2LeadSeconds = stats.Team2.TimeWithLead.TotalSeconds;
            var team1Decimal = GetDecimalPart(team1LeadSeconds);
            var team2Decimal = GetDecimalPart(team2LeadSeconds);

            if (team1Decimal == team2Decimal && team1Decimal == 0.5)
            {
                // Edge case that needs special handling
                // half seconds always round away from zero
                // but in this instance both sides have exactly X.5 lead time
                // setting one side to round down and the other to round up
                // to enable seamless rounding to game time.
                stats.Team1.TimeWithLeadRounded = TimeSpan.FromSeconds(Math.Round(team1LeadSeconds, MidpointRounding.AwayFromZero));
                stats.Team2.TimeWithLeadRounded = TimeSpan.FromSeconds(Math.Floor(team2LeadSeconds));
                return;
            }

            stats.Team1.TimeWithLeadRounded = TimeSpan.FromSeconds(Math.Round(team1LeadSeconds, MidpointRounding.AwayFromZero));
            stats.Team2.TimeWithLeadRounded = TimeSpan.FromSeconds(Math.Round(team2LeadSeconds, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Fractional part with the sign of the input: 12.75 gives 0.75 and -1.5 gives -0.5.
        /// </summary>
        private static double GetDecimalPart(double value)
        {
            return value - Math.Truncate(value);
        }

        /// <summary>
        /// Score the replay starts from; shots before the range are not replayed, so this value has
        /// to account for them.
        /// </summary>
        internal abstract Score GetStartScoreForCalculations(GameAction[] gameActions, MatchTimeRange timeRange, GameRulesInfoDto gameRules);

        /// <summary>
        /// Team1 when it has more points, Team2 when it has fewer and Unspecified when level; for
        /// example, 50-48 gives Team1.
        /// </summary>
        internal static TeamIdDto GetLeadingTeamByScore(Score score)
        {
            var leadingTeam = score.Team1Score - score.Team2Score;

            var result = TeamIdDto.Unspecified;
            if (leadingTeam > 0)
            {
                result = TeamIdDto.Team1;
            }
            else if (leadingTeam < 0)
            {
                result = TeamIdDto.Team2;
            }

            return result;
        }

        /// <summary>
        /// leadingTeam is the last team that led before the shot and is not reset by ties; score is
        /// the score after the shot.
        /// </summary>
        protected abstract bool IsLeadChanged(TeamIdDto leadingTeam, Score score);
    }
}
