/*
 * Keeps a MatchValue read model per fixture up to date from the basketball event stream. When the
 * match allows it, the messages that updates produce are streamed to a warehouse live-stream
 * client. Each registered event DTO is routed to a handler that locks that fixture's MatchValue
 * and calls one mutation on it. Mutations that return messages are filtered by the match and sent
 * through the single client field, which serves one fixture at a time. Client connection,
 * acknowledgement and resend events feed status and progress events, the stored last acknowledged
 * id and retransmission. After a restart, a finished fixture with unacknowledged finalization
 * reopens the stream, and post-game edits can be pushed and awaited synchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Client;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Publishing;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.Aggregators
{
    /// <summary>
    /// Aggregates MatchValue read models keyed by fixture id and also serves as the live-stream
    /// controller. Every handler and reader locks the MatchValue it touches, while the client field
    /// below is shared across all fixtures.
    /// </summary>
    public class MatchWarehouseReadModelAggregator : ReadModelAggregatorBase<MatchValue>, ILiveStreamController
    {
        /// <summary>
        /// Shared connection handed to every client the factory builds; Start, StopAsync,
        /// Disconnect and PortNumber are driven directly from this class as well.
        /// </summary>
        private readonly ILiveStreamConnection liveStreamConnection;
        /// <summary>
        /// Builds a client for a given connection and fixture id, called only when creation is
        /// forced.
        /// </summary>
        private readonly ILiveStreamClientFactory liveStreamClientFactory;
        /// <summary>
        /// Stores the last acknowledged message id per fixture; AfterRebootstrap reads it after a
        /// restart to decide whether finalization still has to reach the receiver.
        /// </summary>
        private readonly IFixturePublishStatusRepository fixturePublishStatusRepository;
        /// <summary>
        /// At most one client exists at a time. It is replaced when a different fixture asks for it
        /// and reset to null by DisposeLiveStreamClient.
        /// </summary>
        private ILiveStreamClient liveStreamClient;

        /// <summary>
        /// Raised from the client's Connecting, Connected and Disconnected events; only the
        /// disconnection status carries a message.
        /// </summary>
        public event EventHandler<LiveStreamStatusChangedEventArgs> LiveStreamStatusChanged;

        /// <summary>
        /// Raised with the last sent and last acknowledged ids whenever messages are queued or
        /// acknowledged.
        /// </summary>
        public event EventHandler<LiveStreamProgressChangedEventArgs> LiveStreamProgressChanged;

        /// <summary>
        /// Routes each event DTO type to its handler. The ApplyEvent and OnActionModified method
        /// groups resolve to the overload whose parameter matches the type argument given to
        /// Register.
        /// </summary>
        public MatchWarehouseReadModelAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            ILiveStreamConnection liveStreamConnection,
            ILiveStreamClientFactory liveStreamClientFactory,
            IFixturePublishStatusRepository fixturePublishStatusRepository) : base(eventStreamSubscriber)
        {
            this.liveStreamConnection = liveStreamConnection;
            this.liveStreamClientFactory = liveStreamClientFactory;
            this.fixturePublishStatusRepository = fixturePublishStatusRepository;

            // Fixture setup, roster, officials, rules and statistician events, plus clearing of
            // the fixture.
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, OnLicenseOptionsSet);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, OnTeamGeneralInformationUpdated);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, OnTeamPlayersUpdated);
            Dispatcher.Register<TeamMembersUpdatedEventDto>(this, OnTeamMembersUpdated);
            Dispatcher.Register<OfficialsUpdatedEventDto>(this, OnOfficialsUpdated);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, OnGameSettingsUpdated);
            Dispatcher.Register<StatisticiansUpdatedEventDto>(this, OnStatisticiansUpdated);
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, OnGeneralGameDetailsUpdated);
            Dispatcher.Register<FixtureClearedEventDto>(this, OnFixtureCleared);

            // Clock events; the adjustment is truncated to whole seconds in its handler.
            Dispatcher.Register<ClockStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockStoppedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ClockAdjustedEventDto>(this, ApplyEvent);

            // Match lifecycle events, from pregame through delay, start, interruption and finish
            // to completion or protest.
            Dispatcher.Register<PregameStartedEventDto>(this, OnPregameStarted);
            Dispatcher.Register<MatchDelayedEventDto>(this, OnMatchDelayed);
            Dispatcher.Register<MatchDelayCanceledEventDto>(this, OnMatchDelayCanceled);
            Dispatcher.Register<MatchStartedEventDto>(this, OnMatchStarted);
            Dispatcher.Register<MatchInterruptedEventDto>(this, OnMatchInterrupted);
            Dispatcher.Register<MatchCancelledEventDto>(this, OnMatchCancelled);
            Dispatcher.Register<MatchRescheduledEventDto>(this, OnMatchRescheduled);
            Dispatcher.Register<MatchFinishedEventDto>(this, OnMatchFinished);
            Dispatcher.Register<MatchCompletedEventDto>(this, OnMatchCompleted);
            Dispatcher.Register<MatchResultProtestedEventDto>(this, OnMatchResultProtested);

            // Period lifecycle: setup, start, finish and confirmation.
            Dispatcher.Register<PeriodSetupEventDto>(this, OnPeriodSetup);
            Dispatcher.Register<PeriodStartedEventDto>(this, OnPeriodStarted);
            Dispatcher.Register<PeriodFinishedEventDto>(this, OnPeriodFinished);
            Dispatcher.Register<PeriodConfirmedEventDto>(this, OnPeriodConfirmed);

            // Game actions. Each action kind has registered, staged (allocated or type-assigned),
            // inserted and edited forms, each mapped to its own MatchValue method.
            Dispatcher.Register<AssistRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAwardedWithFreeThrowsEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PlayersForJumpBallSelectedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);
            // Changes to existing actions and match-wide state: removal, location and time edits,
            // flag edits, possession, arrow, score status, lineups and shooting direction.
            Dispatcher.Register<GameActionRemovedEventDto>(this, OnGameActionRemoved);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, OnActionModified);
            Dispatcher.Register<GameActionTimeModifiedEventDto>(this, OnActionModified);
            Dispatcher.Register<GameActionsFlagsModifiedEventDto>(this, OnEventsFlagsModified);
            Dispatcher.Register<BallPossessionChangedEventDto>(this, OnBallPossessionChanged);
            Dispatcher.Register<PossessionArrowChangedEventDto>(this, OnPossessionArrowChanged);
            Dispatcher.Register<ScoreStatusChangedEventDto>(this, OnScoreStatusChanged);
            Dispatcher.Register<StartingFiveUpdatedEventDto>(this, OnStartingFiveUpdated);
            Dispatcher.Register<StartingFiveEditedEventDto>(this, OnStartingFiveEdited);
            Dispatcher.Register<PlayersOnCourtChangedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionsMovedEventDto>(this, OnGameActionsMoved);
        }

        /// <summary>
        /// Each reader locks the MatchValue so it never observes a handler's update half applied on
        /// the same fixture. An unknown fixture id still goes through GetOrCreateAggregatedValue.
        /// </summary>
        public int GetLastSequenceId(string fixtureId)
        {
            var match = GetOrCreateAggregatedValue(fixtureId);
            lock (match)
            {
                return match.LastSequenceId;
            }
        }

        /// <summary>
        /// Returns the messages the match holds from the given sequence id on. The resend handler
        /// and post-game submission call the same MatchValue method, the latter with last confirmed
        /// id + 1.
        /// </summary>
        public IdMessageBase[] GetActionMessagesFromSequenceId(string fixtureId, int messageSequenceId)
        {
            var match = GetOrCreateAggregatedValue(fixtureId);
            lock (match)
            {
                return match.GetActionMessagesFromSequenceId(messageSequenceId);
            }
        }

        public DateTime? GetScheduledStartDate(string fixtureId)
        {
            var match = GetOrCreateAggregatedValue(fixtureId);
            lock (match)
            {
                return match.ScheduledStartTimeUtc;
            }
        }

        public MatchStateDto GetMatchState(string fixtureId)
        {
            var match = GetOrCreateAggregatedValue(fixtureId);
            lock (match)
            {
                return match.State;
            }
        }

        /// <summary>
        /// Bypasses OnGameAction, so clearing updates state under the lock but nothing is ever
        /// published to the live stream, whatever Clear returns.
        /// </summary>
        private void OnFixtureCleared(FixtureClearedEventDto @event)
        {
            var match = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (match)
            {
                match.Clear();
            }
        }

        private void OnLicenseOptionsSet(LicenseOptionsSetEventDto @event)
        {
            OnGameAction(@event, match => match.SetLicenseOptions(@event));
        }

        private void OnPregameStarted(PregameStartedEventDto @event)
        {
            OnGameAction(@event, match => match.StartPregame());
        }

        private void OnMatchDelayed(MatchDelayedEventDto @event)
        {
            // The int cast truncates the delay to whole minutes: a delay of 14 min 50 s is stored
            // as 14.
            OnGameAction(@event, match => match.DelayGame(@event.UtcEventTime, (int)@event.Delay.TotalMinutes, @event.DelayReason));
        }

        private void OnMatchDelayCanceled(MatchDelayCanceledEventDto @event)
        {
            // Cancelling a delay reuses DelayGame with zero minutes and the Unknown reason instead
            // of a separate reset method.
            OnGameAction(@event, match => match.DelayGame(@event.UtcEventTime, 0, MatchStartDelayReasonDto.Unknown));
        }

        private void OnMatchStarted(MatchStartedEventDto @event)
        {
            OnGameAction(@event, match => match.StartGame(@event.UtcEventTime));
        }

        private void OnMatchInterrupted(MatchInterruptedEventDto @event)
        {
            // Unlike OnMatchDelayed, the interruption passes its delay unconverted, together with
            // the period clock time.
            OnGameAction(@event, match => match.InterruptGame(@event.UtcEventTime, @event.PeriodClockTime, @event.Delay, @event.InterruptionReason));
        }

        private void OnMatchCancelled(MatchCancelledEventDto @event)
        {
            OnGameAction(@event, match => match.CancelGame(@event.UtcEventTime));
        }

        private void OnMatchFinished(MatchFinishedEventDto @event)
        {
            OnGameAction(@event, match => match.FinishGame(@event.UtcEventTime));
        }

        private void OnMatchRescheduled(MatchRescheduledEventDto @event)
        {
            OnGameAction(@event, match => match.RescheduleGame(@event.UtcEventTime));
        }

        private void OnMatchCompleted(MatchCompletedEventDto @event)
        {
            OnGameAction(@event, match => match.CompleteGame(@event.UtcEventTime));
        }

        private void OnMatchResultProtested(MatchResultProtestedEventDto @event)
        {
            OnGameAction(@event, match => match.ProtestGameResult(@event.UtcEventTime));
        }

        private void OnBallPossessionChanged(BallPossessionChangedEventDto @event)
        {
            OnGameAction(@event, match => match.ChangePossession(@event.UtcEventTime, @event.BallPossession));
        }

        private void OnPossessionArrowChanged(PossessionArrowChangedEventDto @event)
        {
            // Takes TimeActualUtc and the game clock time rather than UtcEventTime.
            OnGameAction(@event, match => match.ChangePossessionArrow(@event.TimeActualUtc, @event.GameTime, @event.PossessionArrow));
        }

        private void OnScoreStatusChanged(ScoreStatusChangedEventDto @event)
        {
            // Score status uses the DTO's ActionTime as its timestamp.
            OnGameAction(@event, match => match.ChangeScoreStatus(@event.ActionTime, @event.Status));
        }

        private void OnStartingFiveUpdated(StartingFiveUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.SetStartingFive(@event.Team1StartingFive, @event.Team2StartingFive));
        }

        private void OnStartingFiveEdited(StartingFiveEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditStartingFive(@event.Team1StartingFive, @event.Team2StartingFive));
        }

        /// <summary>
        /// Named ApplyEvent like the action handlers so that the constructor's ApplyEvent
        /// registration binds this overload for this DTO type.
        /// </summary>
        private void ApplyEvent(PlayersOnCourtChangedEventDto @event)
        {
            OnGameAction(@event, match => match.UpdatePlayersOnCourt(@event.TeamId, @event.PlayerOnCourtIds));
        }

        private void ApplyEvent(TeamShootingDirectionUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.UpdateTeamShootingSide(@event.Team1ShootingDirection, @event.Team2ShootingDirection));
        }

        private void OnEventsFlagsModified(GameActionsFlagsModifiedEventDto @event)
        {
            OnGameAction(@event, match => match.HandleGameActionsFlagsUpdates(@event.UtcEventTime, @event.GameActionsWithFlagsUpdated));
        }

        /// <summary>
        /// Both OnActionModified overloads share a name; the constructor's registration picks one
        /// by DTO type.
        /// </summary>
        private void OnActionModified(GameActionTimeModifiedEventDto @event)
        {
            OnGameAction(@event, match => match.UpdateGameActionTime(@event.GameActionId, @event.GameClockTime, @event.UtcEventTime));
        }

        private void OnActionModified(GameActionFieldLocationModifiedEventDto @event)
        {
            OnGameAction(@event, match => match.UpdateLocation(@event.UtcEventTime, @event.GameActionId, @event.Location));
        }

        private void OnPeriodSetup(PeriodSetupEventDto @event)
        {
            OnGameAction(@event, match => match.SetupPeriod(@event.UtcEventTime, @event.Period));
        }

        private void OnPeriodFinished(PeriodFinishedEventDto @event)
        {
            OnGameAction(@event, match => match.EndPeriod(@event.UtcEventTime));
        }

        private void OnPeriodConfirmed(PeriodConfirmedEventDto @event)
        {
            OnGameAction(@event, match => match.ConfirmPeriod(@event.UtcEventTime));
        }

        private void OnPeriodStarted(PeriodStartedEventDto @event)
        {
            OnGameAction(@event, match => match.StartPeriod(@event.UtcEventTime));
        }

        private void OnGameActionRemoved(GameActionRemovedEventDto @event)
        {
            OnGameAction(@event, match => match.RemoveAction(@event.GameActionId, @event.UtcEventTime));
        }

        private void ApplyEvent(AssistRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddAssist(@event.GameActionId, @event.ShotId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(AssistEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditAssist(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(BlockRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddBlock(@event.GameActionId, @event.FieldGoalId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(BlockEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditBlock(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(FoulRegisteredEventDto @event)
        {
            // Only time, team and location are set here. The player, foul type and free-throw
            // count come from the separate allocated, type-assigned and awarded events that carry
            // the same GameActionId.
            OnGameAction(@event, match => match.AddFoul(@event.GameActionId, @event.GameTime, @event.TeamId, @event.Location));
        }

        private void ApplyEvent(FoulAllocatedEventDto @event)
        {
            OnGameAction(@event, match => match.AllocateFoul(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(FoulTypeAssignedEventDto @event)
        {
            OnGameAction(@event, match => match.AssignFoulType(@event.GameActionId, @event.FoulType, @event.UtcEventTime));
        }

        private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.RegisterOffensiveFoulTurnover(@event.GameActionId, @event.FoulId, @event.UtcEventTime));
        }

        private void ApplyEvent(FoulAwardedWithFreeThrowsEventDto @event)
        {
            OnGameAction(@event, match => match.AwardFoulWithFreeThrows(@event.GameActionId, @event.FreeThrowCount, @event.UtcEventTime));
        }

        private void ApplyEvent(FoulInsertedEventDto @event)
        {
            // Insert variants carry a Position and every attribute at once, instead of the staged
            // register, allocate and assign sequence.
            OnGameAction(@event, match => match.InsertFoul(@event.Position, @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.FoulType, @event.AwardedFreeThrowCount));
        }

        private void ApplyEvent(FoulEditedEventDto @event)
        {
            // An edit resends the full attribute set of the foul rather than only the changed
            // fields.
            OnGameAction(@event, match => match.EditFoul(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.FoulType, @event.AwardedFreeThrowCount));
        }

        private void ApplyEvent(FoulOnRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddFoulOn(@event.GameActionId, @event.FoulId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(FoulOnEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditFoulOn(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(FreeThrowRegisteredEventDto @event)
        {
            // AddFreeThrow and InsertFreeThrow take SecondChancePoints before IsFastBreak, while
            // EditFreeThrow takes IsFastBreak first. Keep each call matched to its own signature
            // when adding fields.
            OnGameAction(@event, match =>
                match.AddFreeThrow(
                    @event.GameActionId, @event.GameTime, @event.SequenceLength, @event.ShotSequenceNo, @event.TeamId, @event.PlayerId,
                    @event.Succeeded, @event.SecondChancePoints, @event.IsFastBreak, @event.PointsFromTurnover));
        }

        private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto @event)
        {
            // Links the automatic rebound to the free throw identified by FreeThrowId.
            OnGameAction(@event, match => match.RegisterFreeThrowAutoRebound(@event.GameActionId, @event.FreeThrowId, @event.UtcEventTime));
        }

        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.UpdateFreeThrowResult(@event.GameActionId, @event.Succeeded, @event.UtcEventTime));
        }

        private void ApplyEvent(FreeThrowInsertedEventDto @event)
        {
            OnGameAction(@event, match =>
                match.InsertFreeThrow(
                    @event.Position, @event.GameActionId, @event.GameTime, @event.TeamId, @event.ShotSequenceNo, @event.SequenceLength,
                    @event.PlayerId, @event.Succeeded, @event.SecondChancePoints, @event.IsFastBreak, @event.PointsFromTurnover));
        }

        private void ApplyEvent(FreeThrowEditedEventDto @event)
        {
            OnGameAction(@event, match =>
                match.EditFreeThrow(
                    @event.GameActionId, @event.GameTime, @event.SequenceLength, @event.ShotSequenceNo, @event.TeamId, @event.PlayerId, @event.Succeeded,
                    @event.IsFastBreak, @event.SecondChancePoints, @event.PointsFromTurnover));
        }

        private void ApplyEvent(PlayersForJumpBallSelectedEventDto @event)
        {
            // Selecting jump-ball players only stores the two player ids; it creates no game
            // action id.
            OnGameAction(@event, match => match.SetJumpBallPlayers(@event.Team1PlayerId, @event.Team2PlayerId));
        }

        private void ApplyEvent(JumpBallRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddJumpBall(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(JumpBallRecoveredEventDto @event)
        {
            // Recovery passes both the won and lost action ids along with the winning team.
            OnGameAction(@event, match => match.RecoverJumpball(@event.GameActionId, @event.GameTime, @event.JumpBallWonId, @event.JumpBallLostId, @event.WinnerTeamId));
        }

        private void ApplyEvent(JumpBallEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditJumpBall(@event.GameActionId, @event.Team1PlayerId, @event.Team2PlayerId, @event.WinnerTeamId, @event.UtcEventTime));
        }

        private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
        {
            // A registered jump-ball situation carries the team awarded the ball; its edit form
            // only changes reason and time.
            OnGameAction(@event, match => match.AddJumpBallSituation(@event.GameActionId, @event.Reason, @event.GameTime, @event.BallAwardedTeamId));
        }

        private void ApplyEvent(JumpBallSituationEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditJumpBallSituation(@event.GameActionId, @event.Reason, @event.GameTime));
        }

        private void ApplyEvent(ReboundRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddRebound(@event.GameActionId, @event.GameTime, @event.ShotId, @event.TeamId, @event.PlayerId));
        }

        private void ApplyEvent(ReboundEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditRebound(@event.GameActionId, @event.GameTime, @event.TeamId, @event.PlayerId));
        }

        private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            // One SubstitutionGroupId holds several player substitutions. Edits send modified,
            // added and deleted entries as separate collections.
            OnGameAction(@event, match => match.AddSubstitution(@event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions));
        }

        private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
        {
            OnGameAction(@event, match => match.InsertSubstitution(@event.Position, @event.SubstitutionGroupId, @event.GameTime, @event.TeamId, @event.PlayerSubstitutions));
        }

        private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
        {
            OnGameAction(@event, match =>
                match.EditSubstitutionGroup(
                    @event.SubstitutionGroupId, @event.TeamId, @event.GameTime, @event.ModifiedSubstitutions,
                    @event.AddedSubstitutions, @event.DeletedSubstitutionIds));
        }

        private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        {
            // No player or shot type is set here; the allocated and shot-type-assigned handlers
            // below set them on the same GameActionId.
            OnGameAction(@event, match =>
                match.AddFieldGoal(
                    @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.Succeeded, @event.SecondChancePoints,
                    @event.PointsFromTurnover));
        }

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            OnGameAction(@event, match => match.AllocateFieldGoal(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(FieldGoalShotTypeAssignedEventDto @event)
        {
            // The fast-break flag is set together with the shot type rather than at registration.
            OnGameAction(@event, match => match.AssignFieldGoalShotType(@event.GameActionId, @event.ShotType, @event.IsFastBreak, @event.UtcEventTime));
        }

        private void ApplyEvent(FieldGoalInsertedEventDto @event)
        {
            OnGameAction(@event, match =>
                match.InsertFieldGoal(
                    @event.Position, @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId,
                    @event.Succeeded, @event.ShotType, @event.SecondChancePoints, @event.IsFastBreak, @event.PointsFromTurnover));
        }

        private void ApplyEvent(FieldGoalEditedEventDto @event)
        {
            OnGameAction(@event, match =>
                match.EditFieldGoal(
                    @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.Succeeded, @event.ShotType,
                    @event.IsFastBreak, @event.SecondChancePoints, @event.PointsFromTurnover));
        }

        private void ApplyEvent(TimeoutRegisteredEventDto @event)
        {
            // Registration carries no blood-rule or call-review flag; only the insert and edit
            // forms below pass them.
            OnGameAction(@event, match => match.AddTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId));
        }

        private void ApplyEvent(TimeoutInsertedEventDto @event)
        {
            OnGameAction(@event, match => match.InsertTimeout(@event.Position, @event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId, @event.IsBloodRule, @event.IsCallReview));
        }

        private void ApplyEvent(TimeoutEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId, @event.IsBloodRule, @event.IsCallReview));
        }

        private void ApplyEvent(TurnoverRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddTurnover(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId));
        }

        private void ApplyEvent(TurnoverAllocatedEventDto @event)
        {
            OnGameAction(@event, match => match.AllocateTurnover(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(TurnoverTypeAssignedEventDto @event)
        {
            OnGameAction(@event, match => match.AssignTurnoverType(@event.GameActionId, @event.TurnoverType, @event.UtcEventTime));
        }

        private void ApplyEvent(StealRegisteredEventDto @event)
        {
            // A steal is linked to its turnover through TurnoverId.
            OnGameAction(@event, match => match.AddSteal(@event.GameActionId, @event.TurnoverId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(StealEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditSteal(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(TurnoverInsertedEventDto @event)
        {
            OnGameAction(@event, match => match.InsertTurnover(@event.Position, @event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.TurnoverType));
        }

        private void ApplyEvent(TurnoverEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditTurnover(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId, @event.PlayerId, @event.TurnoverType));
        }

        private void ApplyEvent(ClockAdjustedEventDto @event)
        {
            // The int cast truncates TotalSeconds toward zero: an adjustment of -2.7 s becomes -2,
            // and +0.9 s becomes 0.
            OnGameAction(@event, match => match.AdjustClock((int)@event.Adjustment.TotalSeconds, @event.ClockStateAfterAdjustment));
        }

        private void ApplyEvent(ClockStoppedEventDto @event)
        {
            OnGameAction(@event, match => match.StopClock(@event.ClockState));
        }

        private void ApplyEvent(ClockStartedEventDto @event)
        {
            OnGameAction(@event, match => match.StartClock(@event.ClockState));
        }

        private void OnGameSettingsUpdated(GameRulesUpdatedEventDto @event)
        {
            // The match setup is built from the game rules through CreateSetup.
            OnGameAction(@event, match => match.CreateSetup(@event.GameRules));
        }

        private void OnStatisticiansUpdated(StatisticiansUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.SetupStatisticians(@event.Statisticians));
        }

        private void OnOfficialsUpdated(OfficialsUpdatedEventDto @event)
        {
            // ToArray copies the officials sequence into an array before it reaches MatchValue.
            OnGameAction(@event, match => match.SetupOfficials(@event.Officials.ToArray()));
        }

        private void OnTeamMembersUpdated(TeamMembersUpdatedEventDto @event)
        {
            // TeamId is cast to int before reaching MatchValue; the members are copied into an
            // array.
            OnGameAction(@event, match => match.SetupTeamCoaches((int)@event.TeamId, @event.Members.ToArray()));
        }

        private void OnTeamPlayersUpdated(TeamPlayersUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.SetupTeamPlayers((int)@event.TeamId, @event.Players));
        }

        private void OnTeamGeneralInformationUpdated(TeamGeneralInfoUpdatedEventDto @event)
        {
            // Only the name, long code, short name and DwhTeamId are taken from the team info.
            OnGameAction(@event, match => match.SetupTeamDetails((int)@event.TeamId, @event.TeamInfo.Name, @event.TeamInfo.LongCode, @event.TeamInfo.ShortName, @event.TeamInfo.DwhTeamId));
        }

        private void OnGeneralGameDetailsUpdated(GeneralGameDetailsUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.SetGeneralInfo(@event));
        }

        private void OnGameActionsMoved(GameActionsMovedEventDto @event)
        {
            // Reorders the listed game events so they follow the target event id.
            OnGameAction(@event, match => match.MoveGameEvents(@event.TargetEventIdToInsertAfter, @event.GameEventIds));
        }

        /// <summary>
        /// Overload for updaters that produce no stream messages: the change is applied under the
        /// match lock and nothing is sent. When a lambda returns IdMessageBase[], C# overload
        /// resolution prefers the Func overload below. A MatchValue method that returns void
        /// therefore lands here, and one that returns messages gets streamed.
        /// </summary>
        private void OnGameAction(EventDto @event, Action<MatchValue> updater)
        {
            var match = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (match)
            {
                updater(match);
            }
        }

        /// <summary>
        /// Applies the change and publishes its messages while still holding the lock. For one
        /// fixture, the sends therefore happen in the same order as the changes that produced them.
        /// </summary>
        private void OnGameAction(EventDto @event, Func<MatchValue, IdMessageBase[]> eventHandler)
        {
            var match = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (match)
            {
                var streamMessages = eventHandler(match);
                // The update is kept even when streaming is not allowed; only its messages are
                // dropped.
                if (!match.CanPublishToLiveStream())
                {
                    return;
                }

                PublishMessagesToLiveStream(match, streamMessages);
            }
        }

        /// <summary>
        /// Runs after a fixture's read model is rebuilt. It reopens the live stream only for a
        /// publishable, finished fixture that has a stored acknowledgement and whose finalization
        /// message id is above that acknowledgement.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, MatchValue aggregatedValue)
        {
            if (!aggregatedValue.CanPublishToLiveStream())
            {
                return;
            }

            // Only the Finished state qualifies; a match in any other state returns here.
            if (aggregatedValue.State != MatchStateDto.Finished)
            {
                return;
            }

            var lastAcknowledgedMessageId = fixturePublishStatusRepository.GetLastAcknowledgedMessageId(fixtureId);
            // Null means no acknowledgement was ever stored for this fixture here, so there is
            // nothing to compare the finalization id against.
            if (lastAcknowledgedMessageId == null)
            {
                Logger.Debug("Game appears to be not scouted from this computer. Skipping verification of unpublished live stream messages. Fixture ID: {0}", fixtureId);
                return;
            }

            // A missing finalization id becomes 0, so only a negative stored id could then trigger
            // a relaunch.
            var matchCompleteMessageId = aggregatedValue.MatchCompleteMessageId.GetValueOrDefault();
            // Example: acknowledged 120 with finalization message 125 leaves 121 to 125
            // unconfirmed, so a client is launched. Acknowledged 125 or more returns without
            // action.
            if (lastAcknowledgedMessageId.Value < matchCompleteMessageId)
            {
                Logger.Notice(
                    "Game was scouted from this computer. It was finalized but some live stream messages appear not received/acknowledged by Stats Enginge. Last acknowledged ID: {0}, Finalization ID: {1}). Launching live stream connection to ensure that game is finalized on Stats Engine side. Fixture ID: {2}",
                    lastAcknowledgedMessageId.GetValueOrDefault(), matchCompleteMessageId, fixtureId);

                // Resending is bound on this client, so any resend request it raises is answered
                // by LiveStreamClientMessageResendingRequested from the stored messages.
                LaunchLiveStreamClient(fixtureId);
            }
        }

        /// <summary>
        /// Forces creation. An existing client for the same fixture is reused as it is, and a
        /// client for another fixture is disposed first.
        /// </summary>
        private void LaunchLiveStreamClient(string fixtureId)
        {
            GetLiveStreamClient(fixtureId, forceCreate: true);
        }

        /// <summary>
        /// Used by post-game submission. No resend handler is attached, so resend requests cannot
        /// start a second send of messages that SubmitPostGameEdits is sending itself. If a client
        /// for this fixture already exists, it is returned unchanged with whatever handlers it was
        /// created with.
        /// </summary>
        private ILiveStreamClient GetLiveStreamClientWithoutResending(string fixtureId)
        {
            return GetLiveStreamClient(fixtureId, forceCreate: true, bindMessageResending: false);
        }

        /// <summary>
        /// Returns the current client, replacing it when it belongs to another fixture. Without
        /// forceCreate no client is created, so the result may be null: with a client open for
        /// fixture A, a call for B disposes it and returns null. The connection is started only
        /// when a new client is made.
        /// </summary>
        private ILiveStreamClient GetLiveStreamClient(string fixtureId, bool forceCreate = false, bool bindMessageResending = true)
        {
            if (liveStreamClient != null && liveStreamClient.FixtureId != fixtureId)
            {
                DisposeLiveStreamClient();
            }

            if (liveStreamClient == null && forceCreate)
            {
                Logger.Debug("Creating LiveStreamClient for Fixture ID: {0}", fixtureId);
                liveStreamClient = liveStreamClientFactory.CreateClient(liveStreamConnection, fixtureId);
                // Handlers are attached before the connection is started, so events raised once it
                // runs reach them.
                liveStreamClient.Connected += LiveStreamClientConnected;
                liveStreamClient.Disconnected += LiveStreamClientDisconnected;
                liveStreamClient.Connecting += LiveStreamClientConnecting;
                liveStreamClient.OutgoingMessagesQueued += LiveStreamClientOnOutgoingMessagesQueued;
                liveStreamClient.MessageAcknowledged += LiveStreamClientMessageAcknowledged;
                if (bindMessageResending)
                {
                    liveStreamClient.MessageResendingRequested += LiveStreamClientMessageResendingRequested;
                }

                liveStreamConnection.Start();
            }

            return liveStreamClient;
        }

        /// <summary>
        /// Queued messages report the newest queued id as sent, paired with the client's last
        /// confirmed id.
        /// </summary>
        private void LiveStreamClientOnOutgoingMessagesQueued(object sender, FixtureMessageEventArgs e)
        {
            var client = (ILiveStreamClient)sender;
            OnLiveStreamProgressChanged(e.FixtureId, e.MessageId, client.LastConfirmedMessageId);
        }

        private void LiveStreamClientMessageAcknowledged(object sender, FixtureMessageEventArgs e)
        {
            // The id is stored before progress is raised; AfterRebootstrap compares this stored
            // value with the finalization id after a restart.
            fixturePublishStatusRepository.UpdateLastAcknowledgedMessageId(e.FixtureId, e.MessageId);
            var client = (ILiveStreamClient)sender;
            // Here the acknowledged id comes from the event and the sent id from the client, the
            // reverse of the queued case.
            OnLiveStreamProgressChanged(e.FixtureId, client.LastSentMessageId, e.MessageId);
        }

        private void OnLiveStreamProgressChanged(string fixtureId, int lastSentMessageId, int lastAcknowledgedMessageId)
        {
            LiveStreamProgressChanged?.Invoke(this,
                new LiveStreamProgressChangedEventArgs(fixtureId, new LiveStreamProgress(lastSentMessageId, lastAcknowledgedMessageId)));
        }

        /// <summary>
        /// Detaches the handlers before Dispose so later events from the old client do not reach
        /// this controller. The finally resets the field even if detaching or Dispose throws,
        /// letting the next forced lookup build a fresh client.
        /// </summary>
        private void DisposeLiveStreamClient()
        {
            if (liveStreamClient == null)
            {
                return;
            }

            Logger.Debug("Disposing LiveStreamClient for Fixture ID: {0}", liveStreamClient.FixtureId);
            try
            {
                liveStreamClient.Connected -= LiveStreamClientConnected;
                liveStreamClient.Disconnected -= LiveStreamClientDisconnected;
                liveStreamClient.Connecting -= LiveStreamClientConnecting;
                liveStreamClient.MessageResendingRequested -= LiveStreamClientMessageResendingRequested;
                liveStreamClient.MessageAcknowledged -= LiveStreamClientMessageAcknowledged;
                liveStreamClient.Dispose();
            }
            finally
            {
                liveStreamClient = null;
            }
        }

        /// <summary>
        /// Filters the messages through the match and sends what remains through the existing
        /// client. It does nothing when nothing remains or no client is open for the fixture.
        /// </summary>
        private void PublishMessagesToLiveStream(MatchValue match, IEnumerable<IdMessageBase> messages)
        {
            IdMessageBase[] messagesAllowedToBeStreamed;
            try
            {
                // ToArray makes the filter run inside the try, so an exception raised while
                // enumerating it is logged and ends the publish instead of escaping to the event
                // handler.
                messagesAllowedToBeStreamed = match.FilterMessagesAllowedToBeStreamed(messages).ToArray();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ex.Message);
                return;
            }

            if (messagesAllowedToBeStreamed.Length == 0)
            {
                return;
            }

            // Not forced: event handling never opens a connection by itself, since a client must
            // already exist from Connect, AfterRebootstrap or post-game submission. If the current
            // client belongs to another fixture, this lookup disposes it and nothing is sent.
            var client = GetLiveStreamClient(match.FixtureId);
            client?.SendMessages(messagesAllowedToBeStreamed);
        }

        /// <summary>
        /// True while any SubmitPostGameEdits call is between its increment and the decrement in
        /// its finally block.
        /// </summary>
        public bool IsSubmitPostGameEditsInProgress
        {
            get { return Interlocked.Read(ref submitPostGameEditsInProgressCount) != 0; }
        }

        /// <summary>
        /// Sends the messages after the client's last confirmed id and blocks until they are
        /// acknowledged. It waits up to 5 s for authentication and then about 300 one-second polls,
        /// throwing TimeoutException if either wait runs out.
        /// </summary>
        public void SubmitPostGameEdits(string fixtureId)
        {
            // Overlapping calls are only logged, never refused; this read is a snapshot taken
            // before this call's own increment.
            var submitCount = Interlocked.Read(ref this.submitPostGameEditsInProgressCount);
            if (submitCount != 0)
            {
                Logger.Warn("SubmitPostGameEdits method called for the Fixture {0}, but previous call(s) not finished (counter: {1}).",
                    fixtureId, submitCount);
            }

            // The incremented value numbers this call in the logs, e.g. #2 when one call was
            // already running.
            submitCount = Interlocked.Increment(ref this.submitPostGameEditsInProgressCount);

            try
            {
                Logger.Info("Submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})", fixtureId, submitCount);
                var match = GetOrCreateAggregatedValue(fixtureId);
                // The whole submission, waits included, runs under the match lock, so handlers and
                // readers for this fixture wait until it returns or throws.
                lock (match)
                {
                    var client = GetLiveStreamClientWithoutResending(fixtureId);
                    WaitForAuthentication(client, 5.Seconds());

                    // Starts one past the client's last confirmed id: confirmed 57 yields messages
                    // from 58 on, and an empty result ends the call early.
                    var dataContracts = match.GetActionMessagesFromSequenceId(client.LastConfirmedMessageId + 1);
                    if (dataContracts.Length == 0)
                    {
                        Logger.Debug("No post-game edit messages to submit for fixture {0} (#{1}).", fixtureId, submitCount);
                        return;
                    }

                    Logger.Debug("Sending {0} message(s) for fixture {1} (#{2})...", dataContracts.Length, fixtureId, submitCount);

                    // The id of the last message sent is the target that the acknowledgement loop
                    // waits for.
                    var lastMessageId = dataContracts[dataContracts.Length - 1].MessageId;
                    client.SendMessages(dataContracts);

                    Logger.Debug("Waiting for the messages to be acknowledged... [Fixture {0} (#{1})]", fixtureId, submitCount);
                    var utcStartTime = DateTime.UtcNow;
                    var timeoutSeconds = 300;
                    bool messagesAcknowledged;
                    // Sleeps before each check, so the first check comes after about one second.
                    // The 300 iterations bound the wait to roughly five minutes, and the loop
                    // stops as soon as the confirmed id reaches the target.
                    do
                    {
                        timeoutSeconds--;
                        Task.Delay(1.Seconds()).Wait();
                        messagesAcknowledged = client.LastConfirmedMessageId >= lastMessageId;
                    }
                    while (!messagesAcknowledged && timeoutSeconds > 0);

                    if (messagesAcknowledged)
                    {
                        Logger.Debug("All messages acknowledged. [Fixture {0} (#{1})]", fixtureId, submitCount);
                        return;
                    }

                    // Elapsed time is measured from before the loop, so the exception reports the
                    // real wait rather than the iteration count.
                    var totalTime = DateTime.UtcNow - utcStartTime;
                    throw new TimeoutException($"Acknowledgement didn't not received for all {dataContracts.Length} sent message(s) in {totalTime.TotalSeconds} s");
                }
            }
            finally
            {
                // The finally block also runs on the early returns and on thrown timeouts, so
                // every increment above is matched by exactly one decrement.
                Logger.Info("Finished submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})", fixtureId, submitCount);
                Interlocked.Decrement(ref this.submitPostGameEditsInProgressCount);
            }
        }

        /// <summary>
        /// Polls Authenticated once per interval, sleeping first. With 5 s and the default 1 s
        /// interval it checks at about 1, 2, 3, 4 and 5 s and then throws. Each delay is awaited
        /// with Wait, so the calling thread blocks.
        /// </summary>
        private static void WaitForAuthentication(ILiveStreamClient liveStreamClient, TimeSpan time, int refreshIntervalSeconds = 1)
        {
            for (var spent = TimeSpan.Zero; spent < time; spent = spent.Add(refreshIntervalSeconds.Seconds()))
            {
                Task.Delay(refreshIntervalSeconds.Seconds()).Wait();
                if (liveStreamClient.Authenticated)
                {
                    return;
                }
            }

            throw new TimeoutException($"Could not connect to warehouse in {time.TotalSeconds} seconds.");
        }

        /// <summary>
        /// Answers a resend request for MessageId by republishing the stored messages from that id.
        /// It first checks that the requested id is at most one past the local last sequence id.
        /// </summary>
        private void LiveStreamClientMessageResendingRequested(object sender, FixtureMessageEventArgs e)
        {
            var match = GetOrCreateAggregatedValue(e.FixtureId);
            lock (match)
            {
                if (!match.CanPublishToLiveStream())
                {
                    return;
                }

                // Example: with LastSequenceId 40, a request for 41 is answered with whatever
                // messages exist from 41. A request for 42 or more stops the connection with the
                // shown reason and disposes the client instead.
                if (e.MessageId > match.LastSequenceId + 1)
                {
                    Logger.Warn("Game appears to be already scouted on another computer. Webcast connection not available. Fixture ID: {0}", e.FixtureId);
                    liveStreamConnection.StopAsync(true, "This game is already scouted on another computer. Webcast connection not available.").Wait();
                    DisposeLiveStreamClient();
                    return;
                }

                // A request for N is recorded as acknowledgement of N - 1 before the messages from
                // N are republished.
                fixturePublishStatusRepository.UpdateLastAcknowledgedMessageId(e.FixtureId, e.MessageId - 1);
                var messages = match.GetActionMessagesFromSequenceId(e.MessageId);
                // Goes through the same filter, and the current client must still belong to this
                // fixture for anything to be sent.
                PublishMessagesToLiveStream(match, messages);
            }
        }

        private void LiveStreamClientConnecting(object sender, EventArgs e)
        {
            LiveStreamStatusChanged?.Invoke(this, new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connecting, null));
        }

        private void LiveStreamClientDisconnected(object sender, DisconnectEventArgs e)
        {
            // IsError selects ConnectionError over Disconnected; the event's message is passed on
            // in both cases.
            var status = e.IsError ? LiveStreamStatus.ConnectionError : LiveStreamStatus.Disconnected;
            LiveStreamStatusChanged?.Invoke(this, new LiveStreamStatusChangedEventArgs(status, e.Message));
        }

        private void LiveStreamClientConnected(object sender, EventArgs e)
        {
            LiveStreamStatusChanged?.Invoke(this, new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connected, null));
        }

        public void Connect(string fixtureId)
        {
            // Connecting always forces a client for this fixture, disposing one open for another
            // fixture.
            LaunchLiveStreamClient(fixtureId);
        }

        public void Disconnect(string fixtureId, LiveStreamStopReason stopReason)
        {
            // Only acts when the current client belongs to this fixture; otherwise the call does
            // nothing.
            if (liveStreamClient != null && liveStreamClient.FixtureId == fixtureId)
            {
                var client = liveStreamClient;
                // Disposal waits for the disconnect task, whatever its outcome. It is skipped if
                // the field by then holds a different client, so a client created in the meantime
                // is left open.
                client.Disconnect(stopReason).ContinueWith(t =>
                {
                    if (ReferenceEquals(liveStreamClient, client))
                    {
                        DisposeLiveStreamClient();
                    }
                });
            }
        }

        /// <summary>
        /// Sets the new port on the shared connection, then drops the current connection with false
        /// and no message.
        /// </summary>
        public void ChangePort(int portNumber)
        {
            liveStreamConnection.PortNumber = portNumber;
            liveStreamConnection.Disconnect(false, null);
        }

        /// <summary>
        /// Never creates a client and returns null when none is open for this fixture. As with any
        /// unforced lookup, a client for a different fixture is disposed by this call.
        /// </summary>
        public LiveStreamProgress GetPublishProgress(string fixtureId)
        {
            var client = GetLiveStreamClient(fixtureId);
            if (client == null)
            {
                return null;
            }

            // Progress is read from the client's own counters, not from the stored
            // acknowledgement.
            return new LiveStreamProgress(client.LastSentMessageId, client.LastConfirmedMessageId);
        }

        /// <summary>
        /// Number of SubmitPostGameEdits calls in progress, changed only through Interlocked. It is
        /// a long so that Interlocked.Read gives an atomic read in 32-bit processes as well.
        /// </summary>
        private long submitPostGameEditsInProgressCount;
    }
}
