/*
 * Answers read-only queries about a fixture's drives, plays and game actions by handing each call
 * to that fixture's ActionLogValue, which GetOrCreateAggregatedValue supplies. The same partial
 * class holds the private helpers that raise change events and recompute the state at the end of a
 * play. Every raise helper checks whether the affected play is the one in the play sandbox. If it
 * is, the helper sends a full sandbox snapshot through PlaySandboxUpdated instead of the regular
 * play or action event. Play-end work runs in this order: reset the play's fields, derive its end
 * state from its actions through the play-end, touchback and possession services, then re-run the
 * flagger. Updated actions are collected in a ChangesTracker and published together through
 * RaiseChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService, IPlayService, IDriveService, IActionLogChangesNotifier
    {
        /// <summary>
        /// Like every query here, this first fetches or creates the fixture's aggregated value and
        /// then passes the call straight to it.
        /// </summary>
        public IEnumerable<Drive> GetDrives(string fixtureId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.GetDrives();
        }

        public GameAction[] GetDriveActionLog(string fixtureId, Guid driveId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.GetDriveActions(driveId);
        }

        public IEnumerable<Play> GetPlays(string fixtureId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.GetPlays();
        }

        public IEnumerable<Play> GetDrivePlays(string fixtureId, Guid driveId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.GetDrivePlays(driveId);
        }

        public GameAction GetGameAction(string fixtureId, Guid id)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.GetGameAction(id);
        }

        public GameAction[] GetGameActions(string fixtureId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.GetGameActions();
        }

        public PlayGameAction[] GetPlayActionLog(string fixtureId, Guid playId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.GetPlayActions(playId);
        }

        /// <summary>
        /// Returns true only when a play with that id was found; otherwise play is left null.
        /// </summary>
        public bool TryGetPlay(string fixtureId, Guid playId, out Play play)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            play = value.GetPlayOrDefault(playId);
            return play != null;
        }

        /// <summary>
        /// Unlike its siblings, this leaves the try pattern to the value itself and returns its
        /// result unchanged.
        /// </summary>
        public bool TryGetPreviousPlay(string fixtureId, Guid playId, out Play previousPlay)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.TryGetPreviousPlay(playId, out previousPlay);
        }

        public bool TryGetNextPlay(string fixtureId, Guid playId, out Play nextPlay)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            nextPlay = value.GetNextPlay(playId);
            return nextPlay != null;
        }

        public bool TryGetLastPlay(string fixtureId, out Play lastPlay)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            lastPlay = value.GetLastPlayOrDefault();
            return lastPlay != null;
        }

        public bool TryGetDrive(string fixtureId, Guid driveId, out Drive drive)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            drive = value.GetDriveOrDefault(driveId);
            return drive != null;
        }

        public bool TryGetLastDrive(string fixtureId, out Drive drive)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            drive = value.GetLastDriveOrDefault();
            return drive != null;
        }

        public bool TryGetPreviousDrive(string fixtureId, Guid driveId, out Drive drive)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            drive = value.GetPreviousDrive(driveId);
            return drive != null;
        }

        /// <summary>
        /// The value fills drive through an out parameter, and success is judged only by drive
        /// being non-null.
        /// </summary>
        public bool TryGetNextDrive(string fixtureId, Guid driveId, out Drive drive)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            value.GetNextDriveOrDefault(driveId, out drive);
            return drive != null;
        }

        public bool TryGetGameAction<T>(string fixtureId, Guid id, out T action)
            where T: GameAction
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            action = value.GetGameActionOrDefault<T>(id);
            return action != null;
        }

        public bool TryGetNextPlayAction<T>(string fixtureId, Guid playId, Guid actionId, out T action) where T : PlayGameAction
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            action = value.GetNextActionOfPlayOrDefault<T>(playId, actionId);
            return action != null;
        }

        public bool TryGetPreviousGameAction<T>(string fixtureId, Guid actionId, out T action)
            where T: GameAction
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            action = value.GetPreviousGameActionOrDefault<T>(actionId);
            return action != null;
        }

        /// <summary>
        /// Gathers the player ids for the given team from every game action in the fixture.
        /// Distinct removes repeats, so a player who appears in several actions is listed once. A
        /// fixture with no actions yields an empty array.
        /// </summary>
        public long[] GetParticipatedPlayers(string fixtureId, TeamId teamId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            var gameActions = value.GetGameActions();
            return gameActions.SelectMany(x => x.GetPlayerIds(teamId)).Distinct().ToArray();
        }

        public bool HasFlaggedActions(string fixtureId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.HasFlaggedActions();
        }

        public uint? GetSuggestedDriveEndTime([NotNull] string fixtureId, [NotNull] Play play)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.GetSuggestedDriveEndTime(play);
        }

        /// <summary>
        /// Factory that the base class uses when a fixture has no aggregated value yet.
        /// </summary>
        protected override ActionLogValue CreateAggregatedValue(string fixtureId)
        {
            return new ActionLogValue(fixtureId);
        }

        protected override void AfterRebootstrap(string fixtureId, ActionLogValue aggregatedValue)
        {
            // nothing to do
        }

        /// <summary>
        /// A play action that belongs to the sandbox play is not reported on its own. Listeners
        /// instead get the sandbox's whole state: operation type, replaced play id, new play and
        /// all of its actions. Any other action raises ActionUpdated carrying just that action.
        /// </summary>
        private void NotifyGameActionUpdated(ActionLogValue value, Guid correlationId, DateTime updateTimeUtc, GameAction gameAction)
        {
            if (gameAction is PlayGameAction playGameAction && value.IsSandboxPlay(playGameAction.PlayId))
            {
                PlaySandboxUpdated?.Invoke(this, new PlaySandboxChangedEventArgs(value.FixtureId, correlationId, updateTimeUtc, value.PlaySandbox.OperationType,
                    value.PlaySandbox.ReplacedPlayId, value.PlaySandbox.NewPlay, value.PlaySandbox.GetActions()));
            }
            else
            {
                ActionUpdated?.Invoke(this, new ActionLogChangedEventArgs(value.FixtureId, correlationId, updateTimeUtc, gameAction));
            }
        }

        /// <summary>
        /// An empty array raises nothing. Only the first action decides the route. If it belongs to
        /// the sandbox play, the whole batch is reported as a sandbox snapshot; otherwise the full
        /// array goes out in a single ActionsUpdated.
        /// </summary>
        private void RaiseGameActionsUpdated(ActionLogValue value, Guid correlationId, DateTime updateTimeUtc, GameAction[] gameActions)
        {
            if (!gameActions.Any())
            {
                return;
            }

            if (gameActions[0] is PlayGameAction playGameAction && value.IsSandboxPlay(playGameAction.PlayId))
            {
                PlaySandboxUpdated?.Invoke(this, new PlaySandboxChangedEventArgs(value.FixtureId, correlationId, updateTimeUtc, value.PlaySandbox.OperationType,
                value.PlaySandbox.ReplacedPlayId, value.PlaySandbox.NewPlay, value.PlaySandbox.GetActions()));
            }
            else
            {
                ActionsUpdated?.Invoke(this, new GameActionsUpdatedEventArgs(value.FixtureId, correlationId, updateTimeUtc, gameActions));
            }
        }

        /// <summary>
        /// The event's AggregateId is looked up as a game action id in the event's fixture. If no
        /// such action exists, the event is ignored. Otherwise the action is re-flagged against the
        /// current value, and an update is raised only for the actions the flagger reports as
        /// changed.
        /// </summary>
        private void HandleEvent(AmericanFootballEvent @event)
        {
            TryGetGameAction(@event.FixtureId, @event.AggregateId, out GameAction gameAction);

            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            if (gameAction != null)
            {
                var updatedActions = _gameActionAndPlayFlagger.UpdateGameActionFlags(gameAction, CreateFlaggerMetadata(value));
                if (updatedActions.Any())
                {
                    RaiseGameActionsUpdated(value, @event.Metadata.CorrelationId, @event.UtcEventTime, updatedActions.ToArray());
                }
            }
        }

        private void RaisePlayAdded(ActionLogValue value, Guid correlationId, DateTime timeActualUtc, Play play)
        {
            // The previous play's id lets listeners place the new play in order; it is null when
            // the play has no predecessor.
            var previousPlay = value.GetPreviousPlay(play.Id);
            PlayAddedAfter?.Invoke(this, new PlayAddedEventArgs(value.FixtureId, correlationId, timeActualUtc, play, previousPlay?.Id));
        }

        private void RaisePlaySandboxUpdated(
            string fixtureId, Guid correlationId, DateTime timeActualUtc, Guid? replacedPlayId, Play play, PlayGameAction[] playActions, PlaySandboxOperationType operationType)
        {
            PlaySandboxUpdated?.Invoke(this, new PlaySandboxChangedEventArgs(fixtureId, correlationId, timeActualUtc, operationType, replacedPlayId, play, playActions));
        }

        private void RaisePlayUpdated(ActionLogValue value, Guid correlationId, DateTime timeActualUtc, Play play)
        {
            // Uses the same sandbox routing as the action helpers: a sandbox play goes out as a
            // full sandbox snapshot rather than PlayUpdated.
            if (value.IsSandboxPlay(play.Id))
            {
                PlaySandboxUpdated?.Invoke(this, new PlaySandboxChangedEventArgs(value.FixtureId, correlationId, timeActualUtc, value.PlaySandbox.OperationType,
                    value.PlaySandbox.ReplacedPlayId, value.PlaySandbox.NewPlay, value.PlaySandbox.GetActions()));
            }
            else
            {
                PlayUpdated?.Invoke(this, new PlayChangedEventArgs(value.FixtureId, correlationId, timeActualUtc, play));
            }
        }

        private void RaisePlayDeleted(string fixtureId, Guid correlationId, DateTime timeActualUtc, Play play, bool isReplaced)
        {
            PlayDeleted?.Invoke(this, new PlayDeletedEventArgs(fixtureId, correlationId, timeActualUtc, play, isReplaced));
        }

        private void RaiseDriveUpdated(string fixtureId, Guid correlationId, Drive drive)
        {
            DriveUpdated?.Invoke(this, new DriveChangedEventArgs(fixtureId, correlationId, drive));
        }

        /// <summary>
        /// Marks the play's starting kickoff or snap action as taken or not. Any other action type
        /// is left as it was, but a notification is still raised for it. The play's status then
        /// follows. If the play id is not found, only the action update is raised.
        /// </summary>
        private void HandlePlayStartedOrCancelled(string fixtureId, Guid playId, Guid startedByGameActionId, Guid correlationId, DateTime dateTimeUtc, bool wasStarted)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);

            var kickoffOrSnapAction = value.GetGameAction<GameAction>(startedByGameActionId);
            switch (kickoffOrSnapAction)
            {
                case KickoffAction kickoffAction:
                    kickoffAction.WasTaken = wasStarted;
                    break;
                case SnapAction snapAction:
                    snapAction.WasSnapped = wasStarted;
                    break;
            }

            NotifyGameActionUpdated(value, correlationId, dateTimeUtc, kickoffOrSnapAction);

            var firstPlayOfDrive = value.GetPlay(playId);
            if (firstPlayOfDrive == null)
            {
                return;
            }

            // For example, wasStarted true gives Started, while a cancellation (false) puts the
            // play back to Initialized.
            firstPlayOfDrive.Status = wasStarted ? PlayStatus.Started : PlayStatus.Initialized;
            RaisePlayUpdated(value, correlationId, dateTimeUtc, firstPlayOfDrive);
        }

        /// <summary>
        /// Order matters here. The sandbox play is moved into the log first. Its new play and drive
        /// id are then read before FinishOperation is called. After that, drive-first marking, the
        /// play-added event, new-action tracking and play-end recomputation run against the log.
        /// </summary>
        private void HandleSandboxOperationFinished(string fixtureId, DateTime utcEventTime, Guid correlationId)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);

            value.MoveSandboxPlay();
            var newPlay = value.PlaySandbox.NewPlay;
            var driveId = value.PlaySandbox.DriveId.Value;

            var changesTracker = new ChangesTracker(value.FixtureId, correlationId, utcEventTime);

            value.PlaySandbox.FinishOperation();
            // Null play, null actions, null replaced id and operation type None tell sandbox
            // listeners that the sandbox has been emptied.
            RaisePlaySandboxUpdated(fixtureId, correlationId, utcEventTime, null, null, null, PlaySandboxOperationType.None);

            var drive = value.GetDrive(driveId);
            var drivePlays = value.GetDrivePlays(driveId);
            // Only when the moved play now heads its drive is it marked as first. Every other play
            // of the drive is then unmarked, and an update is raised for each.
            if (drivePlays.First().Id == newPlay.Id)
            {
                MarkFirstPlay(drive, newPlay);
            }

            UnmarkNonFirstPlaysAndRaiseUpdate(drivePlays.Skip(1).ToArray(), value, correlationId, utcEventTime);

            RaisePlayAdded(value, correlationId, utcEventTime, newPlay);

            // The new play's actions are recorded as new, so RaiseChanges reports them together
            // with the updates gathered by the play-end and flag steps.
            var newPlayGameActions = value.GetPlayActions(newPlay.Id);
            changesTracker.AddNewActions(newPlayGameActions);

            UpdatePlayEndAndFlags(value, newPlay.Id, changesTracker);

            RaiseChanges(value, changesTracker);
        }

        /// <summary>
        /// Inserts the play after previousPlayId and then re-evaluates which play heads the drive.
        /// Events go out in this order: unmarked plays, play added, drive updated, then the play's
        /// flag updates.
        /// </summary>
        private void AddPlayAndUpdateDrive(ActionLogValue value, Play play, Guid? previousPlayId, DateTime timeActualUtc, Guid correlationId)
        {
            var drive = value.GetDrive(play.DriveId);
            value.AddPlayAfter(previousPlayId, play);
            var drivePlays = value.GetDrivePlays(drive.Id).ToArray();

            // This is a reference comparison, so the play counts as first only when the very same
            // object sits at the head of the drive's plays.
            if (drivePlays.First() == play)
            {
                MarkFirstPlay(drive, play);
            }

            UnmarkNonFirstPlaysAndRaiseUpdate(drivePlays.Skip(1).ToArray(), value, correlationId, timeActualUtc);
            RaisePlayAdded(value, correlationId, timeActualUtc, play);
            RaiseDriveUpdated(value.FixtureId, correlationId, drive);
            UpdatePlayFlagsAndNotify(value, play.Id, timeActualUtc, correlationId);
        }

        /// <summary>
        /// True only for a FieldGoalAction whose result is Blocked or Missed; any other result, or
        /// any other action type, gives false.
        /// </summary>
        private static bool IsActionAfterFailedFieldGoal(GameAction previousAction)
        {
            return previousAction is FieldGoalAction fieldGoalAction &&
                fieldGoalAction.Result.In(FieldGoalResult.Blocked, FieldGoalResult.Missed);
        }

        /// <summary>
        /// If the action is missing or does not implement IActionWithOutcome, nothing changes.
        /// Otherwise its Outcome becomes the given action type, and the action is recorded as
        /// updated.
        /// </summary>
        private void UpdateActionOutcome(ActionLogValue value, Guid actionId, ActionType actionType, ChangesTracker changesTracker)
        {
            if (!(value.GetGameActionOrDefault<GameAction>(actionId) is IActionWithOutcome parentAction))
            {
                return;
            }

            parentAction.Outcome = actionType;
            changesTracker.AddUpdatedActions(new GameAction[] { (GameAction)parentAction });
        }

        /// <summary>
        /// A play's scoring actions are nullified when any accepted penalty is enforced from a spot
        /// other than the succeeding spot, or, with none accepted, when any penalty is offsetting. A null
        /// penalties action leaves every scoring action un-nullified.
        /// </summary>
        private void NullifyScoringActionsAfterPenalty(PenaltiesAction penaltiesAction, PlayGameAction[] playActions, ChangesTracker changesTracker)
        {
            var nullifies = false;
            if (penaltiesAction != null)
            {
                if (penaltiesAction.Penalties.Any(x => x.Decision == PenaltyDecision.Accepted))
                {
                    // For example, an accepted penalty enforced from the previous spot nullifies,
                    // while one enforced from the succeeding spot does not. An accepted penalty
                    // takes precedence, so offsetting is checked only when none is accepted.
                    nullifies = penaltiesAction.EnforcementSpot != PenaltyEnforcementSpot.SucceedingSpot;
                }
                else if (penaltiesAction.Penalties.Any(x => x.Decision == PenaltyDecision.Offsetting))
                {
                    nullifies = true;
                }
            }

            // Every scoring action is rewritten, including back to false, so removing a penalty
            // restores scores it had nullified. All of them are reported as updated, even those
            // whose flag did not change.
            var scoringActionsToUpdate = playActions.Where(x => x is IScoringAction).ToArray();

            scoringActionsToUpdate.ForEach((PlayGameAction x) =>
            {
                ((IScoringAction)x).NullifiedByPenalty = nullifies;
            });

            changesTracker.AddUpdatedActions(scoringActionsToUpdate);
        }

        private void UpdatePlayEndAndFlags(ActionLogValue value, Guid playId, ChangesTracker changesTracker)
        {
            // The play end is refreshed before flagging, so the flagger sees the play's updated
            // fields.
            TryUpdatePlayEnd(value, playId, changesTracker);

            var updatedFlaggedActions = _gameActionAndPlayFlagger.UpdatePlayFlags(playId, CreateFlaggerMetadata(value));
            changesTracker.AddUpdatedActions(updatedFlaggedActions.ToArray());
        }

        private void TryUpdatePlayEnd(ActionLogValue value, Guid playId, ChangesTracker changesTracker)
        {
            var play = value.GetPlay(playId);
            var playActions = value.GetPlayActions(playId);

            var hasPreviousPlay = value.TryGetPreviousPlay(playId, out Play previousPlay);

            // These resets make a play with no actions end with no next-play definition, status
            // Initialized, and not last in its drive. Its possession fields keep their earlier
            // values.
            play.NextPlayDefinition = null;
            play.Status = PlayStatus.Initialized;
            play.IsLastInDrive = false;

            if (playActions.Any())
            {
                var previousPlayPlayActions = hasPreviousPlay ? value.GetPlayActions(previousPlay.Id) : null;
                // Penalties from the previous play that carry a TransferredTo value are fed into
                // this play's next-play definition; this is null when there is no previous play.
                var transferredPenaltiesActions = GetTransferredPenaltiesFromPreviousPlay(previousPlayPlayActions);

                var leagueRuleset = _leagueRulesetService.GetLeagueRuleset(value.FixtureId);
                play.LastTryingToScoreTeam = TouchbackService.GetLastTryingToScoreTeam(play.TeamId, playActions);
                play.NextPlayDefinition = _playEndService.GetNextPlayDefinition(play, playActions, leagueRuleset, transferredPenaltiesActions);
                // Status is derived from the definition computed on the line above, so these two
                // assignments must stay in this order.
                play.Status = _playEndService.GetPlayStatus(playActions, play.NextPlayDefinition);
                play.IsLastInDrive = _playEndService.IsLastPlayInDrive(playActions, play, leagueRuleset.Overtime.ShootoutPeriod);
                play.PossessionLoss = PossessionLossService.IsPossessionLoss(play.TeamId, playActions);
                play.PossessionAfterRecover = PossessionLossService.GetLastPossessionAfterRecover(playActions);
            }

            // Raised whether or not the play has actions, so listeners also see the reset state.
            // It goes through the sandbox routing.
            RaisePlayUpdated(value, changesTracker.CorrelationId, changesTracker.TimeActualUtc, play);
        }

        /// <summary>
        /// Uses the last PenaltiesAction when there are several. A null input or no PenaltiesAction
        /// returns null, while penalties with none transferred return an empty array.
        /// </summary>
        private Penalty[] GetTransferredPenaltiesFromPreviousPlay(PlayGameAction[] playGameActions)
        {
            var previousPlayPenaltiesAction = playGameActions?.OfType<PenaltiesAction>().LastOrDefault();

            if (previousPlayPenaltiesAction == null)
            {
                return null;
            }

            return previousPlayPenaltiesAction.Penalties.Where(x => x.TransferredTo.HasValue).ToArray();
        }
    }
}
