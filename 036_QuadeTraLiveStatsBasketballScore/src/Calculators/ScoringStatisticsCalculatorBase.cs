using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;

/// <summary>
/// Base class for score calculator.
/// </summary>
public abstract class ScoringStatisticsCalculatorBase
{
    /// <summary>
    /// Calculates scoring statistics based on the game actions.
    /// </summary>
    internal ScoringStatistics CalculateScoringStatistics(GameAction[] gameActions, MatchTimeRange timeRange, GameRulesInfoDto gameRules, PeriodTime latestKnownGameTime)
    {
        // Shots are only those inside the range; the start score comes from the derived class so
        // that a range can begin from the score already reached.
        System.Collections.Generic.IEnumerable<Shot> shots = ShotsFilterer.FilterShots(gameActions, timeRange, gameRules);

        Score score = GetStartScoreForCalculations(gameActions, timeRange, gameRules);

        ScoringStatistics stats = new(gameRules);

        // Start matchtime of the period in which both score and leading team are changed
        TimeSpan? startOfTeam1Lead = null;
        TimeSpan? startOfTeam2Lead = null;

        // Despite the name, this tracks the team of the current scoring run, not the leader.
        TeamIdDto previousLeaderTeamId = TeamIdDto.Unspecified;
        var currentScoreRunSequenceCount = 0;

        //the last team who was leading
        var previousTeamLeaderTeamId = TeamIdDto.Unspecified;

        //The end time of the match
        PeriodTime gameEndTime = timeRange?.To ?? latestKnownGameTime;
        TimeSpan startOfTimeRange = (timeRange?.From == null) ? TimeSpan.Zero : timeRange.From.CalculateMatchTime(gameRules);

        // A lead already held in the start score runs from the start of the range.
        TeamIdDto startLeaderTeamId = GetLeadingTeamByScore(score);
        if (startLeaderTeamId == TeamIdDto.Team1)
        {
            startOfTeam1Lead = startOfTimeRange;
        }
        else if (startLeaderTeamId == TeamIdDto.Team2)
        {
            startOfTeam2Lead = startOfTimeRange;
        }


        foreach (Shot shot in shots)
        {
            // The leader before this shot; a tie keeps the last real leader, so going from lead to
            // tie to the other team's lead counts as a change.
            TeamIdDto currentTeamLeaderTeamId = GetLeadingTeamByScore(score);
            if (currentTeamLeaderTeamId != TeamIdDto.Unspecified)
            {
                previousTeamLeaderTeamId = currentTeamLeaderTeamId;
            }

            shot.Apply(score);
            var matchTime = shot.MatchTime;

            // Shots without points are skipped for runs and last field goal but still re-check the
            // lead below.
            if (shot.Points != 0)
            {
                // A basket by the other team ends the run and starts a new one from zero.
                if (previousLeaderTeamId != shot.TeamId)
                {
                    previousLeaderTeamId = shot.TeamId;
                    currentScoreRunSequenceCount = 0;                   
                }

                currentScoreRunSequenceCount += shot.Points;

                switch (shot.TeamId)
                {
                    case TeamIdDto.Team1:
                        stats.Team1.LastFieldGoal = shot.Time.PeriodTime;
                        break;
                    case TeamIdDto.Team2:
                        stats.Team2.LastFieldGoal = shot.Time.PeriodTime;
                        break;
                }

                stats.TryUpdateBiggestScoringRun(previousLeaderTeamId, currentScoreRunSequenceCount, score, shot.Time);
            }

            TeamIdDto newTeamLeaderByScore = GetLeadingTeamByScore(score);

            bool isLeadChanged = IsLeadChanged(previousTeamLeaderTeamId, score);

            if (isLeadChanged)
            {
                stats.LeadChangesCount++;
            }

            //the first team is leading right now
            if (newTeamLeaderByScore == TeamIdDto.Team1)
            {
                stats.Team1.UpdateBiggestLead(score, shot.Time);

                if (isLeadChanged)
                {
                    stats.Team1.TimesLead++;
                }

                // Lead time is also started when this team leads without a running timer, e.g.
                // after a tie or at the first lead.
                if (isLeadChanged || !startOfTeam1Lead.HasValue)
                {
                    //first team starts to lead
                    startOfTeam1Lead = matchTime;

                    //second team stops to lead
                    if (startOfTeam2Lead.HasValue)
                    {
                        stats.Team2.TimeWithLead += matchTime - startOfTeam2Lead.Value;
                        startOfTeam2Lead = null;
                    }
                }
            }

            // the second team is leading right now
            else if (newTeamLeaderByScore == TeamIdDto.Team2)
            {
                stats.Team2.UpdateBiggestLead(score, shot.Time);
                
                if (isLeadChanged)
                {
                    stats.Team2.TimesLead++;
                }

                if (isLeadChanged || !startOfTeam2Lead.HasValue)
                {
                    //second team starts to lead
                    startOfTeam2Lead = matchTime;

                    //first team stops to lead
                    if (startOfTeam1Lead.HasValue)
                    {
                        stats.Team1.TimeWithLead += matchTime - startOfTeam1Lead.Value;
                        startOfTeam1Lead = null;
                    }
                }
            }

            //if the score is tied
            else
            {
                //score is tied after shot
                if (shot.Points != 0 && score is { Team1Score: var value, Team2Score: var score2 } &&  value == score2 && value > 0)
                {
                    stats.TimesTiedCount++;

                    if (startOfTeam1Lead.HasValue)
                    {
                        stats.Team2.TimesTied++;
                    }
                    else if (startOfTeam2Lead.HasValue)
                    {
                        stats.Team1.TimesTied++;
                    }
                }

                //first team stops to lead
                if (startOfTeam1Lead.HasValue)
                {
                    stats.Team1.TimeWithLead += matchTime - startOfTeam1Lead.Value;
                    startOfTeam1Lead = null;
                }

                //second team stops to lead
                if (startOfTeam2Lead.HasValue)
                {
                    stats.Team2.TimeWithLead += matchTime - startOfTeam2Lead.Value;
                    startOfTeam2Lead = null;
                }
            }
        }

        // Open leads run to the range end or the latest known time; with neither known the end is
        // zero.
        TimeSpan gameEndMatchTime = gameEndTime == null ? 0.Minutes() : gameEndTime.CalculateMatchTime(gameRules);

        if (startOfTeam1Lead.HasValue)
        {
            stats.Team1.TimeWithLead += gameEndMatchTime - startOfTeam1Lead.Value;
        }

        if (startOfTeam2Lead.HasValue)
        {
            stats.Team2.TimeWithLead += gameEndMatchTime - startOfTeam2Lead.Value;
        }

        CalculateRoundedLeadTime(stats);
            
        // Tied time is whatever is left of the range after both teams' lead time. Example: range
        // 0-40 min, leads of 22 and 15 min give 3 min tied.
        stats.TimeTied = gameEndMatchTime - stats.Team1.TimeWithLead - stats.Team2.TimeWithLead - startOfTimeRange;
        stats.TimeTiedRounded = gameEndMatchTime - stats.Team1.TimeWithLeadRounded - stats.Team2.TimeWithLeadRounded - startOfTimeRange;
            
        return stats;
    }
        
    /// <summary>
    /// We want both teams totals to be as close to an accurate total time as possible.
    /// If both teams have a .5 second remainder, the first team's time is rounded up and the second team's time is rounded down.
    /// In all other cases both times are rounded to the nearest second, with .5 rounded away from zero.
    /// </summary>
    private static void CalculateRoundedLeadTime(ScoringStatistics stats)
    {
        var team1Time =  stats.Team1.TimeWithLead.TotalSeconds;
        var team2Time =  stats.Team2.TimeWithLead.TotalSeconds;

        double team1DecimalPartInSeconds = GetDecimalPart(team1Time);
        double team2DecimalPartInSeconds = GetDecimalPart(team2Time);

        const double epilon = 0.0001;
        if (DecimalPointHelpers.AreEqual(team1DecimalPartInSeconds, team2DecimalPartInSeconds, epilon) && DecimalPointHelpers.AreEqual(team1DecimalPartInSeconds, 0.5, epilon))
        {
            stats.Team1.TimeWithLeadRounded = TimeSpan.FromSeconds(Math.Round(team1Time, MidpointRounding.AwayFromZero));
            stats.Team2.TimeWithLeadRounded = TimeSpan.FromSeconds(Math.Floor(team2Time));
        }
        else
        {
            stats.Team1.TimeWithLeadRounded = TimeSpan.FromSeconds(Math.Round(team1Time, MidpointRounding.AwayFromZero));
            stats.Team2.TimeWithLeadRounded = TimeSpan.FromSeconds(Math.Round(team2Time, MidpointRounding.AwayFromZero));
        }
    }

    private static double GetDecimalPart(double value)
    {
        // Truncation keeps the sign, so the result is in the range -1 to 1 and is only 0.5 for
        // positive times.
        return value - Math.Truncate(value);
    }

    /// <summary>
    /// Returns Unspecified when the score is tied, including 0-0.
    /// </summary>
    internal static TeamIdDto GetLeadingTeamByScore(Score score)
    {
        var scoreDifference = score.Team1Score - score.Team2Score;
        TeamIdDto leadingTeamByScore = TeamIdDto.Unspecified;
        if (scoreDifference > 0)
        {
            leadingTeamByScore = TeamIdDto.Team1;
        }
        else if (scoreDifference < 0)
        {
            leadingTeamByScore = TeamIdDto.Team2;
        }

        return leadingTeamByScore;
    }

    internal abstract Score GetStartScoreForCalculations(GameAction[] gameActions, MatchTimeRange timeRange, GameRulesInfoDto gameRules);

    protected abstract bool IsLeadChanged(TeamIdDto leadingTeam, Score score);
}
