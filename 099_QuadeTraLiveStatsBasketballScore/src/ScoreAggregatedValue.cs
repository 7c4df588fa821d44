/*
 * Holds one fixture's locally calculated score beside the home/away score from the feed and tracks
 * when the two diverge. Feed scores are mapped to Team1/Team2 through HomeTeamId. Each setter
 * reruns the comparison, which stamps each team's first moment of difference and clears the stamp
 * when the scores agree again. A clock snapshot is kept alongside for the remaining-time
 * calculation.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

public sealed class ScoreAggregatedValue : Aggregation.AggregatedValueBase
{
    internal TeamIdDto HomeTeamId { get; set; } = TeamIdDto.Team1;
    internal TeamIdDto AwayTeamId { get; set; } = TeamIdDto.Team2;
    internal ClockState ClockState { get; set; } = new();
    internal Score CurrentScore = new();
    /// <summary>
    /// The raw feed order is (home, away), not (Team1, Team2); GetScoreFromFeed does the mapping.
    /// </summary>
    internal (int, int) FeedScores = (0, 0);

    internal ScoreStatusDto ScoreStatus { get; set; }

    /// <summary>
    /// Earliest of the two per-team difference stamps, or null when both teams agree: stamps of
    /// 12:00:03 and 12:00:01 give 12:00:01.
    /// </summary>
    internal DateTime? ScoreDifferenceOccurredAt
    {
        get
        {
            if (Team1ScoreDifferenceOccurredAt != null && Team2ScoreDifferenceOccurredAt == null)
                return Team1ScoreDifferenceOccurredAt;

            if (Team2ScoreDifferenceOccurredAt != null && Team1ScoreDifferenceOccurredAt == null)
                return Team2ScoreDifferenceOccurredAt;

            if (Team1ScoreDifferenceOccurredAt != null && Team2ScoreDifferenceOccurredAt != null)
                return Team1ScoreDifferenceOccurredAt < Team2ScoreDifferenceOccurredAt
                    ? Team1ScoreDifferenceOccurredAt
                    : Team2ScoreDifferenceOccurredAt;

            return null;
        }
    }

    internal DateTime? Team1ScoreDifferenceOccurredAt { get; private set; }
    internal DateTime? Team2ScoreDifferenceOccurredAt { get; private set; }

    internal bool ScoreMismatchRaised { get; set; } = false;
    internal bool ScoreMismatchRaisedTeam1 { get; set; } = false;
    internal bool ScoreMismatchRaisedTeam2 { get; set; } = false;

    internal void SetCurrentScoreFeed(int homeScore, int awayScore)
    {
        FeedScores = (homeScore, awayScore);
        CheckIfScoresAreDifferent();
    }

    internal void SetCurrentScoreLocal(Score score)
    {
        CurrentScore = score;
        CheckIfScoresAreDifferent();
    }

    /// <summary>
    /// Same calculation as in ClockAggregatedValue: while the clock runs, the stored time minus the
    /// elapsed time, clamped at zero.
    /// </summary>
    internal TimeSpan? GetCalculatedRemainingTime()
    {
        if (!ClockState.IsClockRunning) return ClockState.RemainingTime;

        var timeSinceClockChanged = SynchronizedDateTime.GetUtcNow() - ClockState.UtcTime;
        var progressedRemainingTime = ClockState.RemainingTime - timeSinceClockChanged;
        return (progressedRemainingTime < TimeSpan.Zero) ? TimeSpan.Zero : progressedRemainingTime;
    }

    internal Score GetScoreFromFeed()
    {
        // Example: with HomeTeamId Team2 and feed (80, 75), Team1 gets 75 and Team2 gets 80.
        return new Score
        {
            Team1Score = HomeTeamId == TeamIdDto.Team1 ? FeedScores.Item1 : FeedScores.Item2,
            Team2Score = HomeTeamId == TeamIdDto.Team2 ? FeedScores.Item1 : FeedScores.Item2
        };
    }

    internal void ClearFeedScore()
    {
        // Resets the feed scores and per-team mismatch flags without rerunning the comparison, so
        // the difference stamps keep their values until the next setter call.
        FeedScores = (0, 0);
        ScoreMismatchRaisedTeam1 = false;
        ScoreMismatchRaisedTeam2 = false;
    }

    private void CheckIfScoresAreDifferent()
    {
        var scoreFromFeed = GetScoreFromFeed();
        // A stamp is set only when a difference starts and is kept while it lasts, so it marks the
        // first divergence; an equal score clears it.
        if (CurrentScore.Team1Score == scoreFromFeed.Team1Score)
            Team1ScoreDifferenceOccurredAt = null;
        else if (Team1ScoreDifferenceOccurredAt == null)
            Team1ScoreDifferenceOccurredAt = SynchronizedDateTime.GetUtcNow();

        if (CurrentScore.Team2Score == scoreFromFeed.Team2Score)
            Team2ScoreDifferenceOccurredAt = null;
        else if (Team2ScoreDifferenceOccurredAt == null)
            Team2ScoreDifferenceOccurredAt = SynchronizedDateTime.GetUtcNow();
    }
}
