using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging
{
    public static class Extensions
    {
        /// <summary>
        /// Keeps the actions of one set in their original order.
        /// </summary>
        public static List<T> Filter<T>(this IEnumerable<T> actions, int gamesetNumber)
            where T : GameAction
        {
            return actions
                .Where(x => x.GamesetNumber == gamesetNumber)
                .ToList();
        }

        /// <summary>
        /// Unflags the first numberToUnFlag actions and flags the others
        /// </summary>
        /// <param name="actions">The list of actions to be flagged</param>
        /// <param name="flagType">the flagType to be flagged</param>
        /// <param name="numberToUnFlag">Number of actions to be unflagged, default is 1</param>
        /// <returns>List of the updated actions</returns>
        public static IEnumerable<T> UnflagNAndFlagOthers<T>(
            this List<T> actions,
            FlagType flagType,
            int numberToUnFlag = 1
            )
            where T : GameAction
        {
            if (actions.Count == 0)
            {
                yield break;
            }

            // Returns only the actions whose flag actually changed; with numberToUnFlag 2 and four
            // actions, actions 0 and 1 are unflagged and 2 and 3 flagged.
            for (var i = 0; i < actions.Count; i++)
            {
                if (actions[i].TryUpdateFlag(i >= numberToUnFlag, flagType))
                {
                    yield return actions[i];
                }
            }
        }

        /// <summary>
        /// Unflags already flag actions
        /// </summary>
        /// <param name="actions">The list of actions to be unflagged</param>
        /// <param name="flagType">the flagType to be unflagged</param>
        /// <returns>List of the updated actions</returns>
        public static IEnumerable<T> UnflagAlreadyFlaggedActions<T>(this List<T> actions, FlagType flagType)
            where T : GameAction
        {
            // Lazy: flags are cleared only while the result is enumerated, so an unenumerated
            // result changes nothing.
            return actions
                .Where(action => action.Flags
                    .Select(x => x.FlagType)
                    .Contains(flagType))
                .Where(action => action.TryUpdateFlag(false, flagType));
        }
    }
}
