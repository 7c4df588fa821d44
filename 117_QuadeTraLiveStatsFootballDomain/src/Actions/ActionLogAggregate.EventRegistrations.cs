/*
 * Connects the action-log aggregate to the shared event dispatcher so that football events reach
 * it. The constructor keeps the setup and state aggregates it is given and creates its own
 * ActionLog. It then subscribes a HandleEvent handler for each event type listed, covering the
 * clock, shots, cards, goals, kick-offs, substitutions, goalkeepers, injuries, restarts,
 * penalties, VAR, flagging, moves, shootouts, phases and the end of the game. Last, it builds a
 * players-on-pitch tracker that reads the same dispatcher, so the tracker sees the same event
 * stream as the aggregate.
 */
using System;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events.Corners;
using QuadeTra.LiveStats.Football.Domain.Events.Flagging;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Injury;
using QuadeTra.LiveStats.Football.Domain.Events.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Events.Movement;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Events.ThrowIn;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.State;

namespace QuadeTra.LiveStats.Football.Domain.Actions;

internal partial class ActionLogAggregate : AggregateBase
{
    /// <summary>
    /// The fixture id provider, id sequencer and dispatcher go to AggregateBase, and the
    /// registrations below use the base's EventDispatcher member rather than the parameter. An
    /// event type that is not registered here does not reach these handlers. Adding one needs both
    /// a Register call and a HandleEvent overload the compiler can bind to it.
    /// </summary>
    public ActionLogAggregate(Func<string> fixtureIdProvider, GameSetupAggregate gameSetup,
        SequencedIdProvider sequencedId, GameStateAggregate gameState, EventDispatcher eventDispatcher)
        : base(fixtureIdProvider, sequencedId, eventDispatcher)
    {
        // The setup and state aggregates are assigned before any handler is registered, so both
        // fields are already set by the time a subscribed HandleEvent overload can be reached.
        this.gameSetup = gameSetup;
        this.gameState = gameState;
        // Each aggregate builds its own ActionLog instead of receiving one, so the dispatched
        // events below are what fill it.
        ActionLog = new ActionLog();

        // Every call passes the HandleEvent method group, and the compiler binds it to the
        // overload that fits that event's handler type. The first group covers the game start and
        // injury time, which has Added, Edited and Inserted forms but no Deleted one.
        EventDispatcher.Register<GameStartedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameStartEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<InjuryTimeAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<InjuryTimeEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<InjuryTimeInsertedEvent>(this, HandleEvent);
        // Most action kinds follow the same lifecycle: a creation event (Added, or FromAction when
        // built from an existing action), Assigned or Allocated events that fill in details, then
        // Edited, Inserted and Deleted. Shots follow it in full.
        EventDispatcher.Register<ShotAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<ShotAddedFromActionEvent>(this, HandleEvent);
        EventDispatcher.Register<ShotAllocatedToPlayerEvent>(this, HandleEvent);
        EventDispatcher.Register<ShotOutcomeAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<ShotOutcomeLocationAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<ShotPitchLocationAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<ShotSaveAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<ShotEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<ShotInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<ShotDeletedEvent>(this, HandleEvent);
        // Card events include CardCausedActionEvent alongside the booking lifecycle, whose edit,
        // insert and delete events are named Booking rather than Card.
        EventDispatcher.Register<CardCausedActionEvent>(this, HandleEvent);
        EventDispatcher.Register<CardAwardedEvent>(this, HandleEvent);
        EventDispatcher.Register<CardTypeAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<CardAllocatedToTeamMemberEvent>(this, HandleEvent);
        EventDispatcher.Register<BookingReasonAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<BookingEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<BookingInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<BookingDeletedEvent>(this, HandleEvent);
        // Goals use the lifecycle with extra detail events for the net section, body part and
        // first and second assists.
        EventDispatcher.Register<GoalAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalAddedFromActionEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalAllocatedToPlayerEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalPitchLocationAssignedEvent>(this, HandleEvent);
        // GameActionConfirmedEvent and GameActionDeletedEvent sit among the goal registrations but
        // are named for game actions in general, not for goals.
        EventDispatcher.Register<GameActionConfirmedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalNetSectionAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalScoringBodyPartAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<AssistAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<SecondAssistAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameActionDeletedEvent>(this, HandleEvent);
        // Kick-offs after scoring have a full add, insert, edit and delete set but no detail
        // events.
        EventDispatcher.Register<KickedOffAfterScoringEvent>(this, HandleEvent);
        EventDispatcher.Register<KickOffAfterScoringInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<KickOffAfterScoringEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<KickOffAfterScoringDeletedEvent>(this, HandleEvent);
        // Substitutions start with a Registered event rather than Added. Players are set in or
        // deleted from them one at a time, and a separate confirmation event covers the plural
        // set.
        EventDispatcher.Register<SubstitutionRegisteredEvent>(this, HandleEvent);
        EventDispatcher.Register<PlayerSetInSubstitutionEvent>(this, HandleEvent);
        EventDispatcher.Register<SubstitutionDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<SubstitutionEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<PlayerDeletedFromSubstitutionEvent>(this, HandleEvent);
        EventDispatcher.Register<SubstitutionsConfirmedEvent>(this, HandleEvent);
        EventDispatcher.Register<SubstitutionInsertedEvent>(this, HandleEvent);
        // Goalkeeper changes can be changed, inserted or deleted, with no Edited event registered.
        EventDispatcher.Register<GoalKeeperChangedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalKeeperChangeInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalKeeperChangeDeletedEvent>(this, HandleEvent);
        // Injuries and player recoveries are registered as two separate lifecycles, each with its
        // own edit, insert and delete events.
        EventDispatcher.Register<InjuryAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<InjuryAllocatedToPlayerEvent>(this, HandleEvent);
        EventDispatcher.Register<InjuryDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<InjuryEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<InjuryInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<PlayerRecoveredEvent>(this, HandleEvent);
        EventDispatcher.Register<PlayerRecoveryEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<PlayerRecoveryInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<PlayerRecoveryDeletedEvent>(this, HandleEvent);
        // Corners, throw-ins and goal kicks each add a single location event to the basic
        // lifecycle.
        EventDispatcher.Register<CornerAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<PitchCornerAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<CornerDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<CornerEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<CornerInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<ThrowInAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<ThrowInPitchLocationAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<ThrowInDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<ThrowInEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<ThrowInInsertedEvent>(this, HandleEvent);
        // Penalties carry the most detail events: location, reason, foul committer and victim,
        // taker, retake, outcome, outcome location, save and goal confirmation.
        EventDispatcher.Register<PenaltyAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyAddedFromActionEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyPitchLocationAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyReasonAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyFoulCommitterAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyFoulAgainstPlayerAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyTakerAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyRetakenEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyOutcomeAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyGoalConfirmedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyOutcomeLocationAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltySaveAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyDeletedEvent>(this, HandleEvent);
        // Free kicks can also be created from an existing action, and they record the committing
        // and suffering players and a reason.
        EventDispatcher.Register<FreeKickAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<FreeKickFromActionAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<FreeKickDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<FreeKickPitchLocationAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<FreeKickCommittedPlayerAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<FreeKickSufferedPlayerAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<FreeKickReasonAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<FreeKickEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<FreeKickInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalKickAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalKickPitchLocationAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalKickEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalKickInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<GoalKickDeletedEvent>(this, HandleEvent);
        // These two are named for game actions in general rather than for one action kind: one
        // marks an action as taken, the other changes its on-hold status.
        EventDispatcher.Register<GameActionTakenEvent>(this, HandleEvent);
        EventDispatcher.Register<ActionOnHoldChangedEvent>(this, HandleEvent);
        // VAR registrations mix types with and without the 2 suffix. Both spellings must stay
        // registered, because each is a distinct type with its own handler.
        EventDispatcher.Register<VarAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<VarInsertedEvent>(this, HandleEvent);
        EventDispatcher.Register<VarEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<VarAssignedEvent2>(this, HandleEvent);
        EventDispatcher.Register<VarOutcomeAssignedEvent2>(this, HandleEvent);
        EventDispatcher.Register<VarDeletedEvent2>(this, HandleEvent);
        EventDispatcher.Register<VarReasonAssignedEvent2>(this, HandleEvent);
        EventDispatcher.Register<VarTeamAssignedEvent>(this, HandleEvent);
        // The user flag and the pair of move events (moved, then move finished) are named for game
        // actions in general rather than for one kind.
        EventDispatcher.Register<GameActionUserFlagChangedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameActionsMovedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameActionsMoveFinishedEvent>(this, HandleEvent);
        // Penalty-shootout player changes have their own change, delete and edit events, separate
        // from the shootout kicks registered next, which mirror the penalty detail events.
        EventDispatcher.Register<PlayersForPenaltyShootoutChangedEvent>(this, HandleEvent);
        EventDispatcher.Register<PlayersForPenaltyShootoutChangeDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutPlayersChangeEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutTakerAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutOutcomeAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutOutcomeLocationAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutRetakenEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutSaveAssignedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutGoalConfirmedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<PenaltyShootoutInsertedEvent>(this, HandleEvent);
        // Phase setup, start, end and confirmation are followed by separate deletions of period
        // starts and ends, which are named for periods rather than phases.
        EventDispatcher.Register<PhaseSetupEvent>(this, HandleEvent);
        EventDispatcher.Register<PhaseSetupDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<PhaseStartedEvent>(this, HandleEvent);
        EventDispatcher.Register<PhaseEndedEvent>(this, HandleEvent);
        EventDispatcher.Register<PhaseEndEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<PhaseConfirmedEvent>(this, HandleEvent);
        EventDispatcher.Register<PeriodEndDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<PeriodStartDeletedEvent>(this, HandleEvent);
        // The game can be finished, have its finish edited or deleted, or be abandoned. No edit or
        // delete event for abandonment is registered.
        EventDispatcher.Register<GameFinishedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameFinishEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameFinishDeletedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameAbandonedEvent>(this, HandleEvent);

        // The lambda reads Id each time the tracker calls it rather than capturing a value now, so
        // the tracker always sees the aggregate's current Id. Wrapping the same EventDispatcher
        // gives the tracker the same event stream as the handlers above.
        playersOnPitchTracker = new PlayersOnPitchTracker(() => Id, new DispatcherEventSource(EventDispatcher));
    }
}
