/*
 * Records field goal edits, assists, blocks and free throws on the Fixture aggregate by event
 * sourcing: public command methods check the game state, publish an event, then run follow-up
 * validations, while the private ApplyEvent overloads change the in-memory game actions when each
 * event is applied. The commands expect PublishEvent to apply the event before it returns, because
 * they fetch the newly created action by its id straight after publishing. Each action id comes
 * from NextActionNo, called once per published action. Free throws for one foul share a set id,
 * and the assists on a multi-shot set are reconciled so that at most one remains, on the first
 * made free throw.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using System;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    partial class Fixture : AggregateRoot
    {

        #region Field Goal
        /// <summary>
        /// Allows a field goal to stand without a rebound only when it is the last action in its
        /// period, or when the next primary action is a 24-second user turnover by the given team.
        /// </summary>
        private bool CheckNoReboundIsAllowedForFieldGoal(FieldGoal fieldGoal, TeamId teamId)
        {
            bool allowed = gameActions.IsActionLastInPeriod(fieldGoal);
            if (!allowed)
            {
                var userTurnOver = gameActions.NextPrimary(fieldGoal) as UserTurnover;
                allowed = userTurnOver != null && userTurnOver.TurnoverType == ActionSubtype.Sec24 && userTurnOver.Team.Id == teamId;
            }
            return allowed;
        }

        /// <summary>
        /// Overwrites location, result, shot type, fast-break, clock time, team and player; the
        /// second-chance and turnover flags change only when the event carries a value, so a null
        /// leaves the current flag as it is.
        /// </summary>
        private void ApplyEvent(FieldGoalEditedEvent @event)
        {
            var fieldGoal = GetGameAction<FieldGoal>(@event.GameActionId);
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
        /// For a tip-in whose previous primary action is a missed shot by the same team with no
        /// rebound yet, credits the tip-in player with that shot's rebound at the tip-in's clock
        /// time and clears the shot's missing-rebound flag.
        /// </summary>
        private void ProceedWithTipInWorkflow(int fieldGoalId)
        {
            var tiFieldGoal = GetGameAction<FieldGoal>(fieldGoalId);
            // The null-conditional makes a missing field goal compare unequal to TipIn, so both a
            // missing action and a non-tip-in return here.
            if (tiFieldGoal?.ShotType != ShotType.TipIn)
            {
                return;
            }
            var prevShot = gameActions.PreviousPrimary(tiFieldGoal) as Shot;
            if (prevShot != null
                && !prevShot.Succeeded
                && prevShot.Team.Id == tiFieldGoal.Team.Id
                && prevShot.Rebound == null)
            {
                var actionTime = currentPeriod.GetActionTime(new ClockTime(tiFieldGoal.GameTime.InGameTime, tiFieldGoal.GameTime.ActualTimeUtc));
                PublishEvent(new ReboundRegisteredEvent(Id, NextActionNo(), actionTime, prevShot.Id, prevShot.Team.Id, tiFieldGoal.PlayerId));
                UnflagGameAction(prevShot, GameActionFlag.MissingRebound);
            }
        }
        #endregion

        #region Assist
        /// <summary>
        /// The shot checks whether this player may assist it before anything is published, so a
        /// rejected assist leaves no event behind.
        /// </summary>
        public void RegisterAssist(int shotId, int playerId)
        {
            CheckCanRegisterGameActions();

            var shot = GetGameAction<Shot>(shotId);

            shot.CheckAssistCanBeAdded(playerId);

            var assistId = NextActionNo();
            PublishEvent(new AssistRegisteredEvent(Id, assistId, shot.Id, playerId));

            // This lookup works only because PublishEvent has already applied
            // AssistRegisteredEvent, which added the assist under assistId.
            var assist = GetGameAction<Assist>(assistId);
            CheckPlayerOnCourt(assist);
            ValidateLastShotAndReboundRelation();
        }
        /// <summary>
        /// Links the new assist to its shot and also registers it as a game action of its own under
        /// the event's id.
        /// </summary>
        private void ApplyEvent(AssistRegisteredEvent @event)
        {
            var shot = GetGameAction<Shot>(@event.ShotId);
            shot.Assist = new Assist(@event.GameActionId, shot, @event.PlayerId);
            AddGameAction(shot.Assist);
        }

        /// <summary>
        /// Editing needs insert/edit permission rather than register permission; when
        /// ValidatePlayerId returns false the method returns without publishing anything.
        /// </summary>
        public void EditAssist(int assistId, int playerId)
        {
            CheckCanInsertOrEditGameActions();

            var assist = GetGameAction<Assist>(assistId);
            if (!assist.ValidatePlayerId(playerId))
            {
                return;
            }

            PublishEvent(new AssistEditedEvent(Id, assistId, playerId));
            CheckPlayerOnCourt(assist);
        }

        private void ApplyEvent(AssistEditedEvent @event)
        {
            var assist = GetGameAction<Assist>(@event.GameActionId);
            assist.PlayerId = @event.PlayerId;
        }
        #endregion

        #region Block
        /// <summary>
        /// Follows the same flow as RegisterAssist but is limited to field goals, and no
        /// shot/rebound relation check runs afterwards.
        /// </summary>
        public void RegisterBlock(int fieldGoalId, int playerId)
        {
            CheckCanRegisterGameActions();

            var fieldGoal = GetGameAction<FieldGoal>(fieldGoalId);

            fieldGoal.CheckBlockCanBeAdded(playerId);

            var blockId = NextActionNo();
            PublishEvent(new BlockRegisteredEvent(Id, blockId, fieldGoalId, playerId));

            var block = GetGameAction<Block>(blockId);
            CheckPlayerOnCourt(block);
        }

        /// <summary>
        /// Attaches the block to its field goal and adds it to the game actions under the event's
        /// id.
        /// </summary>
        private void ApplyEvent(BlockRegisteredEvent @event)
        {
            var fieldGoal = GetGameAction<FieldGoal>(@event.FieldGoalId);
            fieldGoal.Block = new Block(@event.GameActionId, fieldGoal, @event.PlayerId);
            AddGameAction(fieldGoal.Block);
        }

        /// <summary>
        /// Returns without publishing when ValidatePlayerId rejects the new player.
        /// </summary>
        public void EditBlock(int blockId, int playerId)
        {
            CheckCanInsertOrEditGameActions();

            var block = GetGameAction<Block>(blockId);
            if (!block.ValidatePlayerId(playerId))
            {
                return;
            }

            PublishEvent(new BlockEditedEvent(Id, blockId, playerId));
            CheckPlayerOnCourt(block);
        }

        private void ApplyEvent(BlockEditedEvent @event)
        {
            var block = GetGameAction<Block>(@event.GameActionId);
            block.PlayerId = @event.PlayerId;
        }
        #endregion

        #region FreeThrow
        /// <summary>
        /// Continues a foul's existing free-throw sequence: the last recorded free throw for the
        /// foul supplies the set id and the next sequence number. Example: with throws 1 and 2
        /// already recorded, the new one gets sequence 3 and their set id; with none recorded, the
        /// caller's freeThrowSetId is used and the sequence starts at 1.
        /// </summary>
        public void RegisterFreeThrow(ClockTime clockTime, bool made, int playerId, int foulId, bool isFastBreak, int? assistPlayerId, Guid freeThrowSetId)
        {
            CheckFreeThrowCanBeRegistered();

            var foul = GetGameAction<Foul>(foulId);

            // The final descending sort decides the result: the free throw with the highest
            // SequenceNo for this foul, or null when there is none.
            var lastFreeThrow = gameActions
                .OfType<FreeThrow>()
                .Where(a => a.FoulId == foulId)
                .OrderBy(a => a.SequenceNo)
                .ToList()
                .OrderByDescending(a => a.SequenceNo)
                .FirstOrDefault();
            var setId = lastFreeThrow == null ? freeThrowSetId : lastFreeThrow.SetId;
            // Free throws are credited to the opponent of the team charged with the foul.
            var fouledTeam = foul.Team.Opponent;

            FreeThrow.ValidateFreeThrow(foul, lastFreeThrow, clockTime, playerId, fouledTeam);

            var pointsFromTurnover = false;
            // Technical fouls never count as points from turnover; for every other foul type the
            // opportunity is computed and then passed through ShouldSetPointsFromTurnover.
            if (foul.FoulType != ActionSubtype.Technical)
            {
                pointsFromTurnover = IsPointsFromTurnoverOpportunity(fouledTeam.Id, currentPeriod);
                pointsFromTurnover = ShouldSetPointsFromTurnover(pointsFromTurnover);
            }

            var isSecondChance = IsSecondChanceOpportunity(fouledTeam.Id, currentPeriod, foul, true);

            var actionId = NextActionNo();
            var gameTime = new GameActionTimeInfo(currentPeriod.FromDomain(), clockTime);
            var sequenceNo = (lastFreeThrow?.SequenceNo ?? 0) + 1;
            PublishEvent(new FreeThrowRegisteredEvent(
                Id, actionId, gameTime, foulId, foul.AwardedFreeThrowCount,
                sequenceNo, fouledTeam.Id, playerId, made,
                setId, ShouldSetSecondChancePoints(isSecondChance), ShouldSetPointsFromTurnover(pointsFromTurnover), ShouldSetFastBreak(isFastBreak)));

            // The follow-up checks run after publishing because they read the newly applied free
            // throw by its id.
            OnFreeThrowAddedOrUpdated(actionId);

            ValidateLastShotAndReboundRelation();
            ValidateActionAndBallPossessionRelation(fouledTeam.Id, actionId, true);

            //don't recalc for game header update -> assist is not counted, points are not counted
            if (currentPeriodState != default(PeriodState) || !currentPeriod.IsFirstGamePeriod)
            {
                // Assist reconciliation and possession recalculation are skipped only when the
                // period state is default and the period is the first game period; a default state
                // in any later period still recalculates.
                HandleFreeThrowSetAssist(setId, assistPlayerId);
                ReCalculatePossession();
            }
        }

        /// <summary>
        /// Rebuilds a registered free throw; the event's TeamId is the fouled team, and a null
        /// FoulId gives a free throw with no linked foul.
        /// </summary>
        private void ApplyEvent(FreeThrowRegisteredEvent @event)
        {
            var gameTime = @event.GameTime.ToDomain();
            var fouledTeam = GetTeam(@event.TeamId);
            Foul foul = null;
            if (@event.FoulId.HasValue)
            {
                foul = GetGameAction<Foul>(@event.FoulId.Value);
            }
            var freeThrow = new FreeThrow(@event.GameActionId, gameTime, fouledTeam, @event.PlayerId, @event.ShotSequenceNo, @event.SequenceLength
                , @event.Succeeded, @event.FoulId, @event.SetId, foul)
            {
                IsFastBreak = @event.IsFastBreak,
                IsSecondChance = @event.SecondChancePoints,
                IsFromTurnover = @event.PointsFromTurnover
            };
            AddGameAction(freeThrow);
        }

        /// <summary>
        /// Changes a free throw from made to missed or the reverse; when the result is unchanged it
        /// returns early, so assistPlayerId is ignored as well.
        /// </summary>
        public void SetFreeThrowResult(int freeThrowId, bool succeeded, int? assistPlayerId)
        {
            CheckCanRegisterGameActions();

            var freeThrow = GetGameAction<FreeThrow>(freeThrowId);
            if (freeThrow.Succeeded == succeeded)
            {
                return;
            }

            PublishEvent(new FreeThrowResultUpdatedEvent(Id, freeThrowId, succeeded));

            OnFreeThrowAddedOrUpdated(freeThrowId);

            ValidateLastShotAndReboundRelation();

            // The free throw object already holds the new result from FreeThrowResultUpdatedEvent,
            // so the set is reconciled against the updated outcome.
            HandleFreeThrowSetAssist(freeThrow.SetId, assistPlayerId);
        }

        /// <summary>
        /// Loads the set in sequence order and returns for an empty set or a single-shot set. It
        /// deletes assists on missed throws, assists by anyone other than assistPlayerId (so all of
        /// them when it is null), and any assist not on lastMadeShot, which holds the first
        /// succeeded throw. If a player is given and no assist is left, one is registered on that
        /// throw. Example: two throws, the first missed with an assist by player 7, the second
        /// made, assistPlayerId 7: the first assist is deleted and a new one goes to the second
        /// throw.
        /// </summary>
        private void HandleFreeThrowSetAssist(Guid setId, int? assistPlayerId = null)
        {
            var sequence = gameActions.OfType<FreeThrow>().Where(ft => ft.SetId == setId).OrderBy(ft => ft.SequenceNo).ToArray();
            if (sequence.Length == 0) return;
            if (sequence[0].SequenceLength == 1) return;
            var lastMadeShot = sequence.FirstOrDefault(ft => ft.Succeeded);

            foreach (var freeThrow in sequence.Where(ft =>
            {
                if (ft.Assist == null) return false;

                // a missed free throw keeps no assist
                if (!ft.Succeeded) return true;

                // remove assist if it differs from the requested assisting player
                if (ft.Assist.PlayerId != assistPlayerId) return true;

                //If a made free throw exists, we should only keep one assist so we're removing the ones that don't belong to the first made free throw.
                return lastMadeShot != null && ft.Id != lastMadeShot.Id;
            }))
            {
                DeleteGameAction(freeThrow.Assist);
            }

            // Nothing is added when no assisting player was given, when an assist survived the
            // deletions, or when no free throw in the set was made.
            if (!assistPlayerId.HasValue || sequence.Any(ft => ft.Assist != null)) return;
            if (lastMadeShot == null) return;
            PublishEvent(new AssistRegisteredEvent(Id, NextActionNo(), lastMadeShot.Id, assistPlayerId.Value));
        }

        /// <summary>
        /// Creates the automatic rebound for a free throw and stores it both on the free throw and
        /// in the game actions.
        /// </summary>
        private void ApplyEvent(FreeThrowAutoReboundRegisteredEvent @event)
        {
            var freeThrow = GetGameAction<FreeThrow>(@event.FreeThrowId);
            var autoReboundFt = new FreeThrowAutoRebound(@event.GameActionId, freeThrow);
            freeThrow.Rebound = autoReboundFt;

            AddGameAction(autoReboundFt);
        }

        /// <summary>
        /// Only the result changes; assists and rebounds are handled by the commands that publish
        /// this event.
        /// </summary>
        private void ApplyEvent(FreeThrowResultUpdatedEvent @event)
        {
            var freeThrow = GetGameAction<FreeThrow>(@event.GameActionId);
            freeThrow.Succeeded = @event.Succeeded;
        }

        /// <summary>
        /// Inserts one to three free throws next to an existing action: each throw is placed after
        /// the one before it, an optional assist goes to the first made throw, and a missed final
        /// throw for a shooting, non-shooting or unspecified foul, or for no foul, must come with a
        /// rebound.
        /// </summary>
        internal void InsertFreeThrows(GameActionRelativePosition position, int? foulId, ClockTime clockTime, TeamId teamId, int playerId, bool[] freeThrows, bool isFastBreak,
            TeamId reboundTeamId, int? reboundPlayerId, ClockTime reboundTime, int? assistPlayerId, Guid correlationId)
        {
            CheckCanInsertOrEditGameActions();
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            var freeThrowInsertionPointAction = GetGameAction(position.GameActionId);
            ValidateInsertedActionTime(freeThrowInsertionPointAction, position.Order, clockTime);

            // Example: an array of length 0 or 4 is rejected before any event is published.
            if (freeThrows.Length < 1 || freeThrows.Length > 3)
            {
                throw ErrorCode.CannotAwardNumberOfFreeThrowsOutsideValidRange.Exception(Resources.CannotAwardNumberOfFreeThrowsOutsideValidRange);
            }
            Foul foul = null;
            if (foulId.HasValue)
            {
                foul = GetGameAction<Foul>(foulId.Value);
            }
            // Inserting is refused for a foul that already has free throws, so a foul's sequence
            // is never built from two sources.
            if (foulId.HasValue && gameActions.OfType<FreeThrow>().Any(f => f.FoulId == foulId))
            {
                throw ErrorCode.CannotInsertFreeThrowsIfFreeThrowsAlreadyExist.Exception(Resources.CannotInsertFreeThrowsIfFreeThrowsAlreadyExist);
            }
            if (foul != null)
            {
                PublishEvent(new FoulAwardedWithFreeThrowsEvent(Id, foulId.Value, freeThrows.Length, false));
            }
            var fouledTeam = GetTeam(teamId);
            FreeThrow.ValidateFreeThrow(foul, null, clockTime, playerId, fouledTeam);

            var pointsFromTurnover = false;
            // With an After position the insertion point itself comes before the new throws;
            // otherwise its previous primary action does, and that action feeds the turnover and
            // second-chance checks.
            var relatedAction = position.Order == RelativeOrder.After ? freeThrowInsertionPointAction : gameActions.PreviousPrimary(freeThrowInsertionPointAction);
            if (foul == null || foul.FoulType != ActionSubtype.Technical)
            {
                pointsFromTurnover = IsPointsFromTurnoverOpportunity(fouledTeam.Id, freeThrowInsertionPointAction.Period, relatedAction);
                pointsFromTurnover = ShouldSetPointsFromTurnover(pointsFromTurnover);
            }

            var gameTime = new GameActionTimeInfo(freeThrowInsertionPointAction.Period.FromDomain(), clockTime);

            int? insertedActionId = null;

            isFastBreak = ShouldSetFastBreak(isFastBreak);
            var isSecondChance = ShouldSetSecondChancePoints(IsSecondChanceOpportunity(fouledTeam.Id, freeThrowInsertionPointAction.Period, relatedAction, true));

            // i runs from 1 so that it can be used directly as the shot sequence number in the
            // event.
            for (var i = 1; i <= freeThrows.Length; i++)
            {
                var freeThrow = freeThrows[i - 1];

                insertedActionId = NextActionNo();

                PublishEvent(new FreeThrowInsertedEvent(Id, insertedActionId.Value, position, gameTime, foulId,
                    freeThrows.Length, i, fouledTeam.Id, playerId, freeThrow, correlationId, isSecondChance, isFastBreak, pointsFromTurnover));

                // Array.IndexOf finds the first made throw. Example: {false, true, true} gives
                // index 1, so the check matches i = 2; with no made throws it gives -1 + 1 = 0,
                // which no i matches.
                var isLastMadeFT = Array.IndexOf(freeThrows, true) + 1 == i;
                if (assistPlayerId.HasValue && freeThrows.Length > 1 && isLastMadeFT)
                {
                    GetGameAction<FreeThrow>(insertedActionId.Value).CheckAssistCanBeAdded(assistPlayerId.Value);
                    PublishEvent(new AssistRegisteredEvent(Id, NextActionNo(), insertedActionId.Value, assistPlayerId.Value));
                }

                OnFreeThrowAddedOrUpdated(insertedActionId.Value);

                // Moves the position after the throw just inserted so the next throw follows it,
                // and so the final position points after the last throw.
                position = new GameActionRelativePosition(insertedActionId.Value, RelativeOrder.After);

                // Throws with no foul, or credited to the team that committed the foul, are still
                // inserted but carry a flag.
                if (foul == null)
                {
                    FlagGameAction(insertedActionId.Value, GameActionFlag.FreeThrowNotLinkedToFoul);
                }
                else if (foul.Team.Id == teamId)
                {
                    FlagGameAction(insertedActionId.Value, GameActionFlag.InvalidFreeThrowTeam);
                }
            }

            if (insertedActionId.HasValue && !freeThrows.Last())
            {
                // Other foul types, such as technical, skip the rebound requirement even when the
                // last throw was missed.
                if (foul == null || foul.FoulType.In(ActionSubtype.Shooting, ActionSubtype.NonShooting, ActionSubtype.None))
                {
                    if (reboundTeamId == default(TeamId) || reboundTime == null)
                    {
                        throw ErrorCode.ReboundTeamAndTimeMustBeProvidedIfTheFinalFreeThrowWasMissed.Exception(Resources.ReboundTeamAndTimeMustBeProvidedIfTheFinalFreeThrowWasMissed);
                    }

                    // The rebound time is taken in the period of the insertion point.
                    var reboundActionTime = new GameActionTimeInfo(freeThrowInsertionPointAction.Period.FromDomain(), reboundTime);
                    // The rebound is linked to the last inserted throw, which is the missed one.
                    PublishEvent(new ReboundRegisteredEvent(Id, NextActionNo(), reboundActionTime, insertedActionId.Value, reboundTeamId, reboundPlayerId));
                }
            }
            if (insertedActionId.HasValue)
            {
                UpdateQualifiersForFollowingShot(insertedActionId.Value); //since inserted action 'breaks 3 seconds' index
                // The position passed here already points after the last inserted throw.
                ValidateInsertedActionAndBallPossessionRelation(freeThrowInsertionPointAction, position, insertedActionId.Value, teamId, true);
            }
        }

        /// <summary>
        /// Builds the free throw exactly as for a registered one, but places it at the event's
        /// position instead of appending it.
        /// </summary>
        private void ApplyEvent(FreeThrowInsertedEvent @event)
        {
            var gameTime = @event.GameTime.ToDomain();
            var fouledTeam = GetTeam(@event.TeamId);
            Foul foul = null;
            if (@event.FoulId.HasValue)
            {
                foul = GetGameAction<Foul>(@event.FoulId.Value);
            }
            var freeThrow = new FreeThrow(@event.GameActionId, gameTime, fouledTeam, @event.PlayerId, @event.ShotSequenceNo, @event.SequenceLength
                , @event.Succeeded, @event.FoulId, @event.SetId, foul)
            {
                IsFastBreak = @event.IsFastBreak,
                IsSecondChance = @event.SecondChancePoints,
                IsFromTurnover = @event.PointsFromTurnover
            };
            InsertGameAction(@event.Position, freeThrow);
        }
        #endregion
    }
}
