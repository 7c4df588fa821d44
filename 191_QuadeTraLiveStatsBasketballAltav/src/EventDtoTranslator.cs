/*
 * Registers, once per instance, a conversion in each direction for the basketball event types
 * named here. Domain events under alias C are mapped to contract DTOs through ToDto, and DTOs
 * under alias D are mapped back through ToModel. All the work here is passing one registration per
 * concrete type to TwoWayTranslatorBase, closed over Event and EventDto. The two blocks list the
 * same 85 events in the same groups and order, and the DTO side adds a Dto suffix to each name.
 * The line "using Event = …" binds Event to the DataContracts type, because an alias wins over
 * same-named types from the namespaces imported above it.
 */
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;

using C = QuadeTra.LiveStats.Basketball.Altavel.Domain;
using D = QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// Both blocks run inside the constructor, so every registration is made before a caller
        /// can use the instance. Each call passes a method group. For each generic argument, the
        /// compiler picks the ToDto or ToModel overload whose parameter fits the delegate that the
        /// registration method expects. A type with no fitting overload is a compile error, not a
        /// run-time gap. If only an overload taking a base type fits, the compiler can bind that
        /// one through parameter contravariance, so check which overload a new line actually
        /// resolves to.
        /// </summary>
        public EventDtoTranslator()
        {
            // <EventDto>

            AddSourceTranslator<C.Events.BallPossessionChangedEvent>(ToDto);
            // The events without a sub-namespace sit directly in C.Events and run down to the team
            // shooting-direction event. Each call names one concrete type, so every event needs
            // its own line here and another in the DTO block.
            AddSourceTranslator<C.Events.FixtureClearedEvent>(ToDto);
            AddSourceTranslator<C.Events.GameActionFieldLocationModifiedEvent>(ToDto);
            AddSourceTranslator<C.Events.GameActionRemovedEvent>(ToDto);
            AddSourceTranslator<C.Events.GameActionTimeModifiedEvent>(ToDto);
            AddSourceTranslator<C.Events.GameActionsMovedEvent>(ToDto);
            AddSourceTranslator<C.Events.GameRulesUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.GeneralGameDetailsUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.LicenseOptionsSetEvent>(ToDto);
            AddSourceTranslator<C.Events.OfficialsUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.OperatingModeUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.PlayersOnCourtChangedEvent>(ToDto);
            AddSourceTranslator<C.Events.PossessionArrowChangedEvent>(ToDto);
            AddSourceTranslator<C.Events.ScoreStatusChangedEvent>(ToDto);
            AddSourceTranslator<C.Events.StartingFiveEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.StartingFiveUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.StatisticiansUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.TeamBenchLocationUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.TeamGeneralInfoUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.TeamMembersUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.TeamPlayersUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.TeamShootingDirectionUpdatedEvent>(ToDto);
            // The Clock group adds one namespace segment to the alias path. The DTO block repeats
            // the same segment under D.Events, so both sides stay aligned group by group.
            AddSourceTranslator<C.Events.Clock.ClockAdjustedEvent>(ToDto);
            AddSourceTranslator<C.Events.Clock.ClockStartedEvent>(ToDto);
            AddSourceTranslator<C.Events.Clock.ClockStoppedEvent>(ToDto);
            // The Flagging group has a single event. Its DTO counterpart sits at the matching
            // position right after the clock DTOs.
            AddSourceTranslator<C.Events.Flagging.GameActionsFlagsModifiedEvent>(ToDto);
            // The Fouls group has eight events. The Registered, Inserted and Edited trio seen here
            // recurs for field goals, free throws, substitution groups, timeouts and turnovers. A
            // new member of such a trio needs a line here and a line at the same spot in the DTO
            // block.
            AddSourceTranslator<C.Events.Fouls.FoulAllocatedEvent>(ToDto);
            AddSourceTranslator<C.Events.Fouls.FoulAwardedWithFreeThrowsEvent>(ToDto);
            AddSourceTranslator<C.Events.Fouls.FoulEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Fouls.FoulInsertedEvent>(ToDto);
            AddSourceTranslator<C.Events.Fouls.FoulOnEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Fouls.FoulOnRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.Fouls.FoulRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.Fouls.FoulTypeAssignedEvent>(ToDto);
            // The JumpBalls group has six events: a registered/edited pair for the jump ball,
            // another for the jump-ball situation, plus the recovered and players-selected events.
            AddSourceTranslator<C.Events.JumpBalls.JumpBallEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.JumpBalls.JumpBallRecoveredEvent>(ToDto);
            AddSourceTranslator<C.Events.JumpBalls.JumpBallRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.JumpBalls.JumpBallSituationEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.JumpBalls.JumpBallSituationRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.JumpBalls.PlayersForJumpBallSelectedEvent>(ToDto);
            // MatchStateControl is the second-largest group, with ten events. It is kept
            // alphabetical like every group, so the two blocks can be compared line by line when
            // checking that they still mirror each other.
            AddSourceTranslator<C.Events.MatchStateControl.MatchCancelledEvent>(ToDto);
            AddSourceTranslator<C.Events.MatchStateControl.MatchCompletedEvent>(ToDto);
            AddSourceTranslator<C.Events.MatchStateControl.MatchDelayCanceledEvent>(ToDto);
            AddSourceTranslator<C.Events.MatchStateControl.MatchDelayedEvent>(ToDto);
            AddSourceTranslator<C.Events.MatchStateControl.MatchFinishedEvent>(ToDto);
            AddSourceTranslator<C.Events.MatchStateControl.MatchInterruptedEvent>(ToDto);
            AddSourceTranslator<C.Events.MatchStateControl.MatchRescheduledEvent>(ToDto);
            AddSourceTranslator<C.Events.MatchStateControl.MatchResultProtestedEvent>(ToDto);
            AddSourceTranslator<C.Events.MatchStateControl.MatchStartedEvent>(ToDto);
            AddSourceTranslator<C.Events.MatchStateControl.PregameStartedEvent>(ToDto);
            // The PeriodControl group has four events. Each is paired with a DTO of the same name
            // plus the Dto suffix in the second block.
            AddSourceTranslator<C.Events.PeriodControl.PeriodConfirmedEvent>(ToDto);
            AddSourceTranslator<C.Events.PeriodControl.PeriodFinishedEvent>(ToDto);
            AddSourceTranslator<C.Events.PeriodControl.PeriodSetupEvent>(ToDto);
            AddSourceTranslator<C.Events.PeriodControl.PeriodStartedEvent>(ToDto);
            // Shots is the largest group, with sixteen events. It covers assists, blocks, field
            // goals, free throws and rebounds, and most of these have separate registered and
            // edited events, each registered on its own.
            AddSourceTranslator<C.Events.Shots.AssistEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.AssistRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.BlockEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.BlockRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.FieldGoalAllocatedToPlayerEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.FieldGoalEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.FieldGoalInsertedEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.FieldGoalRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.FieldGoalShotTypeAssignedEvent>(ToDto);
            // The only auto-rebound event sits among the free-throw lines. It is alphabetical, so
            // it comes before the other free-throw events rather than near the rebound pair.
            AddSourceTranslator<C.Events.Shots.FreeThrowAutoReboundRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.FreeThrowEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.FreeThrowInsertedEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.FreeThrowRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.FreeThrowResultUpdatedEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.ReboundEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Shots.ReboundRegisteredEvent>(ToDto);
            // The Substitutions group has three events, for registering, inserting and editing a
            // substitution group.
            AddSourceTranslator<C.Events.Substitutions.SubstitutionGroupEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Substitutions.SubstitutionGroupInsertedEvent>(ToDto);
            AddSourceTranslator<C.Events.Substitutions.SubstitutionGroupRegisteredEvent>(ToDto);
            // The Timeouts group opens with the available-count change, followed by the
            // registered, inserted and edited trio.
            AddSourceTranslator<C.Events.Timeouts.AvailableTimeoutsCountChangedEvent>(ToDto);
            AddSourceTranslator<C.Events.Timeouts.TimeoutEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Timeouts.TimeoutInsertedEvent>(ToDto);
            AddSourceTranslator<C.Events.Timeouts.TimeoutRegisteredEvent>(ToDto);
            // The Turnovers group has eight events. Steals appear here rather than under Shots,
            // and the DTO block keeps them in the same group.
            AddSourceTranslator<C.Events.Turnovers.OffensiveFoulTurnoverRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.Turnovers.StealEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Turnovers.StealRegisteredEvent>(ToDto);
            AddSourceTranslator<C.Events.Turnovers.TurnoverAllocatedEvent>(ToDto);
            AddSourceTranslator<C.Events.Turnovers.TurnoverEditedEvent>(ToDto);
            AddSourceTranslator<C.Events.Turnovers.TurnoverInsertedEvent>(ToDto);
            AddSourceTranslator<C.Events.Turnovers.TurnoverRegisteredEvent>(ToDto);
            // This is the last domain-to-DTO registration. A domain event added after it also
            // needs a matching line at the end of the DTO block, or only one direction gets
            // registered.
            AddSourceTranslator<C.Events.Turnovers.TurnoverTypeAssignedEvent>(ToDto);

            // </EventDto>

            // <DtoEvent>

            AddTargetTranslator<D.Events.BallPossessionChangedEventDto>(ToModel);
            // The reverse direction registers DTO to domain event. The ToModel overloads are bound
            // per type exactly as the ToDto overloads were above, so each DTO type needs one whose
            // parameter fits.
            AddTargetTranslator<D.Events.FixtureClearedEventDto>(ToModel);
            AddTargetTranslator<D.Events.GameActionFieldLocationModifiedEventDto>(ToModel);
            AddTargetTranslator<D.Events.GameActionRemovedEventDto>(ToModel);
            AddTargetTranslator<D.Events.GameActionTimeModifiedEventDto>(ToModel);
            AddTargetTranslator<D.Events.GameActionsMovedEventDto>(ToModel);
            AddTargetTranslator<D.Events.GameRulesUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.GeneralGameDetailsUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.LicenseOptionsSetEventDto>(ToModel);
            AddTargetTranslator<D.Events.OfficialsUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.OperatingModeUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.PlayersOnCourtChangedEventDto>(ToModel);
            AddTargetTranslator<D.Events.PossessionArrowChangedEventDto>(ToModel);
            AddTargetTranslator<D.Events.ScoreStatusChangedEventDto>(ToModel);
            AddTargetTranslator<D.Events.StartingFiveEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.StartingFiveUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.StatisticiansUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.TeamBenchLocationUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.TeamGeneralInfoUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.TeamMembersUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.TeamPlayersUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.TeamShootingDirectionUpdatedEventDto>(ToModel);
            // The clock DTOs mirror the three clock domain events in the same order.
            AddTargetTranslator<D.Events.Clock.ClockAdjustedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Clock.ClockStartedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Clock.ClockStoppedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Flagging.GameActionsFlagsModifiedEventDto>(ToModel);
            // The foul DTOs, eight of them, mirror the foul domain events one to one.
            AddTargetTranslator<D.Events.Fouls.FoulAllocatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Fouls.FoulAwardedWithFreeThrowsEventDto>(ToModel);
            AddTargetTranslator<D.Events.Fouls.FoulEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Fouls.FoulInsertedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Fouls.FoulOnEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Fouls.FoulOnRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.Fouls.FoulRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.Fouls.FoulTypeAssignedEventDto>(ToModel);
            // The jump-ball DTOs, six of them, follow the same order as their domain counterparts.
            AddTargetTranslator<D.Events.JumpBalls.JumpBallEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.JumpBalls.JumpBallRecoveredEventDto>(ToModel);
            AddTargetTranslator<D.Events.JumpBalls.JumpBallRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.JumpBalls.JumpBallSituationEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.JumpBalls.JumpBallSituationRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.JumpBalls.PlayersForJumpBallSelectedEventDto>(ToModel);
            // The ten match-state DTOs match the domain list above name for name.
            AddTargetTranslator<D.Events.MatchStateControl.MatchCancelledEventDto>(ToModel);
            AddTargetTranslator<D.Events.MatchStateControl.MatchCompletedEventDto>(ToModel);
            AddTargetTranslator<D.Events.MatchStateControl.MatchDelayCanceledEventDto>(ToModel);
            AddTargetTranslator<D.Events.MatchStateControl.MatchDelayedEventDto>(ToModel);
            AddTargetTranslator<D.Events.MatchStateControl.MatchFinishedEventDto>(ToModel);
            AddTargetTranslator<D.Events.MatchStateControl.MatchInterruptedEventDto>(ToModel);
            AddTargetTranslator<D.Events.MatchStateControl.MatchRescheduledEventDto>(ToModel);
            AddTargetTranslator<D.Events.MatchStateControl.MatchResultProtestedEventDto>(ToModel);
            AddTargetTranslator<D.Events.MatchStateControl.MatchStartedEventDto>(ToModel);
            AddTargetTranslator<D.Events.MatchStateControl.PregameStartedEventDto>(ToModel);
            // The four period-control DTOs close the alphabetical run before the shots group.
            AddTargetTranslator<D.Events.PeriodControl.PeriodConfirmedEventDto>(ToModel);
            AddTargetTranslator<D.Events.PeriodControl.PeriodFinishedEventDto>(ToModel);
            AddTargetTranslator<D.Events.PeriodControl.PeriodSetupEventDto>(ToModel);
            AddTargetTranslator<D.Events.PeriodControl.PeriodStartedEventDto>(ToModel);
            // The sixteen shot DTOs are in the same order as the domain shot events. A missing or
            // extra line here would leave the two directions unequal.
            AddTargetTranslator<D.Events.Shots.AssistEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.AssistRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.BlockEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.BlockRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FieldGoalAllocatedToPlayerEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FieldGoalEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FieldGoalInsertedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FieldGoalRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FieldGoalShotTypeAssignedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FreeThrowAutoReboundRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FreeThrowEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FreeThrowInsertedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FreeThrowRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.FreeThrowResultUpdatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.ReboundEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Shots.ReboundRegisteredEventDto>(ToModel);
            // The substitution-group DTOs match the three domain substitution events.
            AddTargetTranslator<D.Events.Substitutions.SubstitutionGroupEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Substitutions.SubstitutionGroupInsertedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Substitutions.SubstitutionGroupRegisteredEventDto>(ToModel);
            // The four timeout DTOs start with the available-count change, as the domain side
            // does.
            AddTargetTranslator<D.Events.Timeouts.AvailableTimeoutsCountChangedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Timeouts.TimeoutEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Timeouts.TimeoutInsertedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Timeouts.TimeoutRegisteredEventDto>(ToModel);
            // The turnover DTOs, eight of them, end the second block just as the turnover events
            // end the first.
            AddTargetTranslator<D.Events.Turnovers.OffensiveFoulTurnoverRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.Turnovers.StealEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Turnovers.StealRegisteredEventDto>(ToModel);
            AddTargetTranslator<D.Events.Turnovers.TurnoverAllocatedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Turnovers.TurnoverEditedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Turnovers.TurnoverInsertedEventDto>(ToModel);
            AddTargetTranslator<D.Events.Turnovers.TurnoverRegisteredEventDto>(ToModel);
            // This is the final registration. After it, both blocks hold 85 entries, one per event
            // type in each direction.
            AddTargetTranslator<D.Events.Turnovers.TurnoverTypeAssignedEventDto>(ToModel);

            // </DtoEvent>

        }
    }
}
