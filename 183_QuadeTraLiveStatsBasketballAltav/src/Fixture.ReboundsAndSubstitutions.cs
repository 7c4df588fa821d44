/*
 * Handles rebounds, starting fives and substitutions for the fixture aggregate, along with helpers
 * that find the last possession-changing action and recompute the second-chance and
 * points-from-turnover flags of a following shot. Public commands validate their input and match
 * state, then publish events; the matching ApplyEvent or On… handlers change the shared game
 * action list and team state. Several commands read the new state right after PublishEvent, so
 * they depend on the event being applied during that call. After publishing, commands recompute
 * possession, publish a players-on-court change event when a team's lineup changed, and check the
 * shot/rebound relation or players on court.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    partial class Fixture : AggregateRoot
    {
        #region Internal Helpers For AddRebound


        /// <summary>
        /// Gets the previous action with possession change
        /// </summary>
        /// <param name="from">The action from which to search</param>
        /// <param name="onlyPossesionChangeFieldGoals">Gets only possession changing field goals, otherwise self possession changing, i.e missed shoot with following defensive rebound, are also returned</param>
        /// <returns></returns>
        private GameAction GetPreviousPossessionChangingAction(GameAction from = null, bool onlyPossesionChangeFieldGoals = false)
        {
            // The search includes the starting action itself and walks back over primary actions
            // only. It returns null when it runs past the first action, the Turnover it stops on,
            // or the action that caused a break.
            GameAction previousNonPhaseAction;
            for (previousNonPhaseAction = from ?? gameActions.LastPrimary;
                previousNonPhaseAction != null &&
                !(previousNonPhaseAction is Turnover);
                previousNonPhaseAction = gameActions.PreviousPrimary(previousNonPhaseAction))
            {
                // A jump ball ends the walk. Possession is decided by comparing the jump ball
                // winner with whoever held the ball after the action before the jump ball.
                if (previousNonPhaseAction is JumpBallSituation jumpBallActionBeforeCurrentAction)
                {
                    var actionBetweenJumpBallAndCurrentAction = gameActions.PreviousPrimary(jumpBallActionBeforeCurrentAction);

                    if (actionBetweenJumpBallAndCurrentAction == null)
                    {
                        // jump ball is first action
                        return jumpBallActionBeforeCurrentAction;
                    }

                    // The recursive call leaves onlyPossesionChangeFieldGoals at false, so any
                    // field goal or free throw before the jump ball stops it.
                    var previousPossessionAction = GetPreviousPossessionChangingAction(actionBetweenJumpBallAndCurrentAction);

                    // For a field goal the holder comes from GetFieldGoalBallPossesion. If it does
                    // not match the jump ball winner, the else branch is skipped and the jump ball
                    // is returned.
                    if (previousPossessionAction is FieldGoal fieldGoal)
                    {
                        var possession = GetFieldGoalBallPossesion(fieldGoal);
                        if (jumpBallActionBeforeCurrentAction.TeamWon == possession)
                        {
                            return fieldGoal;
                        }
                    }
                    else if (jumpBallActionBeforeCurrentAction.TeamWon == previousPossessionAction?.GetBallPosession())
                    {
                        return previousPossessionAction;
                    }
                    return jumpBallActionBeforeCurrentAction;
                }

                // Without the filter, any field goal ends the walk. With it, only a made shot or a
                // miss with a defensive rebound ends it, because an offensive rebound keeps
                // possession with the same team.
                if (previousNonPhaseAction is FieldGoal fieldGoalFindingPossesion &&
                    (!onlyPossesionChangeFieldGoals || fieldGoalFindingPossesion.Succeeded || fieldGoalFindingPossesion.Rebound != null && fieldGoalFindingPossesion.Rebound.IsDefensive))
                {
                    break;
                }

                // Free throws follow the same rule as field goals.
                if (previousNonPhaseAction is FreeThrow freeThrowChangingPossession && 
                    (!onlyPossesionChangeFieldGoals || freeThrowChangingPossession.Succeeded || freeThrowChangingPossession.Rebound != null && freeThrowChangingPossession.Rebound.IsDefensive))
                {
                    break;
                }

                // A foul that carries a turnover returns that turnover instead of the foul. A
                // non-shooting foul flagged IsInPossession ends the walk and returns the foul
                // itself.
                if (previousNonPhaseAction is Foul foul)
                {
                    if (foul.Turnover != null)
                    {
                        previousNonPhaseAction = foul.Turnover;
                        break;
                    }

                    if (foul.IsInPossession && foul.FoulType != ActionSubtype.Shooting)
                    {
                        break;
                    }
                }
            }

            return previousNonPhaseAction;
        }

        /// <summary>
        /// Returns the team holding the ball after the shot: the opponent after a make, the
        /// rebounding team after a miss, or Unspecified when the shot is null or the miss has no
        /// rebound.
        /// </summary>
        private static TeamId GetFieldGoalBallPossesion(FieldGoal fieldGoal)
        {
            if (fieldGoal == null)
            {
                return TeamId.Unspecified;
            }

            return fieldGoal.Succeeded
                ? fieldGoal.Team.Opponent.Id
                : fieldGoal.Rebound?.Team.Id ?? TeamId.Unspecified;
        }

        /// <summary>
        /// Determines whether action is from turnover or not.
        /// </summary>
        /// <param name="teamId">The field goal team id</param>
        /// <param name="period">Action period</param>
        /// <param name="freeThrow">Determines whether checked action is free throw</param>
        /// <param name="actionFrom">The action from which the search for turnover is performed.</param>
        /// <returns>When action is not after turnover, returns <value>False</value>, otherwise returns <value>True</value></returns>
        private bool IsPointsFromTurnoverOpportunity(TeamId teamId, Period period, GameAction actionFrom = null, bool freeThrow = false)
        {
            // Only possession-changing shots count here, so a missed shot that was rebounded
            // offensively is skipped and the walk goes further back.
            var previousAction = GetPreviousPossessionChangingAction(actionFrom, true);

            // A possession change from an earlier period never counts, even if nothing else
            // happened since.
            if (previousAction == null || previousAction.Period.Number != period.Number)
            {
                return false;
            }

            if (previousAction is Turnover turnover)
            {
                // For example, a turnover by team A returns true only for team A's opponent.
                return teamId == turnover.Team.Opponent.Id;
            }

            // Any other action yields true only for a free throw by the same team after that
            // team's field goal that was itself flagged IsFromTurnover. A jump ball or a foul
            // yields false.
            return previousAction is FieldGoal fieldGoal && fieldGoal.Team.Id == teamId && freeThrow && fieldGoal.IsFromTurnover;
        }

        #endregion

        private void CheckFreeThrowCanBeRegistered()
        {
            // Free throws are allowed only in pre-game or in-game, and only once a current period
            // exists.
            if (MatchState.NotIn(MatchState.PreGame, MatchState.InGame) || currentPeriod == null)
            {
                ErrorCode.FreeThrowCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase.Throw(Resources.FreeThrowCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase);
            }
        }

        /// <summary>
        /// Invalidates and updates IsFromTurnover and IsSecondChance for all following actions immediate after shoot opportunity(i.e. missed shoot and offensive reboundd, free throw and free throw, free throw and rebound)
        /// </summary>
        /// <param name="fromActionId">Shoot action after which recalculation should be performed</param>
        private void UpdateQualifiersForFollowingShot(int fromActionId)
        {
            // Keeps the starting action and the non-shot actions after it, then takes the last of
            // them. With action 10 as the shot, 11 a non-shot and 12 a shot, the result is 11. It
            // is null only when fromActionId is not found.
            var shotAction = gameActions.EnumerateFrom(fromActionId).TakeWhile(ga => ga.Id == fromActionId || !(ga is Shot)).LastOrDefault();

            if (shotAction == null)
            {
                return;
            }

            // The next primary action must be a shot, or no later qualifiers depend on this one.
            if (!(gameActions.NextPrimary(shotAction) is Shot shot))
            {
                return;
            }

            // Both flags are searched backwards from shotAction, the action just before the
            // following shot.
            var isSecondChance = IsSecondChanceOpportunity(shot.Team.Id, shot.Period, shotAction);

            var isPoints = IsPointsFromTurnoverOpportunity(shot.Team.Id, shot.Period, shotAction, shot is FreeThrow);

            // Nothing is published when neither flag changed.
            if (shot.IsFromTurnover == isPoints && shot.IsSecondChance == isSecondChance)
            {
                return;
            }

            if (shot is FieldGoal)
            {
                var fieldGoal = shot as FieldGoal;

                // A field goal without a player gets no edit event, so its stored flags stay as
                // they are.
                if (!fieldGoal.PlayerId.HasValue)
                {
                    return;
                }

                PublishEvent(new FieldGoalEditedEvent(Id, fieldGoal.Id,
                    fieldGoal.Period.GetActionTime(new ClockTime(fieldGoal.GameTime.InGameTime, fieldGoal.GameTime.ActualTimeUtc)),
                    fieldGoal.Team.Id, fieldGoal.PlayerId.Value, fieldGoal.Succeeded, fieldGoal.IsFastBreak, fieldGoal.Location.FromDomain(),
                    fieldGoal.ShotType, isSecondChance, isPoints));
            }
            else if (shot is FreeThrow)
            {
                var freeThrow = shot as FreeThrow;

                // Every free throw in the same set, or tied to the same foul, gets the same flags,
                // so the whole group is re-published together.
                var freeThrows = gameActions
                    .OfType<FreeThrow>()
                    .Where(ft => ft.SetId == freeThrow.SetId ||
                                                   (freeThrow.FoulId != null && ft.FoulId == freeThrow.FoulId))
                    .ToArray();

                // If any free throw in the group lacks a player, none are edited.
                if (freeThrows.Any(ft => !ft.PlayerId.HasValue))
                {
                    return;
                }

                foreach (var ft in freeThrows)
                {
                    PublishEvent(new FreeThrowEditedEvent(Id, ft.Id,
                        ft.Period.GetActionTime(new ClockTime(ft.GameTime.InGameTime, ft.GameTime.ActualTimeUtc)),
                        ft.FoulId, ft.SequenceLength, ft.SequenceNo, ft.Team.Id, ft.PlayerId.GetValueOrDefault(), ft.Succeeded,
                        ft.SetId, isSecondChance, isPoints, ft.IsFastBreak));
                }
            }
        }

        #region Rebounds

        public void RegisterRebound(int shotActionId, ClockTime clockTime, TeamId teamId, int? playerId)
        {
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            // The precondition check runs before looking anything up, so it fails first on a match
            // that cannot take actions.
            CheckCanRegisterGameActions();

            var shotAction = GetGameAction<Shot>(shotActionId);
            var team = GetTeam(teamId);

            if (playerId != null)
            {
                team.CheckPlayerIsActive(playerId.Value);
            }

            // The shot decides whether a rebound fits, given the game time and the rebounding
            // team.
            shotAction.CheckReboundCanBeAdded(clockTime.GameTime, team);

            // The action number is reserved here so the event and the later lookup use the same
            // id.
            var reboundActionId = NextActionNo();

            PublishEvent(new ReboundRegisteredEvent(Id, reboundActionId, GetActionTime(clockTime), shotActionId, teamId, playerId));

            // This lookup works only because PublishEvent has already applied the event and added
            // the rebound action.
            CheckPlayerOnCourt(GetGameAction<UserRebound>(reboundActionId));

            // Possession is recomputed before the shot/rebound relation is validated, so the
            // validation sees the new rebound's effect.
            ReCalculatePossession();
            ValidateLastShotAndReboundRelation();
        }

        private void ApplyEvent(ReboundRegisteredEvent @event)
        {
            var shotAction = GetGameAction<Shot>(@event.ShotId);
            var gameTime = @event.GameTime.ToDomain();
            var team = GetTeam(@event.TeamId);
            // Setting Rebound links the shot to the new action, replacing any rebound it was
            // linked to, and the action is then added to the list.
            shotAction.Rebound = new UserRebound(@event.GameActionId, shotAction, gameTime, team, @event.PlayerId);
            AddGameAction(shotAction.Rebound);
        }

        public void EditRebound(int reboundId, ClockTime clokTime, TeamId teamId, int? playerId)
        {
            // Editing uses the insert/edit precondition, not the one for registering.
            CheckCanInsertOrEditGameActions();

            var rebound = GetGameAction<UserRebound>(reboundId);
            // The new clock time is checked against the rebound's own shot, which cannot change
            // through this edit.
            rebound.Shot.ValidateReboundClockTime(clokTime.GameTime);

            var team = GetTeam(teamId);

            if (playerId != null)
            {
                team.CheckPlayerIsActive(playerId.Value);
            }

            // The action time is built from the rebound's existing period, so the rebound never
            // moves to another period.
            PublishEvent(new ReboundEditedEvent(Id, reboundId, rebound.Period.GetActionTime(clokTime), rebound.Shot.Id, teamId, playerId));

            // Here possession is recomputed before the player check, the reverse of
            // RegisterRebound's order after publishing.
            ReCalculatePossession();

            CheckPlayerOnCourt(rebound);
        }

        private void ApplyEvent(ReboundEditedEvent @event)
        {
            // Only time, team and player are updated; the shot id in the event is not applied, so
            // the link to the shot stays as it was.
            var reboundAction = GetGameAction<UserRebound>(@event.GameActionId);
            reboundAction.SetGameClockTime(@event.GameTime.GameTime);
            reboundAction.SetTeam(GetTeam(@event.TeamId));
            reboundAction.PlayerId = @event.PlayerId;
        }
        #endregion

        #region Starting Five

        private void RegisterStartingFiveEventHandlers()
        {
            // Both handlers are registered against this aggregate, so published starting-five
            // events reach team1 and team2.
            EventDispatcher.Register<StartingFiveUpdatedEvent>(this, OnStartingFiveUpdated);
            EventDispatcher.Register<StartingFiveEditedEvent>(this, OnStartingFiveEdited);
        }

        public void SetStartingFive(int[] team1StartingFive, int[] team2StartingFive)
        {
            if (MatchState != MatchState.PreGame)
            {
                throw ErrorCode.StartingFiveCanBeUpdatedOnlyInPreGame.Exception(Resources.StartingFiveCanBeUpdatedOnlyInPreGame);
            }

            // A null array counts as an empty starting five, both for validation and for the
            // no-change check.
            var team1StartingFiveSet = new ReadOnlySet<int>(team1StartingFive ?? new int[0]);
            var team2StartingFiveSet = new ReadOnlySet<int>(team2StartingFive ?? new int[0]);

            team1.ValidateStartingFive(team1StartingFiveSet);
            team2.ValidateStartingFive(team2StartingFiveSet);

            // If both sets equal the current starting fives, no event is published, so repeating
            // the same call has no effect.
            if (team1StartingFiveSet == team1.GetStartingFive() && team2StartingFiveSet == team2.GetStartingFive())
            {
                return;
            }

            // The event carries the raw arrays, which may be null, not the normalized sets.
            var startingFiveUpdatedEvent = new StartingFiveUpdatedEvent(Id, team1StartingFive, team2StartingFive);
            PublishEvent(startingFiveUpdatedEvent);
        }

        private void OnStartingFiveUpdated(StartingFiveUpdatedEvent @event)
        {
            team1.SetStartingFive(@event.Team1StartingFive);
            team2.SetStartingFive(@event.Team2StartingFive);
        }

        public void EditStartingFive(int[] team1StartingFive, int[] team2StartingFive)
        {
            var team1StartingFiveSet = new ReadOnlySet<int>(team1StartingFive ?? new int[0]);
            var team2StartingFiveSet = new ReadOnlySet<int>(team2StartingFive ?? new int[0]);

            // Unlike SetStartingFive, validation gets the recorded game actions, and this method
            // has no pre-game check.
            team1.ValidateStartingFive(team1StartingFiveSet, gameActions);
            team2.ValidateStartingFive(team2StartingFiveSet, gameActions);

            // if the same starting five as before - no changes
            if (team1StartingFiveSet == team1.GetStartingFive() && team2StartingFiveSet == team2.GetStartingFive())
            {
                return;
            }

            // The lineups are captured before publishing because the edit handler may rewrite each
            // team's PlayersOnCourt.
            var team1PlayersOnCourtOld = team1.PlayersOnCourt;
            var team2PlayersOnCourtOld = team2.PlayersOnCourt;

            PublishEvent(new StartingFiveEditedEvent(Id, team1StartingFive, team2StartingFive));

            // A players-on-court event goes out only for a team whose current lineup actually
            // changed.
            if (team1PlayersOnCourtOld != team1.PlayersOnCourt)
            {
                PublishEvent(new PlayersOnCourtChangedEvent(Id, team1.Id, team1.PlayersOnCourt));
            }
            if (team2PlayersOnCourtOld != team2.PlayersOnCourt)
            {
                PublishEvent(new PlayersOnCourtChangedEvent(Id, team2.Id, team2.PlayersOnCourt));
            }

            // Every recorded action and its descendants are rechecked, since a new starting five
            // can change who was on court for each one.
            CheckPlayersOnCourt(gameActions.WithDescendants());
        }

        private void OnStartingFiveEdited(StartingFiveEditedEvent @event)
        {
            team1.SetStartingFive(@event.Team1StartingFive, gameActions);
            team2.SetStartingFive(@event.Team2StartingFive, gameActions);
        }

        #endregion

        #region Substitutions

        private void RegisterSubstitutionHandlers()
        {
            // One ApplyEvent overload is registered for each of the three substitution group
            // events.
            EventDispatcher.Register<SubstitutionGroupRegisteredEvent>(this, ApplyEvent);
            EventDispatcher.Register<SubstitutionGroupInsertedEvent>(this, ApplyEvent);
            EventDispatcher.Register<SubstitutionGroupEditedEvent>(this, ApplyEvent);
        }

        public void RegisterSubstitution(ClockTime clockTime, TeamId teamId, Guid substitutionGroupId, ReadOnlySet<int> inPlayersIds, ReadOnlySet<int> outPlayersIds)
        {
            CheckCanRegisterSubstitution();

            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            // Group ids are unique per team; the other team may use the same Guid.
            EnsureUniqueSubstitutionGroupId(substitutionGroupId, teamId);

            var team = GetTeam(teamId);

            ValidateSubstitutionGroupIsNotEmpty(inPlayersIds, outPlayersIds);
            // The change is checked against the team's current lineup.
            team.ValidateSubstitution(team.PlayersOnCourt, inPlayersIds, outPlayersIds);

            // NextActionNo is passed as a delegate, so the team can draw a new action number for
            // each player substitution it creates.
            var playerSubstitutions = team.NormalizeSubstitution(inPlayersIds, outPlayersIds, NextActionNo);

            // Registered substitutions always fall in the current period.
            var gameTime = new GameActionTimeInfo(currentPeriod.FromDomain(), clockTime);

            // The lineup is captured before publishing because applying the event changes
            // team.PlayersOnCourt.
            var playersOnCourtOld = team.PlayersOnCourt;

            PublishEvent(new SubstitutionGroupRegisteredEvent(Id, gameTime, teamId, substitutionGroupId, playerSubstitutions));

            if (playersOnCourtOld != team.PlayersOnCourt)
            {
                PublishEvent(new PlayersOnCourtChangedEvent(Id, teamId, team.PlayersOnCourt));
            }

            ValidateLastShotAndReboundRelation();
        }

        private void ApplyEvent(SubstitutionGroupRegisteredEvent @event)
        {
            var gameTime = @event.GameTime.ToDomain();
            var team = GetTeam(@event.TeamId);

            AddPlayerSubstitutions(@event.PlayerSubstitutions, gameTime, team, @event.SubstitutionGroupId);
        }

        private void AddPlayerSubstitutions(IEnumerable<PlayerSubstitution> playerSubstitutions, GameTime gameTime, Team team, Guid groupId)
        {
            foreach (var ps in playerSubstitutions)
            {
                // Every player substitution in the group shares the group id and game time but has
                // its own action id.
                var substitution = new Substitution(ps.SubstitutionId, groupId, gameTime, team, ps.Type, ps.PlayerId);

                AddGameAction(substitution);
                // The lineup is updated after each substitution, so each one is processed against
                // the result of the one before it.
                team.PlayersOnCourt = team.ProcessSubstitution(substitution);
            }
        }

        public void InsertSubstitution(GameActionRelativePosition position, ClockTime clockTime, TeamId teamId, Guid substitutionGroupId, ReadOnlySet<int> inPlayersIds, ReadOnlySet<int> outPlayersIds)
        {
            CheckCanInsertOrEditGameActions();

            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
            Guard.ArgumentNotNull(inPlayersIds, nameof(inPlayersIds));
            Guard.ArgumentNotNull(outPlayersIds, nameof(outPlayersIds));

            EnsureUniqueSubstitutionGroupId(substitutionGroupId, teamId);

            // The period comes from the referenced action before any After shift, so an insert
            // after the last action of a period stays in that period.
            var relativeGameAction = GetGameAction(position.GameActionId);
            var period = relativeGameAction.Period;

            var team = GetTeam(teamId);

            ValidateSubstitutionGroupIsNotEmpty(inPlayersIds, outPlayersIds);

            if (position.Order == RelativeOrder.After)
            {
                // For After, the reference becomes the next primary action. This is null when
                // inserting after the last action.
                relativeGameAction = gameActions.NextPrimary(relativeGameAction);
            }

            ReadOnlySet<int> playersOnCourt;
            IEnumerable<GameAction> descendants;

            if (relativeGameAction != null)
            {
                // Before action 20, the lineup recorded on action 20 is used and every action from
                // 20 on is a descendant. After 20, with 21 next, the same applies to 21.
                playersOnCourt = relativeGameAction.PlayersOnCourt[teamId];
                descendants = gameActions.EnumerateFrom(relativeGameAction.Id);
            }
            else
            {
                // With no following action, the team's current lineup is used and no later actions
                // need rechecking.
                playersOnCourt = team.PlayersOnCourt;
                descendants = Enumerable.Empty<GameAction>();
            }

            // Validation also sees the later actions and returns a next substitution group id,
            // which is stored in the inserted event.
            var nextSubstitutionGroupId = team.ValidateSubstitution(playersOnCourt, inPlayersIds, outPlayersIds, descendants);

            var playerSubstitutions = team.NormalizeSubstitution(inPlayersIds, outPlayersIds, NextActionNo);

            var playersOnCourtOld = team.PlayersOnCourt;

            PublishEvent(new SubstitutionGroupInsertedEvent(Id, position, period.GetActionTime(clockTime), teamId, substitutionGroupId, playerSubstitutions, nextSubstitutionGroupId));

            // The current lineup changes only when the insert affects the latest state, and only
            // then is the change event published.
            if (playersOnCourtOld != team.PlayersOnCourt)
            {
                PublishEvent(new PlayersOnCourtChangedEvent(Id, teamId, team.PlayersOnCourt));
            }

            // Each later action and its descendants are rechecked against the lineups the insert
            // produced.
            CheckPlayersOnCourt(descendants.WithDescendants());

            ValidateLastShotAndReboundRelation();
        }

        private void EnsureUniqueSubstitutionGroupId(Guid substitutionGroupId, TeamId teamId)
        {
            // This checks substitution actions already recorded for the same team with the same
            // group id.
            if (gameActions.OfType<Substitution>().Any(sub => sub.GroupId == substitutionGroupId && sub.Team.Id == teamId))
            {
                throw ErrorCode.SubstitutionGroupWithSpecifiedIdAlreadyExists.Exception(Resources.SubstitutionGroupWithSpecifiedIdAlreadyExists);
            }
        }

        private static void ValidateSubstitutionGroupIsNotEmpty(ReadOnlySet<int> inPlayersIds, ReadOnlySet<int> outPlayersIds)
        {
            // Only a group with no players on either side is rejected here. A one-sided group,
            // such as one player in and none out, is left to team.ValidateSubstitution.
            if ((inPlayersIds.Count + outPlayersIds.Count) == 0)
            {
                throw ErrorCode.SubstitutionIsEmpty.Exception(Resources.SubstitutionIsEmpty);
            }
        }
        #endregion
    }
}
