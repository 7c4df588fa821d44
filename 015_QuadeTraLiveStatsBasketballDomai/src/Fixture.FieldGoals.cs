/*
 * Applies period-control events to the current period and the game clock, rebuilds the game
 * ruleset from the fixture's game rules, and handles field goal commands. The commands share one
 * pattern: check the game state and the arguments, build an event DTO (taking a new action number
 * when a new action is created), and publish it. The private ApplyEvent overloads then change the
 * in-memory game actions. RegisterShotsHandlers binds shot, assist, block, free throw and rebound
 * event types to those overloads on the dispatcher. After a field goal is registered or inserted,
 * possession and related state are recalculated from the new action.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Domain.State;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Timeouts;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    public sealed partial class Fixture : AggregateRoot<string>
    {
        #region periodControl

        /// <summary>
        /// Ends the current period with a full finish: no game time is left, so FinishGameTime is
        /// zero and the game clock is dropped at the synchronized current time. Team1's id and
        /// shooting direction are stored with the period as a pair, so the recorded direction is
        /// tied to a specific team.
        /// </summary>
        private void ApplyEvent(PeriodFinishedEventDto @event)
        {
            var period = PeriodAggregate.GetCurrent();
            period.TransitionTo(PeriodState.Ended, @event.ActionId);
            period.ShootingDirectionBeforeEnded = (Team1.Id, Team1.ShootingDirection);
            period.FinishGameTime = TimeSpan.Zero;
            GameClock = ClockState.Drop(SynchronizedDateTime.GetUtcNow());
            // The action id is optional on the event, so it is registered only when present.
            if (@event.ActionId.HasValue)
            {
                RegisterGameActionId(@event.ActionId.Value);
            }
        }

        /// <summary>
        /// An early finish keeps the event's game time as the period's finish time, which may be
        /// null, and sets the clock to that time instead of dropping it.
        /// </summary>
        private void ApplyEvent(PeriodEarlyFinishedEventDto @event)
        {
            var period = PeriodAggregate.GetCurrent();
            period.TransitionTo(PeriodState.Ended, @event.ActionId);
            period.ShootingDirectionBeforeEnded = (Team1.Id, Team1.ShootingDirection);
            period.FinishGameTime = @event.GameTime;
            // With a null game time the clock is set to zero, while FinishGameTime stays null.
            GameClock = ClockState.Set(SynchronizedDateTime.GetUtcNow(), @event.GameTime ?? TimeSpan.Zero);
            if (@event.ActionId.HasValue)
            {
                RegisterGameActionId(@event.ActionId.Value);
            }
        }

        /// <summary>
        /// Changes only the finish time and the clock of the current period. No state transition is
        /// made and no action id is registered, unlike the two finish events.
        /// </summary>
        private void ApplyEvent(PeriodEarlyFinishEditedEventDto @event)
        {
            var period = PeriodAggregate.GetCurrent();
            period.FinishGameTime = @event.GameTime;
            GameClock = ClockState.Set(SynchronizedDateTime.GetUtcNow(), @event.GameTime ?? TimeSpan.Zero);
        }
        /// <summary>
        /// Moves the current period from its present state to Confirmed, passing the event's action
        /// id to the transition.
        /// </summary>
        private void ApplyEvent(PeriodConfirmedEventDto @event)
        {
            var period = PeriodAggregate.GetCurrent();
            period.TransitionTo(PeriodState.Confirmed, @event.ActionId);
        }

        /// <summary>
        /// Removes the current period altogether, instead of stepping its state back as the start
        /// and finish deletions do.
        /// </summary>
        private void ApplyEvent(PeriodSetupDeletedEventDto @event)
        {
            PeriodAggregate.DeleteCurrent();
        }

        /// <summary>
        /// Undoes a start by stepping the current period back from Started.
        /// </summary>
        private void ApplyEvent(PeriodStartDeletedEventDto @event)
        {
            var period = PeriodAggregate.GetCurrent();
            period.TransitionBackFromStarted();
        }

        /// <summary>
        /// Undoes a finish by stepping the current period back from Ended. FinishGameTime and the
        /// clock are left as they are.
        /// </summary>
        private void ApplyEvent(PeriodFinishDeletedEventDto @event)
        {
            var period = PeriodAggregate.GetCurrent();
            period.TransitionBackFromEnded();
        }

        #endregion

        #region game rule set

        /// <summary>
        /// Holds either the ruleset passed to RefreshGameRuleset or, when game rules exist, the
        /// version rebuilt from it by UpdateGameRuleset.
        /// </summary>
        internal IGameRuleset GameRuleset { get; private set; }

        /// <summary>
        /// The order matters: the ruleset is stored first because UpdateGameRuleset reads it as the
        /// base that the game rules are laid over.
        /// </summary>
        public void RefreshGameRuleset(IGameRuleset gameRuleset)
        {
            GameRuleset = gameRuleset;
            UpdateGameRuleset();
        }

        private void UpdateGameRuleset()
        {
            // Without game rules, the supplied ruleset is used unchanged.
            if (GameRules == null)
            {
                return;
            }

            // Sections the game rules don't cover (head coach challenge, fighting foul, setup,
            // free throw, report, scoreboard, flag) are carried over as they are. Foul, shot, game
            // and turnover are copied with `with`, so only the listed properties are replaced.
            // Timeout is built new, so only EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes comes
            // from the old ruleset, and any timeout property not listed takes its default.
            var newGameRuleset = new Rulesets.GameRuleset
            {
                HeadCoachChallenge = GameRuleset.HeadCoachChallenge,
                Foul = GameRuleset.Foul with
                {
                    FoulsPerPlayerPerGame = GameRules.ToGameRulesetFoulsPerPlayerPerGame(),
                    FoulsPerTeamBeforeBonus = GameRules.ToGameRulesetFoulsPerTeamBeforeBonus(),
                    FoulsTechnical = GameRules.ToGameRulesetFoulsTechnical(),
                    NumberOfTeamFoulsBeforeOneAndOne = GameRules.ToGameRulesetNumberOfTeamFoulsBeforeOneAndOne(),
                    IsCourtLocationSupported = GameRules.IsCourtLocationForFoulSupported
                },
                FightingFoul = GameRuleset.FightingFoul,
                Setup = GameRuleset.Setup,
                Shot = GameRuleset.Shot with
                {
                    IsCourtLocationSupported = GameRules.IsCourtLocationForShotSupported
                },
                Game = GameRuleset.Game with
                {
                    NumberOfPeriods = GameRules.ToGameRulesetNumberOfPeriods(),
                    PeriodLengthInSeconds = GameRules.ToGameRulesetPeriodLengthInSeconds(),
                    OverTimePeriodLengthInSeconds = GameRules.ToGameRulesetOverTimePeriodLengthInSeconds(),
                    ShotClockLengthInSeconds = GameRules.ToGameRulesetShotClockLengthInSeconds(),
                    BreakHalfLengthInSeconds = GameRules.ToGameRulesetBreakHalfLengthInSeconds(),
                    BreakPeriodLengthInSeconds = GameRules.ToGameRulesetBreakPeriodLengthInSeconds(),
                    IsDeadBallReboundEnabled = GameRules.ToGameRulesetIsDeadBallReboundEnabled(),
                    IsDeadBallAfterJumpBallTeamRebound = GameRules.ToGameRulesetIsDeadBallAfterJumpBallTeamRebound(),
                    IsDeadBallReboundAfterShotClockViolation =
                        GameRules.ToGameRulesetIsDeadBallReboundAfterShotClockViolation(),
                    JumpBallStartsOvertimePeriods = GameRules.ToGameRulesetJumpBallStartsOvertimePeriods(),
                    RegisterOffensiveReboundForShotClockViolation =
                        GameRules.ToGameRulesetRegisterOffensiveReboundForShotClockViolation(),
                    PossessionHandling = GameRules.ToGameRulesetPossessionHandling(),
                    IsBallPossessionEnabled = GameRules.IsBallPossessionEnabled,
                    IsShootingDirectionEnabled = GameRules.ToGameRulesetIsShootingDirectionEnabled(),
                    IsTeamBenchLocationEnabled = GameRules.ToGameRulesetIsTeamBenchLocationEnabled(),
                },
                Timeout = new TimeoutRules
                {
                    MaxTimeoutsInPeriod1 = GameRules.ToGameRulesetMaxTimeoutsInPeriod1(),
                    MaxTimeoutsInPeriod2 = GameRules.ToGameRulesetMaxTimeoutsInPeriod2(),
                    MaxTimeoutsInPeriod3 = GameRules.ToGameRulesetMaxTimeoutsInPeriod3(),
                    MaxTimeoutsInPeriod4 = GameRules.ToGameRulesetMaxTimeoutsInPeriod4(),
                    MaxTimeoutsInHalf1 = GameRules.ToGameRulesetMaxTimeoutsInHalf1(),
                    MaxTimeoutsInHalf2 = GameRules.ToGameRulesetMaxTimeoutsInHalf2(),
                    MaxTimeoutsInOvertime = GameRules.ToGameRulesetMaxTimeoutsInOvertime(),
                    TimeoutCountingStyle = GameRules.ToGameRulesetTimeoutCountingStyle(),
                    AvailableTimeoutTypes = GameRules.ToGameRulesetAvailableTimeoutTypes(),
                    EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes =
                        GameRuleset.Timeout.EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes,
                },
                Turnover = GameRuleset.Turnover with
                {
                    IsTurnoverEnabled = GameRules.IsTurnoverEnabled,
                    IsCourtLocationSupported = GameRules.IsCourtLocationForTurnoverSupported
                },
                FreeThrow = GameRuleset.FreeThrow,
                Report = GameRuleset.Report,
                Scoreboard = GameRuleset.Scoreboard,
                Flag = GameRuleset.Flag
            };

            // The property is replaced once, after the new ruleset is complete, so the reads above
            // all come from the previous ruleset.
            GameRuleset = newGameRuleset;
        }

        #endregion

        /// <summary>
        /// Each call binds one event type to this fixture, and overload resolution picks the
        /// ApplyEvent whose parameter matches the type argument.
        /// </summary>
        private void RegisterShotsHandlers()
        {
            EventDispatcher.Register<FieldGoalRegisteredEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<FieldGoalTeamUpdatedEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<FieldGoalInsertedEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<FieldGoalEditedEventDto>(this,
                ApplyEvent);

            EventDispatcher.Register<AssistRegisteredEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<AssistEditedEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<NoAssistAssignedEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<NoReboundAssignedEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<BlockRegisteredEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<BlockEditedEventDto>(this,
                ApplyEvent);

            EventDispatcher.Register<FreeThrowRegisteredEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<FreeThrowResultUpdatedEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<FreeThrowEditedEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<FreeThrowInsertedEventDto>(this,
                ApplyEvent);

            EventDispatcher.Register<ReboundRegisteredEventDto>(this,
                ApplyEvent);
            EventDispatcher.Register<ReboundEditedEventDto>(this,
                ApplyEvent);
        }

        // commands
        internal void RegisterFieldGoal(
            ClockTime clockTime,
            TeamIdDto teamId,
            bool wasMade,
            CourtLocation location)
        {
            // Game time is mandatory only when the ruleset says so; otherwise a clock time without
            // game time is accepted.
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            CheckCanRegisterGameActions();

            // The location is validated before any action number is taken, so a rejected location
            // publishes nothing.
            ValidateShotLocation(location);

            // Both qualifiers are judged against the current period before publishing and travel
            // on the event, so applying it just copies them onto the field goal.
            var isSecondChance = IsSecondChanceOpportunity(teamId, CurrentPeriod);
            var isFromTurnoverOpportunity = IsPointsFromTurnoverOpportunity(teamId, CurrentPeriod);
            var @event = new FieldGoalRegisteredEventDto(
                Id,
                NextActionNo(),
                GetActionTime(clockTime),
                teamId,
                wasMade,
                location.ToDto(),
                isSecondChance,
                isFromTurnoverOpportunity);
            // Possession recalculation and the shot/rebound check run only after the event is
            // published, so a failed validation above leaves both untouched.
            PublishEvent(@event);
            ReCalculatePossession();
            ValidatePreviousShotAndReboundRelation();
        }

        /// <summary>
        /// Builds the field goal from the event's time, team, location and made flag. The second
        /// chance and turnover qualifiers are taken as computed when the event was created, then
        /// the action is added to the game actions.
        /// </summary>
        private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        {
            var fieldGoal = new FieldGoal(
                @event.GameActionId,
                @event.GameTime.ToDomain(),
                GetTeam(@event.TeamId),
                @event.Location.ToDomain(),
                @event.Succeeded)
            {
                IsSecondChance = @event.SecondChancePoints,
                IsFromTurnover = @event.PointsFromTurnover
            };
            AddGameAction(fieldGoal);
        }

        /// <summary>
        /// An event is published only when the field goal accepts the player id; a rejected id
        /// publishes nothing and raises nothing here.
        /// </summary>
        internal void AllocateFieldGoalToPlayer(int fieldGoalId, long playerId)
        {
            CheckCanRegisterGameActions();

            var fieldGoal = GetGameAction<FieldGoal>(fieldGoalId);
            if (fieldGoal.ValidatePlayerId(playerId))
            {
                PublishEvent(new FieldGoalAllocatedToPlayerEventDto(Id, fieldGoalId, playerId));
            }
        }
        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            var gameAction = GetGameAction<FieldGoal>(@event.GameActionId);
            gameAction.PlayerId = @event.PlayerId;
        }

        internal void UpdateFieldGoalTeam(
            int fieldGoalId,
            CourtLocation location,
            TeamIdDto teamId,
            bool succeeded)
        {
            CheckCanInsertOrEditGameActions();

            var fieldGoal = GetGameAction<FieldGoal>(fieldGoalId);

            // A team change is published only when the team actually differs, so an unchanged team
            // produces no event.
            if (fieldGoal.Team.Id != teamId)
            {
                var fieldGoalTeamUpdated = new FieldGoalTeamUpdatedEventDto(Id, fieldGoalId, teamId);
                PublishEvent(fieldGoalTeamUpdated);
            }

            // A changed made/missed flag is published as a field goal edit, which carries the
            // location too; otherwise a changed location alone publishes the location event.
            if (fieldGoal.Succeeded != succeeded)
            {
                // The edit keeps the stored time, team, player, fast break flag and shot type,
                // replacing only the made flag and the location; the two trailing arguments are
                // passed as null.
                PublishEvent(new FieldGoalEditedEventDto(Id, fieldGoalId, fieldGoal.GameTime.ToDto(), fieldGoal.Team.Id,
                    fieldGoal.PlayerId, succeeded, fieldGoal.IsFastBreak, location.ToDto(), fieldGoal.ShotType, null, null));
            }
            else if (!fieldGoal.Location.Equals(location))
            {
                var fieldGoalLocationUpdated =
                    new GameActionFieldLocationModifiedEventDto(Id, fieldGoalId, location.ToDto());
                PublishEvent(fieldGoalLocationUpdated);
            }
        }

        /// <summary>
        /// Sets the team on the stored field goal to the team resolved from the event's team id.
        /// </summary>
        private void ApplyEvent(FieldGoalTeamUpdatedEventDto updatedEvent)
        {
            var fieldGoal = GetGameAction<FieldGoal>(updatedEvent.GameActionId);
            fieldGoal.SetTeam(GetTeam(updatedEvent.TeamId));
        }

        /// <summary>
        /// Unlike registration and editing, this requires only that the game is in its in-game
        /// state. The event is published only when the field goal accepts both the shot type and
        /// the fast break flag.
        /// </summary>
        internal void AssignFieldGoalShotType(
            int fieldGoalId,
            ShotTypeDto shotType,
            bool fastBreak)
        {
            CheckGameIsInGameState();

            var shot = GetGameAction<FieldGoal>(fieldGoalId);

            if (shot.ValidateShotType(shotType, fastBreak))
            {
                PublishEvent(new FieldGoalShotTypeAssignedEventDto(Id, shot.Id, shotType, fastBreak));
            }
        }

        /// <summary>
        /// Shot type and fast break are always set together, as one event carries both.
        /// </summary>
        private void ApplyEvent(FieldGoalShotTypeAssignedEventDto @event)
        {
            var fieldGoal = GetGameAction<FieldGoal>(@event.GameActionId);
            fieldGoal.ShotType = @event.ShotType;
            fieldGoal.IsFastBreak = @event.IsFastBreak;
        }

        /// <summary>
        /// Inserts a made field goal next to an existing action; every inserted shot has succeeded
        /// set to true. Wrong-basket shots branch off early to a path without a player or assist.
        /// All other shots need a player, go through insert validation, and are followed by exactly
        /// one assist or no-assist event. The following shot's qualifiers and the foul, possession
        /// and turnover state are then recalculated.
        /// </summary>
        internal void InsertFieldGoalMade(
            GameActionRelativePosition position,
            InsertTime insertTime,
            TeamIdDto teamId,
            long? playerId,
            CourtLocation location,
            ShotTypeDto shotType,
            bool isFastBreak,
            long? assistPlayerId
        )
        {
            CheckCanInsertOrEditGameActions();
            ArgumentNullException.ThrowIfNull(insertTime, nameof(insertTime));
            ArgumentNullException.ThrowIfNull(location, nameof(location));
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(insertTime.ClockTime.GameTime);
            }

            ValidateShotLocation(location);

            // A wrong-basket shot takes no player and no assist, so it branches off before the
            // player requirement below.
            if (shotType == ShotTypeDto.WrongBasket)
            {
                InsertWrongBasketFieldGoal(position, insertTime, teamId, location, shotType);

                return;
            }

            // From here on a scoring player is mandatory, so a null playerId throws.
            ArgumentNullException.ThrowIfNull(playerId, nameof(playerId));

            var gameAction = GetGameAction(position.GameActionId);
            var team = GetTeam(teamId);

            ValidateInsertFieldGoal(gameAction, position.Order, team, insertTime, playerId.Value, location, shotType);

            // An assist player must be active on the shooting team and must not be the scorer. For
            // example, player 7 assisting their own shot throws.
            if (assistPlayerId.HasValue)
            {
                team.CheckPlayerIsActive(assistPlayerId.Value);

                if (playerId == assistPlayerId)
                {
                    ErrorCode.AssistCannotBeAwardedForThePlayerWhoMadeTheShot.Throw(Resources
                        .AssistCannotBeAwaredForThePlayerWhoMadeTheShot);
                }
            }

            // The shot's action number is taken before any assist number, and the assist event
            // refers back to this shot number.
            var shotActionId = NextActionNo();
            // Inserting After means the anchor action itself becomes the previous primary action.
            // Inserting before it looks one primary action further back from the anchor. The
            // qualifiers are judged against that action and the anchor's period, not the current
            // period.
            var previousPrimaryAction =
                position.Order == RelativeOrderDto.Before ? _gameActions.PreviousPrimary(gameAction) : gameAction;

            var fieldGoalInserted = new FieldGoalInsertedEventDto(
                Id,
                shotActionId,
                position.ToDto(),
                insertTime.GetActionTime(),
                teamId,
                succeeded: true,
                location.ToDto(),
                playerId,
                shotType,
                secondChancePoints: IsSecondChanceOpportunity(teamId, gameAction.Period, previousPrimaryAction),
                isFastBreak,
                pointsFromTurnover: IsPointsFromTurnoverOpportunity(teamId, gameAction.Period, previousPrimaryAction));

            // The shot is published before the assist or no-assist event that refers to its
            // number.
            PublishEvent(fieldGoalInserted);

            // Exactly one of the two events is published, so every inserted shot records either an
            // assist or an explicit absence of one.
            if (assistPlayerId.HasValue)
            {
                var actionId = NextActionNo();
                PublishEvent(new AssistRegisteredEventDto(
                    Id,
                    actionId,
                    shotActionId,
                    assistPlayerId.Value));
            }
            else
            {
                PublishEvent(new NoAssistAssignedEventDto(Id, shotActionId));
            }

            // A newly inserted shot can change whether the shot after it counts as second chance
            // or from turnover, so that shot's qualifiers are updated.
            UpdateQualifiersForFollowingShot(shotActionId);

            // The inserted shot is read back by its new action number and used as the starting
            // point for recalculating fouls, possession and turnovers.
            var shot = GetGameAction<Shot>(shotActionId);
            RecalculateNextFoulPossessionAndTurnover(shot);
        }

        /// <summary>
        /// Inserts a made wrong-basket shot with no player, no fast break and all qualifiers false.
        /// The insert time is checked against the anchor action only when the ruleset requires game
        /// time.
        /// </summary>
        private void InsertWrongBasketFieldGoal(
            GameActionRelativePosition position,
            InsertTime insertTime,
            TeamIdDto teamId,
            CourtLocation location,
            ShotTypeDto shotType)
        {
            // The caller's checks are repeated here, so this method enforces its own
            // preconditions.
            CheckCanInsertOrEditGameActions();
            ArgumentNullException.ThrowIfNull(location, nameof(location));
            ArgumentNullException.ThrowIfNull(insertTime, nameof(insertTime));

            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(insertTime.ClockTime.GameTime);
                var gameAction = GetGameAction(position.GameActionId);

                ValidateInsertedActionTime(gameAction, position.Order, insertTime);
            }

            // The location's points give the action type that the shot type is validated against,
            // so a shot type that doesn't fit the location's point value is rejected before any
            // number is taken.
            GameActions.FieldGoal.ValidateShotType(FieldGoal.PointsToActionType(location.Points), shotType);

            // No assist event follows, so only this one action number is used.
            var shotActionId = NextActionNo();

            var fieldGoalInserted = new FieldGoalInsertedEventDto(
                Id,
                shotActionId,
                position.ToDto(),
                insertTime.GetActionTime(),
                teamId,
                succeeded: true,
                location.ToDto(),
                null,
                shotType,
                secondChancePoints: false,
                isFastBreak: false,
                pointsFromTurnover: false);

            PublishEvent(fieldGoalInserted);

            UpdateQualifiersForFollowingShot(shotActionId);

            var shot = GetGameAction<Shot>(shotActionId);
            RecalculateNextFoulPossessionAndTurnover(shot);
        }
    }
}
