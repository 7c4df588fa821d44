/*
 * Event arguments for a game setup update: a separate type over BaseEventArgs with no members of
 * its own.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs
{
    public class GameSetupUpdatedEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Passes the event and the rebootstrapping flag unchanged to the base constructor.
        /// </summary>
        public GameSetupUpdatedEventArgs(VolleyballEvent @event, bool isRebootstrapping) : base(@event, isRebootstrapping)
        {
        }
    }
}
