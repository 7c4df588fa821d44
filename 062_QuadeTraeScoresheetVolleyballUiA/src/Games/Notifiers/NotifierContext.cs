/*
 * Immutable carrier of fixture id, correlation id and rebootstrap flag. GameService passes one to
 * every notifier call.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Notifiers
{
    public class NotifierContext(string fixtureId, Guid correlationId, bool isRebootstrapping)
    {
        /// <summary>
        /// Copies the three values straight from the event args, which is how every handler in
        /// GameService builds its context.
        /// </summary>
        public NotifierContext(BaseEventArgs eventArgs) : this(eventArgs.FixtureId, eventArgs.CorrelationId,
            eventArgs.IsRebootstrapping)
        {
        }

        public string FixtureId { get; } = fixtureId;
        public Guid CorrelationId { get; } = correlationId;
        public bool IsRebootstrapping { get; } = isRebootstrapping;
    }
}
