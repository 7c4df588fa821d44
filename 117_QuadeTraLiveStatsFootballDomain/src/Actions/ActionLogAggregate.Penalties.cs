/*
 * Records penalties and penalty-shootout kicks in the action log through command/event pairs. Each
 * internal command method looks up and validates what it needs, returns early when the requested
 * value already matches, and otherwise builds an event and passes it to PublishEvent. The private
 * HandleEvent overload for that event type then creates or changes the game action from the
 * event's fields alone, reading gameSetup for teams and rules and ActionLog for existing actions.
 * Commands that create actions take their id from GetNextGameActionId before publishing, so they
 * can return it. Shootout actions added live are all timed at the start of the penalty-shootout
 * period.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Domain.Translators;
using QuadeTra.LiveStats.Football.Shared;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal partial class ActionLogAggregate
    {
        #region Penalties

        /// <summary>
        /// Inserts a fully described penalty at a position relative to an existing action and
        /// returns the new action's id. The action's game time comes from the conceded time, while
        /// the taken time travels as a separate phase time.
        /// </summary>
        internal int InsertPenalty(TimeSpan concededGameTime,
                                   TimeSpan takenGameTime,
                                    DateTime insertedTimeUtc,
                                    TeamId penaltyForTeamId,
                                   Location pitchLocation,
                                   PenaltyReason? reason,
                                   int? fouledPlayerId,
                                    int? foulAgainstPlayerId,
                                    int? takerPlayerId,
                                    PenaltyOutcome? outcome,
                                    ShotOutcomeZone? section,
                                    Location locationWithinSection,
                                    int retakesCount,
                                    bool wasSaved,
                                    string description,
                                    GameActionRelativePosition position,
                                   int? causedByActionId)
        {
            // The penalty is placed in the timeline by when it was conceded, resolved against the
            // requested relative position.
            var gameTime = GetInsertedActionGameTime(position, concededGameTime);
            // The id is reserved before publishing so it can be returned; the handler builds the
            // penalty from the id carried in the event.
            var actionId = GetNextGameActionId();

            var penaltyInserted = new PenaltyInsertedEvent
            {
                GameActionId = actionId,
                InsertTimeUtc = insertedTimeUtc,
                GameActionRelativePosition = EventTranslator.Translate(position),
                GameTime = EventTranslator.Translate(gameTime),
                TakenPhaseTime = takenGameTime,
                TeamId = penaltyForTeamId,
                PitchLocation = EventTranslator.Translate(pitchLocation),
                Reason = reason,
                FouledPlayerId = fouledPlayerId,
                FoulAgainstPlayerId = foulAgainstPlayerId,
                TakingPlayerId = takerPlayerId,
                Outcome = outcome,
                Section = section,
                LocationWithinSection = EventTranslator.Translate(locationWithinSection),
                RetakesCount = retakesCount,
                WasSaved = wasSaved,
                Description = description,
                CausedByActionId = causedByActionId
            };

            PublishEvent(penaltyInserted);
            
            return actionId;
        }

        /// <summary>
        /// Rebuilds a Penalty from the inserted event. The event's FouledPlayerId is stored as
        /// FoulCommittedByPlayerId, and TakingPlayerId as PenaltyTakenByPlayerId.
        /// </summary>
        private void HandleEvent(PenaltyInsertedEvent @event)
        {
            var penalty = new Penalty(@event.GameActionId,
                @event.GetTime(gameSetup.Rules),
                gameSetup.GetTeam(@event.TeamId))
            {
                PitchLocation = EventTranslator.Translate(@event.PitchLocation),
                Reason = @event.Reason,
                FoulCommittedByPlayerId = @event.FouledPlayerId,
                FoulAgainstPlayerId = @event.FoulAgainstPlayerId,
                PenaltyTakenByPlayerId = @event.TakingPlayerId,
            };

            // The taken time keeps the period and actual UTC time of the conceded game time and
            // changes only the phase time. For example, a penalty conceded at 44:10 with a taken
            // phase time of 45:30 gets a TakenGameTime in the same period at 45:30.
            penalty.TakenGameTime = new GameTime(penalty.GameTime.Period, @event.TakenPhaseTime, penalty.GameTime.ActualTimeUtc);

            // ResetResult sets outcome, zone, location, retake count, save flag and description
            // together, so no earlier result values remain.
            penalty.Result.ResetResult(@event.Outcome, @event.Section, EventTranslator.Translate(@event.LocationWithinSection), @event.RetakesCount, @event.WasSaved, @event.Description);

            // Inserted penalties are marked confirmed as soon as they are applied.
            penalty.IsConfirmed = true;

            // The cause link is set before the penalty enters the log, using the optional id of
            // the action that led to it.
            UpdateCauseLink(penalty, @event.CausedByActionId);

            // The penalty goes in at the relative position from the event, unlike shootout
            // additions, which use AddGameAction.
            InsertGameAction(EventTranslator.Translate(@event.GameActionRelativePosition), penalty);
        }

        #endregion Penalties

        #region PenaltyShootouts

        /// <summary>
        /// Publishes the takers and goalkeeper of both teams for the shootout without validating
        /// them, timed at the start of the shootout period.
        /// </summary>
        internal void ChangePlayersForPenaltyShootout(TeamsValue<int[]> teamsTakers,
            TeamsValue<int> teamsGoalkeepers,
            DateTime actualTimeUtc)
        {
            var evt = new PlayersForPenaltyShootoutChangedEvent
            {
                GameActionId = GetNextGameActionId(),
                TeamOneTakers = teamsTakers.TeamOneValue,
                TeamOneGoalkeeperId = teamsGoalkeepers.TeamOneValue,
                TeamTwoTakers = teamsTakers.TeamTwoValue,
                TeamTwoGoalkeeperId = teamsGoalkeepers.TeamTwoValue,
                GameTime = EventTranslator.Translate(GetPenaltyShootoutGameTime(actualTimeUtc)),
                ActualTimeUtc = actualTimeUtc
            };

            PublishEvent(evt);
        }

        /// <summary>
        /// Turns the event's per-team fields back into TeamsValue pairs for the new action.
        /// </summary>
        private void HandleEvent(PlayersForPenaltyShootoutChangedEvent @event)
        {
            var teamsTakers = TeamsValue.Of(@event.TeamOneTakers, @event.TeamTwoTakers);
            var teamsGoalkeepers = TeamsValue.Of(@event.TeamOneGoalkeeperId, @event.TeamTwoGoalkeeperId);

            AddGameAction(new PenaltyShootoutPlayersChange(@event.GameActionId, teamsTakers, teamsGoalkeepers, @event.GetTime(gameSetup.Rules)));
        }

        private void HandleEvent(PlayersForPenaltyShootoutChangeDeletedEvent @event)
        {
            // Deleting a players change removes the action by id and changes nothing else.
            ActionLog.Remove(@event.GameActionId);
        }

        internal void EditPenaltyShootoutPlayersChange(int actionId, TeamsValue<int[]> teamsTakers, TeamsValue<int> teamsGoalkeepers, DateTime editTimeUtc)
        {
            var gameAction = GetGameAction<PenaltyShootoutPlayersChange>(actionId);

            // Goalkeepers are compared by value, and takers as sets, using Except in both
            // directions, so order and repeats are ignored. Old [7, 9] against new [9, 7] or [7,
            // 7, 9] counts as unchanged, and no event is published.
            if (gameAction.TeamsGoalkeepers.TeamOneValue == teamsGoalkeepers.TeamOneValue
                && gameAction.TeamsGoalkeepers.TeamTwoValue == teamsGoalkeepers.TeamTwoValue
                && !teamsTakers.TeamOneValue.Except(gameAction.TeamsTakers.TeamOneValue).Any()
                && !gameAction.TeamsTakers.TeamOneValue.Except(teamsTakers.TeamOneValue).Any()
                && !teamsTakers.TeamTwoValue.Except(gameAction.TeamsTakers.TeamTwoValue).Any()
                && !gameAction.TeamsTakers.TeamTwoValue.Except(teamsTakers.TeamTwoValue).Any())
            {
                return; //No change required
            }

            // The edit keeps the action's existing phase time. UtcEventTime reads the system
            // clock, while EditTimeUtc comes from the caller.
            var evt = new PenaltyShootoutPlayersChangeEditedEvent
            {
                FixtureId = Id,
                GameActionId = gameAction.Id,
                UtcEventTime = DateTime.UtcNow,
                EditTimeUtc = editTimeUtc,
                TeamOneTakers = teamsTakers.TeamOneValue,
                TeamOneGoalkeeperId = teamsGoalkeepers.TeamOneValue,
                TeamTwoTakers = teamsTakers.TeamTwoValue,
                TeamTwoGoalkeeperId = teamsGoalkeepers.TeamTwoValue,
                PhaseTime = gameAction.GameTime.Time
            };

            PublishEvent(evt);
        }

        private void HandleEvent(PenaltyShootoutPlayersChangeEditedEvent @event)
        {
            // Both the takers and the goalkeepers are replaced as whole pairs, even if only one
            // side changed.
            var gameAction = GetGameAction<PenaltyShootoutPlayersChange>(@event.GameActionId);

            gameAction.TeamsTakers = TeamsValue.Of(@event.TeamOneTakers, @event.TeamTwoTakers);
            gameAction.TeamsGoalkeepers = TeamsValue.Of(@event.TeamOneGoalkeeperId, @event.TeamTwoGoalkeeperId);
        }

        /// <summary>
        /// Adds one shootout kick for a team and player and returns its id.
        /// </summary>
        internal int AddPenaltyShootout(TeamId teamId, int playerId, DateTime actualTimeUtc)
        {
            // Both checks run before an id is reserved or an event is built, so a failed check
            // publishes nothing.
            ValidateTeamMustBeSpecified(teamId);
            ValidatePlayerIsActive(teamId, playerId);

            var gameTime = GetPenaltyShootoutGameTime(actualTimeUtc);
            var actionId = GetNextGameActionId();

            var evt = new PenaltyShootoutAddedEvent(
                Id, 
                DateTime.UtcNow, 
                actionId, 
                EventTranslator.Translate(gameTime),
                actualTimeUtc, 
                teamId, 
                playerId);

            PublishEvent(evt);
            return actionId;
        }

        private void HandleEvent(PenaltyShootoutAddedEvent @event)
        {
            // The new kick has only team, player and time; its result is set later by the assign
            // and edit commands.
            var penaltyShootout = new PenaltyShootout(@event.GameActionId, @event.GetTime(gameSetup.Rules), 
                gameSetup.GetTeam(@event.TeamId),
                @event.PlayerId);

            AddGameAction(penaltyShootout);
        }

        internal void AssignPenaltyShootoutOutcome(int penaltyShootoutId, PenaltyOutcome outcome)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(penaltyShootoutId);
            // Result is taken to be non-null for every shootout kick. Assigning the outcome it
            // already has does nothing.
            if (penaltyShootout.Result!.Outcome == outcome)
            {
                return;
            }

            var evt = new PenaltyShootoutOutcomeAssignedEvent(Id, DateTime.UtcNow, penaltyShootoutId, outcome);
            PublishEvent(evt);
        }

        private void HandleEvent(PenaltyShootoutOutcomeAssignedEvent @event)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(@event.GameActionId);

            penaltyShootout.Result!.SetOutcome(@event.Outcome);

            // The check is `!= true`, so a null TradingFeaturesEnabled counts as disabled. Without
            // trading features, a goal is confirmed as soon as it is assigned; with them,
            // ConfirmPenaltyShootoutGoal has to be called.
            if (@event.Outcome == PenaltyOutcome.Goal && gameSetup.TradingFeaturesEnabled != true)
            {
                penaltyShootout.Result.IsPenaltyGoalConfirmed = true;
            }
        }

        internal void AssignPenaltyShootoutOutcomeLocation(int penaltyShootoutId, ShotOutcomeZone outcomeZone, Location? locationWithinZone)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(penaltyShootoutId);
            // Nothing is published only when both the zone and the location within it already
            // match.
            if (penaltyShootout.Result!.Section == outcomeZone && penaltyShootout.Result?.LocationWithinSection == locationWithinZone)
            {
                return;
            }

            // The zone is validated against the current result before publishing, so an invalid
            // location produces no event.
            penaltyShootout.Result.ValidateOutcomeLocation(outcomeZone);

            var evt = new PenaltyShootoutOutcomeLocationAssignedEvent(Id, DateTime.UtcNow, penaltyShootoutId, outcomeZone, EventTranslator.Translate(locationWithinZone));
            PublishEvent(evt);
        }

        private void HandleEvent(PenaltyShootoutOutcomeLocationAssignedEvent @event)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(@event.GameActionId);

            penaltyShootout.Result!.SetOutcomeLocation(@event.Section, EventTranslator.Translate(@event.LocationWithinSection));
        }

        /// <summary>
        /// Unlike the other assign commands, there is no no-change check: each call publishes a
        /// retake event.
        /// </summary>
        internal void RetakePenaltyShootout(int penaltyShootoutId)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(penaltyShootoutId);

            var evt = new PenaltyShootoutRetakenEvent(Id, DateTime.UtcNow, penaltyShootoutId);
            PublishEvent(evt);
        }

        private void HandleEvent(PenaltyShootoutRetakenEvent @event)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(@event.GameActionId);
            // SetRetake on the result handles the effect of the retake, such as the retake count.
            penaltyShootout.Result!.SetRetake();
        }

        internal void AssignPenaltyShootoutSave(int penaltyShootoutId, bool wasSaved)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(penaltyShootoutId);
            // An unchanged save flag is ignored.
            if (penaltyShootout.Result!.WasSaved == wasSaved)
            {
                return;
            }

            var evt = new PenaltyShootoutSaveAssignedEvent(Id, DateTime.UtcNow, penaltyShootoutId, wasSaved);
            PublishEvent(evt);
        }

        private void HandleEvent(PenaltyShootoutSaveAssignedEvent @event)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(@event.GameActionId);

            penaltyShootout.Result!.WasSaved = @event.WasSaved;
        }

        internal void ConfirmPenaltyShootoutGoal(int penaltyShootoutId)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(penaltyShootoutId);
            // The result validates the confirmation before anything is published; confirming again
            // is not skipped here.
            penaltyShootout.Result!.ValidateGoalConfirmation();

            var evt = new PenaltyShootoutGoalConfirmedEvent(Id, DateTime.UtcNow, penaltyShootoutId);
            PublishEvent(evt);
        }

        private void HandleEvent(PenaltyShootoutGoalConfirmedEvent @event)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(@event.GameActionId);

            penaltyShootout.Result!.IsPenaltyGoalConfirmed = true;
        }

        internal void AssignPenaltyShootoutTaker(int penaltyShootoutId, int playerId)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(penaltyShootoutId);
            // Reassigning the same taker is a no-op, and the player check runs only for a real
            // change.
            if (penaltyShootout.PlayerId == playerId)
            {
                return;
            }

            // The new taker is checked against the kick's own team, not a team passed in.
            penaltyShootout.Team.ValidatePlayerIsActive(playerId);

            var evt = new PenaltyShootoutTakerAssignedEvent(Id, DateTime.UtcNow, penaltyShootoutId, playerId);
            PublishEvent(evt);
        }

        private void HandleEvent(PenaltyShootoutTakerAssignedEvent @event)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(@event.GameActionId);

            penaltyShootout.PlayerId = @event.PlayerId;
        }

        /// <summary>
        /// Replaces every field of a shootout kick in one event.
        /// </summary>
        internal void EditPenaltyShootout(int penaltyShootoutId, DateTime editTimeUtc, TeamId teamId, int? playerId, PenaltyOutcome? outcome, ShotOutcomeZone? outcomeZone,
            Location? locationWithinZone, bool? wasSaved, int retakesCount, string? description)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(penaltyShootoutId);
            // A null wasSaved defaults to whether the outcome is ShotOn. For example, outcome
            // ShotOn with wasSaved null becomes true, and outcome Goal becomes false.
            var wasSavedValue = wasSaved ?? outcome == PenaltyOutcome.ShotOn;

            // This check compares the raw wasSaved, not wasSavedValue. A null wasSaved therefore
            // never equals the stored flag, and the edit is always published. Team and player are
            // not validated here, unlike AddPenaltyShootout.
            if (penaltyShootout.Team.Id == teamId
                && penaltyShootout.PlayerId == playerId
                && penaltyShootout.Result?.Outcome == outcome && penaltyShootout.Result?.Section == outcomeZone
                && penaltyShootout.Result?.LocationWithinSection == locationWithinZone
                && penaltyShootout.Result?.WasSaved == wasSaved
                && penaltyShootout.Result?.TimesRetaken == retakesCount && penaltyShootout.Result?.Description == description)
            {
                return; //No change required
            }

            var evt = new PenaltyShootoutEditedEvent
            {
                GameActionId = penaltyShootoutId,
                EditTimeUtc = editTimeUtc,
                TeamId = teamId,
                PlayerId = playerId,
                Outcome = outcome,
                OutcomeZone = outcomeZone,
                LocationWithinSection = EventTranslator.Translate(locationWithinZone),
                WasSaved = wasSavedValue,
                RetakesCount = retakesCount,
                Description = description
            };

            PublishEvent(evt);
        }

        private void HandleEvent(PenaltyShootoutEditedEvent @event)
        {
            var penaltyShootout = ActionLog.GetGameAction<PenaltyShootout>(@event.GameActionId);

            // Team, player and the whole result are replaced from the event, so any field left
            // null in the edit clears the stored value.
            penaltyShootout.SetTeam(gameSetup.GetTeam(@event.TeamId));
            penaltyShootout.PlayerId = @event.PlayerId;
            penaltyShootout.Result!.ResetResult(@event.Outcome, @event.OutcomeZone, EventTranslator.Translate(@event.LocationWithinSection), @event.RetakesCount, @event.WasSaved,
                @event.Description);
        }

        /// <summary>
        /// Inserts a complete shootout kick at the caller's game time and relative position and
        /// returns its id. The team and player are not validated.
        /// </summary>
        internal int InsertPenaltyShootout(DateTime insertedTimeUtc, GameTime gameTime, TeamId teamId, int? playerId, PenaltyOutcome? outcome, ShotOutcomeZone? outcomeZone, Location? locationWithinZone,
            bool? wasSaved, int retakesCount, string? description, GameActionRelativePosition position)
        {
            // Uses the same save default as EditPenaltyShootout: ShotOn counts as saved when no
            // flag is given.
            var wasSavedValue = wasSaved ?? outcome == PenaltyOutcome.ShotOn;
            var actionId = GetNextGameActionId();

            var evt = new PenaltyShootoutInsertedEvent
            {
                GameActionId = actionId,
                InsertTimeUtc = insertedTimeUtc,
                TeamId = teamId,
                PlayerId = playerId,
                Outcome = outcome,
                OutcomeZone = outcomeZone,
                LocationWithinSection = EventTranslator.Translate(locationWithinZone),
                WasSaved = wasSavedValue,
                RetakesCount = retakesCount,
                Description = description,
                GameTime = EventTranslator.Translate(gameTime),
                GameActionRelativePosition = EventTranslator.Translate(position)
            };

            PublishEvent(evt);
            return actionId;
        }

        private void HandleEvent(PenaltyShootoutInsertedEvent @event)
        {
            // The kick is built and its result filled in before it is inserted, so it never
            // appears in the log without a result.
            var penaltyShootout = new PenaltyShootout(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId), @event.PlayerId);

            penaltyShootout.Result!.ResetResult(@event.Outcome, @event.OutcomeZone, EventTranslator.Translate(@event.LocationWithinSection), @event.RetakesCount, @event.WasSaved,
                @event.Description);

            InsertGameAction(EventTranslator.Translate(@event.GameActionRelativePosition), penaltyShootout);
        }

        /// <summary>
        /// Gives a time at the start of the penalty-shootout period from the rules. Every kick and
        /// players change added live therefore shares one phase time and differs only in actual UTC
        /// time.
        /// </summary>
        private GameTime GetPenaltyShootoutGameTime(DateTime actualTimeUtc)
        {
            var period = gameSetup.Rules.GetPeriod(Phase.PenaltyShootout);
            return new GameTime(period, period.StartTime, actualTimeUtc);
        }

        #endregion
    }
}
