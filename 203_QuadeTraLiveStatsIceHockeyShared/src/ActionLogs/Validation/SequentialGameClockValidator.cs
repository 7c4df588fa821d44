/*
 * Flags each action whose game clock is later than that of the action just before it in the same
 * period. Within a period the clock may stay the same or fall, but not rise. Actions are compared
 * in the order given, and the flag is removed once the pair is back in order. Only actions whose
 * flags changed are returned.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Validation
{
    internal class SequentialGameClockValidator : ValidatorBase<GameAction>
    {
        protected override IEnumerable<IFlaggableGameAction> Validate(IEnumerable<GameAction> gameActions)
        {
            var updatedGameActions = new List<GameAction>();

            Guid? prevPeriodId = null;
            TimeSpan? previousClockAction = null;

            foreach (var gameAction in gameActions)
            {
                var isDirty = false;
                var hasValidationMessage = gameAction.Flags.Any(x => x.Message == ValidationErrors.ActionGameClockOutOfSequence);

                // The first action, and the first action of each new period, have nothing to
                // compare with, so they are never flagged. For example, 12:30 followed by 12:45 in
                // one period flags the second action.
                if (previousClockAction != null && previousClockAction < gameAction.GameClock && prevPeriodId == gameAction.PeriodId)
                {
                    if (!hasValidationMessage)
                    {
                        gameAction.Flags.Add(new Flag
                        {
                            FlagType = FlagType.Error,
                            Message = ValidationErrors.ActionGameClockOutOfSequence
                        });
                        isDirty = true;
                    }
                }
                else if (hasValidationMessage)
                {
                    gameAction.Flags.RemoveAll(x => x.Message == ValidationErrors.ActionGameClockOutOfSequence);
                    isDirty = true;
                }

                prevPeriodId = gameAction.PeriodId;

                previousClockAction = gameAction.GameClock;

                if (isDirty)
                    updatedGameActions.Add(gameAction);
            }

            return updatedGameActions;
        }
    }
}
