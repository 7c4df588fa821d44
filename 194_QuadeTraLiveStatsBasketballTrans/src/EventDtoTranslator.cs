/*
 * Builds a two-way translator between basketball domain events and their transport DTOs by
 * registering one conversion per concrete event type. The constructor is the only code here: it
 * passes each domain event type with the ToDto method group to AddSourceTranslator, then each DTO
 * type with the ToModel method group to AddTargetTranslator. Both blocks list the same 87 event
 * kinds in the same order, so every domain event registered for the outbound direction has its DTO
 * registered for the inbound one. The paired using groups import the DataContracts and Domain
 * namespaces category by category (clock, flagging, fouls, jump balls, match state, periods,
 * shots, substitutions, timeouts, turnovers), which lets the bare type names in the constructor
 * resolve.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Basketball.Domain.Events.Clock;
using QuadeTra.LiveStats.Basketball.Domain.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Events.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Domain.Events.Turnovers;
using QuadeTra.LiveStats.Domain.Events;
using EventDto = QuadeTra.LiveStats.DataContracts.Events.EventDto;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Every registration passes a method group rather than a lambda, so C# matches ToDto or
        /// ToModel against the delegate type that AddSourceTranslator&lt;T&gt; or
        /// AddTargetTranslator&lt;T&gt; expects for that T. The overload picked therefore differs
        /// on each line, and a type with no fitting overload fails to compile. Adding a new event
        /// kind needs a line in each block plus conversion overloads for both directions, or one
        /// direction will have no registration for it.
        /// </summary>
        public EventDtoTranslator()
        {
            // Source side: domain event types that convert toward EventDto. The first 23 entries
            // are general match, team, roster and game-action events with no category namespace of
            // their own. The category groups that follow line up with the per-category using
            // directives.
            AddSourceTranslator<BallPossessionChangedEvent>(ToDto);
            AddSourceTranslator<CommentsUpdatedEvent>(ToDto);
            AddSourceTranslator<FixtureClearedEvent>(ToDto);
            AddSourceTranslator<GameActionFieldLocationModifiedEvent>(ToDto);
            AddSourceTranslator<GameActionRemovedEvent>(ToDto);
            AddSourceTranslator<GameActionTimeModifiedEvent>(ToDto);
            AddSourceTranslator<GameActionsMovedEvent>(ToDto);
            AddSourceTranslator<GameRulesUpdatedEvent>(ToDto);
            AddSourceTranslator<GeneralGameDetailsUpdatedEvent>(ToDto);
            AddSourceTranslator<LicenseOptionsSetEvent>(ToDto);
            AddSourceTranslator<OfficialsUpdatedEvent>(ToDto);
            AddSourceTranslator<OperatingModeUpdatedEvent>(ToDto);
            AddSourceTranslator<PlayersOnCourtChangedEvent>(ToDto);
            AddSourceTranslator<PossessionArrowChangedEvent>(ToDto);
            AddSourceTranslator<ScoreStatusChangedEvent>(ToDto);
            AddSourceTranslator<StartingFiveEditedEvent>(ToDto);
            AddSourceTranslator<StartingFiveUpdatedEvent>(ToDto);
            AddSourceTranslator<StatisticiansUpdatedEvent>(ToDto);
            AddSourceTranslator<TeamBenchLocationUpdatedEvent>(ToDto);
            AddSourceTranslator<TeamGeneralInfoUpdatedEvent>(ToDto);
            AddSourceTranslator<TeamMembersUpdatedEvent>(ToDto);
            AddSourceTranslator<TeamPlayersUpdatedEvent>(ToDto);
            AddSourceTranslator<TeamShootingDirectionUpdatedEvent>(ToDto);
            // Clock events. Each entry in this block has a DTO twin at the same offset in the
            // target block, for example ClockAdjustedEvent here and ClockAdjustedEventDto 88 lines
            // further down. Keeping the blocks aligned means a missing or misspelled counterpart
            // shows up when the two lists are read side by side.
            AddSourceTranslator<ClockAdjustedEvent>(ToDto);
            AddSourceTranslator<ClockStartedEvent>(ToDto);
            AddSourceTranslator<ClockStoppedEvent>(ToDto);
            // Flagging has a single event type, so this group is one line long.
            AddSourceTranslator<GameActionsFlagsModifiedEvent>(ToDto);
            // Foul events, nine in all. The Foul... and FoulOn... names are distinct types with
            // separate registrations, so removing one does not affect how the other is translated.
            AddSourceTranslator<FoulAllocatedEvent>(ToDto);
            AddSourceTranslator<FoulAwardedWithFreeThrowsEvent>(ToDto);
            AddSourceTranslator<FoulDoubleRegisteredEvent>(ToDto);
            AddSourceTranslator<FoulEditedEvent>(ToDto);
            AddSourceTranslator<FoulInsertedEvent>(ToDto);
            AddSourceTranslator<FoulOnEditedEvent>(ToDto);
            AddSourceTranslator<FoulOnRegisteredEvent>(ToDto);
            AddSourceTranslator<FoulRegisteredEvent>(ToDto);
            AddSourceTranslator<FoulTypeAssignedEvent>(ToDto);
            // Jump ball events, covering both the jump ball itself and the surrounding jump ball
            // situation and player selection, six types in all.
            AddSourceTranslator<JumpBallEditedEvent>(ToDto);
            AddSourceTranslator<JumpBallRecoveredEvent>(ToDto);
            AddSourceTranslator<JumpBallRegisteredEvent>(ToDto);
            AddSourceTranslator<JumpBallSituationEditedEvent>(ToDto);
            AddSourceTranslator<JumpBallSituationRegisteredEvent>(ToDto);
            AddSourceTranslator<PlayersForJumpBallSelectedEvent>(ToDto);
            // Match state control: ten events spanning the match lifecycle, from pregame start
            // through delays, interruptions, rescheduling and completion to a protested result.
            AddSourceTranslator<MatchCancelledEvent>(ToDto);
            AddSourceTranslator<MatchCompletedEvent>(ToDto);
            AddSourceTranslator<MatchDelayCanceledEvent>(ToDto);
            AddSourceTranslator<MatchDelayedEvent>(ToDto);
            AddSourceTranslator<MatchFinishedEvent>(ToDto);
            AddSourceTranslator<MatchInterruptedEvent>(ToDto);
            AddSourceTranslator<MatchRescheduledEvent>(ToDto);
            AddSourceTranslator<MatchResultProtestedEvent>(ToDto);
            AddSourceTranslator<MatchStartedEvent>(ToDto);
            AddSourceTranslator<PregameStartedEvent>(ToDto);
            // Period control: four events for setting up, starting, finishing and confirming a
            // period.
            AddSourceTranslator<PeriodConfirmedEvent>(ToDto);
            AddSourceTranslator<PeriodFinishedEvent>(ToDto);
            AddSourceTranslator<PeriodSetupEvent>(ToDto);
            AddSourceTranslator<PeriodStartedEvent>(ToDto);
            // Shots are the largest group, sixteen types covering assists, blocks, field goals,
            // free throws and rebounds. FreeThrowAutoReboundRegisteredEvent is its own type here,
            // distinct from ReboundRegisteredEvent, so each needs its own pair of registrations.
            AddSourceTranslator<AssistEditedEvent>(ToDto);
            AddSourceTranslator<AssistRegisteredEvent>(ToDto);
            AddSourceTranslator<BlockEditedEvent>(ToDto);
            AddSourceTranslator<BlockRegisteredEvent>(ToDto);
            AddSourceTranslator<FieldGoalAllocatedToPlayerEvent>(ToDto);
            AddSourceTranslator<FieldGoalEditedEvent>(ToDto);
            AddSourceTranslator<FieldGoalInsertedEvent>(ToDto);
            AddSourceTranslator<FieldGoalRegisteredEvent>(ToDto);
            AddSourceTranslator<FieldGoalShotTypeAssignedEvent>(ToDto);
            AddSourceTranslator<FreeThrowAutoReboundRegisteredEvent>(ToDto);
            AddSourceTranslator<FreeThrowEditedEvent>(ToDto);
            AddSourceTranslator<FreeThrowInsertedEvent>(ToDto);
            AddSourceTranslator<FreeThrowRegisteredEvent>(ToDto);
            AddSourceTranslator<FreeThrowResultUpdatedEvent>(ToDto);
            AddSourceTranslator<ReboundEditedEvent>(ToDto);
            AddSourceTranslator<ReboundRegisteredEvent>(ToDto);
            // Substitutions: three group-level events for registering, inserting and editing a
            // substitution group.
            AddSourceTranslator<SubstitutionGroupEditedEvent>(ToDto);
            AddSourceTranslator<SubstitutionGroupInsertedEvent>(ToDto);
            AddSourceTranslator<SubstitutionGroupRegisteredEvent>(ToDto);
            // Timeouts: the count of available timeouts changing, plus registering, inserting and
            // editing a timeout.
            AddSourceTranslator<AvailableTimeoutsCountChangedEvent>(ToDto);
            AddSourceTranslator<TimeoutEditedEvent>(ToDto);
            AddSourceTranslator<TimeoutInsertedEvent>(ToDto);
            AddSourceTranslator<TimeoutRegisteredEvent>(ToDto);
            // Turnovers, eight types. Steal events and OffensiveFoulTurnoverRegisteredEvent are
            // registered in this group rather than with fouls, matching where their names sit in
            // the target block below.
            AddSourceTranslator<OffensiveFoulTurnoverRegisteredEvent>(ToDto);
            AddSourceTranslator<StealEditedEvent>(ToDto);
            AddSourceTranslator<StealRegisteredEvent>(ToDto);
            AddSourceTranslator<TurnoverAllocatedEvent>(ToDto);
            AddSourceTranslator<TurnoverEditedEvent>(ToDto);
            AddSourceTranslator<TurnoverInsertedEvent>(ToDto);
            AddSourceTranslator<TurnoverRegisteredEvent>(ToDto);
            // The source block ends with TurnoverTypeAssignedEvent, and the target block ends with
            // that type's DTO as well, so the last lines of both blocks confirm their lengths
            // still agree.
            AddSourceTranslator<TurnoverTypeAssignedEvent>(ToDto);

            // Target side: DTO types converted back to domain events through ToModel. The order
            // and grouping repeat the source block exactly, one DTO per domain event, so a new
            // event kind belongs in the same position in both lists.
            AddTargetTranslator<BallPossessionChangedEventDto>(ToModel);
            AddTargetTranslator<CommentsUpdatedEventDto>(ToModel);
            AddTargetTranslator<FixtureClearedEventDto>(ToModel);
            AddTargetTranslator<GameActionFieldLocationModifiedEventDto>(ToModel);
            AddTargetTranslator<GameActionRemovedEventDto>(ToModel);
            AddTargetTranslator<GameActionTimeModifiedEventDto>(ToModel);
            AddTargetTranslator<GameActionsMovedEventDto>(ToModel);
            AddTargetTranslator<GameRulesUpdatedEventDto>(ToModel);
            AddTargetTranslator<GeneralGameDetailsUpdatedEventDto>(ToModel);
            AddTargetTranslator<LicenseOptionsSetEventDto>(ToModel);
            AddTargetTranslator<OfficialsUpdatedEventDto>(ToModel);
            AddTargetTranslator<OperatingModeUpdatedEventDto>(ToModel);
            AddTargetTranslator<PlayersOnCourtChangedEventDto>(ToModel);
            AddTargetTranslator<PossessionArrowChangedEventDto>(ToModel);
            AddTargetTranslator<ScoreStatusChangedEventDto>(ToModel);
            AddTargetTranslator<StartingFiveEditedEventDto>(ToModel);
            AddTargetTranslator<StartingFiveUpdatedEventDto>(ToModel);
            AddTargetTranslator<StatisticiansUpdatedEventDto>(ToModel);
            AddTargetTranslator<TeamBenchLocationUpdatedEventDto>(ToModel);
            AddTargetTranslator<TeamGeneralInfoUpdatedEventDto>(ToModel);
            AddTargetTranslator<TeamMembersUpdatedEventDto>(ToModel);
            AddTargetTranslator<TeamPlayersUpdatedEventDto>(ToModel);
            AddTargetTranslator<TeamShootingDirectionUpdatedEventDto>(ToModel);
            // Clock DTOs begin here, again 23 entries after the start of their block, as on the
            // source side.
            AddTargetTranslator<ClockAdjustedEventDto>(ToModel);
            AddTargetTranslator<ClockStartedEventDto>(ToModel);
            AddTargetTranslator<ClockStoppedEventDto>(ToModel);
            AddTargetTranslator<GameActionsFlagsModifiedEventDto>(ToModel);
            AddTargetTranslator<FoulAllocatedEventDto>(ToModel);
            AddTargetTranslator<FoulAwardedWithFreeThrowsEventDto>(ToModel);
            AddTargetTranslator<FoulDoubleRegisteredEventDto>(ToModel);
            AddTargetTranslator<FoulEditedEventDto>(ToModel);
            AddTargetTranslator<FoulInsertedEventDto>(ToModel);
            AddTargetTranslator<FoulOnEditedEventDto>(ToModel);
            AddTargetTranslator<FoulOnRegisteredEventDto>(ToModel);
            AddTargetTranslator<FoulRegisteredEventDto>(ToModel);
            AddTargetTranslator<FoulTypeAssignedEventDto>(ToModel);
            AddTargetTranslator<JumpBallEditedEventDto>(ToModel);
            AddTargetTranslator<JumpBallRecoveredEventDto>(ToModel);
            AddTargetTranslator<JumpBallRegisteredEventDto>(ToModel);
            AddTargetTranslator<JumpBallSituationEditedEventDto>(ToModel);
            AddTargetTranslator<JumpBallSituationRegisteredEventDto>(ToModel);
            AddTargetTranslator<PlayersForJumpBallSelectedEventDto>(ToModel);
            AddTargetTranslator<MatchCancelledEventDto>(ToModel);
            AddTargetTranslator<MatchCompletedEventDto>(ToModel);
            AddTargetTranslator<MatchDelayCanceledEventDto>(ToModel);
            AddTargetTranslator<MatchDelayedEventDto>(ToModel);
            AddTargetTranslator<MatchFinishedEventDto>(ToModel);
            AddTargetTranslator<MatchInterruptedEventDto>(ToModel);
            AddTargetTranslator<MatchRescheduledEventDto>(ToModel);
            AddTargetTranslator<MatchResultProtestedEventDto>(ToModel);
            AddTargetTranslator<MatchStartedEventDto>(ToModel);
            AddTargetTranslator<PregameStartedEventDto>(ToModel);
            AddTargetTranslator<PeriodConfirmedEventDto>(ToModel);
            AddTargetTranslator<PeriodFinishedEventDto>(ToModel);
            AddTargetTranslator<PeriodSetupEventDto>(ToModel);
            AddTargetTranslator<PeriodStartedEventDto>(ToModel);
            // Shot DTOs, in the same sixteen-entry order as their domain counterparts above.
            AddTargetTranslator<AssistEditedEventDto>(ToModel);
            AddTargetTranslator<AssistRegisteredEventDto>(ToModel);
            AddTargetTranslator<BlockEditedEventDto>(ToModel);
            AddTargetTranslator<BlockRegisteredEventDto>(ToModel);
            AddTargetTranslator<FieldGoalAllocatedToPlayerEventDto>(ToModel);
            AddTargetTranslator<FieldGoalEditedEventDto>(ToModel);
            AddTargetTranslator<FieldGoalInsertedEventDto>(ToModel);
            AddTargetTranslator<FieldGoalRegisteredEventDto>(ToModel);
            AddTargetTranslator<FieldGoalShotTypeAssignedEventDto>(ToModel);
            AddTargetTranslator<FreeThrowAutoReboundRegisteredEventDto>(ToModel);
            AddTargetTranslator<FreeThrowEditedEventDto>(ToModel);
            AddTargetTranslator<FreeThrowInsertedEventDto>(ToModel);
            AddTargetTranslator<FreeThrowRegisteredEventDto>(ToModel);
            AddTargetTranslator<FreeThrowResultUpdatedEventDto>(ToModel);
            AddTargetTranslator<ReboundEditedEventDto>(ToModel);
            AddTargetTranslator<ReboundRegisteredEventDto>(ToModel);
            AddTargetTranslator<SubstitutionGroupEditedEventDto>(ToModel);
            AddTargetTranslator<SubstitutionGroupInsertedEventDto>(ToModel);
            AddTargetTranslator<SubstitutionGroupRegisteredEventDto>(ToModel);
            AddTargetTranslator<AvailableTimeoutsCountChangedEventDto>(ToModel);
            AddTargetTranslator<TimeoutEditedEventDto>(ToModel);
            AddTargetTranslator<TimeoutInsertedEventDto>(ToModel);
            AddTargetTranslator<TimeoutRegisteredEventDto>(ToModel);
            AddTargetTranslator<OffensiveFoulTurnoverRegisteredEventDto>(ToModel);
            AddTargetTranslator<StealEditedEventDto>(ToModel);
            AddTargetTranslator<StealRegisteredEventDto>(ToModel);
            AddTargetTranslator<TurnoverAllocatedEventDto>(ToModel);
            AddTargetTranslator<TurnoverEditedEventDto>(ToModel);
            AddTargetTranslator<TurnoverInsertedEventDto>(ToModel);
            AddTargetTranslator<TurnoverRegisteredEventDto>(ToModel);
            // Last target registration; with it both blocks hold 87 entries, one for each event
            // kind.
            AddTargetTranslator<TurnoverTypeAssignedEventDto>(ToModel);
        }
    }
}
