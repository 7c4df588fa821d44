/*
 * Flags each foul-serve-end action that comes before its matching foul-serve-start action, and
 * clears that flag once the order is right. The end action is traced through its penalty: the
 * penalty's foul whose FoulServeEndId matches gives the start action's Id, and the OrderNumber
 * values of the two actions are compared. Only actions whose flags changed are returned.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Validation
{
    internal class FoulServeEndValidator : ValidatorBase<FoulServeEndAction>
    {
        protected override IEnumerable<IFlaggableGameAction> Validate(IEnumerable<FoulServeEndAction> gameActions)
        {
            var updatedActions = new List<GameAction>();

            foreach (var gameAction in gameActions)
            {
                var isDirty = false;
                var hasAnomalyFlag = gameAction.Flags.Any(x => x.Message == ValidationErrors.FoulServeEndOutOfSequence);
                var isOutOfSequence = false;
                // The penalty is looked up in the full action array, not in the filtered input. A
                // missing penalty, or one with no matching foul, leaves the action in sequence.
                var penaltyAction = FlaggableGameActions.FirstOrDefault(x => x.Id == gameAction.PenaltyId) as PenaltyAction;

                if (penaltyAction != null && penaltyAction.Fouls != null && penaltyAction.Fouls.Any(x => x.FoulServeEndId == gameAction.Id))
                {
                    var fouls = penaltyAction.Fouls;
                    var actionClock = FlaggableGameActions.FirstOrDefault(x => x.Id == fouls.First(y => y.FoulServeEndId == gameAction.Id).FoulServeStartId)?.OrderNumber;
                    // If the start action is absent, actionClock is null and the lifted comparison
                    // is false. For example, a start OrderNumber of 7 and an end OrderNumber of 5
                    // give out of sequence.
                    isOutOfSequence = actionClock > gameAction.OrderNumber;
                }

                if (isOutOfSequence)
                {
                    if (!hasAnomalyFlag)
                    {
                        gameAction.Flags.Add(new Flag
                        {
                            FlagType = FlagType.Error,
                            Message = ValidationErrors.FoulServeEndOutOfSequence
                        });
                        isDirty = true;
                    }
                }
                else if (hasAnomalyFlag)
                {
                    gameAction.Flags.RemoveAll(x => x.Message == ValidationErrors.FoulServeEndOutOfSequence);
                    isDirty = true;
                }

                if (isDirty)
                    updatedActions.Add(gameAction);
            }

            return updatedActions;
        }
    }
}
