/*
 * Gathers what a scoresheet report shows: discipline, shared action values, per-set details keyed
 * by set number, winner, match times and signatures. The match start comes from set 1's UTC start
 * time converted to local time. Duration and the combined game result are computed on first read
 * and then cached, so GamesetDetails and MatchEndTime must be filled in before either is read.
 * GetGameResult adds every set's derived result into one match total.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Signature;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;

public class ScoresheetReport
{
    public const string DateTimeStringFormat = "HH:mm:ss";
    public const string TimeSpanStringFormat = @"hh\:mm\:ss";

    public VolleyballDiscipline Discipline { get; set; }
    public ISharedActionValue SharedValue { get; set; }
    public TeamId? WinnerTeamId { get; set; }

    /// <summary>
    /// Gives null when set 1 is missing from the gamesets or has no start time.
    /// </summary>
    public DateTime? MatchStartTime => SharedValue.Gameset.Gamesets.ContainsKey(1) ? SharedValue.Gameset.Gamesets[1].StartTimeUtc?.ToLocalTime() : null;
    public DateTime? MatchEndTime { get; set; }

    private GameResult? _gameResult;
    private TimeSpan? _matchDuration;
    /// <summary>
    /// The ??= operator caches only a non-null duration, so a null result is computed again on the
    /// next read.
    /// </summary>
    public TimeSpan? MatchDuration => _matchDuration ??= GetMatchDuration();

    // Grouped by game number
    public Dictionary<int, GamesetDetails> GamesetDetails { get; set; }

    /// <summary>
    /// Cached after the first read, so later changes to GamesetDetails do not show up here.
    /// </summary>
    public GameResult GameResult => _gameResult ??= GetGameResult();

    private TimeSpan? GetMatchDuration()
    {
        if (MatchEndTime == null || MatchStartTime == null)
        {
            return null;
        }

        return MatchEndTime - MatchStartTime;
    }

    public GameResult GetGameResult()
    {
        // Each x.Result builds a fresh per-set result, and summing Wins counts sets won: per-set
        // wins of 1, 0 and 1 give 2.
        var result = this.GamesetDetails.Values.Select(x => x.Result).ToList();
        // The nested initializers set properties on the TeamResult objects that GameResult's
        // constructor already created, rather than replacing them.
        return new GameResult()
        {
            TeamOneResult =
            {
                Substitutions = result.Sum(x => x.TeamOneResult.Substitutions),
                Wins = result.Sum(x => x.TeamOneResult.Wins),
                Timeouts = result.Sum(x => x.TeamOneResult.Timeouts),
            },
            TeamTwoResult =
            {
                Substitutions = result.Sum(x => x.TeamTwoResult.Substitutions),
                Wins = result.Sum(x => x.TeamTwoResult.Wins),
                Timeouts = result.Sum(x => x.TeamTwoResult.Timeouts),
            },
            DurationInMinutes = result.Sum(x => x.DurationInMinutes),
            Score = new Score(result.Sum(x => x.Score.TeamOneScore), result.Sum(x => x.Score.TeamTwoScore)),
        };
    }

    public Score GetMatchEndWins()
    {
        // Until the match is finalized the count is reported as 0-0.
        if (!SharedValue.Setup.IsMatchFinalized)
        {
            return Score.Zero;
        }

        // The winner's count always comes first: team one with 1 win and team two with 3 gives
        // Score(3, 1). On a tie, team two's count comes first.
        return this.GameResult.TeamOneResult.Wins > this.GameResult.TeamTwoResult.Wins
            ? new Score(this.GameResult.TeamOneResult.Wins, this.GameResult.TeamTwoResult.Wins)
            : new Score(this.GameResult.TeamTwoResult.Wins, this.GameResult.TeamOneResult.Wins);
    }

    public string GetRecoveryInterruptionReason(RecoveryInterruptionReason? reason)
    {
        // A null reason gives an empty string, and so does any value not listed below.
        if (reason is not { } nonNullReason)
        {
            return "";
        }

        return nonNullReason switch
        {
            RecoveryInterruptionReason.ToiletBreak => "Toilet Break",
            RecoveryInterruptionReason.Illness => "Illness",
            RecoveryInterruptionReason.TraumaticInjury => "Traumatic Injury",
            _ => "",
        };
    }

    public Dictionary<SignatureType, string> PreMatchSignatures { get; set; } = new();
    public Dictionary<SignatureType, string> PostMatchSignatures { get; set; } = new();
}
