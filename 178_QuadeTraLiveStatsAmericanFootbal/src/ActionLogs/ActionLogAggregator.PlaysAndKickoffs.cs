/*
 * Applies play, sandbox, coin toss, kickoff and fair catch events to a fixture's action log and
 * announces the resulting changes. Most handlers fetch or create the fixture's ActionLogValue and
 * change a play or action on it. Many then record the changed actions in a ChangesTracker,
 * optionally recompute play end and flags, and pass the tracker to RaiseChanges, which fires the
 * added, updated and deleted notifications. Plays that belong to an open replacement or insertion
 * sandbox are kept apart from the main log and reported through sandbox notifications. Kickoff
 * handlers set a play's starting action, which the play start and cancel handlers read later.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.CoinToss;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.FairCatch;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using YardLine = QuadeTra.LiveStats.AmericanFootball.Domain.Shared.YardLine;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService,
        IPlayService, IDriveService, IActionLogChangesNotifier
    {
        /// <summary>
        /// Recomputes the penalty's dead ball enforcement spot from the play's actions under the
        /// fixture's league ruleset. A null penalties action returns false and changes nothing.
        /// </summary>
        private bool TryUpdatePenaltyDeadBallSpot(ActionLogValue value, Play play, PenaltiesAction penaltiesAction)
        {
            if (penaltiesAction == null)
            {
                return false;
            }

            var actions = value.GetPlayActions(play.Id);
            var leagueRuleset = _leagueRulesetService.GetLeagueRuleset(value.FixtureId);
            var oldDeadBallSpot = penaltiesAction.DeadBallSpot;
            penaltiesAction.DeadBallSpot =
                _playEndService.FindDeadBallEnforcementSpot(play, actions, leagueRuleset);

            // Compares the recomputed spot with the spot held before the update, so a true result
            // means the enforcement spot moved.
            return oldDeadBallSpot != penaltiesAction.DeadBallSpot;
        }

        /// <summary>
        /// Clears the succeeding spot first, so both early returns leave it null. It returns false
        /// for an accepted intentional grounding penalty, or when the play has both a down change
        /// and a possession change. Otherwise it stores the play's original end yard line and
        /// returns true, even if that value is the same as before.
        /// </summary>
        private bool TryUpdatePenaltySucceedingSpot(PenaltiesAction penaltiesAction, Play play,
            PlayGameAction[] playActions, ILeagueRuleset leagueRuleset)
        {
            penaltiesAction.SucceedingSpot = null;
            if (penaltiesAction.HasAcceptedIntentionalGroundingPenalty())
            {
                return false;
            }

            // Example: a punt with a Return followed by a Touchback sets both flags, so no
            // succeeding spot is kept. A play with only a Return sets just hasPossessionChange, so
            // the spot is computed.
            var hasDownChange = playActions.Any(x => x.Type.In(ActionType.DownedPunt, ActionType.Touchback));
            var hasPossessionChange =
                playActions.Any(x => x.Type.In(ActionType.FairCatch, ActionType.Return));
            if (hasDownChange && hasPossessionChange)
            {
                return false;
            }

            penaltiesAction.SucceedingSpot = _playEndService.GetOriginalEndYardLine(playActions, play, leagueRuleset);
            return true;
        }

        /// <summary>
        /// Recomputes the possession loss flag from the play's team and its actions. No
        /// notification is raised here, so the caller must announce the play change.
        /// </summary>
        private void UpdatePossessionLoss(ActionLogValue value, Guid playId)
        {
            var play = value.GetPlay(playId);
            var playTeamId = play.TeamId;
            var playActions = value.GetPlayActions(playId);
            play.PossessionLoss = PossessionLossService.IsPossessionLoss(playTeamId, playActions);
        }

        /// <summary>
        /// The drive's start yard line is taken from the line of scrimmage of its first play.
        /// Neither change is announced here.
        /// </summary>
        private void MarkFirstPlay(Drive drive, Play firstPlay)
        {
            firstPlay.IsFirstInDrive = true;
            drive.StartYardLine = firstPlay.LineOfScrimmage;
        }

        /// <summary>
        /// Clears and announces only the plays that are currently marked first, so plays that are
        /// already unmarked produce no update event.
        /// </summary>
        private void UnmarkNonFirstPlaysAndRaiseUpdate(Play[] drivePlaysExceptFirst, ActionLogValue value,
            Guid correlationId, DateTime timeActualUtc)
        {
            foreach (var play in drivePlaysExceptFirst)
            {
                if (play.IsFirstInDrive)
                {
                    play.IsFirstInDrive = false;
                    RaisePlayUpdated(value, correlationId, timeActualUtc, play);
                }
            }
        }

        /// <summary>
        /// Looks only at the safety action that comes after the changed action in the same play. If
        /// there is none, nothing is updated or announced.
        /// </summary>
        private void TryUpdateSafetyPlayer(ActionLogValue value, PlayGameAction changedAction,
            DateTime timeActualUtc, Guid correlationId)
        {
            var safetyAction = value.GetNextActionOfPlayOrDefault<SafetyAction>(changedAction.PlayId,
                changedAction.Id);
            if (safetyAction == null)
            {
                return;
            }

            // Recomputes who is credited with the safety, because the changed action can alter
            // which player or team that is.
            safetyAction.PlayerOrTeam = value.GetPlayerOrTeamForSafety(safetyAction.Id);
            NotifyGameActionUpdated(value, correlationId, timeActualUtc, safetyAction);
        }

        private void UpdatePlayFlagsAndNotify(ActionLogValue value, Guid playId, DateTime timeActualUtc,
            Guid correlationId)
        {
            // The flagger receives a snapshot of every action and play in the fixture. A
            // notification is raised only when the flagger reports actions whose flags changed.
            var updated = _gameActionAndPlayFlagger.UpdatePlayFlags(playId, CreateFlaggerMetadata(value));
            if (updated.Any())
            {
                RaiseGameActionsUpdated(value, correlationId, timeActualUtc, updated.ToArray());
            }
        }

        /// <summary>
        /// Announces the tracked changes in a fixed order: the sandbox update first, then one event
        /// per added action, then a single batch for updated actions, then one event per deleted
        /// action. MatchTimerAction entries are left out of the three action notifications but
        /// still count towards sandbox detection.
        /// </summary>
        private void RaiseChanges(ActionLogValue value, ChangesTracker changesTracker)
        {
            var sandboxUpdated = changesTracker.SandboxUpdated;
            var actionsAdded = changesTracker.GetAddedActions();
            var actionsUpdated = changesTracker.GetUpdatedActions();
            var actionsDeleted = changesTracker.GetDeletedActions();

            // Any added, updated or deleted play action that belongs to the sandbox play marks the
            // sandbox as updated, even when the tracker did not. Actions that are not play actions
            // are skipped by the null check.
            foreach (var action in actionsAdded.Union(actionsUpdated).Union(actionsDeleted))
            {
                var playAction = action as PlayGameAction;
                if (playAction != null && value.IsSandboxPlay(playAction.PlayId))
                {
                    sandboxUpdated = true;
                }
            }

            if (sandboxUpdated)
            {
                RaisePlaySandboxUpdated(changesTracker.FixtureId, changesTracker.CorrelationId,
                    changesTracker.TimeActualUtc, value.PlaySandbox.ReplacedPlayId, value.PlaySandbox.NewPlay,
                    value.PlaySandbox.GetActions(), value.PlaySandbox.OperationType);
            }

            foreach (var action in actionsAdded.Where(x => !(x is MatchTimerAction)))
            {
                // Passes the id of the action just before the added one in the log, or null when
                // the added action comes first, so subscribers can place it.
                Guid? beforeActionId = value.GetPreviousGameActionOrDefault<GameAction>(action.Id)?.Id;
                ActionAddedAfter?.Invoke(this,
                    new GameActionAddedEventArgs(value.FixtureId, changesTracker.CorrelationId, beforeActionId, changesTracker.TimeActualUtc, action));
            }

            // The filtered updates are materialized once, so the emptiness check and the event
            // arguments use the same array.
            var notMatchTimerUpdatedActions = actionsUpdated.Where(x => !(x is MatchTimerAction)).ToArray();
            if (notMatchTimerUpdatedActions.Length > 0)
            {
                ActionsUpdated?.Invoke(this,
                    new GameActionsUpdatedEventArgs(value.FixtureId, changesTracker.CorrelationId, changesTracker.TimeActualUtc, notMatchTimerUpdatedActions));
            }

            foreach (var action in actionsDeleted.Where(x => !(x is MatchTimerAction)))
            {
                ActionDeleted?.Invoke(this,
                    new ActionLogChangedEventArgs(value.FixtureId, changesTracker.CorrelationId, changesTracker.TimeActualUtc, action));
            }
        }

        private ChangesTracker CreateChangesTracker(AmericanFootballEvent @event)
        {
            // Each tracker carries the event's fixture, correlation id and time, and every
            // notification built from it reuses those values.
            return new ChangesTracker(@event.FixtureId, @event.Metadata.CorrelationId, @event.UtcEventTime);
        }

        private FlaggerMetadata CreateFlaggerMetadata(ActionLogValue value)
        {
            return new FlaggerMetadata
            {
                FixtureId = value.FixtureId,
                Actions = value.GetGameActions(),
                Plays = value.GetPlays().ToArray()
            };
        }

        /// <summary>
        /// Opens a replacement sandbox for the original play. The operation type is passed as
        /// Replacement directly rather than read from the sandbox.
        /// </summary>
        private void HandleEvent(PlayReplacementStartedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            value.StartPlayReplacement(@event.OriginalPlayId, @event.NewPlayId, @event.DriveId, @event.AfterPlayId,
                @event.AfterActionId);

            RaisePlaySandboxUpdated(@event.FixtureId, @event.Metadata.CorrelationId, @event.UtcEventTime,
                value.PlaySandbox.ReplacedPlayId, value.PlaySandbox.NewPlay, value.PlaySandbox.GetActions(),
                PlaySandboxOperationType.Replacement);
        }

        private void HandleEvent(PlayReplacementFinishedEvent @event)
        {
            // Finishing a replacement and finishing an insertion share one completion routine.
            HandleSandboxOperationFinished(@event.FixtureId, @event.UtcEventTime, @event.Metadata.CorrelationId);
        }

        private void HandleEvent(PlayInsertionStartedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            value.StartPlayInsertion(@event.NewPlayId, @event.DriveId, @event.AfterPlayId, @event.AfterActionId);

            RaisePlaySandboxUpdated(@event.FixtureId, @event.Metadata.CorrelationId, @event.UtcEventTime,
                value.PlaySandbox.ReplacedPlayId, value.PlaySandbox.NewPlay, value.PlaySandbox.GetActions(),
                value.PlaySandbox.OperationType);
        }

        private void HandleEvent(PlayInsertionFinishedEvent @event)
        {
            HandleSandboxOperationFinished(@event.FixtureId, @event.UtcEventTime, @event.Metadata.CorrelationId);
        }

        private void HandleEvent(PlaySandboxOperationCancelledEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            // The new play id is read before CancelOperation, so the cancellation event still
            // carries it. Guid.Empty is sent when the sandbox has no new play.
            var newPlayId = value.PlaySandbox.NewPlayId ?? Guid.Empty;
            value.PlaySandbox.CancelOperation();

            PlaySandboxOperationCancelled?.Invoke(this,
                new PlaySandboxOperationCancelledEventArgs(@event.FixtureId, @event.Metadata.CorrelationId,
                    @event.UtcEventTime, newPlayId));
        }

        private void HandleEvent(PlayAddedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            // New plays start Initialized and take their team, down, line of scrimmage, first down
            // line, drive and period from the event.
            var play = new Play(@event.AggregateId)
            {
                PlayType = @event.PlayType,
                Status = PlayStatus.Initialized,
                TeamId = @event.TeamId,
                DownNumber = @event.DownNumber,
                LineOfScrimmage = @event.LineOfScrimmage,
                FirstDownLine = @event.FirstDownLine,
                DriveId = @event.DriveId,
                Period = @event.Period
            };
            // Shootout plays have no game clock, so they start with the game clock end at zero.
            if (play.Period.IsShootoutOvertime(_leagueRulesetService.GetLeagueRuleset(value.FixtureId).Overtime.ShootoutPeriod))
            {
                play.EndGameClockMs = 0;
            }

            // A play that belongs to the sandbox is stored only in the sandbox and announced
            // through a sandbox update. It is not inserted into the log and does not touch the
            // drive.
            if (value.IsSandboxPlay(play.Id))
            {
                value.SetSandboxPlay(play);
                RaisePlaySandboxUpdated(@event.FixtureId, @event.Metadata.CorrelationId, @event.UtcEventTime,
                    value.PlaySandbox.ReplacedPlayId, play, value.PlaySandbox.GetActions(),
                    value.PlaySandbox.OperationType);
            }
            else
            {
                // Other plays are placed after PreviousPlayId, and the drive is updated to include
                // them.
                AddPlayAndUpdateDrive(value, play, @event.PreviousPlayId, @event.UtcEventTime, @event.Metadata.CorrelationId);
            }
        }

        private void HandleEvent(PlayStartedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var play = value.GetPlay(@event.AggregateId);

            // Play start and start cancellation share one handler. The final flag tells them
            // apart, true for started and false for cancelled. Both use the play's starting
            // action, which the kickoff handler sets.
            HandlePlayStartedOrCancelled(@event.FixtureId, play.Id, play.StartingGameActionId,
                @event.Metadata.CorrelationId, @event.UtcEventTime, true);
        }

        private void HandleEvent(PlayStartCancelledEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var play = value.GetPlay(@event.AggregateId);

            HandlePlayStartedOrCancelled(@event.FixtureId, play.Id, play.StartingGameActionId,
                @event.Metadata.CorrelationId, @event.UtcEventTime, false);
        }

        private void HandleEvent(CoinTossWinnerSetEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            // Coin toss changes raise ActionUpdated directly, without a changes tracker or any
            // play end recomputation.
            var currentCoinTossAction = value.GetGameAction<CoinTossAction>(@event.AggregateId);
            currentCoinTossAction.WinnerTeamId = @event.WinnerTeamId;

            ActionUpdated?.Invoke(this,
                new ActionLogChangedEventArgs(value.FixtureId, @event.Metadata.CorrelationId, @event.UtcEventTime,
                    currentCoinTossAction));
        }

        private void HandleEvent(CoinTossTeamChoicesSetEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var currentCoinTossAction = value.GetGameAction<CoinTossAction>(@event.AggregateId);
            currentCoinTossAction.SetTeamChoices(@event.WasDeferred, @event.TeamOneChoice, @event.TeamTwoChoice, @event.EndZoneDirection);

            ActionUpdated?.Invoke(this,
                new ActionLogChangedEventArgs(value.FixtureId, @event.Metadata.CorrelationId, @event.UtcEventTime,
                    currentCoinTossAction));
        }

        private void HandleEvent(KickoffAddedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var play = value.GetPlay(@event.PlayId);
            // The kickoff is credited to the play's team and placed at the play's line of
            // scrimmage.
            var kickoffAction = new KickoffAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId)
            {
                YardLine = play.LineOfScrimmage,
                KickerId = @event.KickerId,
                Period = @event.Period
            };
            value.AddGameActionAfter(@event.PreviousActionId, kickoffAction);
            // Records the kickoff as the play's starting action, which PlayStarted and
            // PlayStartCancelled read when they are handled.
            play.StartingGameActionId = kickoffAction.Id;
            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(kickoffAction);
            RaiseChanges(value, changesTracker);
        }

        private void HandleEvent(KickoffKickerAssignedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var kickoffAction = value.GetGameAction<KickoffAction>(@event.AggregateId);
            kickoffAction.KickerId = @event.KickerId;
            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(kickoffAction);
            // Changing the kicker can change how the play ends, so play end and flags are
            // recomputed before the changes are announced.
            UpdatePlayEndAndFlags(value, kickoffAction.PlayId, changesTracker);
            RaiseChanges(value, changesTracker);
        }

        private void HandleEvent(KickoffOnsideOptionSetEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var kickoffAction = value.GetGameAction<KickoffAction>(@event.AggregateId);
            kickoffAction.IsOnside = @event.IsOnside;
            // Setting the onside option only announces the kickoff. Unlike the kicker and the
            // recovery team and yard line changes, it does not recompute play end or flags.
            NotifyGameActionUpdated(value, @event.Metadata.CorrelationId, @event.UtcEventTime, kickoffAction);
        }

        private void HandleEvent(KickoffOnsideRecoverTeamIdSetEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var kickoffAction = value.GetGameAction<KickoffAction>(@event.AggregateId);
            kickoffAction.OnsideRecoverTeamId = @event.TeamId;
            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(kickoffAction);
            UpdatePlayEndAndFlags(value, kickoffAction.PlayId, changesTracker);
            RaiseChanges(value, changesTracker);
        }

        private void HandleEvent(KickoffOnsideRecoverPlayerAssignedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var kickoffAction = value.GetGameAction<KickoffAction>(@event.AggregateId);
            kickoffAction.OnsideRecoverPlayerId = @event.PlayerId;
            // Spreads the recovering player, paired with the recovering team, to later actions of
            // the play. The actions this returns are reported as updated together with the
            // kickoff.
            var propagatedActions = value.UpdateInheritablePlayer(kickoffAction.PlayId, kickoffAction.Id,
                kickoffAction.OnsideRecoverTeamId, new PlayerOrTeam(@event.PlayerId, false));
            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(propagatedActions)
                .AddUpdatedActions(kickoffAction);
            // The change of recovering player is announced without recomputing play end or flags.
            RaiseChanges(value, changesTracker);
        }

        private void HandleEvent(KickoffOnsideRecoverYardLineSetEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var kickoffAction = value.GetGameAction<KickoffAction>(@event.AggregateId);
            kickoffAction.OnsideRecoverYardLine = @event.YardLine;
            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(kickoffAction);
            // The recovery yard line feeds into where the play ends, so play end and flags are
            // recomputed before the changes are raised.
            UpdatePlayEndAndFlags(value, kickoffAction.PlayId, changesTracker);
            RaiseChanges(value, changesTracker);
        }

        private void HandleEvent(FairCatchAddedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);
            var play = value.GetPlay(@event.PlayId);
            // The fair catch is credited to the team opposite the play's team.
            var fairCatchAction = new FairCatchAction(@event.AggregateId, @event.DriveId, @event.PlayId)
            {
                TeamId = play.TeamId.GetOppositeTeam(),
                Period = @event.Period
            };
            value.AddGameActionAfter(@event.PreviousActionId, fairCatchAction);
            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(fairCatchAction);
            // Sets the outcome of the preceding action to FairCatch inside the same tracker, so
            // that change is announced with the new action.
            UpdateActionOutcome(value, @event.PreviousActionId, ActionType.FairCatch, changesTracker);
            // Play end and flags are recomputed after the outcome update, so they reflect the fair
            // catch.
            UpdatePlayEndAndFlags(value, fairCatchAction.PlayId, changesTracker);
            RaiseChanges(value, changesTracker);
        }
    }
}
