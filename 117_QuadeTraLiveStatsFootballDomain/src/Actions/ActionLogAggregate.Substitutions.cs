/*
 * Edits a fixture's action log for substitutions, goalkeeper changes and goals. Each internal
 * command checks its input against the current ActionLog and game setup, may return early when
 * nothing would change, and otherwise publishes an event carrying the new data. The matching
 * private HandleEvent overload for that event type is where the action log is actually changed: it
 * creates, inserts, edits, confirms or removes the game action. Commands that create an action
 * take their id from GetNextGameActionId before publishing, so the same id ends up in the event,
 * the handler and the return value.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking;
using System;
using System.Collections.Generic;
using System.Linq;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal partial class ActionLogAggregate : AggregateBase
    {

        /// <summary>
        /// Puts a player on the in side (isOut false) or the out side (isOut true) of an existing
        /// substitution.
        /// </summary>
        internal void SetPlayerInSubstitution(int substitutionId, int playerId, bool isOut)
        {
            var substitution = ActionLog.GetGameAction<Substitution>(substitutionId);

            // A confirmed substitution is locked only while trading features are switched on;
            // otherwise it can still be changed.
            if (gameSetup.TradingFeaturesEnabled == true && substitution.IsConfirmed)
            {
                throw ErrorCodes.Substitutions.PlayerCannotBeChangedInConfirmedSubstitution.Exception(Resources.Fixture_SetPlayerInSubstitution_Player_cannot_be_changed_in_confirmed_substitution);
            }

            var teamId = substitution.Team.Id;

            ValidatePlayerIsActive(teamId, playerId);

            // GetPlayer(!isOut) reads the opposite side, so a player cannot be both the one coming
            // in and the one going out.
            if (substitution.GetPlayer(!isOut) == playerId)
            {
                throw ErrorCodes.Substitutions.PlayerAlreadyAddedToSubstitution.Exception(Resources.Fixture_AddPlayerSubstitution_Player_already_added_to_substitution);
            }

            // Pitch status is read from just before this substitution in the log, not from the
            // latest state, so earlier or inserted substitutions are judged at their own point in
            // the match.
            var playersOnPitchBeforeAction = playersOnPitchTracker.GetPlayersOnPitchBeforeAction(substitutionId, ActionLog);
            ValidatePlayerCanChangeOnPitchStatus(playersOnPitchBeforeAction, teamId, playerId, isOut);

            // Already on the requested side: no event is published. This check comes after the
            // validations, so an invalid request still throws.
            if (substitution.GetPlayer(isOut) == playerId)
            {
                return;
            }

            PublishEvent(new PlayerSetInSubstitutionEvent
            {
                FixtureId = Id,
                GameActionId = substitutionId,
                IsOut = isOut,
                PlayerId = playerId,
                TeamId = teamId
            });
        }

        /// <summary>
        /// An incoming player must be off the pitch for the team, and an outgoing player must be on
        /// it. Any other combination throws.
        /// </summary>
        private static void ValidatePlayerCanChangeOnPitchStatus(PlayersOnPitch playersOnPitch, TeamId teamId, int playerId, bool isOut)
        {
            var playerIsOnPitch = playersOnPitch.GetTeamPlayers(teamId).Contains(playerId);

            if (!isOut && playerIsOnPitch)
            {
                throw ErrorCodes.Substitutions.PlayerIsAlreadyOnPitch.Exception(Resources.Fixture_SetPlayerInSubstitution_Cannot_substitute_player_in_which_is_already_on_pitch);
            }

            if (isOut && !playerIsOnPitch)
            {
                throw ErrorCodes.Substitutions.PlayerIsAlreadyOnBench.Exception(Resources.Fixture_SetPlayerInSubstitution_Cannot_substitute_player_out_which_is_already_on_bench);
            }
        }

        /// <summary>
        /// Applies the player to the side given by IsOut. Any player already on that side is
        /// replaced through SetPlayer.
        /// </summary>
        private void HandleEvent(PlayerSetInSubstitutionEvent @event)
        {
            var substitution = ActionLog.GetGameActionAs<Substitution>(@event.GameActionId);
            substitution.SetPlayer(@event.PlayerId, @event.IsOut);
        }

        /// <summary>
        /// Confirms a group of substitutions as a whole. If any one fails a check, none of them is
        /// confirmed.
        /// </summary>
        internal void ConfirmSubstitutions(int[] substitutionsToConfirmIds)
        {
            var substitutionsToConfirm = substitutionsToConfirmIds.Select(id => ActionLog.GetGameAction<Substitution>(id)).ToArray();

            // Every substitution must be full before any per-action confirmation check runs.
            if (substitutionsToConfirm.Any(s => !s.IsFull))
            {
                throw ErrorCodes.Substitutions.MissingPlayerInSubstitution.Exception(Resources.Fixture_ConfirmSubstitutionGroup_Missing_player_in_substitution__Only_full_subs_can_be_confirmed_);
            }

            foreach (var substitution in substitutionsToConfirm)
            {
                ValidateActionCanBeConfirmed(substitution);
            }

            var substitutedPlayerIds = new HashSet<int>(substitutionsToConfirm.SelectMany(s => s.PlayersInSubstitution()));

            // The distinct set must hold two ids per requested substitution. For example, subs (in
            // 7, out 9) and (in 11, out 9) give {7, 9, 11}, which is 3 and not 4, so it throws.
            // Listing the same substitution id twice also fails this check. An empty id array
            // gives 0 == 0 and passes.
            if (substitutedPlayerIds.Count != substitutionsToConfirmIds.Length * 2)
            {
                throw ErrorCodes.Substitutions.SamePlayerBelongsToDifferentSubstitutions.Exception(Resources.Fixture_ConfirmSubstitutions_Same_player_belongs_to_different_substitutions);
            }

            PublishEvent(new SubstitutionsConfirmedEvent
            {
                SubstitutionIds = substitutionsToConfirmIds
            });
        }

        /// <summary>
        /// Sets IsConfirmed on each listed substitution and changes nothing else about it.
        /// </summary>
        private void HandleEvent(SubstitutionsConfirmedEvent @event)
        {
            foreach (var substitution in @event.SubstitutionIds.Select(id => ActionLog.GetGameAction<Substitution>(id)).ToArray())
            {
                substitution.IsConfirmed = true;
            }
        }

        /// <summary>
        /// Removes one player from a substitution, or deletes the whole substitution when that
        /// player is the only one left in it.
        /// </summary>
        internal void DeletePlayerFromSubstitution(int substitutionId, int playerToRemove, DateTime deletionTime)
        {
            var substitution = ActionLog.GetGameAction<Substitution>(substitutionId);

            // Uses the same trading-features lock as SetPlayerInSubstitution.
            if (gameSetup.TradingFeaturesEnabled == true && substitution.IsConfirmed)
            {
                throw ErrorCodes.Substitutions.PlayerCannotBeRemovedInConfirmedSubstitution.Exception(Resources.Fixture_DeletePlayerFromSubstitution_Player_cannot_be_removed_in_confirmed_substitution);
            }

            if (!substitution.ContainsPlayer(substitution.Team.Id, playerToRemove))
            {
                throw ErrorCodes.Substitutions.MissingPlayerInSubstitution.Exception(Resources.Fixture_DeletePlayerFromSubstitution_Missig_player_in_substitution);
            }

            // Except works as a set difference, so every occurrence of playerToRemove is dropped.
            // For example, a substitution holding only player 7 leaves nothing after removing 7,
            // which takes the SubstitutionDeletedEvent branch.
            if (!substitution.PlayersInSubstitution().Except(Enumerable.Repeat(playerToRemove, 1)).Any())
            {
                PublishEvent(new SubstitutionDeletedEvent
                {
                    FixtureId = Id,
                    UtcEventTime = DateTime.UtcNow,
                    GameActionId = substitutionId,
                    DeletedTimeUtc = deletionTime
                });
            }
            else
            {
                PublishEvent(new PlayerDeletedFromSubstitutionEvent
                {
                    FixtureId = Id,
                    GameActionId = substitutionId,
                    PlayerId = playerToRemove,
                    TeamId = substitution.Team.Id,
                    DeletedTimeUtc = deletionTime,
                    UtcEventTime = DateTime.UtcNow
                });
            }
        }

        /// <summary>
        /// The substitution stays in the log with one side emptied.
        /// </summary>
        private void HandleEvent(PlayerDeletedFromSubstitutionEvent @event)
        {
            var substitution = ActionLog.GetGameAction<Substitution>(@event.GameActionId);
            substitution.RemoveSubstitute(@event.PlayerId);
        }

        /// <summary>
        /// Removes the action from the log entirely, so any later lookup by this id no longer finds
        /// a substitution.
        /// </summary>
        private void HandleEvent(SubstitutionDeletedEvent @event)
        {
            ActionLog.Remove(@event.GameActionId);
        }

        /// <summary>
        /// Replaces team, players and phase time of a substitution, and marks it confirmed when its
        /// handler runs.
        /// </summary>
        internal void EditSubstitution(DateTime timeStampUtc, int substitutionId, TimeSpan gameTime, TeamId teamId, int inPlayerId, int outPlayerId)
        {
            var team = gameSetup.GetTeam(teamId);
            team.ValidatePlayerIsActive(inPlayerId);
            team.ValidatePlayerIsActive(outPlayerId);

            var substitution = ActionLog.GetGameAction<Substitution>(substitutionId);
            // The old game time is kept so the action can be moved after the edit. The new time is
            // built in the old period, so an edit cannot change the period.
            var prevGameTime = substitution.GameTime;
            var newGameTime = GetGameTime(prevGameTime.Period.Id, gameTime, timeStampUtc);

            // The early return requires IsConfirmed. An unconfirmed substitution with identical
            // values still publishes an event, and that event confirms it.
            if (substitution.GameTime.Time == gameTime &&
                substitution.Team.Id == teamId &&
                substitution.InPlayerId == inPlayerId &&
                substitution.OutPlayerId == outPlayerId &&
                substitution.IsConfirmed)
            {
                return;
            }

            PublishEvent(new SubstitutionEditedEvent
            {
                FixtureId = Id,
                EditTimeUtc = timeStampUtc,
                GameActionId = substitutionId,
                InPlayerId = inPlayerId,
                OutPlayerId = outPlayerId,
                PhaseTime = gameTime,
                TeamId = teamId,
                UtcEventTime = DateTime.UtcNow
            });

            // Called after the edit event, with the game times from before and after the edit.
            MoveGameActionsIfRequired(prevGameTime, newGameTime, substitution);
        }

        /// <summary>
        /// Unlike SetPlayerInSubstitution, this handler does not check pitch status; the command
        /// only checks that both players are active.
        /// </summary>
        private void HandleEvent(SubstitutionEditedEvent @event)
        {
            var substitution = ActionLog.GetGameAction<Substitution>(@event.GameActionId);
            substitution.SetTeam(gameSetup.GetTeam(@event.TeamId));
            substitution.SetPlayer(@event.InPlayerId, false);
            substitution.SetPlayer(@event.OutPlayerId, true);
            // Keeps the period and ActualTimeUtc and replaces only the time within the period.
            substitution.GameTime = new GameTime(substitution.GameTime.Period, @event.PhaseTime, substitution.GameTime.ActualTimeUtc);
            substitution.IsConfirmed = true;
        }

        /// <summary>
        /// Creates a new substitution at a position relative to existing actions and returns its
        /// reserved id.
        /// </summary>
        internal int InsertSubstitution(GameActionRelativePosition position, TimeSpan gameTime, TeamId teamId, int inPlayerId, int outPlayerId, DateTime insertedAtUtc)
        {
            ValidatePlayerIsActive(teamId, inPlayerId);
            ValidatePlayerIsActive(teamId, outPlayerId);

            // The stored time comes from the position and the given game time, not from the game
            // time alone.
            var newSubstitutionGameTime = GetInsertedActionGameTime(position, gameTime);
            var newSubstitutionId = GetNextGameActionId();

            PublishEvent(new SubstitutionInsertedEvent
            {
                FixtureId = Id,
                GameActionRelativePosition = position.Translate(),
                GameActionId = newSubstitutionId,
                GameTime = newSubstitutionGameTime.Translate(),
                TeamId = teamId,
                InPlayerId = inPlayerId,
                OutPlayerId = outPlayerId,
                InsertTimeUtc = insertedAtUtc,
                UtcEventTime = DateTime.UtcNow
            });

            return newSubstitutionId;
        }

        /// <summary>
        /// Builds the substitution from the event's time under the game rules, sets the in player
        /// (false) and out player (true), then inserts it at the translated relative position
        /// rather than appending it.
        /// </summary>
        private void HandleEvent(SubstitutionInsertedEvent @event)
        {
            var gameTime = @event.GetTime(gameSetup.Rules);
            var substitution = new Substitution(@event.GameActionId, gameTime, gameSetup.GetTeam(@event.TeamId));
            substitution.SetPlayer(@event.InPlayerId, false);
            substitution.SetPlayer(@event.OutPlayerId, true);
            InsertGameAction(@event.GameActionRelativePosition.Translate(), substitution);
        }

        /// <summary>
        /// Records a goalkeeper change against the latest players on pitch, not against a point
        /// earlier in the log.
        /// </summary>
        internal void ChangeActiveGoalKeeper(TeamId teamId, int playerId, GameTime gameTime)
        {
            var playersOnPitch = playersOnPitchTracker.GetLatestPlayersOnPitch(ActionLog);

            var latestGoalKeeper = playersOnPitch.GetTeamGoalkeeper(teamId);

            // A team with no current goalkeeper cannot record a change, so this throws.
            if (latestGoalKeeper == null)
            {
                throw ErrorCodes.Teams.TeamMustContainAtLeastOneGoalKeeper.Exception(Resources.Fixture_GoalKeeperChange_NotFindLatestGoalKeeper);
            }

            // Naming the current goalkeeper again is a no-op, and no action id is used up.
            if (latestGoalKeeper == playerId)
            {
                return;
            }

            PublishEvent(new GoalKeeperChangedEvent
            {
                GameActionId = GetNextGameActionId(),
                TeamId = teamId,
                GoalKeeperEnteringId = playerId,
                GoalKeeperLeavingId = latestGoalKeeper.Value,
                GameTime = gameTime.Translate(),
                ActualTimeUtc = gameTime.ActualTimeUtc
            });
        }

        /// <summary>
        /// Rebuilds the game time from the phase, time and actual UTC time in the event, then
        /// appends the change to the end of the log.
        /// </summary>
        private void HandleEvent(GoalKeeperChangedEvent @event)
        {
            var gameTime = GetGameTime(@event.GameTime.Phase.Translate(), @event.GameTime.Time, @event.ActualTimeUtc);

            var goalKeeperChange = new GoalKeeperChange(@event.GameActionId, gameTime, gameSetup.GetTeam(@event.TeamId));

            goalKeeperChange.SetEnteringGoalKeeper(@event.GoalKeeperEnteringId);
            goalKeeperChange.SetLeavingGoalKeeper(@event.GoalKeeperLeavingId);

            AddGameAction(goalKeeperChange);
        }

        /// <summary>
        /// Unlike ChangeActiveGoalKeeper, takes both the entering and the leaving goalkeeper from
        /// the caller and inserts at a relative position.
        /// </summary>
        internal int InsertGoalKeeperChange(TeamId teamId, int enteringPlayerId, int leavingPlayerId, TimeSpan gameTime, GameActionRelativePosition position, DateTime insertedAtUtc)
        {
            var newGoalKeeperChangeId = GetNextGameActionId();
            var newGoalKeeperChangeGameTime = GetInsertedActionGameTime(position, gameTime);

            PublishEvent(new GoalKeeperChangeInsertedEvent
            {
                FixtureId = Id,
                GameActionRelativePosition = position.Translate(),
                GameActionId = newGoalKeeperChangeId,
                GameTime = newGoalKeeperChangeGameTime.Translate(),
                TeamId = teamId,
                GoalKeeperEnteringId = enteringPlayerId,
                GoalKeeperLeavingId = leavingPlayerId,
                InsertTimeUtc = insertedAtUtc,
                UtcEventTime = DateTime.UtcNow
            });

            return newGoalKeeperChangeId;
        }

        /// <summary>
        /// Same construction as the GoalKeeperChangedEvent handler, but the time comes from GetTime
        /// under the rules and the action is inserted instead of appended.
        /// </summary>
        private void HandleEvent(GoalKeeperChangeInsertedEvent @event)
        {
            var gameTime = @event.GetTime(gameSetup.Rules);
            var goalKeeperChange = new GoalKeeperChange(@event.GameActionId, gameTime, gameSetup.GetTeam(@event.TeamId));

            goalKeeperChange.SetEnteringGoalKeeper(@event.GoalKeeperEnteringId);
            goalKeeperChange.SetLeavingGoalKeeper(@event.GoalKeeperLeavingId);

            InsertGameAction(@event.GameActionRelativePosition.Translate(), goalKeeperChange);
        }

        /// <summary>
        /// Adds a goal for the team with no scorer, assist or location, and returns its id.
        /// </summary>
        internal int AddGoal(GameTime gameTime, TeamId teamId)
        {
            var goalId = GetNextGameActionId();

            PublishEvent(new GoalAddedEvent
            {
                GameActionId = goalId,
                GoalForTeam = teamId,
                GameTime = gameTime.Translate(),
                ActualTimeUtc = gameTime.ActualTimeUtc
            });

            return goalId;
        }

        private void HandleEvent(GoalAddedEvent @event)
        {
            var goal = new Goal(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.GoalForTeam));
            AddGameAction(goal);
        }

        /// <summary>
        /// Adds a goal linked to the action that caused it. If that action is a free kick with a
        /// pitch location, the location is copied onto the goal.
        /// </summary>
        internal int AddGoalFromAction(GameTime gameTime, TeamId teamId, int causedByActionId)
        {
            var goalId = GetNextGameActionId();
            var causedByAction = GetGameAction(causedByActionId);

            PublishEvent(new GoalAddedFromActionEvent
            {
                GameActionId = goalId,
                GoalForTeam = teamId,
                GameTime = gameTime.Translate(),
                ActualTimeUtc = gameTime.ActualTimeUtc,
                CausedByActionId = causedByActionId
            });

            // The location is published in its own event after the goal event, so it refers to a
            // goal id that has already been published.
            if (causedByAction is FreeKick freeKick && freeKick.PitchLocation != null)
            {
                AssignGoalPitchLocation(goalId, freeKick.PitchLocation);
            }

            return goalId;
        }

        /// <summary>
        /// Sets or changes the scorer of a goal. A null scorerPlayerId keeps the team but names no
        /// player.
        /// </summary>
        internal void AllocateGoalToPlayer(int goalId, TeamId teamId, int? scorerPlayerId)
        {
            var goal = ActionLog.GetGameAction<Goal>(goalId);

            // Runs when the goal has an assist and the current scorer's team differs from teamId.
            // With no scorer yet, Scorer?.Team.Id is null, which never equals teamId, so an
            // existing assist goes through AddAssist(goalId, 0, null) as well.
            if (goal.AssistedBy != null && goal.Scorer?.Team.Id != teamId)
            {
                AddAssist(goalId, 0, null);
            }

            if (goal.SecondAssistBy != null && goal.Scorer?.Team.Id != teamId)
            {
                AddSecondAssist(goalId, 0, null);
            }

            // Published after any assist calls, so those assist changes come before the scorer
            // change.
            PublishEvent(new GoalAllocatedToPlayerEvent(Id, DateTime.UtcNow, goalId, teamId, scorerPlayerId));
        }

        /// <summary>
        /// Replaces the goal's scorer with a new TeamPlayer on every allocation.
        /// </summary>
        private void HandleEvent(GoalAllocatedToPlayerEvent @event)
        {
            var goal = ActionLog.GetGameAction<Goal>(@event.GameActionId);
            goal.Scorer = new TeamPlayer(gameSetup.GetTeam(@event.ScorerTeamId), @event.ScorerPlayerId);
        }

        /// <summary>
        /// Sets the goal's pitch location through an event that carries the translated location.
        /// </summary>
        internal void AssignGoalPitchLocation(int goalId, Location pitchLocation)
        {
            PublishEvent(new GoalPitchLocationAssignedEvent(Id, DateTime.UtcNow, goalId, pitchLocation.Translate()!));
        }

        /// <summary>
        /// Overwrites any pitch location the goal already had.
        /// </summary>
        private void HandleEvent(GoalPitchLocationAssignedEvent @event)
        {
            var goal = ActionLog.GetGameAction<Goal>(@event.GameActionId);
            goal.PitchLocation = @event.GoalLocation.Translate();
        }
    }
}
