/*
 * An internal contract that takes an array of flaggable actions and returns a sequence of
 * flaggable actions; which ones depends on the implementation.
 */
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Validation
{
    interface IValidator
    {
        IEnumerable<QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces.IFlaggableGameAction> Validate(IFlaggableGameAction[] gameActions);
    }
}
