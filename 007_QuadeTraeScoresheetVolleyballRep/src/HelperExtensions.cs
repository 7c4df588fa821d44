/*
 * Extension methods that let the scoresheet report views read a ScoresheetReport model. They pick
 * team one's or team two's setup data by TeamId, format scores and official titles, and find
 * players, coaches and service rounds. They also sum the durations of logged game actions. Team
 * letters A and B come from which team started on the left in gameset 1, not from TeamId order.
 * Most lookups go through model.SharedValue.Setup, so that setup must be filled before these are
 * called.
 */
using QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.LiveStats.Core;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Score = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models.Score;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

namespace QuadeTra.eScoresheet.Volleyball.Reporting;

public static class HelperExtensions
{
    /// <summary>
    /// Writes the chosen team's points first, and any value other than TeamOne puts team two first:
    /// team one 25 and team two 23 with TeamTwo gives "23 : 25".
    /// </summary>
    public static string ToScoreString(this Score score, TeamId firstTeamPointsToWrite = TeamId.TeamOne)
    {
        return firstTeamPointsToWrite != TeamId.TeamOne
            ? $"{score.TeamTwoScore} : {score.TeamOneScore}"
            : $"{score.TeamOneScore} : {score.TeamTwoScore}";
    }

    /// <summary>
    /// Returns a separate Score instance holding the same two totals.
    /// </summary>
    public static Score Clone(this Score score)
    {
        return new Score(score.TeamOneScore, score.TeamTwoScore);
    }

    /// <summary>
    /// Gives the printed label for each official; any type not listed maps to an empty string.
    /// </summary>
    public static string GetOfficialTypeName(this OfficialType officialType)
    {
        return officialType switch
        {
            OfficialType.FirstReferee => "1st. Referee",
            OfficialType.SecondReferee => "2nd. Referee",
            OfficialType.Scorer => "Scorer",
            OfficialType.Assistant => "Assistant",
            OfficialType.Challenge => "Challenge",
            OfficialType.FirstLineJudge => "1st. Line Judge",
            OfficialType.SecondLineJudge => "2nd. Line Judge",
            OfficialType.ThirdLineJudge => "3rd. Line Judge",
            OfficialType.FourthLineJudge => "4th. Line Judge",
            _ => string.Empty,
        };
    }

    /// <summary>
    /// Only the two referees, the scorer and the assistant have a signature type, with Assistant
    /// mapping to SecondScorer; line judges, challenge and any other type give null.
    /// </summary>
    public static Domain.Shared.GameActions.Signature.SignatureType? GetOfficialSignatureType(this OfficialType officialType)
    {
        return officialType switch
        {
            OfficialType.FirstReferee => Domain.Shared.GameActions.Signature.SignatureType.Referee,
            OfficialType.SecondReferee => Domain.Shared.GameActions.Signature.SignatureType.SecondReferee,
            OfficialType.Scorer => Domain.Shared.GameActions.Signature.SignatureType.Scorer,
            OfficialType.Assistant => Domain.Shared.GameActions.Signature.SignatureType.SecondScorer,
            _ => null,
        };
    }

    /// <summary>
    /// Overwrites the last element in place, or adds the value when the list is empty, and returns
    /// the same list: [1, 2] with 5 becomes [1, 5], and [] becomes [5].
    /// </summary>
    public static List<T> UpdateLastOrAddIfEmpty<T>(this List<T> list, T value)
    {
        if (list.Any())
        {
            list[list.Count - 1] = value;
        }
        else
        {
            list.Add(value);
        }

        return list;
    }

    public static TeamDetails GetTeamDetails(this ScoresheetReport model, TeamId teamId)
    {
        // Any TeamId other than TeamOne is treated as team two.
        return teamId == TeamId.TeamOne
            ? model.SharedValue.Setup.TeamOneDetails
            : model.SharedValue.Setup.TeamTwoDetails;
    }

    public static string GetTeamName(this ScoresheetReport model, TeamId? teamId)
    {
        // A null team id and a null team name both give an empty string.
        return teamId != null ? model.GetTeamDetails(teamId.Value).Name ?? String.Empty : String.Empty;
    }

    public static char GetTeamLetter(this ScoresheetReport model, TeamId teamId)
    {
        // Team A is whichever team started on the left in the first gameset, so if TeamTwo started
        // left, TeamTwo gets 'A' and TeamOne gets 'B'.
        var firstTeam = model.GetTeamAId();

        return teamId == firstTeam
            ? 'A'
            : 'B';
    }

    public static TeamId GetTeamAId(this ScoresheetReport model)
    {
        return model.GamesetDetails.GetTeamAId();
    }

    public static TeamId GetTeamAId(this Dictionary<int, GamesetDetails> gamesets)
    {
        // Reads key 1, the first gameset; the indexer throws if that key is absent, while a null
        // entry falls back to TeamOne.
        return gamesets[1]?.StartingLeftSideTeamId ?? TeamId.TeamOne;
    }

    public static Player GetTeamPlayer(this ScoresheetReport model, TeamId teamId, long playerId)
    {
        var team = teamId == TeamId.TeamOne
            ? model.SharedValue.Setup.TeamOnePlayers
            : model.SharedValue.Setup.TeamTwoPlayers;

        // First throws when no player on that team has the given LiveStats id.
        return team.First(x => x.Id.LiveStatsId == playerId);
    }

    public static Player[] GetActiveTeamPlayers(this ScoresheetReport model, TeamId teamId)
    {
        var team = teamId == TeamId.TeamOne
            ? model.SharedValue.Setup.TeamOnePlayers
            : model.SharedValue.Setup.TeamTwoPlayers;

        // Players not marked Active are left out.
        return team
            .Where(x => x.Active)
            .ToArray();
    }

    public static MedicalAssistanceAction[] GetMedicalAssistanceActions(this ScoresheetReport model)
    {
        return model.SharedValue.ActionLog.GetGameActions<MedicalAssistanceAction>().ToArray();
    }

    public static Staff[] GetTeamCoaches(this ScoresheetReport model, TeamId teamId)
    {
        var teamDetails = model.GetTeamDetails(teamId);

        // Only staff whose type is Coach are kept.
        return teamDetails.Staff
            .Where(x => x.StaffType == StaffType.Coach)
            .ToArray();
    }

    public static ServiceRound? GetServiceRound(
        this GamesetDetails? details,
        TeamId teamId,
        int playerSpot,
        int serviceRoundNumber)
    {
        // Each step is null-conditional and ElementAtOrDefault gives null for an out-of-range
        // index. A missing gameset, team, player spot or round therefore yields null instead of
        // throwing. Both indexes are zero-based.
        return details?.GetTeamDetails(teamId)?.Players?.ElementAtOrDefault(playerSpot)?.ServiceRounds
            ?.ElementAtOrDefault(serviceRoundNumber);
    }

    public static IHtmlContent ToStringOrNonBreakingSpace<T>(this IHtmlHelper<T> helper, object? value)
    {
        // Null renders as a literal non-breaking space entity; any other value is written as
        // HTML-encoded text.
        return value != null
            ? new StringHtmlContent(value.ToString())
            : new HtmlString("&nbsp;");
    }

    public static TimeSpan GetTotalDuration(this KeyedList<Guid, GameAction> actions, ActionType type)
    {
        var gameActions = actions.Where(action => action.Type == type).ToList();

        if (gameActions.Count > 0)
        {
            // Every action of the requested type is cast to IDurationGameAction, so the cast
            // throws if such an action has no duration. Ticks are summed, so 30 s and 45 s give 75
            // s.
            return new TimeSpan(gameActions
                .Select(action => (IDurationGameAction)action)
                .Select(action => action.Duration)
                .Sum(r => r.Ticks));
        }

        return TimeSpan.Zero;
    }
}
