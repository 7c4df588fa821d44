/*
 * Builds a per-fixture football action log from a stream of domain events and answers read queries
 * against it. Every event arrives at one handler, which fetches the fixture's ActionLogValue,
 * locks it and lets runtime overload resolution pick the ApplyEvent method matching the event's
 * concrete type. Each ApplyEvent overload copies fields from its event into one ActionLogValue
 * call, keyed by the action id and running some location fields through EventTranslator first. The
 * query methods read that same per-fixture value through the same accessor. Writes to one fixture
 * are serialized by the lock, and a state-changed notification follows each event.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Corners;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Movement;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;
using Var = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Var;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog
{
    /// <summary>
    /// Keeps one ActionLogValue per fixture id, obtained through the base class's
    /// GetOrCreateAggregatedValue and CreateAggregatedValue. Commands change it only through
    /// HandleEvent, and queries read it directly.
    /// </summary>
    public sealed class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>
    {
        public ActionLogAggregator(IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber)
        {
            // Registering for the base Event type sends every event to HandleEvent. Choosing among
            // event kinds is left entirely to the ApplyEvent overloads below.
            Dispatcher.Register<Event>(this, HandleEvent);
        }

        private void HandleEvent(Event @event)
        {
            try
            {
                // This runs before any check of the event type, so even an event with no matching
                // overload still obtains a value for its FixtureId.
                var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);
                // Locking the fixture's own value serializes appliers for one fixture, while
                // events for different fixtures can run in parallel. The query methods below do
                // not take this lock.
                lock (actionLogValue)
                {
                    // The dynamic cast defers overload choice to runtime, using the event's actual
                    // type. A GoalAddedEvent binds to the GoalAddedEvent overload, and a subtype
                    // with no closer match binds to the nearest base-type overload, ending at
                    // ApplyEvent(Event, ...).
                    ApplyEvent((dynamic)@event, actionLogValue);
                    // This is raised for every event, including those the fallback overload
                    // ignores. It stays inside the lock, so the notification for one event comes
                    // before the next write to the same fixture.
                    RaiseStateChanged(@event.FixtureId);
                }
            }
            catch (Exception exception)
            {
                // `throw;` keeps the original stack trace after logging, so the failure still
                // reaches whoever delivered the event. The notification on the line above is
                // skipped when ApplyEvent throws.
                Logger.Error(exception, "Error consuming event.");
                throw;
            }
        }

        /// <summary>
        /// All the read methods below resolve the fixture through the same accessor HandleEvent
        /// uses, so they observe the value the event path writes. Iteration order and bounds come
        /// from ActionLogValue.
        /// </summary>
        public IEnumerable<Action> EnumerateActions(string fixtureId)
        {
            var actionLogValue = GetOrCreateAggregatedValue(fixtureId);
            return actionLogValue.EnumerateActions();
        }

        public IEnumerable<Action> ReverseEnumerateActions(string fixtureId)
        {
            var actionLogValue = GetOrCreateAggregatedValue(fixtureId);
            return actionLogValue.ReverseEnumerateActions();
        }

        /// <summary>
        /// fromActionId is handed straight to ActionLogValue. Whether the start action itself is
        /// included, and what happens for an unknown id, is decided there.
        /// </summary>
        public IEnumerable<Action> ReverseEnumerateActionsFrom(string fixtureId, int fromActionId)
        {
            var actionLogValue = GetOrCreateAggregatedValue(fixtureId);
            return actionLogValue.ReverseEnumerateActionsFrom(fromActionId);
        }

        public IEnumerable<Action> EnumerateActionsFrom(string fixtureId, int fromActionId)
        {
            var actionLogValue = GetOrCreateAggregatedValue(fixtureId);
            return actionLogValue.EnumerateActionsFrom(fromActionId);
        }

        /// <summary>
        /// This is the same as calling GetAction&lt;Action&gt;, so it returns the action under its
        /// base type whatever its concrete kind.
        /// </summary>
        public Action GetAction(string fixtureId, int actionId)
        {
            var actionLogValue = GetOrCreateAggregatedValue(fixtureId);

            return actionLogValue.GetAction<Action>(actionId);
        }

        /// <summary>
        /// T narrows the result to a specific action kind. The cast or type check against T happens
        /// inside ActionLogValue.GetAction&lt;T&gt;.
        /// </summary>
        public T GetAction<T>(string fixtureId, int actionId)
            where T : Action
        {
            var actionLogValue = GetOrCreateAggregatedValue(fixtureId);

            return actionLogValue.GetAction<T>(actionId);
        }

        /// <summary>
        /// This reads LastAction straight from the value without iterating, so it may be null or
        /// default when a fixture has no actions yet.
        /// </summary>
        public Action GetLastAction(string fixtureId)
        {
            var actionLogValue = GetOrCreateAggregatedValue(fixtureId);

            return actionLogValue.LastAction;
        }

        /// <summary>
        /// The runtime binder picks this overload for any Event subtype without a closer match.
        /// Such events change nothing here but still trigger RaiseStateChanged in HandleEvent.
        /// </summary>
        private static void ApplyEvent(Event @event, ActionLogValue actionLogValue)
        {
            // This is deliberately left empty so that the dispatching fallback (to event, actionLogValue) doesn't barf.
        }

        /// <summary>
        /// A goal is first added with only time and team. The location, scorer, net section,
        /// assists and body part arrive as separate events below and are matched by the same
        /// GameActionId.
        /// </summary>
        private static void ApplyEvent(GoalAddedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddGoal(
                @event.GameActionId,
                @event.GameTime,
                @event.GoalForTeam);
        }

        private static void ApplyEvent(GoalPitchLocationAssignedEvent @event, ActionLogValue actionLogValue)
        {
            // EventTranslator.Translate converts a domain-event location value into the form
            // ActionLogValue takes. Fields passed without it are handed over unchanged.
            actionLogValue.AssignGoalPitchLocation(@event.GameActionId, EventTranslator.Translate(@event.GoalLocation));
        }

        private static void ApplyEvent(GoalAllocatedToPlayerEvent @event, ActionLogValue actionLogValue)
        {
            // ScorerTeamId is passed along with the player, so the scorer's team is recorded
            // separately from GoalForTeam given when the goal was added.
            actionLogValue.AddGoalScorer(@event.GameActionId, @event.ScorerTeamId, @event.ScorerPlayerId);
        }

        private static void ApplyEvent(GoalNetSectionAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignGoalNetSection(
                @event.GameActionId,
                @event.Section,
                EventTranslator.Translate(@event.LocationWithinGoalNetSection));
        }

        private static void ApplyEvent(AssistAddedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddAssist(
                @event.GameActionId,
                @event.TeamId,
                @event.PlayerId);
        }

        /// <summary>
        /// Unlike AddAssist, this passes no team id, only the action id and player.
        /// </summary>
        private static void ApplyEvent(SecondAssistAddedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddSecondAssist(
                @event.GameActionId,
                @event.PlayerId);
        }

        private static void ApplyEvent(GoalScoringBodyPartAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddGoalScoringBodyPart(
                @event.GameActionId,
                @event.ScoringBodyPart);
        }

        /// <summary>
        /// Edit events carry PhaseTime where Add events carry GameTime, and they pass every goal
        /// field in one call, so an edit replaces the whole set instead of arriving piece by piece.
        /// </summary>
        private static void ApplyEvent(GoalEditedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.EditGoal(
                @event.GameActionId,
                @event.PhaseTime,
                @event.GoalForTeamId,
                EventTranslator.Translate(@event.PitchLocation),
                @event.ScorerTeamId,
                @event.ScorerPlayerId,
                @event.AssistedByTeamId,
                @event.AssistedByPlayerId,
                @event.SecondAssistPlayerId,
                @event.GoalNetSection,
                EventTranslator.Translate(@event.LocationWithinGoalNetSection),
                @event.ScoringBodyPart,
                @event.Description);
        }

        /// <summary>
        /// The argument order differs from EditGoal: Description comes before ScoringBodyPart here,
        /// and GameActionRelativePosition is last. Keep each call aligned with its own target
        /// signature when fields are added.
        /// </summary>
        private static void ApplyEvent(GoalInsertedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.InsertGoal(
                @event.GameActionId,
                @event.GameTime,
                @event.GoalForTeamId,
                EventTranslator.Translate(@event.PitchLocation),
                @event.ScorerTeamId,
                @event.ScorerPlayerId,
                @event.AssistedByTeamId,
                @event.AssistedByPlayerId,
                @event.SecondAssistPlayerId,
                @event.GoalNetSection,
                EventTranslator.Translate(@event.LocationWithinGoalNetSection),
                @event.Description,
                @event.ScoringBodyPart,
                @event.GameActionRelativePosition);
        }

        /// <summary>
        /// Unlike goals, substitutions split GameTime into a translated Phase and a raw Time. Each
        /// registration carries one player, with IsOut telling which side of the swap that player
        /// is.
        /// </summary>
        private static void ApplyEvent(SubstitutionRegisteredEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddSubstitution(
                @event.GameActionId,
                EventTranslator.Translate(@event.GameTime.Phase),
                @event.GameTime.Time,
                @event.TeamId,
                @event.PlayerId,
                @event.IsOut);
        }

        /// <summary>
        /// This updates a player on an existing substitution identified by GameActionId. IsOut
        /// again chooses the outgoing or incoming slot.
        /// </summary>
        private static void ApplyEvent(PlayerSetInSubstitutionEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.SetPlayerInSubstitution(@event.GameActionId, @event.PlayerId, @event.IsOut);
        }

        private static void ApplyEvent(PlayerDeletedFromSubstitutionEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.DeletePlayerFromSubstitution(@event.GameActionId, @event.PlayerId);
        }

        /// <summary>
        /// The edit supplies both the out and in player in one call, rather than one player plus an
        /// IsOut flag as registration does.
        /// </summary>
        private static void ApplyEvent(SubstitutionEditedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.EditSubstitution(
                @event.GameActionId,
                @event.PhaseTime,
                @event.TeamId,
                @event.OutPlayerId,
                @event.InPlayerId);
        }

        /// <summary>
        /// GameActionRelativePosition is the first argument here, while the other Insert calls put
        /// it after the action id and fields.
        /// </summary>
        private static void ApplyEvent(SubstitutionInsertedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.InsertSubstitution(@event.GameActionRelativePosition,
                @event.GameActionId,
                EventTranslator.Translate(@event.GameTime.Phase),
                @event.GameTime.Time,
                @event.TeamId,
                @event.OutPlayerId,
                @event.InPlayerId);
        }

        /// <summary>
        /// Like substitutions, keeper changes pass Phase and Time separately, with both entering
        /// and leaving keeper ids in one event.
        /// </summary>
        private static void ApplyEvent(GoalKeeperChangedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddGoalkeeperChange(@event.GameActionId,
                EventTranslator.Translate(@event.GameTime.Phase),
                @event.GameTime.Time,
                @event.TeamId,
                @event.GoalKeeperEnteringId,
                @event.GoalKeeperLeavingId);
        }

        private static void ApplyEvent(GoalKeeperChangeInsertedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.InsertGoalKeeperChange(@event.GameActionId,
                EventTranslator.Translate(@event.GameTime.Phase),
                @event.GameTime.Time,
                @event.TeamId,
                @event.GoalKeeperEnteringId,
                @event.GoalKeeperLeavingId,
                @event.GameActionRelativePosition);
        }

        private static void ApplyEvent(CardAwardedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddCard(@event.GameActionId, @event.GameTime, @event.TeamId, @event.CardType);
        }

        /// <summary>
        /// EffectActionId ties the card to another action id, which is kept alongside the card's
        /// own GameActionId.
        /// </summary>
        private static void ApplyEvent(CardCausedActionEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddCardCausingAction(
                @event.GameActionId,
                @event.GameTime,
                @event.TeamId,
                @event.CardType,
                @event.EffectActionId);
        }

        /// <summary>
        /// The card type is overwritten with the event's RecalculatedCardType, which may differ
        /// from the type given when the card was awarded.
        /// </summary>
        private static void ApplyEvent(CardTypeAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.UpdateCardType(@event.GameActionId, @event.RecalculatedCardType);
        }

        private static void ApplyEvent(BookingReasonAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.UpdateCardReason(@event.GameActionId, @event.Reason);
        }

        private static void ApplyEvent(CardAllocatedToTeamMemberEvent @event, ActionLogValue actionLogValue)
        {
            // The card is attached to a team member id rather than a player id, and no team id is
            // passed with it.
            actionLogValue.AllocateCardToTeamMember(@event.GameActionId, @event.TeamMemberId);
        }

        private static void ApplyEvent(BookingEditedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.EditBooking(@event.GameActionId, @event.TeamId, @event.CardType, @event.Reason,
                @event.TeamMemberId, @event.PhaseTime);
        }

        private static void ApplyEvent(BookingInsertedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.InsertBooking(@event.GameActionId, @event.GameTime, @event.TeamId, @event.TeamMemberId,
                @event.CardType, @event.Reason, @event.GameActionRelativePosition);
        }

        /// <summary>
        /// Booking deletion goes through the generic DeleteAction, the same call
        /// GameActionDeletedEvent uses. VAR, game-finish and shootout deletions use their own
        /// methods.
        /// </summary>
        private static void ApplyEvent(BookingDeletedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.DeleteAction(@event.GameActionId);
        }

        private static void ApplyEvent(ShotAddedEvent @event, ActionLogValue actionLogValue)
        {
            // Here PitchLocation is passed as it is, while ShotPitchLocationAssignedEvent and
            // ShotInsertedEvent pass their location through EventTranslator first.
            actionLogValue.AddShot(@event.GameActionId, @event.GameTime, @event.TeamId, @event.PitchLocation);
        }

        private static void ApplyEvent(ShotAllocatedToPlayerEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AllocateShotToPlayer(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(ShotOutcomeAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignShotOutcome(@event.GameActionId, @event.ShotOutcome);
        }

        /// <summary>
        /// Zone is passed raw, and only the finer LocationWithinZone is translated.
        /// </summary>
        private static void ApplyEvent(ShotOutcomeLocationAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignShotOutcomeZone(
                @event.GameActionId,
                @event.Zone,
                EventTranslator.Translate(@event.LocationWithinZone));
        }

        private static void ApplyEvent(ShotPitchLocationAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignShotLocation(@event.GameActionId, EventTranslator.Translate(@event.Location));
        }

        /// <summary>
        /// WasSaved and IsTeamSave are stored as a pair, and both come from the one event.
        /// </summary>
        private static void ApplyEvent(ShotSaveAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignSaveOnShot(@event.GameActionId, @event.WasSaved, @event.IsTeamSave);
        }

        private static void ApplyEvent(ShotEditedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.EditShot(
                @event.GameActionId,
                @event.TeamId,
                @event.PitchLocation,
                @event.PlayerId,
                @event.Outcome,
                @event.OutcomeZone,
                EventTranslator.Translate(@event.LocationWithinSection),
                @event.WasSaved,
                @event.IsTeamSave,
                @event.PhaseTime);
        }

        private static void ApplyEvent(ShotInsertedEvent @event, ActionLogValue actionLogValue)
        {
            // Here the relative position is the fourth argument, ahead of the shot details, unlike
            // InsertGoal, where it comes last.
            actionLogValue.InsertShot(
                @event.GameActionId,
                @event.GameTime,
                @event.TeamId,
                @event.GameActionRelativePosition,
                EventTranslator.Translate(@event.PitchLocation),
                @event.PlayerId,
                @event.Outcome,
                EventTranslator.Translate(@event.LocationWithinSection),
                @event.OutcomeZone,
                @event.WasSaved,
                @event.IsTeamSave);
        }

        private static void ApplyEvent(CornerAddedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddCorner(@event.GameActionId, @event.GameTime, @event.TeamId);
        }

        private static void ApplyEvent(CornerEditedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.EditCorner(@event.GameActionId, @event.PhaseTime, @event.TeamId);
        }

        private static void ApplyEvent(CornerInsertedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.InsertCorner(@event.GameActionId, @event.GameTime, @event.TeamId,
                @event.GameActionRelativePosition);
        }

        /// <summary>
        /// Game start and phase start share AddPhaseStart. GameStartedEvent supplies GameActionId,
        /// while the Phase events supply a property named ActionId.
        /// </summary>
        private static void ApplyEvent(GameStartedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddPhaseStart(@event.GameActionId, @event.GameTime, @event.ActualTimeUtc);
        }

        private static void ApplyEvent(PhaseStartedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddPhaseStart(@event.ActionId, @event.GameTime, @event.ActualTimeUtc);
        }

        private static void ApplyEvent(PhaseEndedEvent @event, ActionLogValue actionLogValue)
        {
            // Both game time and wall-clock ActualTimeUtc are recorded for the phase end. The edit
            // below passes only game time.
            actionLogValue.AddPhaseEnd(@event.ActionId, @event.GameTime, @event.ActualTimeUtc);
        }

        private static void ApplyEvent(PhaseEndEditedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.EditPhaseEnd(@event.GameActionId, @event.GameTime);
        }

        private static void ApplyEvent(GameFinishedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddGameEnd(@event.ActionId, @event.GameTime, @event.ActualTimeUtc);
        }

        private static void ApplyEvent(GameFinishEditedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.EditGameEnd(@event.GameActionId, @event.GameTime);
        }

        private static void ApplyEvent(GameFinishDeletedEvent @event, ActionLogValue actionLogValue)
        {
            // Only the game-end action is removed, through its own method rather than the generic
            // DeleteAction.
            actionLogValue.DeleteGameEnd(@event.GameActionId);
        }

        /// <summary>
        /// A phase action becomes an empty placeholder holding only an id and game time, the same
        /// call GameActionRegistrationEvent makes.
        /// </summary>
        private static void ApplyEvent(PhaseActionEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddEmpty(@event.ActionId, @event.GameTime);
        }

        private static void ApplyEvent(FreeKickAddedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddFreeKick(@event.GameActionId, @event.GameTime, @event.TeamId);
        }

        private static void ApplyEvent(FreeKickFromActionAddedEvent @event, ActionLogValue actionLogValue)
        {
            // CausedByActionId links the free kick to the earlier action that led to it, for
            // example a foul recorded under another id.
            actionLogValue.AddFreeKickFromAction(@event.GameActionId, @event.GameTime, @event.TeamId,
                @event.CausedByActionId);
        }

        private static void ApplyEvent(FreeKickReasonAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignFreeKickReason(@event.GameActionId, @event.Reason);
        }

        private static void ApplyEvent(FreeKickSufferedPlayerAssignedEvent @event, ActionLogValue actionLogValue)
        {
            // The fouled player and the player committing the foul are set by separate events,
            // each updating the same free kick by id.
            actionLogValue.AssignFoulSufferedPlayer(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(FreeKickCommittedPlayerAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignFoulCommittedPlayer(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(FreeKickEditedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.EditFreeKick(@event.GameActionId, @event.PhaseTime, @event.TeamId, @event.Reason,
                @event.SufferedPlayerId, @event.CommittedPlayerId, @event.CausedByActionId);
        }

        private static void ApplyEvent(FreeKickInsertedEvent @event, ActionLogValue actionLogValue)
        {
            // Here GameActionRelativePosition sits before CausedByActionId, which is last.
            actionLogValue.InsertFreeKick(@event.GameActionId, @event.GameTime, @event.TeamId, @event.Reason,
                @event.SufferedPlayerId, @event.CommittedPlayerId, @event.GameActionRelativePosition,
                @event.CausedByActionId);
        }

        private static void ApplyEvent(PenaltyAddedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddPenalty(@event.GameActionId, @event.GameTime, @event.TeamId);
        }

        private static void ApplyEvent(PenaltyPitchLocationAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignPenaltyPitchLocation(@event.GameActionId,
                EventTranslator.Translate(@event.PitchLocation));
        }

        private static void ApplyEvent(PenaltyAddedFromActionEvent @event, ActionLogValue actionLogValue)
        {
            // As with free kicks, CausedByActionId records the action that produced the penalty.
            actionLogValue.AddPenaltyFromAction(@event.GameActionId, @event.GameTime, @event.TeamId,
                @event.CausedByActionId);
        }

        private static void ApplyEvent(PenaltyFoulAgainstPlayerAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignFoulAgainstPlayerForPenalty(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyFoulCommitterAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignPenaltyFoulCommitter(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyReasonAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignPenaltyReason(@event.GameActionId, @event.Reason);
        }

        private static void ApplyEvent(PenaltyTakerAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignPenaltyTaker(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyRetakenEvent @event, ActionLogValue actionLogValue)
        {
            // A retake is signalled by the action id alone. Any retake count is kept inside
            // ActionLogValue, although edit and insert events set RetakesCount explicitly.
            actionLogValue.RetakePenalty(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyOutcomeAssignedEvent @event, ActionLogValue actionLogValue)
        {
            // TakenGameTime is stored with the outcome and is separate from the GameTime given
            // when the penalty was added.
            actionLogValue.AssignPenaltyOutcome(@event.GameActionId, @event.Outcome, @event.TakenGameTime);
        }

        private static void ApplyEvent(PenaltyOutcomeLocationAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignPenaltyOutcomeLocation(@event.GameActionId, @event.Section,
                EventTranslator.Translate(@event.LocationWithinSection));
        }

        private static void ApplyEvent(PenaltySaveAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignPenaltyWasSaved(@event.GameActionId, @event.WasSaved);
        }

        private static void ApplyEvent(PenaltyEditedEvent @event, ActionLogValue actionLogValue)
        {
            // This passes the full penalty state in one call. Both PitchLocation and
            // LocationWithinSection are translated, while Section, Reason and the player ids go
            // through raw.
            actionLogValue.EditPenalty(@event.GameActionId, @event.Outcome, @event.Section,
                EventTranslator.Translate(@event.PitchLocation),
                EventTranslator.Translate(@event.LocationWithinSection),
                @event.Reason,
                @event.FouledPlayerId, @event.FoulAgainstPlayerId, @event.TakingPlayerId, @event.PhaseTime,
                @event.TakenPhaseTime, @event.TeamId, @event.RetakesCount, @event.WasSaved, @event.Description,
                @event.CausedByActionId);
        }

        private static void ApplyEvent(PenaltyInsertedEvent @event, ActionLogValue actionLogValue)
        {
            // The order differs from EditPenalty: Reason comes before Section, GameTime stands in
            // for PhaseTime, and the relative position sits just before CausedByActionId.
            actionLogValue.InsertPenalty(@event.GameActionId, @event.Outcome, @event.Reason, @event.Section,
                EventTranslator.Translate(@event.PitchLocation), EventTranslator.Translate(@event.LocationWithinSection),
                @event.FouledPlayerId, @event.FoulAgainstPlayerId, @event.TakingPlayerId, @event.GameTime,
                @event.TakenPhaseTime, @event.TeamId, @event.RetakesCount, @event.WasSaved, @event.Description,
                @event.GameActionRelativePosition, @event.CausedByActionId);
        }

        private static void ApplyEvent(VarAddedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AddVar(@event.GameActionId, @event.GameTime);
        }

        private static void ApplyEvent(VarAssignedEvent2 @event, ActionLogValue actionLogValue)
        {
            // ActionUnderReviewId links the VAR action to the action being reviewed, so both ids
            // refer to actions in the same log.
            actionLogValue.AssignVar(@event.GameActionId, @event.ActionUnderReviewId);
        }

        private static void ApplyEvent(VarOutcomeAssignedEvent2 @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignVarOutcome(@event.GameActionId, @event.Outcome);
        }

        private static void ApplyEvent(VarReasonAssignedEvent2 @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignVarReason(@event.GameActionId, @event.Reason);
        }

        private static void ApplyEvent(VarTeamAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignVarTeam(@event.GameActionId, @event.TeamId);
        }

        private static void ApplyEvent(VarDeletedEvent2 @event, ActionLogValue actionLogValue)
        {
            // A VAR is removed through DeleteVar rather than the generic DeleteAction used for
            // bookings and plain game actions.
            actionLogValue.DeleteVar(@event.GameActionId);
        }

        private static void ApplyEvent(VarInsertedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.InsertVar(@event.GameActionId, @event.ActionUnderReviewId, @event.GameTime,
                @event.GameActionRelativePosition, @event.Outcome, @event.Reason, @event.TeamId);
        }

        private static void ApplyEvent(VarEditedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.EditVar(@event.GameActionId, @event.ActionUnderReviewId, @event.PhaseTime, @event.Outcome,
                @event.Reason, @event.TeamId);
        }

        private static void ApplyEvent(PlayersForPenaltyShootoutChangedEvent @event, ActionLogValue actionLogValue)
        {
            // One event carries both teams' taker lists and goalkeeper ids, so each change
            // replaces the whole shootout line-up in one action.
            actionLogValue.ChangePlayersForPenaltyShootout(@event.GameActionId, @event.TeamOneTakers,
                @event.TeamOneGoalkeeperId, @event.TeamTwoTakers, @event.TeamTwoGoalkeeperId, @event.GameTime);
        }

        private static void ApplyEvent(PlayersForPenaltyShootoutChangeDeletedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.RemovePlayersForPenaltyShootout(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyShootoutPlayersChangeEditedEvent @event,
            ActionLogValue actionLogValue)
        {
            actionLogValue.EditPenaltyShootoutPlayersChange(
                @event.GameActionId, @event.TeamOneTakers,
                @event.TeamOneGoalkeeperId,
                @event.TeamTwoTakers, @event.TeamTwoGoalkeeperId, @event.PhaseTime);
        }

        private static void ApplyEvent(PenaltyShootoutAddedEvent @event, ActionLogValue actionLogValue)
        {
            // A shootout kick is added with its taker already known.
            // AssignPenaltyShootoutKickTaker can still change the taker later by id.
            actionLogValue.AddPenaltyShootoutKick(@event.GameActionId, @event.GameTime, @event.TeamId, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyShootoutTakerAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignPenaltyShootoutKickTaker(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyShootoutOutcomeAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignPenaltyShootoutKickOutcome(@event.GameActionId, @event.Outcome);
        }

        private static void ApplyEvent(PenaltyShootoutOutcomeLocationAssignedEvent @event, ActionLogValue actionLogValue)
        {
            // Only the section is stored for a shootout kick. No EventTranslator step is applied,
            // unlike the penalty outcome location.
            actionLogValue.AssignPenaltyShootoutKickSection(@event.GameActionId, @event.Section);
        }

        private static void ApplyEvent(PenaltyShootoutSaveAssignedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.AssignPenaltyShootoutKickSave(@event.GameActionId, @event.WasSaved);
        }

        private static void ApplyEvent(PenaltyShootoutRetakenEvent @event, ActionLogValue actionLogValue)
        {
            // Shootout retakes use their own method, separate from RetakePenalty for in-game
            // penalties.
            actionLogValue.RetakeShootoutKick(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyShootoutDeletedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.RemovePenaltyShootoutKick(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyShootoutEditedEvent @event, ActionLogValue actionLogValue)
        {
            // The edit supplies RetakesCount directly, setting the count instead of adding to it
            // as RetakeShootoutKick events do.
            actionLogValue.EditPenaltyShootoutKick(@event.GameActionId, @event.PhaseTime, @event.TeamId, @event.PlayerId,
                @event.Outcome, @event.OutcomeZone, @event.WasSaved, @event.Description, @event.RetakesCount);
        }

        private static void ApplyEvent(PenaltyShootoutInsertedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.InsertPenaltyShootoutKick(@event.GameActionId, @event.GameTime, @event.TeamId,
                @event.PlayerId, @event.Outcome, @event.OutcomeZone, @event.WasSaved, @event.Description,
                @event.RetakesCount,
                @event.GameActionRelativePosition);
        }

        private static void ApplyEvent(GameActionRegistrationEvent @event, ActionLogValue actionLogValue)
        {
            // A registration with no type-specific detail becomes an empty action holding id and
            // time, which later events can build on.
            actionLogValue.AddEmpty(@event.GameActionId, @event.GameTime);
        }

        private static void ApplyEvent(GameActionInsertedEvent @event, ActionLogValue actionLogValue)
        {
            // GameActionRelativePosition places the new empty action relative to existing ones
            // instead of appending it at the end.
            actionLogValue.InsertEmpty(@event.GameActionId, @event.GameTime, @event.GameActionRelativePosition);
        }

        private static void ApplyEvent(GameActionDeletedEvent @event, ActionLogValue actionLogValue)
        {
            actionLogValue.DeleteAction(@event.GameActionId);
        }

        private static void ApplyEvent(GameActionsMovedEvent @event, ActionLogValue actionLogValue)
        {
            // The actions in GameActionIdsToMove are repositioned relative to TargetId in the
            // given Direction, all in one call under the fixture lock.
            actionLogValue.MovePlayByPlayEvents(
                @event.TargetId,
                @event.GameActionIdsToMove,
                @event.Direction);
        }

        /// <summary>
        /// The base class calls this factory when a fixture has no value yet. The new value is
        /// built from the fixture id alone, holding no events.
        /// </summary>
        protected override ActionLogValue CreateAggregatedValue(string fixtureId)
        {
            return new ActionLogValue(fixtureId);
        }

        /// <summary>
        /// Fixed at true by a get-only auto-property initializer, so the setting cannot differ per
        /// fixture or change at runtime.
        /// </summary>
        protected override bool RecreateAggregatedValueOnBootstrap { get; } = true;

        /// <summary>
        /// Left empty, so this aggregator adds no step of its own after a fixture's value is
        /// rebootstrapped.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ActionLogValue aggregatedValue)
        {
        }
    }
}
