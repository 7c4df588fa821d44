/*
 * Turns medical assistance events into entries in a fixture's shared action log and notifies
 * listeners of each addition or change. A new assistance whose type is not yet known starts as a
 * generic MedicalAssistanceAction. A later type-set event replaces it with a medical timeout or a
 * recovery interruption that keeps the same aggregate id, time, set and team. Follow-up events
 * find that action by aggregate id, change its fields and raise GameActionUpdated with the
 * rebootstrapping flag. Substitution steps are delegated to MedicalAssistanceService. After each
 * one, both teams' player lists are republished and CountRecalculationService recounts
 * substitutions for the action's set.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers
{
    /// <summary>
    /// Handles eleven event types, and only after RegisterEvents has been called.
    /// </summary>
    public class MedicalAssistanceEventHandler : IEventHandler
    {
        private readonly SharedActionAggregator _aggregator;
        /// <summary>
        /// Used after medical timeout substitutions to recount substitutions for the action's set.
        /// </summary>
        private readonly CountRecalculationService _countRecalculationService;
        /// <summary>
        /// Applies player substitutions and recovery-interruption reason changes to the stored
        /// actions and setup.
        /// </summary>
        private readonly MedicalAssistanceService _medicalAssistanceService;

        public MedicalAssistanceEventHandler(
            SharedActionAggregator aggregator,
            CountRecalculationService countRecalculationService,
            MedicalAssistanceService medicalAssistanceService)
        {
            _aggregator = aggregator;
            _countRecalculationService = countRecalculationService;
            _medicalAssistanceService = medicalAssistanceService;
        }
        
        /// <summary>
        /// Registers the events.
        /// </summary>
        public void RegisterEvents()
        {
            var dispatcher = _aggregator.EventDispatcher;
            dispatcher.Register<MedicalAssistanceAddedEvent>(this, HandleEvent);
            dispatcher.Register<MedicalAssistanceTypeSetEvent>(this, HandleEvent);
            dispatcher.Register<MedicalTimeoutPlayerSubstitutedOutEvent>(this, HandleEvent);
            dispatcher.Register<MedicalTimeoutPlayersConfirmedEvent>(this, HandleEvent);
            dispatcher.Register<MedicalTimeoutPlayerSubstitutedInEvent>(this, HandleEvent);
            dispatcher.Register<MedicalTimeoutEditedEvent>(this, HandleEvent);
            dispatcher.Register<RecoveryInterruptionPlayerSetEvent>(this, HandleEvent);
            dispatcher.Register<RecoveryInterruptionPlayersConfirmedEvent>(this, HandleEvent);
            dispatcher.Register<RecoveryInterruptionOutcomeSetEvent>(this, HandleEvent);
            dispatcher.Register<RecoveryInterruptionReasonSetEvent>(this, HandleEvent);
            dispatcher.Register<RecoveryInterruptionEditedEvent>(this, HandleEvent);
        }

        private void HandleEvent(MedicalAssistanceAddedEvent @event)
        {
            // This is a three-way choice. A null type gives a placeholder action, MedicalTimeout
            // gives a timeout action, and any other value gives a recovery interruption.
            if (@event.MedicalAssistanceType is null)
            {
                var medicalAssistanceAction =
                    new MedicalAssistanceAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber, @event.TeamId);
                
                // The aggregator-level AddGameAction receives the event itself. The type-set
                // handler below instead adds directly to the log and raises an update.
                _aggregator.AddGameAction(@event, medicalAssistanceAction);
                return;
            }

            if (@event.MedicalAssistanceType == MedicalAssistanceType.MedicalTimeout)
            {
                var medicalAssistanceAction =
                    new MedicalTimeoutAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber, @event.TeamId);

                _aggregator.AddGameAction(@event, medicalAssistanceAction);
                return;
            }


            // Reached for every non-null type other than MedicalTimeout.
            var recoveryInterruptionAction = new RecoveryInterruptionAction(
                @event.AggregateId,
                @event.UtcEventTime,
                @event.GamesetNumber,
                @event.TeamId);

            _aggregator.AddGameAction(@event, recoveryInterruptionAction);
        }

        private void HandleEvent(MedicalAssistanceTypeSetEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            //Removing old medical assistance action:
            var medicalAssistanceAction = actionLogValue.ActionLog.GetGameAction<MedicalAssistanceAction>(@event.AggregateId);
            // The placeholder is removed by its action Id before the typed replacement is added.
            // Lookups in this call rely on a placeholder existing for the aggregate, so a type-set
            // event for an assistance that was added with a type already would not find one.
            actionLogValue.ActionLog.DeleteAction(medicalAssistanceAction.Id);

            //Adding new decided medical assistance actions:
            if (@event.MedicalAssistanceType == MedicalAssistanceType.MedicalTimeout)
            {
                // Time, set and team are copied from the placeholder, so the timeout keeps the
                // moment the assistance was first added rather than when its type was chosen. The
                // reused AggregateId lets later events find it.
                var action = new MedicalTimeoutAction(@event.AggregateId, medicalAssistanceAction.Time, medicalAssistanceAction.GamesetNumber, medicalAssistanceAction.TeamId);
                actionLogValue.ActionLog.AddGameAction(action);
                // Raised as an update rather than an addition, even though the entry in the log is
                // a new object.
                _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, action);
            }
            else
            {
                // Any type other than MedicalTimeout lands here, mirroring the creation branch
                // above.
                var action = new RecoveryInterruptionAction(@event.AggregateId, medicalAssistanceAction.Time, medicalAssistanceAction.GamesetNumber, medicalAssistanceAction.TeamId);
                
                actionLogValue.ActionLog.AddGameAction(action);
                _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, action);
            }   
        }

        private void HandleEvent(MedicalTimeoutPlayerSubstitutedOutEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            
            // The service receives ids and does its own lookup. The local action log value is used
            // only for the rebootstrapping flag and the player lists.
            var medicalAssistanceAction =
                _medicalAssistanceService.UpdateSubstitutedOut(@event.FixtureId, @event.AggregateId, @event.SubstitutionPlayer);

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, medicalAssistanceAction);
            // Both teams' lists are republished after every substitution step. Recounting comes
            // last and uses the set number of the action the service returned.
            _aggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, actionLogValue.IsRebootstrapping, actionLogValue.Setup.TeamOnePlayers, actionLogValue.Setup.TeamTwoPlayers);

            _countRecalculationService.RecalculateSubstitutionCount(@event, medicalAssistanceAction.GamesetNumber);
        }

        private void HandleEvent(MedicalTimeoutPlayersConfirmedEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            
            var action = actionLogValue.ActionLog.UpdateGameAction<MedicalTimeoutAction>(@event.AggregateId, subAction =>
            {
                // Confirming also overwrites the action's team with the event's team.
                subAction.AreInjuredPlayersConfirmed = true;
                subAction.TeamId = @event.TeamId;
            });

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, action);
        }

        private void HandleEvent(MedicalTimeoutPlayerSubstitutedInEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var substitutionPlayer = @event.SubstitutionPlayer;

            var medicalAssistanceAction =
                _medicalAssistanceService.UpdateSubstitutedIn(@event.FixtureId, @event.AggregateId, substitutionPlayer);

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, medicalAssistanceAction);
            _aggregator.GameSetupEvents.RaiseTeamPlayersUpdated(@event, actionLogValue.IsRebootstrapping, actionLogValue.Setup.TeamOnePlayers, actionLogValue.Setup.TeamTwoPlayers);

            _countRecalculationService.RecalculateSubstitutionCount(@event, medicalAssistanceAction.GamesetNumber);
        }
        
        private void HandleEvent(MedicalTimeoutEditedEvent @event)
        {
             var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

             var medicalTimeoutAction = actionLogValue.ActionLog.UpdateGameAction<MedicalTimeoutAction>(@event.AggregateId, x =>
             {
                 // The edit replaces the injuries collection wholesale rather than merging it, and
                 // copies the user flag.
                 x.Injuries = @event.MedicalTimeout.Injuries;
                 x.IsUserFlagged = @event.IsUserFlagged;
             });
             
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, medicalTimeoutAction);
        }
        
        private void HandleEvent(RecoveryInterruptionPlayerSetEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var recoveryInterruptionAction = actionLogValue.ActionLog.UpdateGameAction<RecoveryInterruptionAction>(@event.AggregateId, x =>
            {
                // Only the player changes here; outcome and reason are set by their own events.
                x.Player = @event.Player;
            });

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, recoveryInterruptionAction);
        }
        
        private void HandleEvent(RecoveryInterruptionPlayersConfirmedEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            
            var recoveryInterruptionAction = actionLogValue.ActionLog.UpdateGameAction<RecoveryInterruptionAction>(@event.AggregateId, x =>
            {
                // As with medical timeouts, confirming also overwrites the team with the event's
                // team.
                x.IsPlayerConfirmed = true;
                x.TeamId = @event.TeamId;
            });

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, recoveryInterruptionAction);
        }

        private void HandleEvent(RecoveryInterruptionOutcomeSetEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            
            var recoveryInterruptionAction = actionLogValue.ActionLog.UpdateGameAction<RecoveryInterruptionAction>(@event.AggregateId, x =>
            {
                // Only the outcome is changed; the other fields of the action keep their values.
                x.Outcome = @event.Outcome;
            });
            
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, recoveryInterruptionAction);
        }

        private void HandleEvent(RecoveryInterruptionReasonSetEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            
            var recoveryInterruptionAction = actionLogValue.ActionLog.UpdateGameAction<RecoveryInterruptionAction>(@event.AggregateId, x =>
            {
                // Setting the reason here does not touch the player's used flags; only the edit
                // handler below adjusts those.
                x.Reason = @event.Reason;
            });
            
            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, recoveryInterruptionAction);
        }
        
        private void HandleEvent(RecoveryInterruptionEditedEvent @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // The action is fetched and changed in place rather than through UpdateGameAction.
            var recoveryInterruptionAction = actionLogValue.GetGameAction<RecoveryInterruptionAction>(@event.AggregateId);
            
            // The player is resolved from the action's current player, before the edit overwrites
            // it, so the reset below applies to whoever held the interruption before.
            var player = actionLogValue.Setup.GetPlayer(recoveryInterruptionAction.Player);
            // This gives back the allowance used by the old reason. For example, an old reason of
            // ToiletBreak clears that player's IsToiletInterruptionUsed. Reasons other than these
            // two leave the player's flags unchanged.
            switch (recoveryInterruptionAction.Reason)
            {
                case RecoveryInterruptionReason.ToiletBreak:
                    player.IsToiletInterruptionUsed = false;
                    break;
                case RecoveryInterruptionReason.Illness:
                    player.IsIllnessInterruptionUsed = false;
                    break;
            }

            // These fields are overwritten only after the old reason's flag has been cleared;
            // reversing the order would reset the new player instead.
            recoveryInterruptionAction.Player = @event.RecoveryInterruption.Player;
            recoveryInterruptionAction.Outcome = @event.RecoveryInterruption.Outcome;
            recoveryInterruptionAction.Reason = @event.RecoveryInterruption.Reason;
            recoveryInterruptionAction.IsUserFlagged = @event.IsUserFlagged;

            _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, actionLogValue.IsRebootstrapping, recoveryInterruptionAction);

            // Runs after the update notification and receives the edited action, whose Player and
            // Reason now hold the new values.
            _medicalAssistanceService.UpdatePlayerReasonInRecoveryInterruption(@event, recoveryInterruptionAction);
        }
    }
}
