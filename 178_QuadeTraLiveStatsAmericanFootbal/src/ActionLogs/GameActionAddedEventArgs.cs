/*
 * Event payloads for game-action changes. One carries a single added action together with the id
 * it follows; the other carries a batch of updated actions. Both are stamped with the fixture,
 * correlation id and time.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public class GameActionAddedEventArgs
    {
        public GameActionAddedEventArgs(string fixtureId,
            Guid correlationId,
            Guid? afterId,
            DateTime timeActualUtc,
            GameAction gameAction)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
            GameAction = gameAction;
            AfterId = afterId;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }

        /// <summary>
        /// Writable after construction here, unlike the read-only TimeActualUtc on the
        /// updated-actions payload.
        /// </summary>
        public DateTime TimeActualUtc { get; set; }
        public GameAction GameAction { get; }
        /// <summary>
        /// Nullable, and stored as given with no check that it points to an existing action.
        /// </summary>
        public Guid? AfterId { get; }
    }

    public class GameActionsUpdatedEventArgs
    {
        public GameActionsUpdatedEventArgs(string fixtureId,
            Guid correlationId,
            DateTime timeActualUtc,
            GameAction[] gameActions)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
            GameActions = gameActions;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public DateTime TimeActualUtc { get; }
        /// <summary>
        /// Holds the caller's array reference, so later writes to that array show through this
        /// property.
        /// </summary>
        public GameAction[] GameActions { get; }
    }
}
