/*
 * Carries the data for a change to the flags on game actions: the fixture id, a correlation id and
 * the affected flaggable actions. All three are set once in the constructor and are read-only
 * afterwards.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public class ActionLogActionFlagsUpdatedEventArgs
    {
        public ActionLogActionFlagsUpdatedEventArgs(String fixtureId, Guid correlationId, IEnumerable<IFlaggableGameAction> gameActions)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            GameActions = gameActions;
        }

        public String FixtureId { get; }

        public Guid CorrelationId { get; }

        public IEnumerable<IFlaggableGameAction> GameActions { get; }
    }
}
