/*
 * When a finished medical assistance action is logged and the feature is on, re-evaluates every
 * recovery interruption in the given actions, per team and then per player. A player's second and
 * later interruptions for reasons other than a traumatic injury get the limit-exceeded flag. All
 * recovery interruptions are returned, changed or not.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;

public class RecoveryInterruptionActionFlagger : IGameActionFlagger
{
    private readonly GameFeaturesProvider _gameFeaturesProvider;

    public bool IsCurrentGamesetFlagger => false;

    public RecoveryInterruptionActionFlagger(GameFeaturesProvider gameFeaturesProvider)
    {
        _gameFeaturesProvider = gameFeaturesProvider;
    }

    public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction,
        GameAction[] actions)
    {
        if (modifiedGameAction.Type != ActionType.MedicalAssistance ||
            !modifiedGameAction.IsWorkflowFinished ||
            !_gameFeaturesProvider.IsMedicalAssistanceEnabled)
        {
            return new List<GameAction>();
        }

        // Both teams share this one list; each call below picks out only its own team's actions.
        var recoveryInterruptionActions = actions.OfType<RecoveryInterruptionAction>().ToList();

        FlagActionsForOneTeam(TeamId.TeamOne, recoveryInterruptionActions);
        FlagActionsForOneTeam(TeamId.TeamTwo, recoveryInterruptionActions);

        return recoveryInterruptionActions;
    }

    private static void FlagActionsForOneTeam(TeamId teamId,
        IEnumerable<RecoveryInterruptionAction> recoveryInterruptionActions)
    {
        var actionGroupedByPlayer = recoveryInterruptionActions
            .Where(x => x.Player.TeamId == teamId)
            .GroupBy(x => x.Player.PlayerId).Select(action => action.ToList());

        foreach (var playerActions in actionGroupedByPlayer)
        {
            FlagActionsForOnePlayer(playerActions);
        }
    }

    /// <summary>
    /// Actions keep their original order within each player group, so the count follows the order
    /// they were logged. Example: illness, traumatic injury, toilet gives false, false, true,
    /// because the injury is never counted and its flag is always cleared.
    /// </summary>
    private static void FlagActionsForOnePlayer(IEnumerable<RecoveryInterruptionAction> playerActions)
    {
        var count = 0;
        foreach (var action in playerActions)
        {
            if (action.Reason != RecoveryInterruptionReason.TraumaticInjury)
            {
                count++;
                action.TryUpdateFlag(count > 1, FlagType.ToiletOrIllnessInterruptionLimitExceeded);
            }
            else
            {
                action.TryUpdateFlag(false, FlagType.ToiletOrIllnessInterruptionLimitExceeded);
            }
        }
    }
}
