/*
 * Keeps substitution actions in a fixture's action log in step with substitution events. It adds
 * or inserts whole actions, fills in or cancels players on single substitution items, and replaces
 * an action's item list on edit. Apart from the plain added event, which goes through the
 * aggregator's AddGameAction, each handler raises an update or added-after notification and then
 * asks the count recalculation service to recompute counts for the action's set. Player changes
 * also go to the medical assistance service so that its recovered-player records follow the
 * substitution.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers
{
    
    public class SubstitutionEventHandler : IEventHandler, ISubstitutionEvents
    {
        private readonly SharedActionAggregator _aggregator;
        private readonly CountRecalculationService _countRecalculationService;
        private readonly MedicalAssistanceService _medicalAssistanceService;

        public SubstitutionEventHandler(SharedActionAggregator aggregator, CountRecalculationService countRecalculationService, MedicalAssistanceService medicalAssistanceService)
        {
            _aggregator = aggregator;
            _countRecalculationService = countRecalculationService;
            _medicalAssistanceService = medicalAssistanceService;

            // The constructor publishes this instance as the aggregator's substitution event
            // source; building a second handler replaces the first in that property.
            _aggregator.SubstitutionEvents = this;
        }

        public void RegisterEvents()
        {
            var dispatch = _aggregator.EventDispatcher;

            dispatch.Register<SubstitutionAddedEvent>(this, HandleEvent);
            dispatch.Register<PlayerSubstitutedOutEvent>(this, HandleEvent);
            dispatch.Register<PlayerSubstitutedInEvent>(this, HandleEvent);
            dispatch.Register<SubstitutionEditedEvent>(this, HandleEvent);
            dispatch.Register<SubstitutionInsertedEvent>(this, HandleEvent);
        }
        
        public event EventHandler<SubstitutionCountUpdatedEventArgs> SubstitutionCountUpdated;

        public void RaiseSubstitutionCountUpdated(VolleyballEvent @event, bool isRebootstrapping, int teamOneSubstitutionCount, int teamTwoSubstitutionCount)
        {
            var eventArgs = new SubstitutionCountUpdatedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping), teamOneSubstitutionCount, teamTwoSubstitutionCount);

            // With no subscriber attached, raising the count update does nothing.
            SubstitutionCountUpdated?.Invoke(this, eventArgs);
        }

        #region ActionLog handlers

        /// <summary>
        /// Starts an empty substitution action; its items come from later player-out and player-in
        /// events that find it by the same aggregate id. No count recalculation runs here.
        /// </summary>
        private void HandleEvent(SubstitutionAddedEvent @event)
        {
            var action = new SubstitutionAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber);
            
            _aggregator.AddGameAction(@event, action);
        }

        private void HandleEvent(PlayerSubstitutedOutEvent @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var substitution = value.ActionLog.UpdateGameAction<SubstitutionAction>(@event.AggregateId, subAction =>
            {
                // An out event may be the first one for an item, so a missing item is created with
                // the event's team; the in handler instead uses First and needs the item to exist
                // already.
                var substitutionItem = subAction.Substitutions.FirstOrDefault(x => x.Id == @event.SubstitutionItemId);
                if (substitutionItem == null)
                {
                    substitutionItem = new SubstitutionItem(@event.SubstitutionItemId, @event.TeamId);
                    subAction.Substitutions.Add(substitutionItem);
                }

                // if player out was the incoming player for this item - clear the incoming player
                if (substitutionItem.PlayerInId == @event.PlayerOutId)
                {
                    // Example: an item whose PlayerInId is 7 gets an out event for player 7; the
                    // in player is cleared, PlayerOutId keeps its value, and the return below
                    // skips the assignment.
                    substitutionItem.PlayerInId = null;
                    var teamPlayer = new TeamPlayer(@event.TeamId, @event.PlayerOutId);

                    // Update the Recovered player if he is already in MedicalAssistance list
                    _medicalAssistanceService.UpdateRemovedRecoveredPlayer(@event, subAction, teamPlayer);
                    // This return only leaves the lambda, so the notification and count
                    // recalculation after the update still run.
                    return;
                }

                substitutionItem.PlayerOutId = @event.PlayerOutId;
            });
            
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, substitution);
            _countRecalculationService.RecalculateSubstitutionCount(@event, substitution.GamesetNumber);
        }
        
        private void HandleEvent(PlayerSubstitutedInEvent @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var substitution = value.ActionLog.UpdateGameAction<SubstitutionAction>(@event.AggregateId, subAction =>
            {
                // First throws when no item has the event's id, so a player-in must come after the
                // out event that created its item.
                var substitutionItem = subAction.Substitutions.First(x => x.Id == @event.SubstitutionItemId);

                // Existing out player for this item is the same incoming player - remove item
                if (substitutionItem.PlayerOutId == @event.PlayerInId)
                {
                    // Example: an item whose out player is 4 gets an in event for player 4; the
                    // whole item is removed, and the medical assistance update below is skipped.
                    subAction.Substitutions.Remove(substitutionItem);
                    return;
                }

                substitutionItem.PlayerInId = @event.PlayerInId;
                var teamPlayer = new TeamPlayer(@event.TeamId, @event.PlayerInId);

                // This is the counterpart of UpdateRemovedRecoveredPlayer in the out handler,
                // which runs when an in player is taken back out.
                _medicalAssistanceService.UpdateRecoveredPlayer(@event, subAction, teamPlayer);
            });
            
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, substitution);
            // The recalculation uses the set number of the action returned by the update and runs
            // after the notification.
            _countRecalculationService.RecalculateSubstitutionCount(@event, substitution.GamesetNumber);
        }
        
        private void HandleEvent(SubstitutionEditedEvent @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var substitution = value.ActionLog.UpdateGameAction<SubstitutionAction>(@event.AggregateId, subAction =>
            {
                // An edit replaces the whole list with the edited items followed by the added
                // ones, so any existing item in neither list is dropped. The new list is separate
                // from the event's collections, but the items are the same objects.
                var substitutionItems = new System.Collections.Generic.List<SubstitutionItem>();
                substitutionItems.AddRange(@event.EditedSubstitutionItems);
                substitutionItems.AddRange(@event.AddedSubstitutionItems);
                subAction.Substitutions = substitutionItems;
                subAction.IsUserFlagged = @event.IsUserFlagged;
            });
            
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, substitution);
            _countRecalculationService.RecalculateSubstitutionCount(@event, substitution.GamesetNumber);
        }

        private void HandleEvent(SubstitutionInsertedEvent @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // An inserted substitution arrives complete and already confirmed, unlike an added
            // one, which starts empty. The event's item list is assigned directly, without a copy.
            var substitution = new SubstitutionAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber)
            {
                Substitutions = @event.SubstitutionItems,
                IsConfirmed = true,
                IsUserFlagged = @event.IsUserFlagged
            };
            // The action is placed after AfterActionId instead of being appended, and the
            // notification carries that same id.
            value.ActionLog.AddGameActionAfter(@event.AfterActionId, substitution);
            _aggregator.GameActionsEvents.RaiseGameActionAddedAfter(@event, value.IsRebootstrapping, @event.AfterActionId, substitution);
            _countRecalculationService.RecalculateSubstitutionCount(@event, substitution.GamesetNumber); 
        }
        
        #endregion
    }
}
