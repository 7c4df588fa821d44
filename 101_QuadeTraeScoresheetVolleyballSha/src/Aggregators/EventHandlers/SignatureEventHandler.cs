/*
 * Applies signature events to the signoff action they target in a fixture's action log. A set
 * event stores the signature's data URL and clears its ignored flag, and an ignored event clears
 * the URL and sets the flag. Each change then raises a game-action-updated notification that
 * carries the log's rebootstrapping state.
 */
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers
{

    public class SignatureEventHandler : IEventHandler
    {
        private readonly SharedActionAggregator _aggregator;

        public SignatureEventHandler(SharedActionAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var dispatch = _aggregator.EventDispatcher;

            dispatch.Register<SignatureSetEvent>(this, HandleEvent);
            dispatch.Register<SignatureIgnoredEvent>(this, HandleEvent);
        }

        private void HandleEvent(SignatureSetEvent @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var signoff = value.ActionLog.UpdateGameAction<ISignoffGameAction>(@event.AggregateId, x =>
            {
                // First throws if the signoff holds no signature of this type; if several share
                // the type, only the first is changed. The ignored handler below matches
                // signatures the same way.
                var signature = x.Signatures.First(s => s.Type == @event.SignatureType);

                signature.DataUrl = @event.SignatureDataUrl;
                signature.IsIgnored = false;
            });

            // The update returns the signoff interface, so the cast is needed for the
            // notification; a signoff not derived from GameAction would make it throw.
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, (GameAction)signoff);
        }

        private void HandleEvent(SignatureIgnoredEvent @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var signoff = value.ActionLog.UpdateGameAction<ISignoffGameAction>(@event.AggregateId, x =>
            {
                var signature = x.Signatures.First(s => s.Type == @event.SignatureType);

                signature.DataUrl = null;
                signature.IsIgnored = true;
            });
            
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, (GameAction)signoff);
        }
    }
}
