/*
 * Gathers one set's scoresheet data: both teams' details, score, court-switch scores, sanctions,
 * timeouts, toss and side choices, and start and end times. From this it derives a per-set
 * GameResult. Lookups by TeamId treat TeamOne as team one and any other value as team two. Result
 * is rebuilt on every read: it counts each team's timeouts and substitutions, gives one win to the
 * set winner and clones the score, so callers that sum several sets get independent copies.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;

public class GamesetDetails
{
    // Default
    public int GamesetNumber { get; }
    public GamesetTeamDetails TeamOne { get; set; }
    public GamesetTeamDetails TeamTwo { get; set; }
    public List<Score> CourtSwitchScores { get; set; }
    public List<Sanction> Sanctions { get; set; }
    public List<Timeout> PeriodicTimeouts { get; set; }

    // Toss Results
    public TeamId? FirstServingTeam { get; set; }
    public TeamId? WinnerTeamId { get; set; }
    public TeamId? CoinTossWinner { get; set; }

    // Sides
    public TeamId? StartingLeftSideTeamId { get; set; }
    public TeamId TeamAId { get; set; }
    /// <summary>
    /// Team B is always the team opposite Team A, so only TeamAId needs to be set.
    /// </summary>
    public TeamId TeamBId => TeamAId.GetOppositeTeam();

    // Scores
    public Score Score { get; set; }
    public DateTime? GamesetStartTime { get; set; }
    public DateTime? GamesetEndTime { get; set; }
    public GameResult Result => GetGamesetResult();

    public GamesetDetails(int gamesetNumber)
    {
        GamesetNumber = gamesetNumber;
        TeamOne = new GamesetTeamDetails();
        TeamTwo = new GamesetTeamDetails();
        CourtSwitchScores = new List<Score>();
        Sanctions = new List<Sanction>();
        PeriodicTimeouts = new List<Timeout>();
        Score = Score.Zero;
    }

    public int GetTeamScore(TeamId teamId)
    {
        return teamId == TeamId.TeamOne ? Score.TeamOneScore : Score.TeamTwoScore;
    }

    public GamesetTeamDetails GetTeamDetails(TeamId teamId)
    {
        return teamId == TeamId.TeamOne ? TeamOne : TeamTwo;
    }

    /// <summary>
    /// Keeps the sanctions that match outcome, team and player in list order, then takes the
    /// zero-based indexNumber-th one. A null playerId matches only sanctions that have no player.
    /// When there are too few matches the result is null; for example, index 1 gives the second
    /// match's score.
    /// </summary>
    public Score? GetSanctionedAtScore(SanctionOutcome outcome, TeamId teamId, long? playerId, int indexNumber)
    {
        return Sanctions.Where(x => x.Outcome == outcome && x.SanctionedTeamId == teamId && x.SanctionedPlayerId == playerId)
                        .ElementAtOrDefault(indexNumber)?.SanctionedAtScore;
    }

    /// <summary>
    /// Used for combining the results of the different gamesets. Might not necessarily be the final results.
    /// </summary>
    public GameResult GetGamesetResult()
    {
        return new GameResult
        {
            TeamOneResult = new TeamResult
            {
                Timeouts = TeamOne.Timeouts.Count,
                Substitutions = TeamOne.SubstitutionCount,
                Wins = WinnerTeamId == TeamId.TeamOne ? 1 : 0,
            },
            TeamTwoResult = new TeamResult
            {
                Timeouts = TeamTwo.Timeouts.Count,
                Substitutions = TeamTwo.SubstitutionCount,
                Wins = WinnerTeamId == TeamId.TeamTwo ? 1 : 0,
            },
            Score = Score.Clone(),
            DurationInMinutes = GetGamesetDurationInMinutes(),
        };
    }

    public int GetGamesetDurationInMinutes()
    {
        // If either time is missing the duration is 0, so an unfinished set adds nothing to the
        // match total.
        if (GamesetStartTime == null || GamesetEndTime == null)
        {
            return 0;
        }

        // Partial minutes round up: a set from 10:00:00 to 10:21:01 lasts 1261 s, which is 21.02
        // min, and is reported as 22.
        return (int)Math.Ceiling((GamesetEndTime.Value - GamesetStartTime.Value).TotalSeconds / 60);
    }
}
