/*
 * Carries the game action touched by an action-log change, along with the source event and
 * rebootstrapping flag that BaseEventArgs takes.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs
{
    public class ActionLogChangedEventArgs : BaseEventArgs
    {
        public IGameAction GameAction { get; }

        public ActionLogChangedEventArgs(VolleyballEvent @event, bool isRebootstrapping, IGameAction gameAction) :
            base(@event, isRebootstrapping)
        {
            GameAction = gameAction;
        }
    }
}
