/*
 * Keeps one MatchValue read model per fixture up to date from the scouting event stream, and
 * forwards the messages those updates produce to a live stream client. The constructor registers a
 * handler for each event DTO type with Dispatcher. Each handler looks up the fixture's MatchValue
 * and runs the matching update while holding a lock on that object; when the update returns
 * messages and the match allows publishing, they are filtered and sent. At most one live stream
 * client exists at a time. It is kept in a field and replaced when a different fixture needs one,
 * and it is created only by Connect, by AfterRebootstrap for a completed match with unacknowledged
 * messages, and by SubmitPostGameEdits, so event handling sends nothing until one of those has run
 * for the same fixture. Client callbacks report connection status and send/acknowledge progress
 * through two events, store acknowledged message ids in a repository, and replay messages when the
 * server asks for a resend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Publishing;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Aggregators
{
    /// <summary>
    /// Every read and write of a MatchValue in this class happens inside lock(match), so the
    /// MatchValue instance is the per-fixture lock. Any new code that touches a match must take the
    /// same lock, or it can observe a match halfway through an update made by one of the handlers
    /// below.
    /// </summary>
    public class MatchWarehouseReadModelAggregator :
        AltavelReadModelAggregator<MatchValue>, ILiveStreamController
    {
        /// <summary>
        /// Raised synchronously from the client's Connecting, Connected and Disconnected callbacks,
        /// on the thread the client raises them on. A disconnect becomes ConnectionFailure or
        /// Disconnected depending on its IsError flag.
        /// </summary>
        public event EventHandler<LiveStreamStatusChangedEventArgs> LiveStreamStatusChanged;
        /// <summary>
        /// Raised when the client queues outgoing messages and when it receives an acknowledgement.
        /// Each time it carries the last sent and last acknowledged message ids for the fixture.
        /// </summary>
        public event EventHandler<LiveStreamProgressChangedEventArgs> LiveStreamProgressChanged;

        /// <summary>
        /// Shared by every client the factory creates. Start is called on it each time a new client
        /// is made, ChangePort disconnects it, and the resend handler stops it when the fixture
        /// turns out to be scouted elsewhere.
        /// </summary>
        private readonly ILiveStreamConnection liveStreamConnection;
        private readonly ILiveStreamClientFactory liveStreamClientFactory;
        /// <summary>
        /// Stores, per fixture, the id of the last message the server acknowledged.
        /// AfterRebootstrap reads it back to decide whether this computer scouted the game and
        /// whether finalization reached the server.
        /// </summary>
        private readonly IFixturePublishStatusRepository fixturePublishStatusRepository;
        /// <summary>
        /// The single current client, tied to one fixture through its FixtureId.
        /// GetLiveStreamClient disposes it when another fixture is requested, and
        /// DisposeLiveStreamClient resets it to null. It is replaced and cleared at run time, so it
        /// cannot be readonly.
        /// </summary>
        private ILiveStreamClient liveStreamClient;

        /// <summary>
        /// Handlers are registered once, with this instance as the owner. Where several handlers
        /// share a name (ApplyEvent, OnActionModified), the compiler picks the overload from the
        /// DTO type given in each Register call, so adding an event type needs both a Register line
        /// and a matching overload.
        /// </summary>
        public MatchWarehouseReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber,
            ILiveStreamConnection liveStreamConnection, ILiveStreamClientFactory liveStreamClientFactory,
            IFixturePublishStatusRepository fixturePublishStatusRepository) : base(eventStreamSubscriber)
        {
            this.liveStreamConnection = liveStreamConnection;
            this.liveStreamClientFactory = liveStreamClientFactory;
            this.fixturePublishStatusRepository = fixturePublishStatusRepository;

            // Match setup data: licence options, teams, officials, rules, statisticians and
            // general details. FixtureCleared is registered here too and resets the whole match.
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, OnLicenseOptionsSet);
            Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, OnTeamGeneralInformationUpdated);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, OnTeamPlayersUpdated);
            Dispatcher.Register<TeamMembersUpdatedEventDto>(this, OnTeamMembersUpdated);
            Dispatcher.Register<OfficialsUpdatedEventDto>(this, OnOfficialsUpdated);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, OnGameSettingsUpdated);
            Dispatcher.Register<StatisticiansUpdatedEventDto>(this, OnStatisticiansUpdated);
            Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, OnGeneralGameDetailsUpdated);
            Dispatcher.Register<FixtureClearedEventDto>(this, OnFixtureCleared);

            // Clock events. The handlers pass only the clock state, plus the adjustment for
            // ClockAdjusted, and the adjustment is cut to whole seconds.
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock.ClockStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock.ClockStoppedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock.ClockAdjustedEventDto>(this, ApplyEvent);

            // Match state transitions. Delay cancellation has no MatchValue call of its own and
            // reuses DelayGame with a zero delay.
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .PregameStartedEventDto>(this, OnPregameStarted);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .MatchDelayedEventDto>(this, OnMatchDelayed);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .MatchDelayCanceledEventDto>(this, OnMatchDelayCanceled);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .MatchStartedEventDto>(this, OnMatchStarted);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .MatchInterruptedEventDto>(this, OnMatchInterrupted);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .MatchCancelledEventDto>(this, OnMatchCancelled);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .MatchRescheduledEventDto>(this, OnMatchRescheduled);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .MatchFinishedEventDto>(this, OnMatchFinished);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .MatchCompletedEventDto>(this, OnMatchCompleted);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
                .MatchResultProtestedEventDto>(this, OnMatchResultProtested);

            // Period lifecycle: setup with the period number, then start, finish and confirmation,
            // each stamped with the event's UTC time.
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
                .PeriodSetupEventDto>(this, OnPeriodSetup);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
                .PeriodStartedEventDto>(this, OnPeriodStarted);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
                .PeriodFinishedEventDto>(this, OnPeriodFinished);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
                .PeriodConfirmedEventDto>(this, OnPeriodConfirmed);

            // Play-by-play actions. Each action type has Registered, Inserted and Edited forms.
            // Inserted forms carry a Position in addition to the action data, and Edited forms
            // name the existing action by its id. Some Registered forms carry only part of the
            // data; later Allocated or TypeAssigned events add the player and type for the same
            // GameActionId.
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.AssistRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.AssistEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.BlockRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.BlockEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulAwardedWithFreeThrowsEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulOnRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulOnEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowAutoReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.PlayersForJumpBallSelectedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallRecoveredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallSituationEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.ReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.ReboundEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions.SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions.SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions.SubstitutionGroupEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalShotTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts.TimeoutRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts.TimeoutInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts.TimeoutEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.StealEditedEventDto>(this, ApplyEvent);

            // Changes that apply to any action type: removal, time and field-location edits (both
            // routed to OnActionModified overloads), and flag changes on a batch of actions.
            Dispatcher.Register<GameActionRemovedEventDto>(this, OnGameActionRemoved);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, OnActionModified);
            Dispatcher.Register<GameActionTimeModifiedEventDto>(this, OnActionModified);
            Dispatcher.Register<GameActionsFlagsModifiedEventDto>(this, OnEventsFlagsModified);

            // Possession, score status, line-ups and shooting direction. PlayersOnCourtChanged and
            // TeamShootingDirectionUpdated go to ApplyEvent overloads rather than On* methods.
            // GameActionsMoved passes the moved ids and the id they go after.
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
        /// Reads under the match lock, so the value is never read while a handler for the same
        /// fixture is half way through an update. The resend handler compares requested ids against
        /// this same LastSequenceId.
        /// </summary>
        public int GetLastSequenceId(string fixtureId)
        {
            MatchValue match = GetOrCreateAggregatedValue(fixtureId);
            lock (match)
            {
                return match.LastSequenceId;
            }
        }

        /// <summary>
        /// Returns MatchValue's action messages starting at messageSequenceId. SubmitPostGameEdits
        /// and the resend handler call the same MatchValue method, each with its own start id.
        /// </summary>
        public IdMessageBase[] GetActionMessagesFromSequenceId(string fixtureId, int messageSequenceId)
        {
            MatchValue match = GetOrCreateAggregatedValue(fixtureId);
            lock (match)
            {
                return match.GetActionMessagesFromSequenceId(messageSequenceId);
            }
        }

        public DateTime? GetScheduledStartDate(string fixtureId)
        {
            MatchValue match = GetOrCreateAggregatedValue(fixtureId);
            lock (match)
            {
                return match.ScheduledStartTimeUtc;
            }
        }

        /// <summary>
        /// Same locking pattern as the other queries. AfterRebootstrap reads State directly and
        /// only acts when it is Completed.
        /// </summary>
        public MatchStateDto GetMatchState(string fixtureId)
        {
            MatchValue match = GetOrCreateAggregatedValue(fixtureId);
            lock (match)
            {
                return match.State;
            }
        }

        /// <summary>
        /// Calls Clear directly rather than through OnGameAction. Clear is called as a statement,
        /// so nothing it might return is published, whatever it does.
        /// </summary>
        private void OnFixtureCleared(FixtureClearedEventDto @event)
        {
            MatchValue match = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (match)
            {
                match.Clear();
            }
        }

        /// <summary>
        /// The block-bodied lambda returns nothing, so it can only bind to the Action overload of
        /// OnGameAction. Licence options therefore update the model but never publish, whatever
        /// SetLicenseOptions returns.
        /// </summary>
        private void OnLicenseOptionsSet(LicenseOptionsSetEventDto @event)
        {
            OnGameAction(@event, match => { match.SetLicenseOptions(@event); });
        }

        /// <summary>
        /// An expression-bodied lambda like this binds to the Func overload, and may publish, when
        /// the MatchValue method returns IdMessageBase[]. If the method returns void, the lambda
        /// binds to the Action overload instead.
        /// </summary>
        private void OnPregameStarted(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl.PregameStartedEventDto @event)
        {
            OnGameAction(@event, match => match.StartPregame());
        }

        /// <summary>
        /// The int cast truncates toward zero, so a 90-second delay is passed as 1 minute and a
        /// 45-second delay as 0 minutes.
        /// </summary>
        private void OnMatchDelayed(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
            .MatchDelayedEventDto @event)
        {
            OnGameAction(@event,
                match => match.DelayGame(@event.UtcEventTime, (int) @event.Delay.TotalMinutes, @event.DelayReason));
        }

        private void OnMatchDelayCanceled(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
            .MatchDelayCanceledEventDto @event)
        {
            // Cancellation is sent as a 0-minute delay with the default reason. DelayGame cannot
            // tell it apart from a sub-minute delay that also has the default reason, since the
            // cast above turns that into 0 as well.
            OnGameAction(@event, match => match.DelayGame(@event.UtcEventTime, 0, default));
        }

        private void OnMatchStarted(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl.MatchStartedEventDto @event)
        {
            OnGameAction(@event, match => match.StartGame(@event.UtcEventTime));
        }

        /// <summary>
        /// Passes both wall-clock time and the period clock time. The Delay is passed as the event
        /// holds it, with no conversion to minutes, unlike OnMatchDelayed.
        /// </summary>
        private void OnMatchInterrupted(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
            .MatchInterruptedEventDto @event)
        {
            OnGameAction(@event,
                match => match.InterruptGame(@event.UtcEventTime, @event.PeriodClockTime, @event.Delay,
                    @event.InterruptionReason));
        }

        private void OnMatchCancelled(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
            .MatchCancelledEventDto @event)
        {
            OnGameAction(@event,
                match => match.CancelGame(@event.UtcEventTime));
        }

        private void OnMatchFinished(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
            .MatchFinishedEventDto @event)
        {
            OnGameAction(@event, match => match.FinishGame(@event.UtcEventTime));
        }

        private void OnMatchRescheduled(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
            .MatchRescheduledEventDto @event)
        {
            OnGameAction(@event, match => match.RescheduleGame(@event.UtcEventTime));
        }

        private void OnMatchCompleted(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
            .MatchCompletedEventDto @event)
        {
            OnGameAction(@event, match => match.CompleteGame(@event.UtcEventTime));
        }

        private void OnMatchResultProtested(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
            .MatchResultProtestedEventDto @event)
        {
            OnGameAction(@event, match => match.ProtestGameResult(@event.UtcEventTime));
        }

        /// <summary>
        /// Takes the event's UtcEventTime. The possession arrow and score status handlers below use
        /// TimeActualUtc/GameTime and ActionTime instead.
        /// </summary>
        private void OnBallPossessionChanged(BallPossessionChangedEventDto @event)
        {
            OnGameAction(@event, match => match.ChangePossession(@event.UtcEventTime, @event.BallPossession));
        }

        /// <summary>
        /// Takes TimeActualUtc and GameTime from the event rather than UtcEventTime.
        /// </summary>
        private void OnPossessionArrowChanged(PossessionArrowChangedEventDto @event)
        {
            OnGameAction(@event,
                match => match.ChangePossessionArrow(@event.TimeActualUtc, @event.GameTime, @event.PossessionArrow));
        }

        private void OnScoreStatusChanged(ScoreStatusChangedEventDto @event)
        {
            OnGameAction(@event,
                match => match.ChangeScoreStatus(@event.ActionTime, @event.Status));
        }

        /// <summary>
        /// Set and Edit versions receive the same two starting-five arguments and differ only in
        /// the MatchValue method they call.
        /// </summary>
        private void OnStartingFiveUpdated(StartingFiveUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.SetStartingFive(@event.Team1StartingFive, @event.Team2StartingFive));
        }

        private void OnStartingFiveEdited(StartingFiveEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditStartingFive(@event.Team1StartingFive, @event.Team2StartingFive));
        }

        /// <summary>
        /// Updates one team at a time: only that team's id and its on-court player ids are passed.
        /// </summary>
        private void ApplyEvent(PlayersOnCourtChangedEventDto @event)
        {
            OnGameAction(@event, match => match.UpdatePlayersOnCourt(@event.TeamId, @event.PlayerOnCourtIds));
        }

        /// <summary>
        /// Block body, so it binds to the Action overload: a shooting direction change updates the
        /// model but never publishes, whatever UpdateTeamShootingSide returns.
        /// </summary>
        private void ApplyEvent(TeamShootingDirectionUpdatedEventDto @event)
        {
            OnGameAction(@event, match =>
            {
                match.UpdateTeamShootingSide(@event.Team1ShootingDirection, @event.Team2ShootingDirection);
            });
        }

        /// <summary>
        /// A single event carries every action whose flags changed, and MatchValue receives them as
        /// one batch with the event time.
        /// </summary>
        private void OnEventsFlagsModified(GameActionsFlagsModifiedEventDto @event)
        {
            OnGameAction(@event,
                match => match.HandleGameActionsFlagsUpdates(@event.UtcEventTime, @event.GameActionsWithFlagsUpdated));
        }

        /// <summary>
        /// The two OnActionModified overloads take their arguments in different orders. Here the id
        /// comes first and the UTC time last; in the location overload below the UTC time comes
        /// first.
        /// </summary>
        private void OnActionModified(GameActionTimeModifiedEventDto @event)
        {
            OnGameAction(@event,
                match => match.UpdateGameActionTime(@event.GameActionId, @event.GameClockTime, @event.UtcEventTime));
        }

        /// <summary>
        /// Argument order: UTC time, action id, then location. This is the reverse of the time
        /// overload above, so check it against UpdateLocation when changing either handler.
        /// </summary>
        private void OnActionModified(GameActionFieldLocationModifiedEventDto @event)
        {
            OnGameAction(@event,
                match => match.UpdateLocation(@event.UtcEventTime, @event.GameActionId, @event.Location));
        }

        /// <summary>
        /// Only the period number and the event time reach MatchValue. The start, finish and
        /// confirm handlers below pass just the time.
        /// </summary>
        private void OnPeriodSetup(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
            .PeriodSetupEventDto @event)
        {
            OnGameAction(@event, match => match.SetupPeriod(@event.UtcEventTime, @event.Period));
        }

        private void OnPeriodFinished(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
            .PeriodFinishedEventDto @event)
        {
            OnGameAction(@event, match => match.EndPeriod(@event.UtcEventTime));
        }

        private void OnPeriodConfirmed(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
            .PeriodConfirmedEventDto @event)
        {
            OnGameAction(@event, match => match.ConfirmPeriod(@event.UtcEventTime));
        }

        private void OnPeriodStarted(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
            .PeriodStartedEventDto @event)
        {
            OnGameAction(@event, match => match.StartPeriod(@event.UtcEventTime));
        }

        /// <summary>
        /// Removal is by GameActionId only; the action's type is not passed.
        /// </summary>
        private void OnGameActionRemoved(GameActionRemovedEventDto @event)
        {
            OnGameAction(@event, match => match.RemoveAction(@event.GameActionId, @event.UtcEventTime));
        }

        /// <summary>
        /// ShotId ties the new assist to its shot. The edited form below can change only the
        /// player, not the shot.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.AssistRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddAssist(@event.GameActionId, @event.ShotId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.AssistEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditAssist(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        /// <summary>
        /// FieldGoalId ties the block to the shot it stopped. Editing a block changes only its
        /// player.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.BlockRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddBlock(@event.GameActionId, @event.FieldGoalId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.BlockEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditBlock(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        /// <summary>
        /// Registration carries no player or foul type. FoulAllocated and FoulTypeAssigned add
        /// those later for the same GameActionId, while FoulInserted and FoulEdited carry
        /// everything in one event.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddFoul(@event.GameActionId, @event.GameTime, @event.TeamId, @event.Location));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulAllocatedEventDto @event)
        {
            OnGameAction(@event, match => match.AllocateFoul(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulTypeAssignedEventDto @event)
        {
            OnGameAction(@event,
                match => match.AssignFoulType(@event.GameActionId, @event.FoulType, @event.UtcEventTime));
        }

        /// <summary>
        /// Links a new turnover action to an existing foul through FoulId, so the foul has to be
        /// known to the match for this to connect.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.OffensiveFoulTurnoverRegisteredEventDto @event)
        {
            OnGameAction(@event,
                match => match.RegisterOffensiveFoulTurnover(@event.GameActionId, @event.FoulId, @event.UtcEventTime));
        }

        /// <summary>
        /// FreeThrowCount is attached to an existing foul. The insert and edit forms carry it as
        /// AwardedFreeThrowCount inside the full foul data instead.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulAwardedWithFreeThrowsEventDto @event)
        {
            OnGameAction(@event,
                match => match.AwardFoulWithFreeThrows(@event.GameActionId, @event.FreeThrowCount, @event.UtcEventTime));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulInsertedEventDto @event)
        {
            OnGameAction(@event,
                match => match.InsertFoul(@event.Position, @event.GameActionId, 
                    @event.GameTime, @event.Location, @event.TeamId,
                    @event.PlayerId, @event.FoulType, @event.AwardedFreeThrowCount));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditFoul(@event.GameActionId,
                    @event.GameTime, @event.Location, @event.TeamId,
                    @event.PlayerId, @event.FoulType, @event.AwardedFreeThrowCount));
        }

        /// <summary>
        /// FoulId links the fouled player's record to its foul. The edited form changes only the
        /// player.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulOnRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddFoulOn(@event.GameActionId, @event.FoulId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls.FoulOnEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditFoulOn(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        /// <summary>
        /// The argument order differs between AddFreeThrow, InsertFreeThrow and EditFreeThrow. Here
        /// SequenceLength comes before ShotSequenceNo and TeamId; the insert form takes TeamId,
        /// ShotSequenceNo, SequenceLength; and the edit form swaps IsFastBreak and
        /// SecondChancePoints. Match each call against its own MatchValue signature.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddFreeThrow(@event.GameActionId, @event.GameTime, @event.SequenceLength, @event.ShotSequenceNo, @event.TeamId, @event.PlayerId, @event.Succeeded, @event.SecondChancePoints, @event.IsFastBreak, @event.PointsFromTurnover));
        }

        /// <summary>
        /// Registers a rebound generated for a free throw, linked through FreeThrowId rather than a
        /// team or player.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowAutoReboundRegisteredEventDto @event)
        {
            OnGameAction(@event,
                match => match.RegisterFreeThrowAutoRebound(@event.GameActionId, @event.FreeThrowId, @event.UtcEventTime));
        }

        /// <summary>
        /// Changes only whether an existing free throw succeeded. Every other field stays as it was
        /// registered.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowResultUpdatedEventDto @event)
        {
            OnGameAction(@event,
                match => match.UpdateFreeThrowResult(@event.GameActionId, @event.Succeeded, @event.UtcEventTime));
        }

        /// <summary>
        /// Position says where the inserted free throw goes. Note TeamId, ShotSequenceNo,
        /// SequenceLength order, unlike AddFreeThrow.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowInsertedEventDto @event)
        {
            OnGameAction(@event,
                match => match.InsertFreeThrow(@event.Position, @event.GameActionId,
                    @event.GameTime, @event.TeamId, @event.ShotSequenceNo, @event.SequenceLength, 
                    @event.PlayerId, @event.Succeeded, @event.SecondChancePoints, @event.IsFastBreak, @event.PointsFromTurnover));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FreeThrowEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditFreeThrow(@event.GameActionId,
                    @event.GameTime, @event.SequenceLength, @event.ShotSequenceNo, @event.TeamId,
                    @event.PlayerId, @event.Succeeded, @event.IsFastBreak, @event.SecondChancePoints, @event.PointsFromTurnover));
        }

        /// <summary>
        /// Carries no action id or time. Only the two selected player ids reach MatchValue.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.PlayersForJumpBallSelectedEventDto @event)
        {
            OnGameAction(@event,
                match => match.SetJumpBallPlayers(@event.Team1PlayerId, @event.Team2PlayerId));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddJumpBall(@event.GameActionId, @event.GameTime));
        }

        /// <summary>
        /// Recovery names both the won and the lost jump ball ids and the winning team, so it can
        /// refer to two earlier actions.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallRecoveredEventDto @event)
        {
            OnGameAction(@event,
                match => match.RecoverJumpball(@event.GameActionId, @event.GameTime, @event.JumpBallWonId,
                    @event.JumpBallLostId, @event.WinnerTeamId));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditJumpBall(@event.GameActionId, @event.Team1PlayerId, @event.Team2PlayerId,
                    @event.WinnerTeamId, @event.UtcEventTime));
        }

        /// <summary>
        /// BallAwardedTeamId is passed only on registration. The edited form can change the reason
        /// and time but passes no awarded team.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallSituationRegisteredEventDto @event)
        {
            OnGameAction(@event,
                match => match.AddJumpBallSituation(@event.GameActionId, @event.Reason, @event.GameTime, @event.BallAwardedTeamId));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls.JumpBallSituationEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditJumpBallSituation(@event.GameActionId, @event.Reason, @event.GameTime));
        }

        /// <summary>
        /// ShotId links the rebound to its shot. Editing cannot change that link, since EditRebound
        /// receives no ShotId.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.ReboundRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddRebound(@event.GameActionId,
                @event.GameTime, @event.ShotId, @event.TeamId, @event.PlayerId));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.ReboundEditedEventDto @event)
        {
            OnGameAction(@event, match => match.EditRebound(@event.GameActionId,
                @event.GameTime, @event.TeamId, @event.PlayerId));
        }

        /// <summary>
        /// Substitutions are keyed by SubstitutionGroupId, not GameActionId, and a whole group of
        /// player swaps for one team is passed at once.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions.SubstitutionGroupRegisteredEventDto @event)
        {
            OnGameAction(@event,
                match => match.AddSubstitution(@event.SubstitutionGroupId, @event.GameTime, @event.TeamId,
                    @event.PlayerSubstitutions));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions.SubstitutionGroupInsertedEventDto @event)
        {
            OnGameAction(@event,
                match => match.InsertSubstitution(@event.Position, @event.SubstitutionGroupId, @event.GameTime,
                    @event.TeamId,
                    @event.PlayerSubstitutions));
        }

        /// <summary>
        /// Edits arrive as a diff, with modified, added and deleted substitutions passed
        /// separately. TeamId precedes GameTime here, the reverse of AddSubstitution and
        /// InsertSubstitution.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions.SubstitutionGroupEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditSubstitutionGroup(@event.SubstitutionGroupId, @event.TeamId, @event.GameTime,
                    @event.ModifiedSubstitutions, @event.AddedSubstitutions, @event.DeletedSubstitutionIds));
        }

        /// <summary>
        /// Registration carries no player, shot type or fast-break flag. FieldGoalAllocatedToPlayer
        /// and FieldGoalShotTypeAssigned supply them later for the same GameActionId.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalRegisteredEventDto @event)
        {
            OnGameAction(@event,
                match => match.AddFieldGoal(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId,
                    @event.Succeeded, @event.SecondChancePoints, @event.PointsFromTurnover));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalAllocatedToPlayerEventDto @event)
        {
            OnGameAction(@event,
                match => match.AllocateFieldGoal(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        /// <summary>
        /// Fast-break status arrives together with the shot type rather than with the original
        /// registration.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalShotTypeAssignedEventDto @event)
        {
            OnGameAction(@event,
                match => match.AssignFieldGoalShotType(@event.GameActionId, @event.ShotType, @event.IsFastBreak, @event.UtcEventTime));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalInsertedEventDto @event)
        {
            OnGameAction(@event,
                match => match.InsertFieldGoal(@event.Position, @event.GameActionId,
                    @event.GameTime, @event.Location, @event.TeamId,
                    @event.PlayerId, @event.Succeeded, @event.ShotType, @event.SecondChancePoints, @event.IsFastBreak, @event.PointsFromTurnover));
        }

        /// <summary>
        /// Same fields as the insert form without Position, but IsFastBreak comes before
        /// SecondChancePoints here and after it in InsertFieldGoal.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots.FieldGoalEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditFieldGoal(@event.GameActionId,
                    @event.GameTime, @event.Location, @event.TeamId,
                    @event.PlayerId, @event.Succeeded, @event.ShotType, @event.IsFastBreak, @event.SecondChancePoints, @event.PointsFromTurnover));
        }

        /// <summary>
        /// Registration has no blood-rule or call-review flags. Only the insert and edit forms pass
        /// them.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts.TimeoutRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts.TimeoutInsertedEventDto @event)
        {
            OnGameAction(@event,
                match => match.InsertTimeout(@event.Position, @event.GameActionId, @event.GameTime, @event.TimeoutType,
                    @event.TeamId, @event.IsBloodRule, @event.IsCallReview));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts.TimeoutEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditTimeout(@event.GameActionId, @event.GameTime, @event.TimeoutType, @event.TeamId,
                    @event.IsBloodRule, @event.IsCallReview));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddTurnover(@event.GameActionId, @event.GameTime, @event.Location, @event.TeamId));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverAllocatedEventDto @event)
        {
            OnGameAction(@event,
                match => match.AllocateTurnover(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverTypeAssignedEventDto @event)
        {
            OnGameAction(@event,
                match => match.AssignTurnoverType(@event.GameActionId, @event.TurnoverType, @event.UtcEventTime));
        }

        /// <summary>
        /// TurnoverId links the steal to the turnover it caused. The edited form changes only the
        /// player.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.StealRegisteredEventDto @event)
        {
            OnGameAction(@event, match => match.AddSteal(@event.GameActionId, @event.TurnoverId, @event.PlayerId, @event.UtcEventTime));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.StealEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditSteal(@event.GameActionId, @event.PlayerId, @event.UtcEventTime));
        }

        /// <summary>
        /// Inserted turnovers carry player and type directly, so they need no later Allocated or
        /// TypeAssigned events.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverInsertedEventDto @event)
        {
            OnGameAction(@event,
                match => match.InsertTurnover(@event.Position, @event.GameActionId,
                    @event.GameTime, @event.Location, @event.TeamId,
                    @event.PlayerId, @event.TurnoverType));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers.TurnoverEditedEventDto @event)
        {
            OnGameAction(@event,
                match => match.EditTurnover(@event.GameActionId,
                    @event.GameTime, @event.Location, @event.TeamId,
                    @event.PlayerId, @event.TurnoverType));
        }

        /// <summary>
        /// The int cast on TotalSeconds truncates toward zero, so an adjustment of 2.7 s is passed
        /// as 2 and one of -2.7 s as -2. Sub-second parts are lost, while the clock state after the
        /// adjustment is passed as received.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock.ClockAdjustedEventDto @event)
        {
            OnGameAction(@event,
                match => match.AdjustClock((int) @event.Adjustment.TotalSeconds, @event.ClockStateAfterAdjustment));
        }

        /// <summary>
        /// Stop and start pass only the clock state carried by the event, not the event time.
        /// </summary>
        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock.ClockStoppedEventDto @event)
        {
            OnGameAction(@event, match => match.StopClock(@event.ClockState));
        }

        private void ApplyEvent(QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Clock.ClockStartedEventDto @event)
        {
            OnGameAction(@event, match => match.StartClock(@event.ClockState));
        }

        /// <summary>
        /// A rules update is passed to CreateSetup with the event's GameRules.
        /// </summary>
        private void OnGameSettingsUpdated(GameRulesUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.CreateSetup(@event.GameRules));
        }

        private void OnStatisticiansUpdated(StatisticiansUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.SetupStatisticians(@event.Statisticians));
        }

        /// <summary>
        /// ToArray builds a new array from the officials collection, so MatchValue receives an
        /// array rather than the event's own collection object.
        /// </summary>
        private void OnOfficialsUpdated(OfficialsUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.SetupOfficials(@event.Officials.ToArray()));
        }

        private void OnTeamMembersUpdated(TeamMembersUpdatedEventDto @event)
        {
            // TeamId is cast to int for the team setup calls, here and in the two handlers below.
            OnGameAction(@event, match => match.SetupTeamCoaches((int) @event.TeamId, @event.Members.ToArray()));
        }

        private void OnTeamPlayersUpdated(TeamPlayersUpdatedEventDto @event)
        {
            OnGameAction(@event, match => match.SetupTeamPlayers((int) @event.TeamId, @event.Players));
        }

        /// <summary>
        /// Only four fields of TeamInfo are passed on: name, long code, short name and DwhTeamId.
        /// </summary>
        private void OnTeamGeneralInformationUpdated(TeamGeneralInfoUpdatedEventDto @event)
        {
            OnGameAction(@event,
                match => match.SetupTeamDetails((int) @event.TeamId, @event.TeamInfo.Name, @event.TeamInfo.LongCode,
                    @event.TeamInfo.ShortName, @event.TeamInfo.DwhTeamId));
        }

        /// <summary>
        /// Block body, so it binds to the Action overload and general details never publish,
        /// whatever SetGeneralInfo returns.
        /// </summary>
        private void OnGeneralGameDetailsUpdated(GeneralGameDetailsUpdatedEventDto @event)
        {
            OnGameAction(@event, match => { match.SetGeneralInfo(@event); });
        }

        /// <summary>
        /// The moved action ids go after TargetEventIdToInsertAfter, in the order the event lists
        /// them.
        /// </summary>
        private void OnGameActionsMoved(GameActionsMovedEventDto @event)
        {
            OnGameAction(@event, match => match.MoveGameEvents(@event.TargetEventIdToInsertAfter, @event.GameEventIds));
        }

        /// <summary>
        /// Used when the delegate returns nothing: the fixture's MatchValue is changed under its
        /// lock and nothing is sent.
        /// </summary>
        private void OnGameAction(EventDto @event, Action<MatchValue> updater)
        {
            MatchValue match = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (match)
            {
                updater(match);
            }
        }

        /// <summary>
        /// Used when the delegate returns messages. The update always runs, even when publishing is
        /// not allowed, so the read model stays complete either way.
        /// </summary>
        private void OnGameAction(EventDto @event, Func<MatchValue, IdMessageBase[]> eventHandler)
        {
            MatchValue match = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (match)
            {
                IdMessageBase[] messages = eventHandler(match);
                // The check runs after the update, so an event that changes whether publishing is
                // allowed already affects its own messages.
                if (!match.CanPublishToLiveStream())
                    return;

                // Sent while still holding the lock, so the messages of one fixture reach the
                // client in the same order their events were applied.
                PublishMessagesToLiveStream(match, messages);
            }
        }

        /// <summary>
        /// Override of the base class hook, which receives a fixture id and its rebuilt MatchValue.
        /// Only a completed match that may publish is checked. For such a match, the stored last
        /// acknowledged id is compared with the id of the match-complete message, and a client with
        /// resend handling is opened when the server is behind.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, MatchValue aggregatedValue)
        {
            if (!aggregatedValue.CanPublishToLiveStream())
                return;

            if (aggregatedValue.State != MatchStateDto.Completed)
                return;

            // Scouted on this computer and finalized
            var lastAcknowledgedMessageId = fixturePublishStatusRepository.GetLastAcknowledgedMessageId(fixtureId);
            if (lastAcknowledgedMessageId == null)
            {
                // Not scouted on this computer
                Logger.Debug("Game appears to be not scouted from this computer. Skipping verification of unpublished live stream messages. Fixture ID: {0}", fixtureId);
                return;
            }

            // A match without a match-complete message id counts as 0, so it launches a client
            // only if the stored id is negative. For example, acknowledged 118 with completion 125
            // gives 118 < 125 and launches a client; acknowledged 125 does nothing.
            var matchCompleteMessageId = aggregatedValue.MatchCompleteMessageId ?? 0;
            if (lastAcknowledgedMessageId < matchCompleteMessageId)
            {
                // Unpublished messages
                Logger.Notice("Game was scouted from this computer. It was finalized but some live stream messages appear not received/acknowledged by Stats Enginge. Last acknowledged ID: {0}, Finalization ID: {1}). Launching live stream connection to ensure that game is finalized on Stats Engine side. Fixture ID: {2}", lastAcknowledgedMessageId.Value, matchCompleteMessageId, fixtureId);
                LaunchLiveStreamClient(fixtureId);
            }
        }

        /// <summary>
        /// Forces creation, with resend handling bound by default, and discards the result. If a
        /// client for the same fixture is already open, it is kept as it is.
        /// </summary>
        private void LaunchLiveStreamClient(string fixtureId)
        {
            GetLiveStreamClient(fixtureId, forceCreate: true);
        }

        /// <summary>
        /// A client created here has no resend handler, so the server's resend requests do not
        /// replay messages through it. If a client for the same fixture is already open, it is
        /// returned unchanged, with whatever handlers it had.
        /// </summary>
        private ILiveStreamClient GetLiveStreamClientWithoutResending(string fixtureId)
        {
            return GetLiveStreamClient(fixtureId, forceCreate: true, bindMessageResending: false);
        }

        /// <summary>
        /// Three steps: dispose the current client if it belongs to another fixture; create one
        /// only when none is left and forceCreate is set; return the field. For example, with a
        /// client open for fixture A, a call for B without forceCreate disposes A's client and
        /// returns null.
        /// </summary>
        private ILiveStreamClient GetLiveStreamClient(string fixtureId, bool forceCreate = false, bool bindMessageResending = true)
        {
            if (liveStreamClient != null && liveStreamClient.FixtureId != fixtureId)
                DisposeLiveStreamClient();

            if (liveStreamClient == null && forceCreate)
            {
                Logger.Debug("Creating LiveStreamClient for Fixture ID: {0}", fixtureId);
                liveStreamClient = liveStreamClientFactory.CreateClient(liveStreamConnection, fixtureId);
                // Subscriptions are made before liveStreamConnection.Start below, so the client's
                // events raised after the start reach this class.
                liveStreamClient.Connected += LiveStreamClientConnected;
                liveStreamClient.Disconnected += LiveStreamClientDisconnected;
                liveStreamClient.Connecting += LiveStreamClientConnecting;
                liveStreamClient.OutgoingMessagesQueued += LiveStreamClientOnOutgoingMessagesQueued;
                liveStreamClient.MessageAcknowledged += LiveStreamClientMessageAcknowledged;
                // Publish and progress callers leave this true. Only SubmitPostGameEdits turns it
                // off.
                if (bindMessageResending)
                    liveStreamClient.MessageResendingRequested += LiveStreamClientMessageResendingRequested;

                // Called on the shared connection each time a new client is created, including
                // when one replaces a client of another fixture.
                liveStreamConnection.Start();
            }

            return liveStreamClient;
        }

        /// <summary>
        /// The queued message id is reported as the last sent id, and the client's
        /// LastConfirmedMessageId as the last acknowledged one. The cast requires the sender to be
        /// an ILiveStreamClient.
        /// </summary>
        private void LiveStreamClientOnOutgoingMessagesQueued(object sender, FixtureMessageEventArgs e)
        {
            var sender_ = (ILiveStreamClient) sender;
            OnLiveStreamProgressChanged(e.FixtureId, e.MessageId, sender_.LastConfirmedMessageId);
        }

        private void LiveStreamClientMessageAcknowledged(object sender, FixtureMessageEventArgs e)
        {
            // Stored before progress is reported. This persisted id is what AfterRebootstrap
            // compares with the match-complete id after a restart.
            fixturePublishStatusRepository.UpdateLastAcknowledgedMessageId(e.FixtureId, e.MessageId);
            var sender_ = (ILiveStreamClient) sender;
            OnLiveStreamProgressChanged(e.FixtureId, sender_.LastSentMessageId, e.MessageId);
        }

        /// <summary>
        /// With no subscribers, the null-conditional call does nothing.
        /// </summary>
        private void OnLiveStreamProgressChanged(string fixtureId, int lastSentMessageId, int lastAcknowledgedMessageId)
        {
            LiveStreamProgressChanged?.Invoke(this, new LiveStreamProgressChangedEventArgs(fixtureId, new LiveStreamProgress(lastSentMessageId, lastAcknowledgedMessageId)));
        }

        /// <summary>
        /// Does nothing when no client is open. The finally clears the field even if unsubscribing
        /// or Dispose throws, so the next GetLiveStreamClient can create a fresh client, while the
        /// exception still reaches the caller.
        /// </summary>
        private void DisposeLiveStreamClient()
        {
            if (liveStreamClient == null)
                return;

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
        /// Filters with the match's own rule, drops empty batches, then sends only through an
        /// already open client for the match's fixture. This path never creates a client, and
        /// looking one up disposes a client that is open for another fixture.
        /// </summary>
        private void PublishMessagesToLiveStream(MatchValue match, IEnumerable<IdMessageBase> messages)
        {
            IdMessageBase[] filteredMessages;
            try
            {
                // ToArray runs the filter inside the try, so an error from a lazily evaluated
                // filter is also caught here rather than at the send.
                filteredMessages = match.FilterMessagesAllowedToBeStreamed(messages).ToArray();
            }
            catch (Exception e)
            {
                // If something is wrong in aggregator, we do not want to halt its operation as
                // otherwise scouting will be impossible while there is no way to resolve the problem.
                Logger.Error(e, e.Message);
                return;
            }

            // Empty batches return before the client lookup, so they never dispose a client of
            // another fixture.
            if (filteredMessages.Length == 0)
                return;

            var liveStreamClient = GetLiveStreamClient(match.FixtureId);
            // Null means no client was created for this fixture, and the filtered messages are not
            // sent.
            if (liveStreamClient == null)
                return;

            liveStreamClient.SendMessages(filteredMessages);
        }

        /// <summary>
        /// A count rather than a flag, so overlapping calls each add and remove one. It is a long
        /// because Interlocked.Read takes a long. With two calls overlapping it reads 2, and the
        /// property stays true until both have finished.
        /// </summary>
        private long submitPostGameEditsInProgressCount = 0;

        public bool IsSubmitPostGameEditsInProgress
        {
            // True while any call is between its increment and the decrement in its finally block.
            get { return Interlocked.Read(ref submitPostGameEditsInProgressCount) != 0; }
        }

        /// <summary>
        /// Sends the messages after the client's last confirmed id, then blocks until the server
        /// confirms them all or about five minutes pass. The match lock is held the whole time, so
        /// handlers and queries for this fixture wait. Overlapping calls are logged but not
        /// prevented.
        /// </summary>
        public void SubmitPostGameEdits(string fixtureId)
        {
            var existingCounter = Interlocked.Read(ref submitPostGameEditsInProgressCount);
            if (existingCounter != 0)
                Logger.Warn("SubmitPostGameEdits method called for the Fixture {0}, but previous call(s) not finished (counter: {1}).", fixtureId, existingCounter);
            // The value after the increment is used only as a log tag and is not unique: two calls
            // that run one after another are both tagged 1.
            var counterId = Interlocked.Increment(ref submitPostGameEditsInProgressCount);
            try
            {
                Logger.Info("Submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})", fixtureId, counterId);

                var match = GetOrCreateAggregatedValue(fixtureId);
                lock (match)
                {
                    // Blocks about 1 to 5 s waiting for authentication and throws TimeoutException
                    // if the client does not authenticate. A client created here has no resend
                    // handler bound.
                    var liveStreamClient = GetLiveStreamClientWithoutResending(fixtureId);
                    WaitForAuthentication(liveStreamClient, 5.Seconds());

                    // Starts one past the server's last confirmed id: with LastConfirmedMessageId
                    // 200, messages from 201 on are sent.
                    var editMessages = match.GetActionMessagesFromSequenceId(liveStreamClient.LastConfirmedMessageId + 1);
                    if (editMessages.Length == 0)
                    {
                        Logger.Debug("No post-game edit messages to submit for fixture {0} (#{1}).", fixtureId, counterId);
                        return;
                    }

                    Logger.Debug("Sending {0} message(s) for fixture {1} (#{2})...", editMessages.Length, fixtureId, counterId);
                    // The array is not empty at this point, so the last element exists, and its id
                    // is the target the wait loop checks against.
                    var editMessagesFinalId = editMessages[editMessages.Length - 1].MessageId;
                    liveStreamClient.SendMessages(editMessages);

                    Logger.Debug("Waiting for the messages to be acknowledged... [Fixture {0} (#{1})]", fixtureId, counterId);
                    var waitStart = DateTime.UtcNow;
                    const int limitTimeoutMs = 5 * 60 * 1000;  // 5 minutes
                    const int delayMs = 1000;  // 1 second
                    // 300000 / 1000 gives 300 polls. The counter drops before each 1 s wait, so
                    // the loop stops after at most 300 waits, about five minutes.
                    var counter = limitTimeoutMs / delayMs;
                    bool success;
                    do
                    {
                        counter--;
                        Task.Delay(1.Seconds()).Wait();
                        // The comparison is >=, so a confirmation of any later id also ends the
                        // wait.
                        success = liveStreamClient.LastConfirmedMessageId >= editMessagesFinalId;
                    } while (!success && counter > 0);

                    if (success)
                    {
                        Logger.Debug("All messages acknowledged. [Fixture {0} (#{1})]", fixtureId, counterId);
                        return;
                    }

                    var waitTime = DateTime.UtcNow - waitStart;
                    // The exception leaves the lock and passes through the finally below, which
                    // still logs and decrements the counter.
                    throw new TimeoutException($"Acknowledgement didn't not received for all {editMessages.Length} sent message(s) in {waitTime.TotalSeconds} s");
                }
            }
            finally
            {
                // Runs for early returns and exceptions alike, so the counter always returns to
                // its earlier value.
                Logger.Info("Finished submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})", fixtureId, counterId);
                Interlocked.Decrement(ref submitPostGameEditsInProgressCount);
            }
        }

        /// <summary>
        /// Waits before each check, so even an already authenticated client costs one interval.
        /// With 5 s and an interval of 1 s, checks happen after 1, 2, 3, 4 and 5 s, and then
        /// TimeoutException is thrown. The calling thread is blocked throughout.
        /// </summary>
        private static void WaitForAuthentication(ILiveStreamClient liveStreamClient, TimeSpan time, int refreshIntervalSeconds = 1)
        {
            for (var waited = TimeSpan.Zero; waited < time; waited = waited.Add(refreshIntervalSeconds.Seconds()))
            {
                Task.Delay(refreshIntervalSeconds.Seconds()).Wait();
                if (liveStreamClient.Authenticated)
                    return;
            }

            throw new TimeoutException($"Could not connect to warehouse in {time.TotalSeconds} seconds.");
        }

        /// <summary>
        /// Runs under the fixture's match lock, and only when publishing is allowed. A requested id
        /// more than one past the local LastSequenceId means the server expects messages this
        /// computer never produced. For example, with LastSequenceId 40 a request for 41 is
        /// accepted and a request for 42 stops the connection.
        /// </summary>
        private void LiveStreamClientMessageResendingRequested(object sender, FixtureMessageEventArgs e)
        {
            var match = GetOrCreateAggregatedValue(e.FixtureId);
            lock (match)
            {
                if (!match.CanPublishToLiveStream())
                    return;

                if (e.MessageId > match.LastSequenceId + 1)
                {
                    Logger.Warn("Game appears to be already scouted on another computer. Webcast connection not available. Fixture ID: {0}", e.FixtureId);
                    // Waits for the shared connection to stop before disposing the client, and
                    // does so while the match lock is still held.
                    liveStreamConnection.StopAsync(
                            true, "This game is already scouted on another computer. Webcast connection not available.")
                        .Wait();

                    DisposeLiveStreamClient();
                    return;
                }

                // we are not dealing with game edits here - only with a messages of last scouted facts

                fixturePublishStatusRepository.UpdateLastAcknowledgedMessageId(e.FixtureId, e.MessageId - 1);

                // Replays from the requested id itself. The messages go through the same filter
                // and existing-client lookup as live publishing.
                var actionMessages = match.GetActionMessagesFromSequenceId(e.MessageId);

                PublishMessagesToLiveStream(match, actionMessages);
            }
        }

        /// <summary>
        /// Connecting carries no message, unlike disconnects.
        /// </summary>
        private void LiveStreamClientConnecting(object sender, EventArgs e)
        {
            LiveStreamStatusChanged?.Invoke(this,
                new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connecting));
        }

        /// <summary>
        /// Disconnects are reported as ConnectionFailure or Disconnected according to IsError, and the message
        /// is passed on.
        /// </summary>
        private void LiveStreamClientDisconnected(object sender, DisconnectEventArgs e)
        {
            LiveStreamStatus streamStatus = e.IsError
                ? LiveStreamStatus.ConnectionFailure
                : LiveStreamStatus.Disconnected;

            LiveStreamStatusChanged?.Invoke(this,
                new LiveStreamStatusChangedEventArgs(streamStatus, e.Message));
        }

        private void LiveStreamClientConnected(object sender, EventArgs e)
        {
            LiveStreamStatusChanged?.Invoke(this, new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connected));
        }

        /// <summary>
        /// Creates or reuses the client for this fixture with resend handling bound. A client open
        /// for another fixture is disposed first.
        /// </summary>
        public void Connect(string fixtureId)
        {
            LaunchLiveStreamClient(fixtureId);
        }

        /// <summary>
        /// Disconnect only acts when the open client belongs to this fixture; disposal runs as a
        /// continuation, whatever the outcome of the disconnect task, while that client is still current.
        /// </summary>
        public void Disconnect(string fixtureId)
        {
            // The field is read once into a local so that the continuation can check whether the
            // field still holds this very client after the disconnect completes.
            var client = liveStreamClient;
            if (client != null && client.FixtureId == fixtureId)
                client.Disconnect()
                    .ContinueWith(t => { if (ReferenceEquals(liveStreamClient, client)) DisposeLiveStreamClient(); });
        }

        public void ChangePort(int portNumber)
        {
            // IP endpoint changed - drop all connections
            liveStreamConnection.PortNumber = portNumber;
            // Only the shared connection gets the new port and is disconnected. The current client
            // object stays in the field.
            liveStreamConnection.Disconnect(false);
        }

        /// <summary>
        /// Never creates a client. It returns null when none is open for this fixture, and a call
        /// for another fixture disposes the open client before returning null.
        /// </summary>
        public LiveStreamProgress GetPublishProgress(string fixtureId)
        {
            var client = GetLiveStreamClient(fixtureId);
            if (client == null)
                return null;

            // The ids are read from the client at the moment of the call, so the result can be
            // behind events that are still being raised.
            return new LiveStreamProgress(client.LastSentMessageId, client.LastConfirmedMessageId);
        }
    }
}
