/*
 * Records basketball substitutions, timeouts and 24-second-violation turnovers on a fixture, and
 * lets users edit substitution groups and timeouts after the fact. Public command methods validate
 * their input, take new action numbers from NextActionNo and publish events. The ApplyEvent
 * overloads, wired to the event dispatcher by the Register*Handlers methods, make the actual
 * changes to the ordered gameActions list and to each team's players on court. Substitutions carry
 * the lineup snapshot stored on game actions (PlayersOnCourt per team), so any insert, edit or
 * move ends by rebuilding the team's lineup from a known earlier action forward.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    using System;
    using System.Linq;
    using System.Collections.Generic;

    using QuadeTra.LiveStats.Core;
    using QuadeTra.LiveStats.Domain;

    using Commands;

    using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

    using Events.Substitutions;
    using Events.Timeouts;
    using Events.Turnovers;

    using Extensions;

    using GameActions;

    internal partial class Fixture
    {
        /// <summary>
        /// Rebuilds a substitution group from its event: each player substitution becomes a
        /// Substitution game action placed at the requested position, and the team's lineup is then
        /// replayed from that point.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupInsertedEvent @event)
        {
            GameTime substitutionGameTime = @event.GameTime.ToDomain();
            Team team = this.GetTeam(@event.TeamId);

            GameAction correctActionPosition = this.GetGameAction(@event.Position.GameActionId);
            // An After position means the group goes in front of the next primary action after the
            // anchor. Insertion below always happens before that action, so both orders reduce to
            // the same step.
            if (@event.Position.Order == RelativeOrder.After)
            {
                correctActionPosition = this.gameActions.NextPrimary(correctActionPosition);
            }

            // No following action means the group lands at the end of the list, so the
            // substitutions are simply appended.
            if (correctActionPosition == null)
            {
                this.AddPlayerSubstitutions(@event.PlayerSubstitutions, substitutionGameTime, team, @event.SubstitutionGroupId);
            }
            else
            {
                foreach (PlayerSubstitution substitution in @event.PlayerSubstitutions)
                {
                    var gameAction = new Substitution(
                        substitution.SubstitutionId,
                        @event.SubstitutionGroupId,
                        substitutionGameTime,
                        team,
                        substitution.Type,
                        substitution.PlayerId);
                    this.InsertGameActionBefore(correctActionPosition, gameAction);

                    // Each substitution updates the lineup snapshot of the action it precedes.
                    // After the loop, that snapshot holds the lineup produced by the whole group.
                    correctActionPosition.PlayersOnCourt[team.Id] = team.ProcessSubstitution(gameAction);
                }

                // Replays the later actions from the new lineup so their own snapshots reflect the
                // inserted group.
                team.UpdatePlayerOnCourt(
                    correctActionPosition.PlayersOnCourt[team.Id],
                    this.gameActions.EnumerateFrom(correctActionPosition.Id));
            }
        }

        /// <summary>
        /// Compares the requested in and out player sets with the team's existing substitutions in
        /// the group and publishes only the differences. If the team has no substitutions in the
        /// group yet, an insert event is published instead. The group can also move when the clock
        /// time changes.
        /// </summary>
        public void EditSubstitutionGroup(
            Guid substitutionGroupId,
            ClockTime clockTime,
            TeamId teamId,
            ReadOnlySet<int> inPlayersIds,
            ReadOnlySet<int> outPlayersIds)
        {
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentNotNull(inPlayersIds, nameof(inPlayersIds));
            Guard.ArgumentNotNull(outPlayersIds, nameof(outPlayersIds));

            List<Substitution> substitutionGroup = this.gameActions
                .OfType<Substitution>()
                .Where(item => item.GroupId == substitutionGroupId)
                .ToList();

            // An unknown group id fails before any state is read or changed.
            if (substitutionGroup.Count == 0)
            {
                throw EnumExtensions.Exception(
                    ErrorCode.SubstitutionGroupNotFound, Properties.Resources.SubstitutionGroupNotFound);
            }

            Team team = this.GetTeam(teamId);

            Substitution anchorPosition;
            GameAction correctActionsPosition;
            bool gameClockTimeUpdated = false;

            List<Substitution> substitutionsInTeam = substitutionGroup
                .Where(item => item.Team.Id == teamId)
                .ToList();
            bool substitutionsInTeamExist = substitutionsInTeam.Count != 0;
            // When the team already has substitutions in the group, the first of them is the
            // anchor and only then can the clock time count as changed. A team new to the group
            // takes the group's first action as anchor, so the clock flag stays false.
            if (substitutionsInTeamExist)
            {
                anchorPosition = substitutionsInTeam[0];
                // Actions after the team's last substitution are the ones later checked against
                // the new lineup.
                correctActionsPosition = this.gameActions.NextPrimary(substitutionsInTeam.Last());
                gameClockTimeUpdated = clockTime.GameTime != anchorPosition.GameTime.InGameTime;
            }
            else
            {
                anchorPosition = substitutionGroup[0];
                correctActionsPosition = this.gameActions.NextPrimary(substitutionGroup.Last());
            }

            // calculate changes
            var modifiedSubstitutions = new List<PlayerSubstitution>();
            var addedSubstitutions = new List<PlayerSubstitution>();
            var deletedSubstitutionIds = new List<int>();

            // Out players are handled first and in players second. Both calls fill the same three
            // change lists, so one event carries every change.
            this.EditSubstitutions(
                substitutionsInTeam,
                SubstitutionType.Out,
                outPlayersIds,
                gameClockTimeUpdated,
                modifiedSubstitutions,
                addedSubstitutions,
                deletedSubstitutionIds);

            this.EditSubstitutions(
                substitutionsInTeam,
                SubstitutionType.In,
                inPlayersIds,
                gameClockTimeUpdated,
                modifiedSubstitutions,
                addedSubstitutions,
                deletedSubstitutionIds);

            // Nothing to do when the clock is unchanged and no player differs. No event is
            // published and no validation runs.
            if (!gameClockTimeUpdated
                && modifiedSubstitutions.Count == 0
                && addedSubstitutions.Count == 0
                && deletedSubstitutionIds.Count == 0)
            {
                return;
            }

            // The new clock time must be valid in the anchor's period before any event goes out.
            anchorPosition.Period.ValidateGameClockTime(clockTime.GameTime);
            // The primary action before the anchor is where the group currently sits. It is the
            // starting point for replaying lineups if the group does not move.
            GameAction moveSubActionsTo = this.gameActions.PreviousPrimary(anchorPosition);

            var move = false;

            if (gameClockTimeUpdated)
            {
                // Looks for the action the group should follow at the new clock time. The
                // direction (later or earlier clock) and the group size are passed along.
                var newTimeGameAction = this.gameActions.GetPreviousForMoving(
                    anchorPosition.Id,
                    new GameTime(anchorPosition.GameTime.Period, clockTime.GameTime, clockTime.ActualTimeUtc),
                    clockTime.GameTime > anchorPosition.GameTime.InGameTime,
                    substitutionGroup.Count);
                // A move counts only when the new predecessor differs from the current one. A null
                // result, or the same predecessor, keeps the group in place.
                if (newTimeGameAction != null && (moveSubActionsTo == null || newTimeGameAction.Id != moveSubActionsTo.Id))
                {
                    move = true;
                    moveSubActionsTo = newTimeGameAction;
                    correctActionsPosition = this.gameActions.NextPrimary(moveSubActionsTo);
                }
            }

            if (move)
            {
                IEnumerable<Substitution> subs = this.gameActions.OfType<Substitution>()
                    .Where(s => s.GroupId == substitutionGroupId);
                if (subs.Any())
                {
                    // Every substitution of the group is moved, including those of the other team,
                    // so the whole group stays together at the new place.
                    this.PublishEvent(new GameActionsMovedEvent(this.Id, DateTime.UtcNow, moveSubActionsTo.Id, subs.Select(s => s.Id).ToArray(), false));
                }
            }

            // With no action after the group, there is nothing later to validate against.
            IEnumerable<GameAction> gameActionsAfterCorrectPositionForSub = correctActionsPosition != null ? this.gameActions.EnumerateFrom(correctActionsPosition.Id) : Enumerable.Empty<GameAction>();
            // Checks the requested in and out sets against the lineup stored at the anchor and
            // against the actions that follow. The returned value is passed on only with an insert
            // event.
            Guid? timeRemainingAtStartOfPossession = team.ValidateSubstitution(
                anchorPosition.PlayersOnCourt[team.Id],
                inPlayersIds,
                outPlayersIds,
                gameActionsAfterCorrectPositionForSub);

            // Taken before the events are published, so it can be compared with the lineup
            // afterwards.
            ReadOnlySet<int> oldPlayersOnCourt = team.PlayersOnCourt;

            GameActionTimeInfo actionTime = anchorPosition.Period.GetActionTime(clockTime);

            if (substitutionsInTeamExist)
            {
                this.PublishEvent(new SubstitutionGroupEditedEvent(
                    this.Id,
                    substitutionGroupId,
                    team.Id,
                    actionTime,
                    modifiedSubstitutions.ToArray(),
                    addedSubstitutions.ToArray(),
                    deletedSubstitutionIds.ToArray()));
            }
            else
            {
                // A team that is new to the group is inserted before the group's first action for
                // Team1 and after the group's last action for any other team. This keeps the first
                // team's substitutions ahead in the group.
                GameActionRelativePosition insertPosition = teamId == TeamId.Team1
                    ? new GameActionRelativePosition(anchorPosition.Id, RelativeOrder.Before)
                    : new GameActionRelativePosition(substitutionGroup.Last().Id, RelativeOrder.After);

                this.PublishEvent(new SubstitutionGroupInsertedEvent(
                    this.Id,
                    insertPosition,
                    actionTime,
                    team.Id,
                    substitutionGroupId,
                    addedSubstitutions.ToArray(),
                    timeRemainingAtStartOfPossession));
            }

            // raise Players on court event if needed
            if (oldPlayersOnCourt != team.PlayersOnCourt)
            {
                this.PublishEvent(new PlayersOnCourtChangedEvent(this.Id, team.Id, team.PlayersOnCourt));
            }

            // Skip(1) leaves out the action the group was placed after; the check starts with the
            // group itself and covers everything after it. With no such action, every action is checked.
            IEnumerable<GameAction> actionsToCheck = moveSubActionsTo != null
                ? gameActions.EnumerateFrom(moveSubActionsTo.Id).Skip(1)
                : this.gameActions.Cast<GameAction>();
            this.CheckPlayersOnCourt(actionsToCheck.WithDescendants());
        }

        /// <summary>
        /// Turns one substitution type into change lists with as few deletions and additions as
        /// possible. Existing substitutions whose player stays are kept. Existing substitutions
        /// whose player left are reused for new players, and only the extra ones on either side are
        /// deleted or added. For example, existing Out substitutions for players 4 and 7 with a new
        /// out set of 7, 9 and 11: 7 is kept, the 4 substitution is reassigned to one of 9 or 11,
        /// and the other gets a new action number.
        /// </summary>
        private void EditSubstitutions(
            IEnumerable<Substitution> substitutions,
            SubstitutionType subType,
            IEnumerable<int> playerIds,
            bool gameClockTimeUpdated,
            List<PlayerSubstitution> modifiedSubstitutions,
            List<PlayerSubstitution> addedSubstitutions,
            List<int> removedSubstitutions)
        {

            var ids = new HashSet<int>(playerIds);
            var substitutionsOfType = new List<int>();

            // Only substitutions of the requested type are considered, so the In and Out calls
            // never touch each other's actions.
            foreach (Substitution substitution in substitutions.Where(item => item.Action == subType))
            {
                // A substitution without a player is matched as player 0.
                int playerId = substitution.PlayerId.GetValueOrDefault();
                // Removing from the set both tests membership and marks the player as already
                // covered, so only unmatched players remain for the step after.
                if (!ids.Remove(playerId))
                {
                    substitutionsOfType.Add(substitution.Id);
                }
                else if (gameClockTimeUpdated)
                {
                    modifiedSubstitutions.Add(new PlayerSubstitution(substitution.Id, subType, playerId));
                }
            }

            var idsQueue = new Queue<int>(ids);
            foreach (int substitution in substitutionsOfType)
            {
                if (idsQueue.Count != 0)
                {
                    // Reuses an existing substitution id for a new player instead of deleting and
                    // adding.
                    modifiedSubstitutions.Add(new PlayerSubstitution(substitution, subType, idsQueue.Dequeue()));
                }
                else
                {
                    removedSubstitutions.Add(substitution);
                }
            }

            // Players left after every freed substitution is used become new substitutions, each
            // taking a fresh action number.
            addedSubstitutions.AddRange(idsQueue.Select(id => new PlayerSubstitution(this.NextActionNo(), subType, id)));
        }

        /// <summary>
        /// Applies the edit event in a fixed order: change the kept substitutions, remove the
        /// deleted ones, insert the added ones, then rebuild the team's lineup.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupEditedEvent @event)
        {
            // The team's first substitution in the group is the anchor. Its absence means the
            // event does not match the current state, which is an invalid operation.
            Substitution anchorPosition = this.gameActions.OfType<Substitution>()
                .FirstOrDefault(item => item.GroupId == @event.SubstitutionGroupId && item.Team.Id == @event.TeamId);
            if (anchorPosition == null)
            {
                throw new InvalidOperationException(string.Format(
                    Properties.Resources.SubstitutionGroupWithSpecifiedGroupIdNotFound,
                    @event.SubstitutionGroupId));
            }

            Team team = anchorPosition.Team;
            GameAction moveSubActionsTo = this.gameActions.PreviousPrimary(anchorPosition);
            // Added substitutions take the anchor's period with the edited clock time.
            GameTime gameTime = anchorPosition.GameTime.SetGameClockTime(@event.GameTime.GameTime);

            // The first action after the group's contiguous run of substitutions is where added
            // substitutions are inserted. It is found before deletions run.
            GameAction correctActionsPosition = this.gameActions.EnumerateFrom(anchorPosition.Id)
                .SkipWhile(item => ((item as Substitution)?.GroupId) == @event.SubstitutionGroupId)
                .FirstOrDefault();

            // apply modifications
            if (@event.ModifiedSubstitutions != null)
            {
                foreach (PlayerSubstitution modifiedSubstitution in @event.ModifiedSubstitutions)
                {
                    Substitution gameAction = this.GetGameAction<Substitution>(modifiedSubstitution.SubstitutionId);
                    // Modified entries carry both the new clock time and the player, which may be
                    // unchanged when only the time was edited.
                    gameAction.SetGameClockTime(@event.GameTime.GameTime);
                    gameAction.PlayerId = modifiedSubstitution.PlayerId;
                }
            }

            if (@event.DeletedSubstitutionIds != null)
            {
                foreach (int deletedSubstitutionId in @event.DeletedSubstitutionIds)
                {
                    this.gameActions.Remove(deletedSubstitutionId);
                }
            }

            if (@event.AddedSubstitutions != null)
            {
                if (correctActionsPosition != null)
                {
                    var insertPosition = new GameActionRelativePosition(
                        correctActionsPosition.Id, RelativeOrder.Before);
                    foreach (PlayerSubstitution addedSubstitution in @event.AddedSubstitutions)
                    {
                        Substitution gameAction = Substitution.CreateSubstitution(
                            addedSubstitution, @event.SubstitutionGroupId, team, gameTime);
                        this.InsertGameAction(insertPosition, gameAction);
                    }
                }
                else
                {
                    foreach (PlayerSubstitution addedSubstitution in @event.AddedSubstitutions)
                    {
                        Substitution gameAction = Substitution.CreateSubstitution(
                            addedSubstitution, @event.SubstitutionGroupId, team, gameTime);
                        this.AddGameAction(gameAction);
                    }
                }
            }

            // Lineups are replayed from the action before the group when one exists. Otherwise the
            // team starts from its starting five and every action is replayed.
            if (moveSubActionsTo != null)
            {
                team.UpdatePlayerOnCourt(
                    moveSubActionsTo.PlayersOnCourt[team.Id], gameActions.EnumerateFrom(moveSubActionsTo.Id));
            }
            else
            {
                team.UpdatePlayerOnCourt(team.GetStartingFive(), this.gameActions);
            }
        }

        /// <summary>
        /// Ties each timeout event type to its ApplyEvent overload on this fixture.
        /// </summary>
        private void RegisterTimeoutsHandlers()
        {
            this.EventDispatcher.Register<TimeoutRegisteredEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<TimeoutInsertedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<TimeoutEditedEvent>(this, this.ApplyEvent);
        }

        /// <summary>
        /// Records a live timeout at the current period. Blood rule and call review flags are
        /// always false on this path.
        /// </summary>
        public void RegisterTimeOut(ClockTime clockTime, ActionSubtype timeoutType, TeamId teamId)
        {
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            this.CheckCanRegisterGameActions();
            // The team is optional, so a timeout need not belong to a team.
            Team team = this.GetTeamOptional(teamId);

            TimeOut.ValidateTimeout(timeoutType, team, false, false, this.gameRules.AvailableTimeoutTypes, false);

            var gameTime = new GameActionTimeInfo(this.currentPeriod.FromDomain(), clockTime);
            this.PublishEvent(new TimeoutRegisteredEvent(this.Id, this.NextActionNo(), gameTime, timeoutType, teamId));

            // Available timeout counts change only for team timeouts.
            if (team != null)
            {
                this.PublishAvailableTimeoutsCount();
            }

            this.ValidateLastShotAndReboundRelation();
        }

        /// <summary>
        /// Live timeouts are appended at the end of the action list.
        /// </summary>
        private void ApplyEvent(TimeoutRegisteredEvent @event)
        {
            GameTime gameTime = @event.GameTime.ToDomain();
            Team team = this.GetTeamOptional(@event.TeamId);

            var timeOut = new TimeOut(
                @event.GameActionId, gameTime, @event.TimeoutType, team, this.gameRules, this.currentPeriod);
            this.AddGameAction(timeOut);
        }

        /// <summary>
        /// Inserts a timeout next to an existing action. The action's time is taken from that
        /// action's period rather than the current one.
        /// </summary>
        public void InsertTimeOut(
            GameActionRelativePosition position,
            ClockTime clockTime,
            ActionSubtype timeoutType,
            TeamId teamId,
            bool isBloodRule,
            bool isCallReview)
        {
            this.CheckCanInsertOrEditGameActions();
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            GameAction positionGameAction = this.GetGameAction(position.GameActionId);
            Team team = this.GetTeamOptional(teamId);

            // The clock time must fit between the neighbouring actions at the requested position.
            this.ValidateInsertedActionTime(positionGameAction, position.Order, clockTime);

            TimeOut.ValidateTimeout(timeoutType, team, isBloodRule, isCallReview, this.gameRules.AvailableTimeoutTypes, false);

            int id = this.NextActionNo();

            this.PublishEvent(new TimeoutInsertedEvent(
                this.Id,
                id,
                position,
                positionGameAction.Period.GetActionTime(clockTime),
                timeoutType,
                teamId,
                isBloodRule,
                isCallReview));

            if (team != null)
            {
                this.PublishAvailableTimeoutsCount();
            }
        }

        /// <summary>
        /// Same as a registered timeout but with the extra flags, and placed at the requested
        /// position instead of appended.
        /// </summary>
        private void ApplyEvent(TimeoutInsertedEvent @event)
        {
            GameTime gameTime = @event.GameTime.ToDomain();
            Team team = this.GetTeamOptional(@event.TeamId);

            var timeOut = new TimeOut(
                @event.GameActionId,
                gameTime,
                @event.TimeoutType,
                team,
                this.gameRules,
                this.currentPeriod)
            {
                IsBloodRule = @event.IsBloodRule,
                IsCallReview = @event.IsCallReview
            };

            this.InsertGameAction(@event.Position, timeOut);
        }

        /// <summary>
        /// Edits every field of a timeout. It then lets the action move if its clock time changed
        /// order relative to its neighbours.
        /// </summary>
        public void EditTimeOut(
            int timeoutId,
            ClockTime clockTime,
            ActionSubtype timeoutType,
            TeamId teamId,
            bool isBloodRule,
            bool isCallReview)
        {
            this.CheckCanInsertOrEditGameActions();
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            TimeOut gameAction = this.GetGameAction<TimeOut>(timeoutId);
            gameAction.ValidateGameClockTime(clockTime.GameTime);
            // The old clock time is saved before the event so the move check can compare it with
            // the edited time.
            TimeSpan oldGameClockTime = gameAction.GameTime.InGameTime;

            Team team = this.GetTeamOptional(teamId);

            // True only when the team changed. A timeout without a team counts as Unspecified, so
            // going from no team to Unspecified is not a change.
            bool moveGameActions =
                (gameAction.Team?.Id).GetValueOrDefault(TeamId.Unspecified) != teamId;

            TimeOut.ValidateTimeout(timeoutType, team, isBloodRule, isCallReview, this.gameRules.AvailableTimeoutTypes, false);

            this.PublishEvent(new TimeoutEditedEvent(
                this.Id,
                timeoutId,
                gameAction.Period.GetActionTime(clockTime),
                timeoutType,
                teamId,
                isBloodRule,
                isCallReview));

            if (moveGameActions)
            {
                this.PublishAvailableTimeoutsCount();
            }

            // Runs after the edit event, so the move is decided with the timeout already holding
            // its new time.
            this.MoveGameActionIfNeeded(timeoutId, oldGameClockTime);
        }

        private void ApplyEvent(TimeoutEditedEvent @event)
        {
            TimeOut timeOut = this.GetGameAction<TimeOut>(@event.GameActionId);
            // The team is set together with the current period. The clock time, type and flags are
            // then overwritten from the event.
            timeOut.SetTeam(this.GetTeamOptional(@event.TeamId), this.currentPeriod);
            timeOut.SetGameClockTime(@event.GameTime.GameTime);
            timeOut.TimeoutType = @event.TimeoutType;
            timeOut.IsBloodRule = @event.IsBloodRule;
            timeOut.IsCallReview = @event.IsCallReview;
        }

        /// <summary>
        /// Ties each turnover and steal event type to its ApplyEvent overload on this fixture.
        /// </summary>
        private void RegisterTurnoversHandlers()
        {
            this.EventDispatcher.Register<TurnoverRegisteredEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<TurnoverAllocatedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<TurnoverTypeAssignedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<TurnoverEditedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<TurnoverInsertedEvent>(this, this.ApplyEvent);

            this.EventDispatcher.Register<StealRegisteredEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<StealEditedEvent>(this, this.ApplyEvent);
        }

        /// <summary>
        /// Records a shot-clock violation tied to a missed field goal. The turnover goes to the
        /// shooting team at the shot's location.
        /// </summary>
        public void Register24SecondViolationTurnover(ClockTime clockTime, int fieldGoalId)
        {
            this.CheckCanRegisterGameActions();
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            // The cast yields null for any action that is not a field goal, so a wrong kind of
            // action fails with the same error as a missing shot.
            var fieldGoal = this.gameActions[fieldGoalId] as FieldGoal;
            if (fieldGoal == null)
            {
                throw EnumExtensions.Exception(
                    ErrorCode.FieldGoalFor24SecondViolationIsNotFound,
                    Properties.Resources.FieldGoalFor24SecondViolationIsNotFound);
            }

            // A made shot cannot end in a shot-clock violation.
            if (fieldGoal.Succeeded)
            {
                throw EnumExtensions.Exception(
                    ErrorCode.CannotRegister24SecondViolationForMadeShot,
                    Properties.Resources.CannotRegister24SecondViolationForMadeShot);
            }

            int id = this.NextActionNo();

            // The turnover is first registered without a type. A second event then assigns the
            // 24-second subtype to the same action number.
            this.PublishEvent(new TurnoverRegisteredEvent(
                this.Id,
                id,
                this.GetActionTime(clockTime),
                fieldGoal.Team.Id,
                fieldGoal.Location.FromDomain()));
            this.PublishEvent(new TurnoverTypeAssignedEvent(this.Id, id, ActionSubtype.Sec24));

            // Possession is checked and recalculated only after both events, so the checks see the
            // typed turnover.
            this.ValidateActionAndBallPossessionRelation(fieldGoal.Team.Id, id, true);
            this.ReCalculatePossession();
            this.ValidateLastShotAndReboundRelation();
        }
    }
}
