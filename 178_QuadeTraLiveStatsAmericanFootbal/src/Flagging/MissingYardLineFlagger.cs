/*
 * Sets or clears one yard-line flag on pass, snap, fumble and recover actions. ShouldHaveFlag
 * chooses the rule by the action's class, and the action is yielded only when TryUpdateFlag
 * reports a change.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    public class MissingYardLineFlagger : IGameActionFlagger
    {
        public bool IsApplicable(GameAction action)
        {
            return
                action.Type.In(
                    ActionType.Pass,
                    ActionType.Snap,
                    ActionType.Fumble,
                    ActionType.Recover);
        }

        /// <summary>
        /// Iterator: the flag is updated only when the caller enumerates the result.
        /// </summary>
        public IEnumerable<GameAction> UpdateGameActionFlags(GameAction modifiedGameAction, FlaggerMetadata _)
        {
            if (modifiedGameAction.TryUpdateFlag(Properties.Resources.Flag_MissingYardLine,
                ShouldHaveFlag(modifiedGameAction)))
            {
                yield return modifiedGameAction;
            }
        }

        private bool ShouldHaveFlag(GameAction gameAction)
        {
            switch (gameAction)
            {
                case PassAction passAction:
                    // Only incomplete or intercepted passes need a yard line; for any other result
                    // the flag is false.
                    return passAction.Result.In(
                               PassResult.Incomplete,
                               PassResult.Intercepted
                           )
                           && passAction.YardLine == null;
                case SnapAction snapAction:
                    // For snaps, the test is on HolderPosition in field goal formation, not on a
                    // yard line.
                    return snapAction.Formation == SnapFormation.FieldGoal && snapAction.HolderPosition == null;
                case FumbleAction _:
                case RecoverAction _:
                    // If the action does not implement IActionWithYardLine, the null-conditional
                    // gives null and the flag is set.
                    return (gameAction as IActionWithYardLine)?.YardLine == null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gameAction), gameAction, "Unexpected GameAction type");
            }
        }
    }
}
