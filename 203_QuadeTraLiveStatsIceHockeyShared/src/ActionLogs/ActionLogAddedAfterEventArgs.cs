/*
 * Extends the base change arguments (fixture id, correlation id, game action, time added) with an
 * optional AfterId and an IsInserted flag. All values are passed in through the constructor and
 * are read-only afterwards.
 */
using System;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public class ActionLogAddedAfterEventArgs : ActionLogChangedEventArgs
    {
        public ActionLogAddedAfterEventArgs(String fixtureId, Guid correlationId, Guid? afterId, IGameAction gameAction, DateTime actionAddedTime, Boolean isInserted)
            : base(fixtureId, correlationId, gameAction, actionAddedTime)
        {
            AfterId = afterId;
            IsInserted = isInserted;
        }

        public Guid? AfterId { get; }

        public Boolean IsInserted { get; }
    }
}
