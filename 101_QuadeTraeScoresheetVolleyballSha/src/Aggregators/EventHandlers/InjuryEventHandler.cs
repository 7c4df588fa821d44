/*
 * Turns four injury events into changes to InjuryAction entries in the shared action log. An added
 * injury creates the action. Substitution-out and substitution-in events pass the change to
 * InjuryService, then raise an action update and a team-player update, and recount substitutions
 * for the action's game set. Confirmation only sets AreInjuredPlayersConfirmed, which switches how
 * InjuryService treats later substitutions. RegisterEvents must run before these events are
 * dispatched for this handler to see them.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Injury;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers
{
    public class InjuryEventHandler : IEventHandler
    {
        private readonly SharedActionAggregator _aggregator;
        private readonly CountRecalculationService _countRecalculationService;
        private readonly InjuryService _injuryService;

        public InjuryEventHandler(SharedActionAggregator aggregator, CountRecalculationService countRecalculationService, InjuryService injuryService)
        {
            _aggregator = aggregator;
            _countRecalculationService = countRecalculationService;
            _injuryService = injuryService;
        }

        public void RegisterEvents()
        {
            var dispatcher = _aggregator.EventDispatcher;
            dispatcher.Register<InjuryAddedEvent>(this, HandleEvent);
            dispatcher.Register<InjuredPlayerSubstitutedOutEvent>(this, HandleEvent);
            dispatcher.Register<InjuredPlayersConfirmedEvent>(this, HandleEvent);
            dispatcher.Register<InjuredPlayerSubstitutedInEvent>(this, HandleEvent);
        }

        private void HandleEvent(InjuryAddedEvent @event)
        {
            // The event's AggregateId becomes the action id, which the later injury events use to
            // find this action.
            var injuryAction = new InjuryAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber);
            _aggregator.AddGameAction(@event, injuryAction);
        }

        private void HandleEvent(InjuredPlayerSubstitutedOutEvent @event)
        {
            var sharedValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var action = _injuryService.HandleInjuryWhenSubstitutedOut(@event.FixtureId, @event.AggregateId, @event.SubstitutionPlayer);

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, action);
            // The team-player update is raised on every substitution event, even when
            // InjuryService changed no player flag.
            _aggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers);
            // Recounts substitutions for the game set stored on the action, after its Injuries
            // have changed.
            _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);
        }

        private void HandleEvent(InjuredPlayersConfirmedEvent @event)
        {
            var sharedValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // UpdateGameAction applies the lambda to the logged action with this id. Nothing in
            // this handler sets the flag back, so every later substitution takes InjuryService's
            // confirmed branch.
            var action = sharedValue.ActionLog.UpdateGameAction<InjuryAction>(@event.AggregateId, subAction =>
            {
                subAction.AreInjuredPlayersConfirmed = true;
            });

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, action);
        }

        private void HandleEvent(InjuredPlayerSubstitutedInEvent @event)
        {
            var sharedValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var subIn = @event.SubstitutionPlayer;
            var action = _injuryService.HandleInjuryWhenSubstitutedIn(@event.FixtureId, @event.AggregateId, subIn);

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedValue.IsRebootstrapping, action);
            _aggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, sharedValue.IsRebootstrapping, sharedValue.Setup.TeamOnePlayers, sharedValue.Setup.TeamTwoPlayers);
            _countRecalculationService.RecalculateSubstitutionCount(@event, action.GamesetNumber);
        }
    }
}
