/*
 * Records which action type last touched a point by looking up the id of one related action and
 * storing that action's Type on the point.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using System.Linq;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.Extensions
{
    public static class PointExtensions
    {
        /// <summary>
        /// The disabling action takes precedence, then the creating action, then the last entry of
        /// ModifiedByActions in enumeration order. With none of these, the type is cleared to null.
        /// </summary>
        public static void UpdateModifiedBy(this PointAction point, ISharedActionValue value)
        {
            if (point.DisabledByActionId.HasValue)
                point.ModifiedByActionType = value.GetGameAction<IGameAction>(point.DisabledByActionId.Value).Type;
            else if (point.CreatedByActionId.HasValue)
                point.ModifiedByActionType = value.GetGameAction<IGameAction>(point.CreatedByActionId.Value).Type;
            else if (point.ModifiedByActions.Count != 0)
                point.ModifiedByActionType = value.GetGameAction<IGameAction>(point.ModifiedByActions.Last().Key).Type;
            else
                point.ModifiedByActionType = null;
        }
    }
}
