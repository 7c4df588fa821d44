/*
 * Records penalty kicks and inserted throw-ins in the action log through events. Each command
 * method looks up the penalty, runs its checks, usually returns early when the new value equals
 * the stored one, and otherwise publishes an event. The matching private HandleEvent then writes
 * that event's data onto the in-memory Penalty, so penalty fields change only inside handlers.
 * EditPenalty reads penalty.GameTime right after publishing, so it expects the published event to
 * have been applied by then.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.ThrowIn;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using QuadeTra.LiveStats.Football.Domain.Actions.ThrowIns;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    internal partial class ActionLogAggregate : AggregateBase
    {


        /// <summary>
        /// The declared time comes from the event via the game rules. The taken time is built
        /// separately from the same phase, the taken in-phase time and the insert timestamp. The
        /// throw-in is inserted at a relative position rather than appended like a penalty.
        /// </summary>
        private void HandleEvent(ThrowInInsertedEvent @event)
        {
            var throwIn = new ThrowIn(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId))
            {
                ThrowInLocation =
                    EventTranslator.Translate(@event.ThrowInLocation),
                TakenDetails = new TakenDetails
                {
                    BallLandingLocation = EventTranslator.Translate(@event.TakenLocation),
                    TakenGameTime = GetGameTime(EventTranslator.Translate(@event.GameTime.Phase), @event.TakenPhaseTime, @event.InsertTimeUtc)
                },
            };
            InsertGameAction(EventTranslator.Translate(@event.GameActionRelativePosition), throwIn);
        }

        /// <summary>
        /// The id from GetNextGameActionId is stored in the event and also returned, so the caller
        /// can pass it to the Assign methods below.
        /// </summary>
        public int AddPenalty(TeamId teamId, GameTime gameTime)
        {
            ValidateTeamMustBeSpecified(teamId);

            var nextGameActionId = GetNextGameActionId();
            PublishEvent(new PenaltyAddedEvent
            {
                GameActionId = nextGameActionId,
                GameTime = gameTime.Translate(),
                ActualTimeUtc = gameTime.ActualTimeUtc,
                TeamId = teamId,
            });

            return nextGameActionId;
        }

        /// <summary>
        /// Same as AddPenalty, but the event also carries the id of the action that caused the
        /// penalty, which its handler links after adding the penalty.
        /// </summary>
        public int AddPenaltyFromAction(TeamId teamId, GameTime gameTime, int causedByActionId)
        {
            ValidateTeamMustBeSpecified(teamId);

            var nextGameActionId = GetNextGameActionId();
            PublishEvent(new PenaltyAddedFromActionEvent
            {
                GameActionId = nextGameActionId,
                GameTime = gameTime.Translate(),
                ActualTimeUtc = gameTime.ActualTimeUtc,
                TeamId = teamId,
                CausedByActionId = causedByActionId
            });

            return nextGameActionId;

        }

        private void HandleEvent(PenaltyAddedEvent @event)
        {
            AddGameAction(new Penalty(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId)));
        }

        /// <summary>
        /// The penalty is added to the log before the cause lookup, so the link is made between two
        /// actions already in the log. The causing action is fetched as ICause rather than as a
        /// concrete action type.
        /// </summary>
        private void HandleEvent(PenaltyAddedFromActionEvent @event)
        {
            var penalty = new Penalty(@event.GameActionId, @event.GetTime(gameSetup.Rules), gameSetup.GetTeam(@event.TeamId));

            AddGameAction(penalty);

            var causedByActionLink = GetGameAction<ICause>(@event.CausedByActionId);

            AddCauseLink(penalty, causedByActionLink);
        }

        /// <summary>
        /// The VAR check runs before the equality test, so a locked penalty rejects even a repeat
        /// of its current location. An event is published only when the location differs.
        /// </summary>
        public void AssignPenaltyPitchLocation(int penaltyId, Location pitchLocation)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(penaltyId);

            penalty.ValidateVarAllowsChanges();
            if(penalty.PitchLocation != pitchLocation)
                PublishEvent(new PenaltyPitchLocationAssignedEvent(Id, DateTime.UtcNow, penaltyId, pitchLocation.Translate()));
        }

        private void HandleEvent(PenaltyPitchLocationAssignedEvent @event)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(@event.GameActionId);

            penalty.PitchLocation = @event.PitchLocation.Translate();
        }

        public void AssignPenaltyReason(int penaltyId, PenaltyReason? reason)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(penaltyId);

            penalty.ValidateVarAllowsChanges();

            // A penalty that has already produced a follow-on action has that action deleted when
            // its reason changes.
            if (penalty.IsEffected && penalty.Reason != reason)
                DeleteGameAction(penalty.CausedAction.Id, DateTime.UtcNow);

            // Reached after any deletion above. An unchanged reason ends here and publishes
            // nothing.
            if (penalty.Reason == reason)
                return;

            // Moving to any reason other than Foul, or to null, clears the fouled player. The
            // clearing event is published before the new reason.
            if ((reason == null || reason != PenaltyReason.Foul) && penalty.FoulAgainstPlayerId != null)
                PublishEvent(new PenaltyFoulAgainstPlayerAssignedEvent { GameActionId = penaltyId, PlayerId = null });

            // The foul committer is cleared only when the reason is removed entirely. For example,
            // Foul to null clears both players, while Foul to another non-null reason clears only
            // the fouled player.
            if ((reason == null) && penalty.FoulCommittedByPlayerId != null)
                PublishEvent(new PenaltyFoulCommitterAssignedEvent { GameActionId = penaltyId, PlayerId = null });

            PublishEvent(new PenaltyReasonAssignedEvent(Id, DateTime.UtcNow, penaltyId, reason));
        }

        private void HandleEvent(PenaltyReasonAssignedEvent @event)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(@event.GameActionId);

            penalty.Reason = @event.Reason;
        }

        /// <summary>
        /// Existing ids are nullable and compared to a plain int, so a penalty with no committer
        /// yet always publishes.
        /// </summary>
        internal void AssignPenaltyFoulCommitter(int penaltyId, int playerId)
        {
            var existingPlayerId = ActionLog.GetGameAction<Penalty>(penaltyId).FoulCommittedByPlayerId;
            if (existingPlayerId == playerId)
                return;

            PublishEvent(new PenaltyFoulCommitterAssignedEvent(Id, DateTime.UtcNow, penaltyId, playerId));
        }

        private void HandleEvent(PenaltyFoulCommitterAssignedEvent @event)
        {
            ActionLog.GetGameAction<Penalty>(@event.GameActionId).FoulCommittedByPlayerId = @event.PlayerId;
        }

        /// <summary>
        /// Same pattern as the committer: an event is published only when the stored fouled player
        /// differs from the new one.
        /// </summary>
        internal void AssignPenaltyFoulAgainstPlayer(int penaltyId, int foulAgainstPlayerId)
        {
            var existingPlayerId = ActionLog.GetGameAction<Penalty>(penaltyId).FoulAgainstPlayerId;
            if (existingPlayerId == foulAgainstPlayerId)
                return;

            PublishEvent(new PenaltyFoulAgainstPlayerAssignedEvent { GameActionId = penaltyId, PlayerId = foulAgainstPlayerId });
        }

        private void HandleEvent(PenaltyFoulAgainstPlayerAssignedEvent @event)
        {
            ActionLog.GetGameAction<Penalty>(@event.GameActionId).FoulAgainstPlayerId = @event.PlayerId;
        }

        /// <summary>
        /// Same pattern for the taker, with no VAR check before publishing.
        /// </summary>
        internal void AssignPenaltyTaker(int penaltyId, int playerId)
        {
            var existingPlayerId = ActionLog.GetGameAction<Penalty>(penaltyId).PenaltyTakenByPlayerId;
            if (existingPlayerId == playerId)
                return;

            PublishEvent(new PenaltyTakerAssignedEvent(Id, DateTime.UtcNow, penaltyId, playerId));
        }

        private void HandleEvent(PenaltyTakerAssignedEvent @event)
        {
            ActionLog.GetGameAction<Penalty>(@event.GameActionId).PenaltyTakenByPlayerId = @event.PlayerId;
        }

        internal void AssignPenaltyOutcome(int penaltyId, PenaltyOutcome outcome, TimeSpan gameTime, DateTime timeStampUtc)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(penaltyId);

            // The early return comes before the VAR check, so re-sending the current outcome is
            // accepted even on a locked penalty.
            if (penalty.Result.Outcome == outcome)
                return;

            penalty.ValidateVarAllowsChanges();

            // The taken time keeps the penalty's declared period and takes the supplied in-period
            // time and timestamp.
            var takenGameTime = new GameTime(penalty.GameTime.Period, gameTime, timeStampUtc);

            PublishEvent(new PenaltyOutcomeAssignedEvent
            {
                GameActionId = penaltyId,
                Outcome = outcome,
                TakenGameTime = takenGameTime.Translate(),
                ActualTimeUtc = takenGameTime.ActualTimeUtc
            });
        }

        private void HandleEvent(PenaltyOutcomeAssignedEvent @event)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(@event.GameActionId);

            var outcome = @event.Outcome;
            // The period is rebuilt from the event's translated phase through the game rules, not
            // copied from the penalty, so replay depends only on the event and the rules.
            var takenGameTime = new GameTime(gameSetup.Rules.GetPeriod(EventTranslator.Translate(@event.TakenGameTime.Phase)), @event.TakenGameTime.Time, @event.ActualTimeUtc);
            penalty.SetPenaltyOutcome(outcome, takenGameTime);
        }

        internal void AssignPenaltyOutcomeLocation(int penaltyId, ShotOutcomeZone section, Location locationWithinSection)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(penaltyId);
            // A change to either the section or the location within it counts as a change. The
            // checks run only in that case.
            if (penalty.Result.Section != section || penalty.Result.LocationWithinSection != locationWithinSection)
            {
                penalty.ValidateVarAllowsChanges();
                // The section is checked against the penalty's current result before publishing.
                penalty.Result.ValidateOutcomeLocation(section);

                PublishEvent(new PenaltyOutcomeLocationAssignedEvent(Id, DateTime.UtcNow, penaltyId, section, locationWithinSection.Translate()));
            }
        }

        private void HandleEvent(PenaltyOutcomeLocationAssignedEvent @event)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(@event.GameActionId);

            penalty.Result.SetOutcomeLocation(@event.Section, @event.LocationWithinSection.Translate());
        }

        internal void AssignPenaltySave(int penaltyId, bool wasSaved)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(penaltyId);
            // Only a changed flag is checked by ValidateSave and published.
            if (penalty.Result.WasSaved != wasSaved)
            {
                penalty.Result.ValidateSave(wasSaved);

                PublishEvent(new PenaltySaveAssignedEvent { GameActionId = penaltyId, WasSaved = wasSaved });
            }
        }

        private void HandleEvent(PenaltySaveAssignedEvent @event)
        {
            ActionLog.GetGameAction<Penalty>(@event.GameActionId).Result.WasSaved = @event.WasSaved;
        }

        public void RetakePenalty(int penaltyId)
        {
            // The returned penalty is not used. The lookup runs before publishing, so any failure
            // it raises for this id stops the retake event from being published.
            ActionLog.GetGameAction<Penalty>(penaltyId);
            PublishEvent(new PenaltyRetakenEvent
            {
                GameActionId = penaltyId
            });
        }

        private void HandleEvent(PenaltyRetakenEvent @event)
        {
            ActionLog.GetGameAction<Penalty>(@event.GameActionId).SetPenaltyRetake();
        }

        /// <summary>
        /// Goal confirmation is rejected when VAR blocks changes or when the result does not pass
        /// ValidateGoalConfirmation.
        /// </summary>
        internal void ConfirmPenaltyGoal(int penaltyId, DateTime confirmTimeUtc)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(penaltyId);

            penalty.ValidateVarAllowsChanges();
            penalty.Result.ValidateGoalConfirmation();

            // The action itself is confirmed first, and only if it is not confirmed yet. Then the
            // goal-specific confirmation event follows.
            if (!penalty.IsConfirmed)
                ConfirmGameAction(penalty.Id, confirmTimeUtc);

            PublishEvent(new PenaltyGoalConfirmedEvent
            {
                GameActionId = penaltyId,
                ConfirmedAtUtc = confirmTimeUtc,
            });
        }

        private void HandleEvent(PenaltyGoalConfirmedEvent @event)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(@event.GameActionId);
            // The flag is only ever set to true here. No handler shown clears it.
            penalty.Result.IsPenaltyGoalConfirmed = true;
        }

        /// <summary>
        /// Replaces every editable penalty field in one event, instead of the per-field Assign
        /// methods.
        /// </summary>
        internal void EditPenalty(int penaltyId, TimeSpan declaredGameTime, TimeSpan takenGameTime, DateTime editedAtUtc, TeamId penaltyForTeamId, Location pitchLocation,
            PenaltyReason? reason, int? fouledPlayerId, int? foulAgainstPlayerId, int? takerPlayerId, PenaltyOutcome? outcome, ShotOutcomeZone? section, Location locationWithinSection, int retakesCount, bool wasSaved, string description, int? causedByActionId)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(penaltyId);

            // Captured before publishing because the handler replaces penalty.GameTime with a new
            // object. This reference therefore keeps the old time for the comparison at the end.
            var previousGameTime = penalty.GameTime;

            // The edit is skipped only when every field matches. If TakenGameTime or Result is
            // null, the null-conditional comparison yields false for non-null values, so the edit
            // goes ahead. For example, a penalty with no taken time always publishes.
            if (penalty.GameTime.Time == declaredGameTime
                && penalty.TakenGameTime?.Time == takenGameTime
                && penalty.Team.Id == penaltyForTeamId
                && penalty.PitchLocation == pitchLocation
                && penalty.Reason == reason
                && penalty.FoulCommittedByPlayerId == fouledPlayerId
                && penalty.FoulAgainstPlayerId == foulAgainstPlayerId
                && penalty.PenaltyTakenByPlayerId == takerPlayerId
                && penalty.Result?.Outcome == outcome
                && penalty.Result?.Section == section
                && penalty.Result?.LocationWithinSection == locationWithinSection
                && penalty.Result?.TimesRetaken == retakesCount
                && penalty.Result?.WasSaved == wasSaved
                && penalty.Result?.Description == description
                && penalty.CausedAction?.Id == causedByActionId
                )
                return;



            PublishEvent(new PenaltyEditedEvent
            {
                GameActionId = penaltyId,
                EditTimeUtc = editedAtUtc,
                PhaseTime = declaredGameTime,
                TakenPhaseTime = takenGameTime,
                TeamId = penaltyForTeamId,
                PitchLocation = pitchLocation.Translate(),
                Reason = reason,
                FouledPlayerId = fouledPlayerId,
                FoulAgainstPlayerId = foulAgainstPlayerId,
                TakingPlayerId = takerPlayerId,
                Outcome = outcome,
                Section = section,
                LocationWithinSection = locationWithinSection.Translate(),
                RetakesCount = retakesCount,
                WasSaved = wasSaved,
                Description = description,
                CausedByActionId = causedByActionId
            });

            // Compares the old declared time with the newly applied one, so the log can reposition
            // actions when the edited time changes their place.
            MoveGameActionsIfRequired(previousGameTime, penalty.GameTime, penalty);
        }

        private void HandleEvent(PenaltyEditedEvent @event)
        {
            var penalty = ActionLog.GetGameAction<Penalty>(@event.GameActionId);

            // Only the in-period time is replaced. The period and the original actual timestamp
            // are kept, and editTimeUtc is not used as the action time.
            penalty.GameTime = new GameTime(penalty.GameTime.Period, @event.PhaseTime, penalty.GameTime.ActualTimeUtc);
            // The taken time is set from the same period and the declared actual timestamp, not
            // from a separate taken timestamp.
            penalty.TakenGameTime = new GameTime(penalty.GameTime.Period, @event.TakenPhaseTime, penalty.GameTime.ActualTimeUtc);

            penalty.SetTeam(gameSetup.GetTeam(@event.TeamId));
            penalty.PitchLocation = @event.PitchLocation.Translate();

            penalty.Reason = @event.Reason;
            penalty.FoulCommittedByPlayerId = @event.FouledPlayerId;
            penalty.FoulAgainstPlayerId = @event.FoulAgainstPlayerId;
            penalty.PenaltyTakenByPlayerId = @event.TakingPlayerId;

            // The whole result is reset from the event's values, including the retake count,
            // instead of being changed field by field.
            penalty.Result.ResetResult(@event.Outcome, @event.Section,
                @event.LocationWithinSection.Translate(), @event.RetakesCount, @event.WasSaved,
                @event.Description);

            // Any applied edit leaves the penalty marked as confirmed.
            penalty.IsConfirmed = true;

            // The cause id is nullable, so the edit can set, change or drop the penalty's cause
            // link.
            UpdateCauseLink(penalty, @event.CausedByActionId);
        }
    }
}
