/*
 * Builds a per-fixture action log read model (ActionLogValue) from a stream of ice hockey game
 * events, so that it can also serve callers as an IActionService. The constructor hands the event
 * subscriber to the base aggregator and then uses the base Dispatcher to route each event type it
 * cares about to the HandleEvent overload that takes that type. The side-switch handler here looks
 * up or creates the value for the event's fixture and updates it in place. One ValidationService
 * instance is created per aggregator and shared by all fixtures it tracks, and the public events
 * let consumers react to changes in the log.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shots;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Substitution;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Timeouts;
using QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.VideoReviews;
using QuadeTra.LiveStats.IceHockey.Domain.Events.Common;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Games;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Validation;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Services;
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService
    {
        /// <summary>
        /// Notification points for consumers of the log; ActionUpdated and ActionDeleted share
        /// ActionLogChangedEventArgs, so one handler method can be attached to both.
        /// </summary>
        public event EventHandler<ActionLogAddedAfterEventArgs> ActionAddedAfter;
        public event EventHandler<ActionLogChangedEventArgs> ActionUpdated;
        public event EventHandler<ActionLogChangedEventArgs> ActionDeleted;
        public event EventHandler<ActionLogHasFlaggedActionsChangedEventArgs> ActionLogHasFlaggedActionsChanged;
        public event EventHandler<ActionLogActionFlagsUpdatedEventArgs> ActionFlagsUpdated;

        /// <summary>
        /// Readonly and created once, so every fixture and every event handled by this aggregator
        /// goes through the same validation instance.
        /// </summary>
        private readonly ValidationService validationService;

        /// <summary>
        /// Dispatcher is a base-class member, and the base constructor runs before this body, so it
        /// is available for the registrations below.
        /// </summary>
        public ActionLogAggregator(IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber)
        {
            // Assigned before any Register call, so the service is already in place by the time
            // any handler can be reached through the dispatcher.
            validationService = new ValidationService();

            // Each Register call pairs an event type with the HandleEvent overload whose parameter
            // matches that type; the compiler picks the overload, so an event type with no
            // matching overload would not compile. This first group covers game-wide settings
            // rather than individual actions.
            Dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<StartingLineupsSetEvent>(this, HandleEvent);
            Dispatcher.Register<GameActionClockUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<UserFlaggedActionEvent>(this, HandleEvent);

            // Face-off events cover the action from the call to the puck drop. Like most groups,
            // they include Edited and Inserted variants, so corrections and back-filled actions
            // arrive as their own event types and need their own handlers.
            Dispatcher.Register<FaceOffCalledEvent>(this, HandleEvent);
            Dispatcher.Register<FaceOffPlayerSetEvent>(this, HandleEvent);
            Dispatcher.Register<FaceOffLocationSetEvent>(this, HandleEvent);
            Dispatcher.Register<FaceOffWinnerSetEvent>(this, HandleEvent);
            Dispatcher.Register<FaceOffPuckDroppedEvent>(this, HandleEvent);
            Dispatcher.Register<FaceOffRetakenEvent>(this, HandleEvent);
            Dispatcher.Register<FaceOffReasonSetEvent>(this, HandleEvent);
            Dispatcher.Register<FaceOffEditedEvent>(this, HandleEvent);
            Dispatcher.Register<FaceOffInsertedEvent>(this, HandleEvent);

            Dispatcher.Register<TimeoutCalledEvent>(this, HandleEvent);
            Dispatcher.Register<TimeoutTypeSetEvent>(this, HandleEvent);
            Dispatcher.Register<TimeoutEditedEvent>(this, HandleEvent);
            Dispatcher.Register<TimeoutInsertedEvent>(this, HandleEvent);

            // Covers both delayed and regular penalties, plus the event that ties a penalty to a
            // penalty shot.
            Dispatcher.Register<DelayedPenaltyCalledEvent>(this, HandleEvent);
            Dispatcher.Register<DelayedPenaltyEditedEvent>(this, HandleEvent);
            Dispatcher.Register<DelayedPenaltyInsertedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyCalledEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyConfirmedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyEditedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyInsertedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyLinkedToPenaltyShotEvent>(this, HandleEvent);

            // Foul serve start and end each have their own edit, insert, delete and game clock
            // update events, so the two ends of a serve can be changed independently.
            Dispatcher.Register<FoulServeStartedEvent>(this, HandleEvent);
            Dispatcher.Register<FoulServeStartEditedEvent>(this, HandleEvent);
            Dispatcher.Register<FoulServeStartInsertedEvent>(this, HandleEvent);
            Dispatcher.Register<FoulServeStartDeletedEvent>(this, HandleEvent);
            Dispatcher.Register<FoulServeStartGameClockUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<FoulServeEndedEvent>(this, HandleEvent);
            Dispatcher.Register<FoulServeEndEditedEvent>(this, HandleEvent);
            Dispatcher.Register<FoulServeEndInsertedEvent>(this, HandleEvent);
            Dispatcher.Register<FoulServeEndDeletedEvent>(this, HandleEvent);
            Dispatcher.Register<FoulServeEndGameClockUpdatedEvent>(this, HandleEvent);

            Dispatcher.Register<ShotAttemptedEvent>(this, HandleEvent);
            Dispatcher.Register<ShotPlayerAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<ShotPlayerLocationSetEvent>(this, HandleEvent);
            Dispatcher.Register<ShotOutcomeSetEvent>(this, HandleEvent);
            Dispatcher.Register<ShotBlockingPlayerAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<ShotEditedEvent>(this, HandleEvent);
            Dispatcher.Register<ShotInsertedEvent>(this, HandleEvent);

            Dispatcher.Register<GoalScoredEvent>(this, HandleEvent);
            Dispatcher.Register<GoalScoringPlayerAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<GoalScoringPlayerLocationSetEvent>(this, HandleEvent);
            Dispatcher.Register<GoalAssistsSetEvent>(this, HandleEvent);
            Dispatcher.Register<GoalNetLocationSetEvent>(this, HandleEvent);
            Dispatcher.Register<GoalLineupSetEvent>(this, HandleEvent);
            Dispatcher.Register<GoalConfirmedEvent>(this, HandleEvent);
            Dispatcher.Register<GoalEditedEvent>(this, HandleEvent);
            Dispatcher.Register<GoalInsertedEvent>(this, HandleEvent);

            // Registered under a base event type rather than a concrete one, unlike every other
            // registration here.
            Dispatcher.Register<PeriodSetUpEventBase>(this, HandleEvent);
            Dispatcher.Register<PeriodStartedEvent>(this, HandleEvent);
            Dispatcher.Register<PeriodEndedEvent>(this, HandleEvent);
            Dispatcher.Register<PeriodConfirmedEvent>(this, HandleEvent);

            Dispatcher.Register<PlayerSubstitutedEvent>(this, HandleEvent);
            Dispatcher.Register<SubstitutionEditedEvent>(this, HandleEvent);
            Dispatcher.Register<SubstitutionInsertedEvent>(this, HandleEvent);

            // These events carry no action kind in their names, so they can apply to any kind of
            // game action, including reviewing it or removing it.
            Dispatcher.Register<GameActionPutUnderReviewEvent>(this, HandleEvent);
            Dispatcher.Register<GameActionVideoReviewOutcomeSetEvent>(this, HandleEvent);
            Dispatcher.Register<GameActionVideoReviewCancelledEvent>(this, HandleEvent);
            Dispatcher.Register<GameActionCancelledAndDeletedEvent>(this, HandleEvent);

            // Four distinct ways a game can end, each registered separately.
            Dispatcher.Register<GameEndedEvent>(this, HandleEvent);
            Dispatcher.Register<GameFinalizedEvent>(this, HandleEvent);
            Dispatcher.Register<GameEndedEarlyEvent>(this, HandleEvent);
            Dispatcher.Register<GameAbandonedEvent>(this, HandleEvent);

            Dispatcher.Register<PenaltyShotAwardedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyShotPlayerAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyShotIceLocationSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyShotNetLocationSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyShotOutcomeSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyShotGoalConfirmedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyShotEditedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyShotInsertedEvent>(this, HandleEvent);

            // Shootout rounds can be removed as well as set, so a round's shots cannot be treated
            // as append-only.
            Dispatcher.Register<ShootoutStartedEvent>(this, HandleEvent);
            Dispatcher.Register<ShootoutTypeSetEvent>(this, HandleEvent);
            Dispatcher.Register<ShootoutShotPlayerSetEvent>(this, HandleEvent);
            Dispatcher.Register<ShootoutShotOutcomeSetEvent>(this, HandleEvent);
            Dispatcher.Register<ShootoutRoundRemovedEvent>(this, HandleEvent);
            Dispatcher.Register<ShootoutConfirmedEvent>(this, HandleEvent);
            Dispatcher.Register<ShootoutScoreConfirmedEvent>(this, HandleEvent);
            Dispatcher.Register<ShootoutEditedEvent>(this, HandleEvent);
            Dispatcher.Register<ShootoutInsertedEvent>(this, HandleEvent);

            // Video review events describe the review itself, separate from the per-action review
            // events registered above.
            Dispatcher.Register<VideoReviewStartedEvent>(this, HandleEvent);
            Dispatcher.Register<VideoReviewReviewableActionSetEvent>(this, HandleEvent);
            Dispatcher.Register<VideoReviewConfirmedEvent>(this, HandleEvent);
            Dispatcher.Register<VideoReviewActionTypeSetEvent>(this, HandleEvent);
            Dispatcher.Register<VideoReviewTypeSetEvent>(this, HandleEvent);
            Dispatcher.Register<VideoReviewOutcomeSetEvent>(this, HandleEvent);
            Dispatcher.Register<VideoReviewEditedEvent>(this, HandleEvent);
            Dispatcher.Register<VideoReviewInsertedEvent>(this, HandleEvent);

            // The only event whose handler sits in this file.
            Dispatcher.Register<TeamsSwitchedSidesEvent>(this, HandleEvent);
        }

        /// <summary>
        /// GetOrCreateAggregatedValue keys the value by FixtureId and creates it if it is absent,
        /// so a side switch recorded before any other event for that fixture still sets the left
        /// team. For example, an event with LeftTeamId B on a fixture that has no value yet creates
        /// that value and records B as the left team.
        /// </summary>
        private void HandleEvent(TeamsSwitchedSidesEvent @event) => GetOrCreateAggregatedValue(@event.FixtureId)
            .UpdateLeftTeam(@event.LeftTeamId);
    }
}
