/*
 * Records, inserts and edits field goals, and confirms the current period, for one fixture using a
 * command-and-event flow. Public methods check the game state and inputs, then publish events. The
 * private ApplyEvent handlers, bound to the dispatcher in RegisterShotsHandlers, change the shared
 * gameActions list and the period fields. Insert and edit methods read the new or changed action
 * back right after publishing, so they depend on a published event being applied at once. Assist,
 * block and rebound events are published after their field goal so they can attach to its action
 * number. Possession, rebound and qualifier checks then run on the updated list.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    partial class Fixture
    {
        /// <summary>
        /// Confirm the current period made after the game is in break period
        /// </summary>
        public void ConfirmCurrentPeriod()
        {
            // The check runs before the snapshot is built, so no confirmation event is published
            // when it fails.
            CheckPeriodIsFinished();

            // The event carries a copy of the period's number, length and overtime flag rather
            // than the period object itself.
            Events.PeriodControl.PeriodInfo periodInfo = new Events.PeriodControl.PeriodInfo(
                currentPeriod.Number,
                currentPeriod.Length,
                currentPeriod.IsOvertime);

            PublishEvent(new Events.PeriodControl.PeriodConfirmedEvent(Id, DateTime.UtcNow, periodInfo));
        }

        /// <summary>
        /// Handler invoked when <see cref="Events.PeriodControl.PeriodConfirmedEvent"/> events are published
        /// </summary>
        private void OnPeriodConfirmed(Events.PeriodControl.PeriodConfirmedEvent @event)
        {
            // The current period is rebuilt from the event's snapshot, so replaying the event
            // gives the same result as the live call.
            currentPeriod = @event.Period.ToDomain();
            currentPeriodState = PeriodState.Confirmed;
        }

        /// <summary>
        /// Register all event handlers for shots
        /// </summary>
        private void RegisterShotsHandlers()
        {
            // Each line picks the matching ApplyEvent overload by its generic type argument, so
            // every shot event type needs its own registration.
            EventDispatcher.Register<Events.Shots.FieldGoalRegisteredEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.FieldGoalAllocatedToPlayerEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.FieldGoalShotTypeAssignedEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.FieldGoalInsertedEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.FieldGoalEditedEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.AssistRegisteredEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.AssistEditedEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.BlockRegisteredEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.BlockEditedEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.FreeThrowRegisteredEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.FreeThrowResultUpdatedEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.FreeThrowAutoReboundRegisteredEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.FreeThrowEditedEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.FreeThrowInsertedEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.ReboundRegisteredEvent>(this, ApplyEvent);
            EventDispatcher.Register<Events.Shots.ReboundEditedEvent>(this, ApplyEvent);
        }

        public void RegisterFieldGoal(ClockTime clockTime, TeamId teamId, bool wasMade, CourtLocation location)
        {
            // The team is looked up before any event is built, so an unknown team id stops the
            // call with nothing published.
            CheckCanRegisterGameActions();
            Team team = GetTeam(teamId);

            // This runs before the new shot is added, so it checks the current last shot against
            // its rebound.
            ValidateLastShotAndReboundRelation();

            // The null previous action and the false flag are passed as they stand; both values
            // are worked out before publishing, so they describe the game before this shot exists.
            bool isSecondChanceOpportunity = IsSecondChanceOpportunity(teamId, currentPeriod, null, false);
            bool isPointsFromTurnoverOpportunity = IsPointsFromTurnoverOpportunity(teamId, currentPeriod, null, false);
            // A shot counts as a fast break only if it was made, by the team that started the fast
            // break, from outside the back court, and within MaxFastBreakDuration of the recorded
            // start. For example, a start at 7:20 and a shot at 7:12 give 0:08, which must not
            // exceed that limit. IsDefenseSet comes last in the chain, so its scan of the action
            // list runs only when every cheaper test has passed.
            bool isFastBreak = wasMade &&
                               fastBreakTeamId == teamId &&
                               location.Area != CourtArea.BackCourt &&
                               fastBreakStart.HasValue &&
                               fastBreakStart.Value - clockTime.GameTime <= MaxFastBreakDuration &&
                               !IsDefenseSet(team);

            Events.Shots.FieldGoalRegisteredEvent @event = new Events.Shots.FieldGoalRegisteredEvent(
                Id,
                NextActionNo(),
                GetActionTime(clockTime),
                teamId,
                wasMade,
                location.FromDomain(),
                isSecondChanceOpportunity,
                isFastBreak,
                isPointsFromTurnoverOpportunity
                );

            // Possession is checked and recalculated only after publishing, because both need the
            // new shot in the action list.
            PublishEvent(@event);

            ValidateActionAndBallPossessionRelation(teamId, @event.GameActionId, true);

            ReCalculatePossession();
        }

        /// <summary>
        /// IsDefenseSet runs before the new shot is published, so the latest field goal it finds is
        /// an earlier one. The defence counts as set only when that earlier shot was by the same
        /// team and the first foul after it was committed by the opponent. For example: team A
        /// shoots, team B fouls, and team A scores again, which gives true and blocks the
        /// fast-break flag.
        /// </summary>
        private bool IsDefenseSet(Team scoringTeam)
        {
            var previousFieldGoal = gameActions.ReverseEnumerate().OfType<GameActions.FieldGoal>().FirstOrDefault();

            if (previousFieldGoal == null)
            {
                // no previous field goal
                return false;
            }

            if (previousFieldGoal.Team != scoringTeam)
            {
                // last field goal team differs from scoring team
                return false;
            }

            // The scan starts at the earlier field goal itself, but that action is not a Foul, so
            // the first match is always a later action.
            var followingFoul = gameActions.EnumerateFrom(previousFieldGoal.Id).OfType<GameActions.Foul>().FirstOrDefault();

            if (followingFoul == null)
            {
                // no foul after shot
                return false;
            }

            return followingFoul.Team == scoringTeam.Opponent;
        }

        /// <summary>
        /// Apply a <see cref="Events.Shots.FieldGoalRegisteredEvent"/>
        /// </summary>
        private void ApplyEvent(Events.Shots.FieldGoalRegisteredEvent @event)
        {
            // Player and shot type stay unset here; the allocation and shot-type events fill them
            // in later on the same action.
            var fieldGoal = new GameActions.FieldGoal(
                @event.GameActionId,
                @event.GameTime.ToDomain(),
                GetTeam(@event.TeamId),
                @event.Location.ToDomain(),
                @event.Succeeded)
            { IsSecondChance = @event.SecondChancePoints, IsFromTurnover = @event.PointsFromTurnover };

            AddGameAction(fieldGoal);
        }

        public void AllocateFieldGoalToPlayer(int fieldGoalId, int playerId)
        {
            CheckCanRegisterGameActions();

            GameActions.FieldGoal fieldGoal = GetGameAction<GameActions.FieldGoal>(fieldGoalId);
            // The allocation event is published only when ValidatePlayerId returns true. The
            // on-court check below runs in either case.
            if (fieldGoal.ValidatePlayerId(playerId))
            {
                PublishEvent(new Events.Shots.FieldGoalAllocatedToPlayerEvent(Id, DateTime.UtcNow, fieldGoalId, playerId));
            }

            CheckPlayerOnCourt(fieldGoal);
        }

        private void ApplyEvent(Events.Shots.FieldGoalAllocatedToPlayerEvent @event)
        {
            var fieldGoal = GetGameAction<GameActions.FieldGoal>(@event.GameActionId);
            fieldGoal.PlayerId = @event.PlayerId;
        }

        public void AssignFieldGoalShotType(int fieldGoalId, ShotType shotType, bool fastBreak)
        {
            // This uses the in-game state check rather than the check for registering game
            // actions, so it applies a different precondition from the other registration methods.
            CheckGameIsInGameState();

            GameActions.FieldGoal fieldGoal = GetGameAction<GameActions.FieldGoal>(fieldGoalId);
            if (fieldGoal.ValidateShotType(shotType, fastBreak))
            {
                PublishEvent(new Events.Shots.FieldGoalShotTypeAssignedEvent(Id, DateTime.UtcNow, fieldGoal.Id, shotType, fastBreak));

                // The tip-in workflow runs only after the shot type event has been applied, and
                // only when the shot type passed validation.
                ProceedWithTipInWorkflow(fieldGoalId);
            }
        }

        private void ApplyEvent(Events.Shots.FieldGoalShotTypeAssignedEvent @event)
        {
            var fieldGoal = GetGameAction<GameActions.FieldGoal>(@event.GameActionId);
            fieldGoal.ShotType = @event.ShotType;
            fieldGoal.IsFastBreak = @event.IsFastBreak;
        }

        public void InsertFieldGoalMade(
            Events.GameActionRelativePosition position,
            ClockTime clockTime,
            TeamId teamId,
            int playerId,
            Events.CourtLocationInfo location,
            ShotType shotType,
            bool isFastBreak,
            int? assistPlayerId)
        {
            // Every check up to the first PublishEvent runs first, so a bad assist or shot type
            // leaves no half-inserted actions.
            CheckCanInsertOrEditGameActions();

            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentNotNull(location, nameof(location));

            // The position names an existing action. The new shot takes that action's period for
            // its clock time and opportunity flags.
            GameAction target = GetGameAction(position.GameActionId);
            Team team = GetTeam(teamId);

            ValidateInsertFieldGoal(target, position.Order, team, clockTime, playerId, location, shotType, isFastBreak);

            if (assistPlayerId != null)
            {
                team.CheckPlayerIsActive(assistPlayerId.Value);

                // This compares an int with an int?, so it can be true only when an assist player
                // is given and matches the shooter.
                if (playerId == assistPlayerId)
                {
                    ErrorCode.AssistCannotBeAwaredForThePlayerWhoMadeTheShot.Throw(Properties.Resources.AssistCannotBeAwaredForThePlayerWhoMadeTheShot);
                }
            }

            // When inserting After, the target is the action just before the new shot. When
            // inserting Before, the primary action preceding the target takes that role. The
            // second-chance and turnover flags are worked out against that neighbour.
            GameAction previous = position.Order == Events.RelativeOrder.After ? target : gameActions.PreviousPrimary(target);
            bool isSecondChanceOpportunity = IsSecondChanceOpportunity(teamId, target.Period, previous, false);
            bool isPointsFromTurnoverOpportunity = IsPointsFromTurnoverOpportunity(teamId, target.Period, previous, false);

            // The action number is taken before publishing so the same id can be used to read the
            // inserted shot back and to link the assist to it.
            int actionId = NextActionNo();
            PublishEvent(new Events.Shots.FieldGoalInsertedEvent(
                Id,
                actionId,
                position,
                target.Period.GetActionTime(clockTime),
                teamId,
                true,
                location,
                playerId,
                shotType,
                isSecondChanceOpportunity,
                isFastBreak,
                isPointsFromTurnoverOpportunity));

            // The shot is read back as a Shot so that its Assist can be reached for the on-court
            // check after the assist event.
            GameActions.Shot fieldGoal = GetGameAction<GameActions.Shot>(actionId);
            CheckPlayerOnCourt(fieldGoal);

            if (assistPlayerId != null)
            {
                int assistActionId = NextActionNo();
                // The assist gets its own action number and points at the shot through actionId.
                PublishEvent(new Events.Shots.AssistRegisteredEvent(Id, assistActionId, actionId, assistPlayerId.Value));
                CheckPlayerOnCourt(fieldGoal.Assist);
            }

            // This runs after the assist is attached, with the shot already in place in the list.
            UpdateQualifiersForFollowingShot(actionId);
            ValidateInsertedActionAndBallPossessionRelation(target, position, actionId, teamId, true);
        }

        public void InsertFieldGoalMissed(
            Events.GameActionRelativePosition position,
            ClockTime clockTime,
            TeamId teamId,
            int playerId,
            Events.CourtLocationInfo location,
            ShotType shotType,
            int? blockPlayerId,
            ClockTime reboundTime,
            TeamId reboundTeamId,
            int? reboundPlayerId)
        {
            CheckCanInsertOrEditGameActions();

            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentNotNull(location, nameof(location));

            GameAction target = GetGameAction(position.GameActionId);
            Team team = GetTeam(teamId);

            Period period = target.Period;
            // A rebound may be left out only when no primary action follows the new shot in the
            // same period. For example, inserting After the last action of a period gives a null
            // or next-period neighbour, so no rebound is needed.
            if (reboundTeamId == TeamId.Unspecified)
            {
                var next = position.Order == Events.RelativeOrder.After ? gameActions.NextPrimary(target) : target;
                // The null-conditional compare treats a missing next action as a different period.
                if (next?.Period == period)
                {
                    // throw an exception if the rebound is not specified but the next event occured in the same period
                    throw ErrorCode.ReboundMustBePresentForMissedShotWhenEditingOrInserting
                        .Exception(Properties.Resources.ReboundMustBePresentForMissedShotWhenEditingOrInserting);
                }
            }
            else
            {
                // can optionally register rebound player
                Team reboundTeam = GetTeam(reboundTeamId);
                if (reboundPlayerId != null)
                {
                    reboundTeam.CheckPlayerIsActive(reboundPlayerId.Value);
                }
            }

            // Fast break is always passed as false, so a missed shot never has the flag.
            ValidateInsertFieldGoal(target, position.Order, team, clockTime, playerId, location, shotType, false);

            if (blockPlayerId != null)
            {
                team.Opponent.CheckPlayerIsActive(blockPlayerId.Value);
            }

            var actionId = NextActionNo();

            var previous = position.Order == Events.RelativeOrder.After ? target : gameActions.PreviousPrimary(target);
            var isSecondChanceOpportunity = IsSecondChanceOpportunity(teamId, period, previous, false);
            var isPointsFromTurnoverOpportunity = IsPointsFromTurnoverOpportunity(teamId, period, previous, false);

            // Succeeded and fast break are both false for a missed shot; the player and shot type
            // are set straight from the event.
            PublishEvent(new Events.Shots.FieldGoalInsertedEvent(
                Id,
                actionId,
                position,
                period.GetActionTime(clockTime),
                teamId,
                false,
                location,
                playerId,
                shotType,
                isSecondChanceOpportunity,
                false,
                isPointsFromTurnoverOpportunity));

            var fieldGoal = GetGameAction<GameActions.FieldGoal>(actionId);
            CheckPlayerOnCourt(fieldGoal);

            if (blockPlayerId != null)
            {
                var blockActionId = NextActionNo();
                // The block and rebound are published after the shot so their events can refer to
                // actionId, and each gets its own action number.
                PublishEvent(new Events.Shots.BlockRegisteredEvent(Id, blockActionId, actionId, blockPlayerId.Value));
                CheckPlayerOnCourt(fieldGoal.Block);
            }
            if (reboundTeamId != TeamId.Unspecified)
            {
                var reboundActionId = NextActionNo();
                // The rebound time goes through the same target period as the shot, so both times
                // belong to one period.
                PublishEvent(new Events.Shots.ReboundRegisteredEvent(Id, reboundActionId, period.GetActionTime(reboundTime), actionId, reboundTeamId, reboundPlayerId));
                CheckPlayerOnCourt(fieldGoal.Rebound);
            }

            // This runs after the optional rebound is published, so the check sees the shot with
            // its rebound.
            ValidateLastShotAndReboundRelation();
            UpdateQualifiersForFollowingShot(actionId);
            ValidateInsertedActionAndBallPossessionRelation(target, position, actionId, teamId, true);
        }

        /// <summary>
        /// Shared checks for both insert paths. The clock time must fit next to the target, the
        /// shooter must be an active player, and the shot type must suit the point value of the
        /// court location together with the fast-break flag.
        /// </summary>
        private void ValidateInsertFieldGoal(
            GameAction target,
            Events.RelativeOrder relativeOrder,
            Team team,
            ClockTime clockTime,
            int playerId,
            Events.CourtLocationInfo location,
            ShotType shotType,
            bool isFastBreak)
        {
            ValidateInsertedActionTime(target, relativeOrder, clockTime);

            team.CheckPlayerIsActive(playerId);

            GameActions.FieldGoal.ValidateShotType(GameActions.FieldGoal.PointsToActionType(location.Points), shotType, isFastBreak);
        }

        private void ApplyEvent(Events.Shots.FieldGoalInsertedEvent @event)
        {
            // Unlike a registered shot, an inserted one already carries its player and shot type.
            // It is placed at the given relative position instead of being added at the end.
            var gameTime = @event.GameTime.ToDomain();
            var team = GetTeam(@event.TeamId);
            var location = @event.Location.ToDomain();
            var fieldGoal = new GameActions.FieldGoal(
                @event.GameActionId,
                gameTime,
                team,
                location,
                @event.Succeeded)
            {
                PlayerId = @event.PlayerId,
                IsFastBreak = @event.IsFastBreak,
                IsFromTurnover = @event.PointsFromTurnover,
                IsSecondChance = @event.SecondChancePoints,
                ShotType = @event.ShotType
            };

            InsertGameAction(@event.Position, fieldGoal);
        }

        /// <summary>
        /// The shot and its team, player and shot type are checked first. Sub-actions that no
        /// longer fit are deleted at once. New or changed assist, block and rebound events are
        /// collected and published after any shot edit. The action is then moved if its time
        /// changed, and possession, players and qualifiers are checked again.
        /// </summary>
        public void EditFieldGoal(
            int fieldGoalId,
            ClockTime clockTime,
            TeamId teamId,
            int playerId,
            Events.CourtLocationInfo location,
            bool succeeded,
            ShotType shotType,
            bool isFastBreak,
            int? assistPlayerId,
            int? blockPlayerId,
            ClockTime reboundTime,
            TeamId reboundTeamId,
            int? reboundPlayerId)
        {
            CheckCanInsertOrEditGameActions();

            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentNotNull(location, nameof(location));

            Team team = GetTeam(teamId);
            team.CheckPlayerIsActive(playerId);

            GameActions.FieldGoal.ValidateShotType(GameActions.FieldGoal.PointsToActionType(location.Points), shotType, isFastBreak);

            GameActions.FieldGoal target = GetGameAction<GameActions.FieldGoal>(fieldGoalId);
            target.ValidateGameClockTime(clockTime.GameTime);
            // The old time is saved before any event changes the target, because
            // MoveGameActionIfNeeded compares against it.
            TimeSpan previousGameTime = target.GameTime.InGameTime;

            // These events are held back so they are published after the field goal edit, not
            // before it.
            List<QuadeTra.LiveStats.Domain.Events.Event> events = new List<QuadeTra.LiveStats.Domain.Events.Event>();

            if (succeeded)
            {
                if (reboundTeamId != TeamId.Unspecified)
                {
                    throw ErrorCode.ReboundCannotBeRegisteredForMadeShot
                        .Exception(Properties.Resources.ReboundCannotBeRegisteredForMadeShot);
                }
                if (blockPlayerId != null)
                {
                    throw ErrorCode.CannotRegisterBlockForMadeShot.Exception(Properties.Resources.CannotRegisterBlockForMadeShot);
                }

                // A made shot cannot keep a block or a rebound, so any existing ones are deleted
                // straight away.
                if (target.Block != null)
                {
                    DeleteGameAction(target.Block);
                }

                if (target.Rebound != null)
                {
                    DeleteGameAction(target.Rebound);
                }

                // An existing assist is deleted only when no assist player is given; otherwise it
                // is kept and edited below if the player changed.
                if (target.Assist != null && assistPlayerId == null)
                {
                    DeleteGameAction(target.Assist);
                }

                if (assistPlayerId != null)
                {
                    team.CheckPlayerIsActive(assistPlayerId.Value);
                    if (playerId == assistPlayerId)
                    {
                        ErrorCode.AssistCannotBeAwaredForThePlayerWhoMadeTheShot.Throw(Properties.Resources.AssistCannotBeAwaredForThePlayerWhoMadeTheShot);
                    }
                    if (target.Assist == null)
                    {
                        // NextActionNo is called while the event is being queued, so the new
                        // assist's number is fixed before the field goal edit is published.
                        events.Add(new Events.Shots.AssistRegisteredEvent(Id, NextActionNo(), fieldGoalId, assistPlayerId.Value));
                    }
                    else if (target.Assist.DoesPlayerDiffer(assistPlayerId))
                    {
                        events.Add(new Events.Shots.AssistEditedEvent(Id, target.Assist.Id, assistPlayerId.Value));
                    }
                }
            }
            else
            {
                if (assistPlayerId != null)
                {
                    throw ErrorCode.AssistCannotBeRegisteredForMissedShot.Exception(Properties.Resources.AssistCannotBeRegisteredForMissedShot);
                }

                // The result is a nullable bool. Only an explicit true allows a missed shot with
                // no rebound; false and null both require a rebound.
                var noReboundOnLastPoint = CheckNoReboundIsAllowedForFieldGoal(target, teamId);

                if (reboundTeamId == TeamId.Unspecified && noReboundOnLastPoint != true)
                {
                    throw ErrorCode.ReboundMustBePresentForMissedShotWhenEditingOrInserting
                        .Exception(Properties.Resources.ReboundMustBePresentForMissedShotWhenEditingOrInserting);
                }

                if (target.Assist != null)
                {
                    DeleteGameAction(target.Assist);
                }

                if (target.Block != null && blockPlayerId == null)
                {
                    DeleteGameAction(target.Block);
                }

                // An existing rebound is deleted only when a missing rebound is allowed and none
                // was given. In every other case it is kept and edited or left as it is below.
                if (noReboundOnLastPoint == true)
                {
                    if (reboundTeamId == TeamId.Unspecified && target.Rebound != null)
                    {
                        DeleteGameAction(target.Rebound);
                    }
                }

                if (blockPlayerId != null)
                {
                    team.Opponent.CheckPlayerIsActive(blockPlayerId.Value);
                    if (target.Block == null)
                    {
                        events.Add(new Events.Shots.BlockRegisteredEvent(Id, NextActionNo(), fieldGoalId, blockPlayerId.Value));
                    }
                    else if (target.Block.DoesPlayerDiffer(blockPlayerId))
                    {
                        events.Add(new Events.Shots.BlockEditedEvent(Id, target.Block.Id, blockPlayerId.Value));
                    }
                }

                if (reboundTeamId != TeamId.Unspecified)
                {
                    
                    // only check if another player is specified, because the coordinates are edited independently
                    if (reboundPlayerId != null)
                    {
                        var team2 = GetTeam(reboundTeamId);
                        team2.CheckPlayerIsActive(reboundPlayerId.Value);
                    }

                    // The rebound time is checked against this shot before the event is built.
                    target.ValidateReboundClockTime(reboundTime.GameTime);
                    var reboundActionTime = target.Period.GetActionTime(reboundTime);
                    if (target.Rebound == null)
                    {
                        events.Add(new Events.Shots.ReboundRegisteredEvent(Id, NextActionNo(), reboundActionTime, fieldGoalId, reboundTeamId, reboundPlayerId));
                    }
                    else if (target.Rebound.DoAttributesDiffer(reboundTeamId, reboundActionTime.ToDomain(), reboundPlayerId))
                    {
                        events.Add(new Events.Shots.ReboundEditedEvent(Id, target.Rebound.Id, reboundActionTime, fieldGoalId, reboundTeamId, reboundPlayerId));
                    }
                }
            }

            var actionTime = target.Period.GetActionTime(clockTime);
            // The field goal event is published only when some attribute changed. Its
            // second-chance and turnover flags are worked out again from the primary action before
            // the target's current place.
            if (target.DoAttributesDiffer(teamId, actionTime.ToDomain(), playerId, shotType, succeeded, location.ToDomain(), isFastBreak))
            {
                var previous = gameActions.PreviousPrimary(target);

                var fieldgoalEvent = new Events.Shots.FieldGoalEditedEvent(
                    Id,
                    fieldGoalId,
                    actionTime,
                    teamId,
                    playerId,
                    succeeded,
                    isFastBreak,
                    location,
                    shotType,
                    IsSecondChanceOpportunity(teamId, target.Period, previous, false),
                    IsPointsFromTurnoverOpportunity(teamId, target.Period, previous, false));

                PublishEvent(fieldgoalEvent);
            }

            events.ForEach(PublishEvent);

            // The move uses the time saved before the edit to decide whether the shot must change
            // place in the list.
            MoveGameActionIfNeeded(fieldGoalId, previousGameTime);

            ValidateLastShotAndReboundRelation();
            // Possession and the rebound relation are checked only after every event is applied,
            // so they see the final shot, block, rebound and assist.
            ValidateSelfAndNextPossessionDependantAction(target, teamId, true);

            ReCalculatePossession();

            // The on-court checks come after the move so they use the shot's final time and
            // players.
            CheckPlayerOnCourt(target);
            CheckPlayerOnCourt(target.Rebound);
            CheckPlayerOnCourt(target.Block);
            CheckPlayerOnCourt(target.Assist);

            // The following shot's qualifiers are refreshed last, once the shot is in its final
            // position.
            UpdateQualifiersForFollowingShot(fieldGoalId);
        }
    }
}
