/*
 * Checks timeout counts against the ruleset's manual timeout rules whenever a finished timeout
 * action is modified. The rules are translated into ManualTimeoutRuleset items, and each rule is
 * matched with the timeouts of its type. Team timeouts are grouped by subtype and counted
 * separately per team. Technical, media and medical timeouts are counted together across both
 * teams. Rule types not handled in the switch are skipped. Only actions for which TryUpdateFlag
 * reports true are returned, and this flagger always runs per game set.
 */
#region

using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.Timeout;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators;

#endregion

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;

public class TimeoutActionFlagger : IGameActionFlagger
{
    public bool IsCurrentGamesetFlagger => true;

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction, GameAction[] actions)
    {
        // Other action types and unfinished workflows return an empty list.
        if (modifiedGameAction.Type != ActionType.Timeout || !modifiedGameAction.IsWorkflowFinished)
        {
            return [];
        }

        var result = new List<GameAction>();
        var tiemoutsRules = GameRuleset.Ruleset.ManualTimeouts.Translate<List<ManualTimeoutRuleset>>();
        var gamesetTimeouts = actions.OfType<TimeoutAction>().ToList();

        foreach (var timeoutRule in tiemoutsRules)
        {
            // Each rule only sees timeouts of its own type.
            var gamesetTimeoutsByType = gamesetTimeouts.Where(x => x.TimeoutType == timeoutRule.Type).ToList();

            switch (timeoutRule.Type)
            {
                case TimeoutType.Team:
                    var validateTeamTimeout = ValidateTeamTimeouts(timeoutRule, gamesetTimeoutsByType);
                    result.AddRange(validateTeamTimeout);
                    break;
                case TimeoutType.Technical:
                    var validateTechTimeout = ValidateTimeouts(timeoutRule, gamesetTimeoutsByType);
                    result.AddRange(validateTechTimeout);
                    break;
                case TimeoutType.Media:
                    var validateMediaTimeout = ValidateTimeouts(timeoutRule, gamesetTimeoutsByType);
                    result.AddRange(validateMediaTimeout);
                    break;
                case TimeoutType.Medical:
                    var validateMedicalTimeout = ValidateTimeouts(timeoutRule, gamesetTimeoutsByType);
                    result.AddRange(validateMedicalTimeout);
                    break;
            }
        }

        return result;
    }

    private List<GameAction> ValidateTeamTimeouts(ManualTimeoutRuleset timeoutRule, List<TimeoutAction> gamesetTimeouts)
    {
        var result = new List<GameAction>();
        // Each subtype gets its own per-team counters, so limits apply per subtype.
        var gamesetTimeoutsBySubtype = gamesetTimeouts.GroupBy(x => x.TimeoutSubtype).ToList();

        foreach (var t in gamesetTimeoutsBySubtype)
        {
            var validateTimeouts = ValidateTimeoutsBySubtype(t.ToList(), timeoutRule.Count);
            result.AddRange(validateTimeouts);
        }

        return result;
    }

    private List<GameAction> ValidateTimeoutsBySubtype(List<TimeoutAction> subtypeTimeouts, int? maxTimeoutCount)
    {
        var result = new List<GameAction>();
        var teamOneTimeoutCount = 0;
        var teamTwoTimeoutCount = 0;

        foreach (var timeoutAction in subtypeTimeouts)
        {
            var shouldFlag = false;
            var flagType = FlagType.TimeoutCountExceeded;

            // Counters are increased before the check, so with a maximum of 2 a team's third
            // timeout of a subtype is the first one flagged. A timeout without a team increases
            // neither counter.
            teamOneTimeoutCount += timeoutAction.TeamId == TeamId.TeamOne ? 1 : 0;
            teamTwoTimeoutCount += timeoutAction.TeamId == TeamId.TeamTwo ? 1 : 0;

            // A timeout without a team is always flagged, using the TimeoutWithoutTeamId flag type
            // instead of the count flag.
            if (timeoutAction.TeamId == null)
            {
                flagType = FlagType.TimeoutWithoutTeamId;
                shouldFlag = true;
            }
            else if ((teamOneTimeoutCount > maxTimeoutCount && timeoutAction.TeamId == TeamId.TeamOne) ||
                     (teamTwoTimeoutCount > maxTimeoutCount && timeoutAction.TeamId == TeamId.TeamTwo))
            {
                shouldFlag = true;
            }

            // A timeout within the limit has its TimeoutCountExceeded flag cleared.
            if (timeoutAction.TryUpdateFlag(shouldFlag, flagType))
            {
                result.Add(timeoutAction);
            }
        }

        return result;
    }

    private List<GameAction> ValidateTimeouts(ManualTimeoutRuleset timeoutRule, List<TimeoutAction> timeouts)
    {
        var result = new List<GameAction>();
        // One counter covers both teams. For example, with a count of 1 the second technical
        // timeout in the list is flagged, whichever team took it.
        var timeoutCount = 0;

        foreach (var timeout in timeouts)
        {
            var shouldFlag = false;

            timeoutCount++;

            // A null rule count makes this comparison false, so nothing is flagged.
            if (timeoutCount > timeoutRule.Count)
            {
                shouldFlag = true;
            }

            if (timeout.TryUpdateFlag(shouldFlag, FlagType.TimeoutCountExceeded))
            {
                result.Add(timeout);
            }
        }

        return result;
    }
}
