/*
 * Finds the identifier that marks the position right after a given action in the shared action
 * log. It looks up the next game action and returns, by its type, its serve, match-end or first
 * substitution id, or else its own id.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Extensions
{
    internal static class ActionLogExtensions
    {
        internal static Guid? GetInsertBeforeActionId(this ISharedActionValue value, Guid actionId)
        {
            var nextAction = value.ActionLog.GetNextGameAction(actionId);
            if (nextAction == null)
            {
                return null;
            }

            // A rally is located by its serve, so a rally without a serve gives null.
            if (nextAction.Type == ActionType.Rally)
            {
                return (nextAction as RallyAction)?.Serve?.Id;
            }

            if (nextAction.Type == ActionType.EndMatch)
            {
                return (nextAction as EndMatchAction)?.MatchEndId;
            }

            if (nextAction.Type == ActionType.Substitution)
            {
                var subAction = nextAction as SubstitutionAction;
                if (!(nextAction is SubstitutionAction))
                {
                    return null;
                }

                // Only the first substitution in the group is used, and an empty group gives null.
                var subs = subAction.Substitutions.FirstOrDefault();
                return subs?.Id;
            }

            if (nextAction.Type == ActionType.CourtSwitch)
            {
                var courtSwitchAction = (CourtSwitchAction)nextAction;

                // A court switch is passed over by searching again from its own id, so runs of
                // switches are skipped until another action or the end of the log.
                return value.GetInsertBeforeActionId(courtSwitchAction.Id);
            }

            return nextAction.Id;
        }
    }
}
