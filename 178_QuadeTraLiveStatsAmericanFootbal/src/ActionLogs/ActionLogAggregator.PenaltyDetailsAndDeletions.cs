/*
 * Keeps a fixture's action-log read model in step with events that edit penalty details, timeouts,
 * injuries, drives and plays, or that delete or confirm game actions. Each handler loads or
 * creates the fixture's aggregated value and changes the matching action, play or drive in place.
 * Most handlers then record the touched actions in a changes tracker built from the event and
 * publish them through RaiseChanges. Penalty handlers that can move yardage first call
 * UpdatePlayEndAndFlags for the penalty's play with that same tracker. Drive, flag-thrown and
 * play-start handlers raise their own drive or play notifications without a tracker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Drive;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Injury;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Timeout;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>, IActionService, IPlayService, IDriveService,IActionLogChangesNotifier
    {
        private void HandleEvent(PenaltyReasonChangedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var penalties = aggregate.GetGameAction<PenaltiesAction>(@event.AggregateId);
            var penalty = penalties.GetPenalty(@event.PenaltyId);

            penalty.Reason = @event.Reason;

            // The team, player, decision and no-player choices were made for the previous reason,
            // so they are cleared rather than carried over to the new one.
            penalty.TeamId = null;
            penalty.CommittedByPlayerId = null;
            penalty.Decision = null;
            penalty.NoPlayer = false;

            // The reset and the before-possession-loss flag apply to the shared penalties action,
            // not just this penalty, so a reason change on one penalty also discards these
            // settings for the whole play's penalties.
            penalties.ResetYardCorrections();
            penalties.BeforePossessionLoss = false;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(penalties);

            // Recomputes the play's end and flags with the same tracker, so anything it records is
            // published in the single RaiseChanges call that follows.
            UpdatePlayEndAndFlags(aggregate, penalties.PlayId, changesTracker);

            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(PenaltySpottedAtSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var penalties = aggregate.GetGameAction<PenaltiesAction>(@event.AggregateId);
            penalties.SpottedAt = @event.SpottedAt;
            // Yard corrections are reset when the spotted-at value changes, but unlike the
            // enforcement-spot handlers this one leaves BeforePossessionLoss as it was.
            penalties.ResetYardCorrections();

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(penalties);

            UpdatePlayEndAndFlags(aggregate, penalties.PlayId, changesTracker);

            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(PenaltyEnforcementSpotSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var penalties = aggregate.GetGameAction<PenaltiesAction>(@event.AggregateId);
            penalties.EnforcementSpot = @event.EnforcementSpot;
            penalties.ResetYardCorrections();
            // Changing the enforcement spot clears both the yard corrections and the
            // before-possession-loss choice, so they must be set again for the new spot.
            penalties.BeforePossessionLoss = false;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(penalties);
            UpdatePlayEndAndFlags(aggregate, penalties.PlayId, changesTracker);
            // Runs after play end and flags are recomputed and receives this penalties action
            // together with every action of its play, so scoring actions can be adjusted for the
            // new spot.
            NullifyScoringActionsAfterPenalty(penalties, aggregate.GetPlayActions(penalties.PlayId), changesTracker);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(PenaltyEnforcementSpotClearedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var penalties = aggregate.GetGameAction<PenaltiesAction>(@event.AggregateId);
            // Clearing the spot performs the same resets and follow-up steps as setting one, so
            // both paths leave the play in a consistent state.
            penalties.EnforcementSpot = null;
            penalties.ResetYardCorrections();
            penalties.BeforePossessionLoss = false;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(penalties);
            UpdatePlayEndAndFlags(aggregate, penalties.PlayId, changesTracker);
            NullifyScoringActionsAfterPenalty(penalties, aggregate.GetPlayActions(penalties.PlayId), changesTracker);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(PenaltyYardCorrectionSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var penalties = aggregate.GetGameAction<PenaltiesAction>(@event.AggregateId);

            var penalty = penalties.GetPenalty(@event.PenaltyId);

            // The reset must come before the assignment; in the opposite order the new correction
            // would itself be subject to the reset.
            penalties.ResetYardCorrections();
            penalty.YardCorrection = @event.YardCorrection;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(penalties);
            UpdatePlayEndAndFlags(aggregate, penalties.PlayId, changesTracker);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(PenaltyBeforePossessionLossSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var penalties = aggregate.GetGameAction<PenaltiesAction>(@event.AggregateId);
            // Only the flag changes here, with no reset of yard corrections, before the play end
            // and flags are recomputed.
            penalties.BeforePossessionLoss = @event.BeforePossessionLoss;
            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(penalties);
            UpdatePlayEndAndFlags(aggregate, penalties.PlayId, changesTracker);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(PenaltyPlayerDisqualifiedSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var penalties = aggregate.GetGameAction<PenaltiesAction>(@event.AggregateId);

            var penalty = penalties.GetPenalty(@event.PenaltyId);
            // Disqualification does not affect the play end or flags, so only the penalties action
            // is reported as updated.
            penalty.PlayerDisqualified = @event.PlayerDisqualified;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(penalties);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(PenaltyTransferSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var penalties = aggregate.GetGameAction<PenaltiesAction>(@event.AggregateId);

            var penalty = penalties.GetPenalty(@event.PenaltyId);
            penalty.TransferredTo = @event.TransferredTo;

            // The ruleset supplies kickoff yards, penalty rules and field data for the possible
            // recalculation below.
            var ruleset = _leagueRulesetService.GetLeagueRuleset(aggregate.FixtureId);
            var playOfTransfer = aggregate.GetPlay(penalties.PlayId);
            // Only the first action of type Touchdown is considered; if it is not actually a
            // TouchdownAction the cast yields null and no recalculation happens.
            var touchdownAction = aggregate.GetPlayActions(penalties.PlayId)
                .FirstOrDefault(a => a.Type == ActionType.Touchdown) as TouchdownAction;
            // Applied yards are recomputed only for a transfer to a kickoff after a touchdown; the
            // base is a YardLine made from the scoring team's id and the ruleset's kickoff yards,
            // for example that team's 35 if KickOff.Yards were 35. Any other transfer just stores
            // TransferredTo.
            if (@event.TransferredTo == PlayType.Kickoff && touchdownAction != null)
            {
                _penaltyEnforcementStrategy.SetPenaltyAppliedYards(
                    penalty,
                    new YardLine(touchdownAction.TeamId, ruleset.GameAction.KickOff.Yards),
                    new PenaltyEnforcementContext(playOfTransfer, penalties, ruleset.GameAction.Penalty, ruleset.Field));
            }
            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(penalties);
            UpdatePlayEndAndFlags(aggregate, penalties.PlayId, changesTracker);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(TimeoutAddedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var timeoutAction = new TimeoutAction(@event.AggregateId, @event.DriveId, @event.TeamId, @event.TimeoutType)
            {
                GameClock = @event.GameClock,
                Period = @event.Period
            };
            // The timeout is inserted directly after PreviousActionId, so the log order follows
            // the order the operator chose, not the time the event arrived.
            aggregate.AddGameActionAfter(@event.PreviousActionId, timeoutAction);

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(timeoutAction);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(TimeoutDetailsSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var timeoutAction = aggregate.GetGameAction<TimeoutAction>(@event.AggregateId);

            // Team and timeout type are always replaced together, so the event must carry both
            // values even when only one of them changed.
            timeoutAction.TeamId = @event.TeamId;
            timeoutAction.TimeoutType = @event.TimeoutType;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(timeoutAction);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(TimeoutGameClockSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var timeoutAction = aggregate.GetGameAction<TimeoutAction>(@event.AggregateId);

            // PlayEndTimeSetEvent skips Timeout actions when it stamps clocks, so in this file a
            // timeout's clock comes only from its add event and this one.
            timeoutAction.GameClock = @event.GameClock;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(timeoutAction);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(GameActionDeletedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = aggregate.GetGameActionOrDefault<GameAction>(@event.AggregateId);
            // An unknown or already deleted action id is a no-op, so replaying a delete raises
            // nothing.
            if (gameAction is null)
            {
                return;
            }

            // The predecessor is looked up before DeleteAction, while the deleted action is still
            // in the log and can be used to find it.
            var preRemovalAction = aggregate.GetPreviousGameActionOrDefault<GameAction>(gameAction.Id);

            aggregate.DeleteAction(gameAction);
            var changesTracker = CreateChangesTracker(@event)
                .AddDeletedActions(gameAction);

            if (gameAction is PlayGameAction playAction)
            {
                // Removing an action from a play can change how that play ends, so its end and
                // flags are recomputed.
                UpdatePlayEndAndFlags(aggregate, playAction.PlayId, changesTracker);
            }

            // The action just before the deleted one loses its outcome and is reported as updated,
            // so that outcome has to be determined again.
            if (preRemovalAction is IActionWithOutcome actionWithOutcome)
            {
                actionWithOutcome.Outcome = null;
                changesTracker.AddUpdatedActions(preRemovalAction);
            }

            if (gameAction is PenaltiesAction penaltiesAction)
            {
                // Null is passed for the penalties because that action is already deleted; only
                // the remaining actions of its play are supplied.
                NullifyScoringActionsAfterPenalty(null, aggregate.GetPlayActions(penaltiesAction.PlayId), changesTracker);
            }

            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(GameActionConfirmedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var gameAction = aggregate.GetGameActionOrDefault<GameAction>(@event.AggregateId);
            // A missing action fails this pattern as well, so both unknown ids and non-confirmable
            // actions are ignored.
            if (gameAction is not IConfirmableAction confirmableAction)
            {
                return;
            }

            confirmableAction.Confirm();
            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(gameAction);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(InjuryAddedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var injuryAction = new InjuryAction(@event.AggregateId, @event.DriveId, @event.PlayId)
            {
                Period = @event.Period
            };
            aggregate.AddGameActionAfter(@event.PreviousActionId, injuryAction);

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(injuryAction);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(InjuredPlayerAddedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var injuryAction = aggregate.GetGameAction<InjuryAction>(@event.AggregateId);
            // The list on the injury action is edited in place, and the whole action is reported
            // as updated.
            injuryAction.InjuredPlayers.Add(@event.InjuredPlayer);

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(injuryAction);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(InjuredPlayerRemovedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var injuryAction = aggregate.GetGameAction<InjuryAction>(@event.AggregateId);
            // Removal is symmetric with the add handler; the whole injury action is reported again
            // after the list changes.
            injuryAction.InjuredPlayers.Remove(@event.InjuredPlayer);

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(injuryAction);
            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(DriveAddedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var drive = new Drive(@event.AggregateId, @event.TeamId);

            // The drive is placed after PreviousDriveId, and that id is passed on in the
            // notification so listeners can position it too.
            aggregate.AddDriveAfter(@event.PreviousDriveId, drive);

            DriveAddedAfter?.Invoke(this, new DriveAddedEventArgs(aggregate.FixtureId, @event.Metadata.CorrelationId, drive, @event.PreviousDriveId));
        }

        private void HandleEvent(DriveDeletedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            // The drive is fetched before deletion so that the notification can still carry it
            // afterwards.
            var drive = aggregate.GetDrive(@event.AggregateId);

            aggregate.DeleteDrive(@event.AggregateId);

            DriveDeleted?.Invoke(this, new DriveChangedEventArgs(aggregate.FixtureId, @event.Metadata.CorrelationId, drive));
        }

        private void HandleEvent(PlayDeletedEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var preRemovalPlay = aggregate.GetPlayOrDefault(@event.AggregateId);

            // A play that is unknown or already deleted is ignored.
            if (preRemovalPlay is null)
            {
                return;
            }

            // The previous play is captured before deletion, because its end and flags are
            // recomputed once this play is gone.
            var previousPlay = aggregate.GetPreviousPlay(preRemovalPlay.Id);

            // Do first, because deleting it affects whether it was replaced
            var changesTracker = CreateChangesTracker(@event);
            var playWasReplaced = aggregate.IsReplacedPlay(preRemovalPlay.Id);
            // The play's actions must be collected as deleted before DeletePlay removes them from
            // the aggregate.
            changesTracker.AddDeletedActions(aggregate.GetPlayActions(preRemovalPlay.Id));
            aggregate.DeletePlay(@event.AggregateId);

            var drive = aggregate.GetDrive(preRemovalPlay.DriveId);

            // All is true on an empty sequence, so a drive left with no plays at all also has its
            // start yard line cleared.
            if (aggregate.GetPlays().All(x => x.DriveId != drive.Id || x.NextPlayDefinition == null))
            {
                // Change drive's start yardline if we don't have any plays left in the drive with a NextPlayDefinition
                drive.StartYardLine = null;
            }

            var correlationId = @event.Metadata.CorrelationId;
            var playsInDrive = aggregate.GetDrivePlays(drive.Id).ToArray();

            // After the deletion the first remaining play of the drive is marked as first and its
            // update raised; if the drive is now empty nothing is marked.
            var firstPlay = playsInDrive.FirstOrDefault();
            if (firstPlay != null)
            {
                MarkFirstPlay(drive, firstPlay);
                RaisePlayUpdated(aggregate, correlationId, @event.UtcEventTime, firstPlay);
            }

            // The plays after the first are unmarked; for an empty or single-play drive Skip(1)
            // gives an empty array.
            UnmarkNonFirstPlaysAndRaiseUpdate(playsInDrive.Skip(1).ToArray(), aggregate, correlationId, @event.UtcEventTime);

            if (previousPlay != null)
            {
                // The play that preceded the deleted one is now followed by a different play or
                // none, so its end and flags are recomputed.
                UpdatePlayEndAndFlags(aggregate, previousPlay.Id, changesTracker);
            }

            // playWasReplaced was read before the deletion, since afterwards the aggregate could
            // no longer answer it.
            RaisePlayDeleted(aggregate.FixtureId, correlationId, @event.UtcEventTime, preRemovalPlay, playWasReplaced);

            RaiseDriveUpdated(aggregate.FixtureId, correlationId, drive);

            RaiseChanges(aggregate, changesTracker);
        }

        private void HandleEvent(FlagThrownSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var play = aggregate.GetPlay(@event.AggregateId);
            // The flag is only set to true here; this handler has no path that clears it.
            play.FlagThrown = true;

            RaisePlayUpdated(aggregate, @event.Metadata.CorrelationId, @event.UtcEventTime, play);
        }

        private void HandleEvent(PlayStartTimeSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var play = aggregate.GetPlay(@event.AggregateId);
            play.StartGameClockMs = @event.GameClockMs;

            RaisePlayUpdated(aggregate, @event.Metadata.CorrelationId, @event.UtcEventTime, play);
        }

        private void HandleEvent(PlayEndTimeSetEvent @event)
        {
            var aggregate = GetOrCreateAggregatedValue(@event.FixtureId);

            var ruleset = _leagueRulesetService.GetLeagueRuleset(@event.FixtureId);

            var overtimeRules = ruleset.Overtime;

            var play = aggregate.GetPlay(@event.AggregateId);

            // The millisecond clock comes from the event's own conversion, while the action clocks
            // below take the event's GameClock value directly.
            play.EndGameClockMs = @event.GetGameClockMs();

            var playActions = aggregate.GetPlayActions(play.Id);
            // Every action of the play except timeouts is stamped with the play's end clock.
            playActions
                .Where(x => x.Type.NotIn(ActionType.Timeout))
                .ForEach(action => action.GameClock = @event.GameClock);

            // Whether the play ends the drive depends on its actions, the play itself and the
            // ruleset's overtime shootout period.
            play.IsLastInDrive = _playEndService.IsLastPlayInDrive(playActions, play, overtimeRules.ShootoutPeriod);

            // The play update is raised before the tracker is filled; the tracker then collects
            // the flagger's updated actions together with all of the play's re-stamped actions.
            RaisePlayUpdated(aggregate, @event.Metadata.CorrelationId, @event.UtcEventTime, play);
            var changesTracker = CreateChangesTracker(@event);
            changesTracker.AddUpdatedActions(_gameActionAndPlayFlagger.UpdatePlayFlags(play.Id, CreateFlaggerMetadata(aggregate)).ToArray());
            changesTracker.AddUpdatedActions(playActions);
            RaiseChanges(aggregate, changesTracker);
        }
    }
}
