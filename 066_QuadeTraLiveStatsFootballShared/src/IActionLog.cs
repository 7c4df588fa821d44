using System.Collections.Generic;

namespace QuadeTra.LiveStats.Football.Shared
{
    /// <summary>
    /// The ids of the logged game actions, in match order.
    /// </summary>
    public interface IActionLog
    {
        IEnumerable<int> EnumerateActionIds();

        /// <summary>
        /// Ids from the given action (included) to the end of the log.
        /// </summary>
        IEnumerable<int> EnumerateActionIdsFrom(int actionId);
    }
}
