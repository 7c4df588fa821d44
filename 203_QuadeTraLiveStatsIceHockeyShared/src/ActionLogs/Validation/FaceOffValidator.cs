/*
 * Defines a validator over all game actions whose Validate yields nothing, so running it adds or
 * removes no flags and adds no actions to the result ValidationService returns.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Validation
{
    internal class FaceOffValidator : ValidatorBase<GameAction>
    {
        protected override IEnumerable<IFlaggableGameAction> Validate(IEnumerable<GameAction> gameActions)
        {
            yield break;
        }
    }
}
