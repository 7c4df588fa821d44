/*
 * Handles field goals and free throws on a fixture: inserting a missed field goal, editing a field
 * goal with its assist, block and rebound, registering or editing assists and blocks, and
 * registering free throws. The command methods check the fixture state and their arguments, then
 * publish event DTOs. The matching ApplyEvent overloads turn those events into domain game
 * actions, so every state change passes through an event. Action numbers come from NextActionNo
 * before each event is built, and a shot's number links its block, rebound and assist events to
 * it. After publishing, the commands run follow-up steps that revalidate shot/rebound pairs and
 * recalculate qualifiers, fouls and possession.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    public partial class Fixture
    {
        /// <summary>
        /// Inserts a missed field goal before or after an existing primary action, with an optional
        /// block and an optional rebound. All checks run before anything is published. The events
        /// then go out in a fixed order: the shot, then the block, then either the rebound or an
        /// explicit no-rebound event.
        /// </summary>
        internal void InsertFieldGoalMissed(
            GameActionRelativePosition position, 
            InsertTime insertTime, 
            TeamIdDto teamId,
            long playerId,
            CourtLocation location, 
            ShotTypeDto shotType, 
            long? blockPlayerId, 
            ClockTime reboundTime,
            TeamIdDto reboundTeamId,
            long? reboundPlayerId,
            bool isDeadBallRebound)
        {
            // The fixture state check runs first, so a fixture that cannot take inserts fails
            // before any argument is looked at.
            CheckCanInsertOrEditGameActions();
            ArgumentNullException.ThrowIfNull(insertTime);
            // Game time is mandatory only when the ruleset requires it; otherwise a clock time
            // without game time is accepted.
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(insertTime.ClockTime.GameTime);
            }

            ArgumentNullException.ThrowIfNull(location);
            ValidateShotLocation(location);

            // The target is the anchor action named by the position. It may be replaced below when
            // a generated foul follows it.
            var target = GetGameAction(position.GameActionId);
            var team = GetTeam(teamId);

            // gameAction ends up as the action that will directly follow the new shot. It decides
            // whether the rebound may be left out.
            var gameAction = (GameAction)null;

            if (position.Order == RelativeOrderDto.After)
            {
                // For an After insert, the follower is the next primary action after the anchor.
                gameAction = _gameActions.NextPrimary(target);
                // If inserted after foul, we need to check if inserting before the next foul should update to the parent foul
                if (gameAction is Foul possiblyAlreadyGeneratedFoul
                    && possiblyAlreadyGeneratedFoul.ParentFoul == target)
                {
                    // When the next action is a foul generated from the anchor foul, the anchor
                    // and position move to that child foul. The shot then lands after both fouls
                    // instead of between them, and the follower becomes the action after the
                    // child.
                    target = possiblyAlreadyGeneratedFoul;
                    position = new GameActionRelativePosition(possiblyAlreadyGeneratedFoul.Id, position.Order);

                    gameAction = _gameActions.NextPrimary(possiblyAlreadyGeneratedFoul);
                }
            }
            else
            {
                // For a Before insert, the anchor itself is the action that will follow the shot.
                gameAction = target;
            }

            // A rebound may be left out only when the follower is null or belongs to a different
            // period. When there is no follower, gameAction?.Period is null, the comparison is
            // false and nothing is thrown.
            if (reboundTeamId == TeamIdDto.Unspecified)
            {
                // rebound is optional if it's last action of the period
                if (gameAction?.Period == insertTime.Period)
                {
                    throw ErrorCode.ReboundMustBePresentForMissedShotWhenEditingOrInserting.Exception(Domain.Properties.Resources.ReboundMustBePresentForMissedShotWhenEditingOrInserting);
                }
            }
            else
            {
                // Once a rebound team is given, a rebound time is required.
                ArgumentNullException.ThrowIfNull(reboundTime);
                var reboundTeam = GetTeam(reboundTeamId);
                if (reboundPlayerId != null)
                {
                    // A named rebounder must be active on the rebound team. A dead-ball rebound
                    // may name a team but never a player.
                    reboundTeam.CheckPlayerIsActive(reboundPlayerId.Value);
                    if (isDeadBallRebound)
                    {
                        throw ErrorCode.DeadBallReboundCannotBeAllocatedToPlayer.Exception(Domain.Properties.Resources.DeadBallReboundCannotBeAllocatedToPlayer);
                    }
                }
            }

            // Checks the inserted time against the anchor, the shooter's active status and the
            // shot type.
            ValidateInsertFieldGoal(target, position.Order, team, insertTime, playerId, location, shotType);

            if (blockPlayerId != null)
            {
                // A blocker must be an active player of the shooting team's opponent.
                team.Opponent.CheckPlayerIsActive(blockPlayerId.Value);
            }

            // The shot's number is reserved before the block and rebound numbers, so those events
            // can refer to the shot.
            var shotActionNo = NextActionNo();
            // The action before the new shot is the anchor for After (possibly the redirected
            // child foul) and the primary action before the anchor for Before. It feeds the
            // second-chance and points-from-turnover qualifiers.
            var previousGameAction = (position.Order == RelativeOrderDto.After) ? target : _gameActions.PreviousPrimary(target);

            // An inserted missed shot is always published with succeeded false and isFastBreak
            // false.
            var fieldGoalInsertedEvent = new FieldGoalInsertedEventDto(
                Id,
                shotActionNo,
                position.ToDto(),
                insertTime.GetActionTime(),
                teamId,
                succeeded: false,
                location: location.ToDto(),
                playerId,
                shotType,
                secondChancePoints: IsSecondChanceOpportunity(teamId, insertTime.Period, previousGameAction, false),
                isFastBreak: false,
                pointsFromTurnover: IsPointsFromTurnoverOpportunity(teamId, insertTime.Period, previousGameAction, false));

            PublishEvent(fieldGoalInsertedEvent);

            if (blockPlayerId != null)
            {
                var blockActionNo = NextActionNo();
                // The block takes the next number after the shot and refers to the shot through
                // shotActionNo.
                PublishEvent(new BlockRegisteredEventDto(Id, blockActionNo, shotActionNo, blockPlayerId.Value));
            }

            if (reboundTeamId == TeamIdDto.Unspecified)
            {
                // With no rebound team, a no-rebound event is published for the shot so it is
                // explicitly marked as having none.
                PublishEvent(new NoReboundAssignedEventDto(Id, shotActionNo));
            }
            else
            {
                var reboundActionNo = NextActionNo();
                // The rebound time is converted through the insert period, not the current period.
                var reboundEvent = new ReboundRegisteredEventDto(
                    Id,
                    reboundActionNo,
                    insertTime.Period.GetActionTime(reboundTime),
                    shotActionNo,
                    reboundTeamId,
                    reboundPlayerId,
                    isDeadBallRebound,
                    false);
                PublishEvent(reboundEvent);
            }

            // These follow-up steps run only after every event for the shot has been published.
            ValidatePreviousShotAndReboundRelation();

            // The shot that follows may have its qualifiers changed by the new miss and rebound.
            UpdateQualifiersForFollowingShot(shotActionNo);

            // The shot is looked up by its reserved number after publishing, and the recalculation
            // starts from it.
            var shot = this.GetGameAction<Shot>(shotActionNo);
            RecalculateNextFoulPossessionAndTurnover(shot);
        }

        /// <summary>
        /// Shared insert validation: the time-order check runs only when game time is required,
        /// then the shooter must be active, then the shot type must fit the location's point value.
        /// </summary>
        private void ValidateInsertFieldGoal(GameAction target, RelativeOrderDto relativeOrder, Team team, InsertTime insertTime, long playerId, CourtLocation location, ShotTypeDto shotType)
        {
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ValidateInsertedActionTime(target, relativeOrder, insertTime);
            }

            team.CheckPlayerIsActive(playerId);

            // The point value of the location is mapped to an action type first, and the shot type
            // is then checked against that action type.
            FieldGoal.ValidateShotType(FieldGoal.PointsToActionType(location.Points), shotType);
        }

        /// <summary>
        /// Rebuilds a field goal from the insert event, including its qualifier flags. It is placed
        /// relative to the event's position rather than appended.
        /// </summary>
        private void ApplyEvent(FieldGoalInsertedEventDto @event)
        {
            var team = GetTeam(@event.TeamId);
            var fieldGoal = new FieldGoal(@event.GameActionId, @event.GameTime.ToDomain(), team, @event.Location.ToDomain(), @event.Succeeded)
            {
                PlayerId = @event.PlayerId,
                IsFastBreak = @event.IsFastBreak,
                IsFromTurnover = @event.PointsFromTurnover,
                IsSecondChance = @event.SecondChancePoints,
                ShotType = @event.ShotType
            };
            InsertGameAction(@event.Position.ToDomain(), fieldGoal);
        }

        /// <summary>
        /// Edits an existing field goal and reconciles its assist, block and rebound with the new
        /// made or missed state. Deletions happen at once. New or edited secondary events are
        /// collected and published after the field goal's own edit event. Reordering and
        /// recalculation run at the end.
        /// </summary>
        internal void EditFieldGoal(
            int fieldGoalId,
            ClockTime clockTime,
            TeamIdDto teamId,
            long? playerId,
            CourtLocation location,
            bool succeeded,
            ShotTypeDto shotType,
            bool isFastBreak,
            long? assistPlayerId,
            long? blockPlayerId,
            ClockTime reboundTime,
            TeamIdDto reboundTeamId,
            long? reboundPlayerId,
            bool isDeadBallRebound)
        {
            CheckCanInsertOrEditGameActions();

            ArgumentNullException.ThrowIfNull(clockTime);
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }
            ArgumentNullException.ThrowIfNull(location);
            ValidateShotLocation(location);

            var team = GetTeam(teamId);
            // Only a shot typed BlockedShot may have no player. Any other shot type needs an
            // active player.
            if (shotType != ShotTypeDto.BlockedShot)
            {
                ArgumentNullException.ThrowIfNull(playerId);
                team.CheckPlayerIsActive(playerId.Value);
            }

            FieldGoal.ValidateShotType(FieldGoal.PointsToActionType(location.Points), shotType);

            var fieldGoal = this.GetGameAction<FieldGoal>(fieldGoalId);
            // The clock is checked against the field goal only when a game time is supplied.
            if (clockTime.GameTime.HasValue)
            {
                fieldGoal.ValidateGameClockTime(clockTime.GameTime.Value);
            }

            // The game time before the edit is kept so the action can be moved later if its time
            // changed.
            var originalGameTime = fieldGoal.GameTime.InGameTime;
            // Assist, block and rebound events are held here so they are published after the field
            // goal edit event.
            var otherEvents = new List<EventDto>();

            // A made shot cannot have a rebound or a block, so both are rejected in the input and
            // any existing ones are deleted.
            if (succeeded)
            {
                if (reboundTeamId != TeamIdDto.Unspecified)
                {
                    throw ErrorCode.ReboundCannotBeRegisteredForMadeShot.Exception(Domain.Properties.Resources.ReboundCannotBeRegisteredForMadeShot);
                }

                if (blockPlayerId != null)
                {
                    throw ErrorCode.CannotRegisterBlockForMadeShot.Exception(Domain.Properties.Resources.CannotRegisterBlockForMadeShot);
                }

                if (fieldGoal.Block != null)
                {
                    DeleteGameAction(fieldGoal.Block);
                }
                if (fieldGoal.Rebound != null)
                {
                    DeleteGameAction(fieldGoal.Rebound);
                }

                // An existing assist is kept only when an assist player is still given.
                if (fieldGoal.Assist != null && assistPlayerId == null)
                {
                    DeleteGameAction(fieldGoal.Assist);
                }

                if (assistPlayerId != null)
                {
                    team.CheckPlayerIsActive(assistPlayerId.Value);

                    // No assist yet gives a register event; a different player gives an edit
                    // event; the same player gives no event.
                    if (fieldGoal.Assist == null)
                    {
                        otherEvents.Add(new AssistRegisteredEventDto(Id, NextActionNo(), fieldGoalId, assistPlayerId.Value));
                    }
                    else if (fieldGoal.Assist.DoesPlayerDiffer(assistPlayerId))
                    {
                        otherEvents.Add(new AssistEditedEventDto(Id, fieldGoal.Assist.Id, assistPlayerId.Value));
                    }
                }
            }
            else //missed
            {
                // A missed shot cannot carry an assist, so a given assist is rejected and an
                // existing one is deleted.
                if (assistPlayerId != null)
                {
                    throw ErrorCode.AssistCannotBeRegisteredForMissedShot.Exception(Domain.Properties.Resources.AssistCannotBeRegisteredForMissedShot);
                }

                // A rebound is optional when the shot is last in its period or is followed by a
                // defensive-timeout turnover of the shooting team.
                var reboundForMissedShotIsOptionalInCaseOfSubsequentSubTimeoutEvents = CheckNoReboundIsAllowedForFieldGoal(fieldGoal, teamId);
                if ((reboundTeamId == TeamIdDto.Unspecified) && !reboundForMissedShotIsOptionalInCaseOfSubsequentSubTimeoutEvents)
                {
                    throw ErrorCode.ReboundMustBePresentForMissedShotWhenEditingOrInserting.Exception(Domain.Properties.Resources.ReboundMustBePresentForMissedShotWhenEditingOrInserting);
                }

                if (fieldGoal.Assist != null)
                {
                    DeleteGameAction(fieldGoal.Assist);
                }

                // An existing block is deleted only when no blocker is given; a given blocker is
                // handled below.
                if ((fieldGoal.Block != null) && (blockPlayerId == null))
                {
                    DeleteGameAction(fieldGoal.Block);
                }

                // An existing rebound is removed only when leaving it out is allowed. If leaving
                // it out were not allowed, the check above would already have thrown.
                if (reboundForMissedShotIsOptionalInCaseOfSubsequentSubTimeoutEvents && reboundTeamId == TeamIdDto.Unspecified && fieldGoal.Rebound != null)
                {
                    DeleteGameAction(fieldGoal.Rebound);
                }

                // The blocker is checked against the opponent team. A new block gets a fresh
                // action number; an existing block is edited only when the player differs.
                if (blockPlayerId != null)
                {
                    team.Opponent.CheckPlayerIsActive(blockPlayerId.Value);

                    if (fieldGoal.Block == null)
                    {
                        otherEvents.Add(new BlockRegisteredEventDto(Id, NextActionNo(), fieldGoalId, blockPlayerId.Value));
                    }
                    else if (fieldGoal.Block.DoesPlayerDiffer(blockPlayerId))
                    {
                        otherEvents.Add(new BlockEditedEventDto(Id, fieldGoal.Block.Id, blockPlayerId.Value));
                    }
                }

                if (reboundTeamId != TeamIdDto.Unspecified)
                {
                    if (reboundPlayerId != null)
                    {
                        var team2 = GetTeam(reboundTeamId);
                        team2.CheckPlayerIsActive(reboundPlayerId.Value);
                        if (isDeadBallRebound)
                        {
                            throw ErrorCode.DeadBallReboundCannotBeAllocatedToPlayer.Exception(Domain.Properties.Resources.DeadBallReboundCannotBeAllocatedToPlayer);
                        }
                    }

                    // The rebound time is checked against the shot only when both have a game
                    // time.
                    if (clockTime.GameTime.HasValue)
                    {
                        if (reboundTime.GameTime.HasValue)
                        {
                            fieldGoal.ValidateReboundClockTime(clockTime.GameTime.Value, reboundTime.GameTime.Value);
                        }
                    }

                    // The rebound time uses the field goal's own period, so the rebound stays in
                    // the shot's period.
                    var reboundActionTime = fieldGoal.Period.GetActionTime(reboundTime);

                    // The rebound is registered when missing, or edited only when the team, time,
                    // player or dead-ball flag changed.
                    if (fieldGoal.Rebound == null)
                    {
                        otherEvents.Add(new ReboundRegisteredEventDto(Id, NextActionNo(), reboundActionTime, fieldGoalId, reboundTeamId, reboundPlayerId, isDeadBallRebound, false));
                    }
                    else if (fieldGoal.Rebound.DoAttributesDiffer(reboundTeamId, reboundActionTime.ToDomain(), reboundPlayerId, isDeadBallRebound))
                    {
                        otherEvents.Add(new ReboundEditedEventDto(Id, fieldGoal.Rebound.Id, reboundActionTime, fieldGoalId, reboundTeamId, reboundPlayerId, isDeadBallRebound));
                    }
                }
            }

            // The edited clock time is converted using the field goal's period.
            var gameTime = fieldGoal.Period.GetActionTime(clockTime);

            // The field goal edit event is skipped when nothing on the shot changed. For example,
            // if only the assist player changes, only an assist edit event is published.
            if (fieldGoal.DoAttributesDiffer(teamId, gameTime.ToDomain(), playerId, shotType, succeeded, location, isFastBreak))
            {
                // Second-chance and points-from-turnover are recomputed from the primary action
                // before the shot, using the edited team.
                var previousGameAction = _gameActions.PreviousPrimary(fieldGoal);

                var fieldGoalEditedEvent = new FieldGoalEditedEventDto(
                    Id,
                    fieldGoalId,
                    gameTime,
                    teamId,
                    playerId,
                    succeeded,
                    isFastBreak,
                    location.ToDto(),
                    shotType,
                    IsSecondChanceOpportunity(teamId, fieldGoal.Period, previousGameAction, false),
                    IsPointsFromTurnoverOpportunity(teamId, fieldGoal.Period, previousGameAction, false));
                PublishEvent(fieldGoalEditedEvent);
            }

            // The held secondary events are published now, after the shot edit.
            foreach (var otherEvent in otherEvents)
            {
                PublishEvent(otherEvent);
            }

            // Moving the action is attempted only when automatic time ordering is on and the shot
            // had a game time before the edit.
            if (GameRuleset.Game.ActionsWithGameTimeAutomaticOrderingEnabled)
            {
                if (originalGameTime != null)
                {
                    MoveGameActionsIfNeeded(originalGameTime.Value, fieldGoalId);
                }
            }

            // The follow-up steps run after all events, matching the insert path, with an extra
            // possession recalculation.
            ValidatePreviousShotAndReboundRelation();

            RecalculateNextFoulPossessionAndTurnover(fieldGoal);
            ReCalculatePossession();

            UpdateQualifiersForFollowingShot(fieldGoalId);
        }

        //when editing, shots which are the last actions in a period do not require a rebound event
        private bool CheckNoReboundIsAllowedForFieldGoal(FieldGoal fieldGoal, TeamIdDto teamId)
        {
            // When the shot is not last in its period, the next primary action is checked for a
            // timeout turnover. If there is no next action, the as-cast yields null and the result
            // is false.
            var noReboundIsAllowed = _gameActions.IsActionLastInPeriod(fieldGoal);
            if (!noReboundIsAllowed)
            {
                //A rebound is optional for shots which are immediately followed by a
                //  defensive timeout turnover of the shooting team
                var turnover = _gameActions.NextPrimary(fieldGoal) as UserTurnover;
                noReboundIsAllowed = (turnover != null
                    && turnover.TurnoverType == ActionSubtypeDto.DefensiveTimeout
                    && turnover.Team.Id == teamId);
            }

            return noReboundIsAllowed;
        }

        /// <summary>
        /// Applies an edit event to the existing field goal object. Qualifier flags are overwritten
        /// only when the event carries a value, so null leaves the current flags unchanged.
        /// </summary>
        private void ApplyEvent(FieldGoalEditedEventDto @event)
        {
            var fieldGoal = this.GetGameAction<FieldGoal>(@event.GameActionId);
            fieldGoal.Location = @event.Location.ToDomain();
            fieldGoal.Succeeded = @event.Succeeded;
            fieldGoal.ShotType = @event.ShotType;
            fieldGoal.IsFastBreak = @event.IsFastBreak;
            fieldGoal.SetGameClockTime(@event.GameTime.GameTime);
            fieldGoal.SetTeam(GetTeam(@event.TeamId));
            fieldGoal.PlayerId = @event.PlayerId;

            if (@event.SecondChancePoints.HasValue)
            {
                fieldGoal.IsSecondChance = @event.SecondChancePoints.Value;
            }
            if (@event.PointsFromTurnover.HasValue)
            {
                fieldGoal.IsFromTurnover = @event.PointsFromTurnover.Value;
            }
        }

        /// <summary>
        /// An exact court point is required only when the ruleset supports court locations.
        /// Otherwise a location without a point is accepted.
        /// </summary>
        private void ValidateShotLocation(CourtLocation location)
        {
            if (GameRuleset.Shot.IsCourtLocationSupported && location.Point == null)
            {
                ErrorCode.CannotRegisterShotWithoutLocation.Throw(Properties.Resources.CannotRegisterShotWithoutExactLocation);
            }
        }

        /// <summary>
        /// Registers an assist for a live shot. It uses the register-state check rather than the
        /// insert/edit check, and the shot decides whether the assist can be added.
        /// </summary>
        internal void RegisterAssist(int shotId, long playerId)
        {
            CheckCanRegisterGameActions();

            var shot = this.GetGameAction<Shot>(shotId);
            shot.CheckAssistCanBeAdded(playerId);

            var actionNo = NextActionNo();

            var assistRegisteredEvent = new AssistRegisteredEventDto(Id, actionNo, shot.Id, playerId);
            PublishEvent(assistRegisteredEvent);

            ValidatePreviousShotAndReboundRelation();
        }

        /// <summary>
        /// The assist is attached to its shot and also added to the fixture's game actions under
        /// its own action number.
        /// </summary>
        private void ApplyEvent(AssistRegisteredEventDto @event)
        {
            var shot = this.GetGameAction<Shot>(@event.ShotId);
            shot.Assist = new Assist(@event.GameActionId, shot, @event.PlayerId);
            AddGameAction(shot.Assist);
        }

        /// <summary>
        /// Changes an assist's player. When ValidatePlayerId returns false, the method returns
        /// without publishing anything.
        /// </summary>
        internal void EditAssist(int assistId, int playerId)
        {
            CheckCanInsertOrEditGameActions();

            var assist = this.GetGameAction<Assist>(assistId);
            if (!assist.ValidatePlayerId(playerId))
            {
                return;
            }

            var assistEditedEvent = new AssistEditedEventDto(Id, assistId, playerId);
            PublishEvent(assistEditedEvent);
        }

        private void ApplyEvent(AssistEditedEventDto @event)
        {
            // Only the player changes; the assist keeps its action number and its shot.
            var assist = this.GetGameAction<Assist>(@event.GameActionId);
            assist.PlayerId = @event.PlayerId;
        }

        /// <summary>
        /// Marks a shot as having no assist. The shot lookup fails for an unknown id, and no action
        /// number is used.
        /// </summary>
        internal void AssignNoAssist(int shotId)
        {
            CheckCanRegisterGameActions();
            var shot = this.GetGameAction<Shot>(shotId); //validates that shot exists

            var noAssistEvent = new NoAssistAssignedEventDto(Id, shot.Id);
            PublishEvent(noAssistEvent);
        }

        /// <summary>
        /// Registers a block on a field goal. The field goal decides whether the block can be added
        /// before a number is reserved.
        /// </summary>
        internal void RegisterBlock(int fieldGoalId, long playerId)
        {
            CheckCanRegisterGameActions();
            var fieldGoal = this.GetGameAction<FieldGoal>(fieldGoalId);
            fieldGoal.CheckBlockCanBeAdded(playerId);

            var actionNo = NextActionNo();

            var blockRegisteredEvent = new BlockRegisteredEventDto(Id, actionNo, fieldGoalId, playerId);
            PublishEvent(blockRegisteredEvent);
        }

        /// <summary>
        /// The block is attached to its field goal and added to the game actions, just as assists
        /// are.
        /// </summary>
        private void ApplyEvent(BlockRegisteredEventDto @event)
        {
            var fieldGoal = this.GetGameAction<FieldGoal>(@event.FieldGoalId);
            fieldGoal.Block = new Block(@event.GameActionId, fieldGoal, @event.PlayerId);
            AddGameAction(fieldGoal.Block);
        }

        /// <summary>
        /// Changes a block's player. When ValidatePlayerId returns false, no event is published.
        /// </summary>
        internal void EditBlock(int blockId, int playerId)
        {
            CheckCanInsertOrEditGameActions();

            var block = this.GetGameAction<Block>(blockId);
            if (!block.ValidatePlayerId(playerId))
            {
                return;
            }

            var blockEditedEvent = new BlockEditedEventDto(Id, blockId, playerId);
            PublishEvent(blockEditedEvent);
        }

        private void ApplyEvent(BlockEditedEventDto @event)
        {
            var block = this.GetGameAction<Block>(@event.GameActionId);
            block.PlayerId = @event.PlayerId;
        }

        /// <summary>
        /// Registers one free throw awarded by a foul. Its number within the foul's free throws,
        /// the set id and the sequence length come from the free throws already recorded for that
        /// foul.
        /// </summary>
        internal void RegisterFreeThrow(
            ClockTime clockTime,
            bool made,
            long playerId,
            int foulId,
            bool isFastBreak,
            long? assistPlayerId,
            Guid freeThrowSetId)
        {
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            // The fixture's general free-throw state check runs before the foul is looked up.
            CheckFreeThrowCanBeRegistered();

            var foul = this.GetGameAction<Foul>(foulId);

            // The latest free throw already recorded for this foul, by sequence number, or null
            // for the first one.
            var lastFreeThrowInSet = _gameActions.OfType<FreeThrow>()
                .Where(a => a.FoulId == foulId)
                .OrderByDescending(a => a.SequenceNo)
                .FirstOrDefault();

            // if there are no FTs in the set, it's the first FT in the set and the supplied set id is used
            var setId = lastFreeThrowInSet?.SetId ?? freeThrowSetId;
            // The free throw belongs to the opponent of the fouling team. That team is used for
            // validation, qualifiers and the event.
            var opponentTeam = foul.Team.Opponent;
            FreeThrow.ValidateFreeThrow(foul,
                lastFreeThrowInSet,
                playerId,
                opponentTeam);

            // points from turnover is never set for BACK-COURT VIOLATION fouls
            bool pointsFromTurnover = false;
            // For any foul type other than the two back-court violations, points-from-turnover is
            // computed from the foul and passed through ShouldSetPointsFromTurnover.
            if (foul.FoulType.NotIn(ActionSubtypeDto.BackCourtViolationDefensive, ActionSubtypeDto.BackCourtViolationOffensive))
            {
                pointsFromTurnover = IsPointsFromTurnoverOpportunity(opponentTeam.Id, CurrentPeriod, foul, true);
                pointsFromTurnover = ShouldSetPointsFromTurnover(pointsFromTurnover);
            }
            var isSecondChanceOpportunity = IsSecondChanceOpportunity(opponentTeam.Id, CurrentPeriod, foul, true);
            // The action number is reserved only after all validation has passed.
            var actionNo = NextActionNo();

            var gameTime = CurrentPeriod.GetActionTime(clockTime);
            // Numbering continues from the last free throw: none recorded gives 1, and a last
            // SequenceNo of 2 gives 3.
            var freeThrowNumber = (lastFreeThrowInSet?.SequenceNo ?? 0) + 1;
            int freeThrowSequenceLength = GetFreeThrowSequenceLength(made,
                freeThrowNumber,
                foul.AwardedFreeThrowCount);
            PublishEvent(
                new FreeThrowRegisteredEventDto(
                    Id,
                    actionNo,
                    gameTime,
                    foulId,
                    freeThrowSequenceLength,
                    freeThrowNumber,
                    opponentTeam.Id,
                    playerId,
                    made,
                    setId,
                    ShouldSetSecondChancePoints(isSecondChanceOpportunity),
                    ShouldSetPointsFromTurnover(pointsFromTurnover),
                    ShouldSetFastBreak(isFastBreak)));

            // Follow-up steps for the new free throw run after the event, looked up by its action
            // number.
            OnFreeThrowAddedOrUpdated(actionNo);

            ValidatePreviousShotAndReboundRelation();

            // While the first game period is still pending, the method stops here, so no assist is
            // handled and possession is not recalculated.
            if (CurrentPeriodState == PeriodState.Pending && CurrentPeriod.IsFirstGamePeriod)
            {
                // Actions are rolled up into this period when the first game period begins.
                // Don't create an assist until then as we don't know what those actions will be (yet).
                return;
            }

            // The assist is handled per free-throw set rather than per single free throw.
            HandleFreeThrowSetAssist(setId, assistPlayerId);

            ReCalculatePossession();
        }

        /// <summary>
        /// Maps the awarded free throws to a sequence length; null and None both give 0. For
        /// OneAndOne, a missed first attempt gives 1 and a made first attempt gives 2. Any attempt
        /// numbered above 1 gives 2 whether made or not.
        /// </summary>
        private static int GetFreeThrowSequenceLength(bool isMade, int freeThrowSequence, AwardedFreeThrows? awardedFreeThrows)
        {
            switch (awardedFreeThrows)
            {
                case null:
                case AwardedFreeThrows.None: return 0;
                case AwardedFreeThrows.One: return 1;
                case AwardedFreeThrows.Two: return 2;
                case AwardedFreeThrows.Three: return 3;
                case AwardedFreeThrows.OneAndOne: return (isMade || freeThrowSequence > 1) ? 2 : 1;
                default: throw new NotSupportedException($"Type {awardedFreeThrows} not supported");
            }
        }
    }
}
