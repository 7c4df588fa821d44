/*
 * Keeps a per-fixture football game read model current from the event stream and streams its
 * action messages to a warehouse live stream. Each Event is routed by a dynamic call to the
 * ApplyEvent overload for its runtime type, which updates that fixture's GameValue under a lock on
 * it; if publishing is enabled, messages after the client's last sent id are then sent. One client
 * field serves every fixture. It is created when publishing starts, after a rebootstrap or for
 * post-game edits, and disposed when another fixture asks for it. Client events store
 * acknowledgements, answer resend requests and raise status and progress events.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events.Corners;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Events.Injury;
using QuadeTra.LiveStats.Football.Domain.Events.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Events.Movement;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Events.ThrowIn;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Publish.Interfaces;
using QuadeTra.LiveStats.Publish.Models;
using QuadeTra.LiveStats.Utils.Extensions;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;
using Formation = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Formation;
using GameTime = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.GameTime;
using LiveStreamStatus = QuadeTra.LiveStats.DataWarehouse.LiveStream.LiveStreamStatus;
using Statistician = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Statistician;
using Team = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts.Team;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    /// <summary>
    /// Derives from ReadModelAggregatorBase over GameValue and implements ILiveStreamController.
    /// Each fixture has its own GameValue, and the paths that apply events, build message batches
    /// or answer resend requests lock on that instance. The client field and the post-game counter
    /// are shared by all fixtures.
    /// </summary>
    public sealed class LiveStreamAggregator : ReadModelAggregatorBase<GameValue>, ILiveStreamController
        , IDisposable
    {
        #region Fields

        /// <summary>
        /// Shared connection handed to the factory for every client. GetLiveStreamClient starts it
        /// after creating a client, the resend handler stops it, and ChangePort changes its port.
        /// </summary>
        private readonly ILiveStreamConnection _liveStreamConnection;
        /// <summary>
        /// Creates a client bound to one fixture id over the shared connection.
        /// </summary>
        private readonly ILiveStreamClientFactory _liveStreamClientFactory;
        /// <summary>
        /// Holds the last acknowledged message id per fixture; a fixture with no stored status is
        /// reported as 0 acknowledged.
        /// </summary>
        private readonly ILiveStreamPublishStatusRepository _fixturePublishStatusRepository;
        /// <summary>
        /// These five aggregators are given to every GameValue built by CreateAggregatedValue, so
        /// all fixtures share the same instances.
        /// </summary>
        private readonly PhaseAggregator _phaseAggregator;
        private readonly IPlayersOnPitchCalculator _playersOnPitchCalculator;
        private readonly IScoreCalculator _scoreCalculator;
        private readonly ActionLogAggregator _actionLogAggregator;
        private readonly GameSetupAggregator _gameSetupAggregator;
        /// <summary>
        /// Raises publish started and stopped per fixture; subscribed in the constructor and
        /// unsubscribed in Dispose.
        /// </summary>
        private readonly ILiveStreamPublishStateService _liveStreamPublishStateService;
        /// <summary>
        /// Consulted on every check of whether live-stream publishing is enabled for a fixture.
        /// </summary>
        private readonly IPublishStateHandler _publishStateHandler;
        /// <summary>
        /// The single active client, tied to one fixture at a time through its FixtureId, or null.
        /// It is created only by GetLiveStreamClient with forceCreate set and reset to null only by
        /// DisposeLiveStreamClient.
        /// </summary>
        private ILiveStreamClient _liveStreamClient;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the dependencies, subscribes to publish start and stop, and registers HandleEvent
        /// with the dispatcher for Event. The concrete ScoreCalculator and PlayersOnPitchAggregator
        /// arguments are kept through their interfaces.
        /// </summary>
        public LiveStreamAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            ILiveStreamConnection liveStreamConnection,
            ILiveStreamClientFactory liveStreamClientFactory,
            ILiveStreamPublishStatusRepository fixturePublishStatusRepository,
            ActionLogAggregator actionLogAggregator,
            PhaseAggregator phaseAggregator,
            ScoreCalculator scoreCalculator,
            PlayersOnPitchAggregator playersOnPitchAggregator,
            GameSetupAggregator gameSetupAggregator,
            ILiveStreamPublishStateService liveStreamPublishStateService,
            IPublishStateHandler publishStateHandler
          )
            : base(eventStreamSubscriber)
        {
            _liveStreamConnection = liveStreamConnection;
            _liveStreamClientFactory = liveStreamClientFactory;
            _fixturePublishStatusRepository = fixturePublishStatusRepository;
            _actionLogAggregator = actionLogAggregator;
            _phaseAggregator = phaseAggregator;
            _scoreCalculator = scoreCalculator;
            _playersOnPitchCalculator = playersOnPitchAggregator;
            _gameSetupAggregator = gameSetupAggregator;
            _liveStreamPublishStateService = liveStreamPublishStateService;
            _publishStateHandler = publishStateHandler;
            // These subscriptions keep this instance reachable from the publish state service
            // until Dispose removes them.
            _liveStreamPublishStateService.LiveStreamPublishStarted += PublishStatusStarted;
            _liveStreamPublishStateService.LiveStreamPublishStopped += PublishStatusStopped;

            // HandleEvent is the only handler registered here, so every game update arrives
            // through it.
            Dispatcher.Register<Event>(this, HandleEvent);
        }

        #endregion

        /// <summary>
        /// Reads the publish state fresh on each call rather than caching it, so a change is seen
        /// by the very next event or resend request.
        /// </summary>
        private bool IsPublishEnabled(string fixtureId) =>
            _publishStateHandler.GetPublishState(fixtureId, PublishType.LiveStream).IsEnabled;

        /// <summary>
        /// Publishing turned on for a fixture force-creates a client for it, which disposes a
        /// client held for any other fixture. Nothing is sent here; messages go out on the next
        /// handled event or on a resend request from the client.
        /// </summary>
        private void PublishStatusStarted(object sender, LiveStreamPublishStateEventArgs e)
        {
            Logger.Debug("[{0}] Receive publish enabled. Launching livestream client.", e.FixtureId);
            LaunchLiveStreamClient(e.FixtureId);
        }

        /// <summary>
        /// Publishing turned off disconnects the client only when it belongs to this fixture;
        /// otherwise nothing happens.
        /// </summary>
        private void PublishStatusStopped(object sender, LiveStreamPublishStateEventArgs e)
        {
            Logger.Debug("[{0}] Receive publish disabled. Disconnecting livestream client.", e.FixtureId);
            Disconnect(e.FixtureId);
        }

        /// <summary>
        /// Gets last message (last processed in aggregated value) sequence id
        /// </summary>
        /// <param name="fixtureId">Fixture ID</param>
        /// <returns>Last sequence ID. Zero if no messages sent already.</returns>
        public int GetLastSequenceId(string fixtureId)
        {
            // Calling this for an unknown fixture creates an empty GameValue for it. The lock
            // makes the read wait for any event being applied to the same game.
            GameValue game = GetOrCreateAggregatedValue(fixtureId);
            lock (game)
            {
                return game.LastSequenceId;
            }
        }

        /// <summary>
        /// Gets action messages starting from requested sequence id
        /// </summary>
        /// <param name="fixtureId">Fixture ID</param>
        /// <param name="messageSequenceId">Message sequence id</param>
        /// <param name="includePostGameMessages">Include edit messages that occurred after the game is finished. Default is false.</param>
        public IdMessageBase[] GetActionMessagesFromSequenceId(string fixtureId, int messageSequenceId, bool includePostGameMessages = false)
        {
            // Like GetLastSequenceId, this creates the game when absent. The batch is built under
            // the game lock so no event is half applied while it is read, and post-game edits are
            // left out unless requested.
            GameValue game = GetOrCreateAggregatedValue(fixtureId);
            lock (game)
            {
                return game.GetActionMessagesFromSequenceId(messageSequenceId, includePostGameMessages);
            }
        }

        #region event processing

        /// <summary>
        /// Entry point for every dispatched event. The cast to dynamic defers overload resolution
        /// to run time, so the ApplyEvent overload whose parameter best matches the event's actual
        /// type runs, and types without a specific overload reach the Event overload, which changes
        /// nothing. Any exception, including one thrown while sending, is logged with the event
        /// type name and not rethrown; a GameValue then keeps whatever part of the update ran
        /// before the throw.
        /// </summary>
        private void HandleEvent(Event @event)
        {
            try
            {
                // The lock is on the per-fixture GameValue, so events for different fixtures do
                // not block each other here, while events, batch reads and resend handling for one
                // fixture are serialized.
                GameValue game = GetOrCreateAggregatedValue(@event.FixtureId);
                lock (game)
                {
                    //Apply events before checking if publish enabled to maintain last message id 
                    ApplyEvent((dynamic)@event, game);
                    
                    // With publishing off the game is still updated and its sequence ids still
                    // advance, but nothing is reported or sent.
                    if (!IsPublishEnabled(@event.FixtureId))
                    {
                        return;
                    }
                    // During a rebootstrap the progress event is skipped, and AfterRebootstrap
                    // reports progress once at the end; messages are still sent if a client
                    // exists.
                    if (!game.IsRebootstrapping)
                    {
                        RaiseLiveStreamProgressChanged(game.FixtureId, game.LastSequenceId);
                    }
                    // Without forceCreate no client is created: null comes back when none exists,
                    // and a client that belongs to another fixture is disposed first and null
                    // returned, so a published event for a second fixture ends streaming for the
                    // first.
                    var liveStreamClient = GetLiveStreamClient(game.FixtureId);
                    if (liveStreamClient == null)
                    {
                        return;
                    }

                    //get actions from lastMessageId
                    IdMessageBase[] messages = game.GetActionMessagesFromSequenceId(liveStreamClient.LastSentMessageId + 1);
                    // The batch starts one after the client's LastSentMessageId. Example: the
                    // client last sent 41 and this event brought the game to 43, so the batch is
                    // asked for from 42 onward. An empty batch is still passed to SendMessages.
                    Logger.Debug("Sending {0} messages to SE.", messages.Length);
                    liveStreamClient.SendMessages(messages);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error consuming event: {0}.", @event.GetType().Name);
            }
        }

        /// <summary>
        /// Fallback for event types with no dedicated overload: the game is left unchanged, and
        /// HandleEvent ignores the return value.
        /// </summary>
        private IdMessageBase[] ApplyEvent(Event @event, GameValue game)
        {
            return Array.Empty<IdMessageBase>();
        }

        #region Setup

        /// <summary>
        /// Statisticians are translated one by one and applied without the validation check that
        /// most setup events below have.
        /// </summary>
        private static void ApplyEvent(StatisticiansUpdatedEvent @event, GameValue game)
        {
            Statistician[] statisticians = @event.Statisticians.Select(EventTranslator.Translate).ToArray();
            game.UpdateStatisticians(statisticians);
        }

        private static void ApplyEvent(OfficialsUpdatedEvent @event, GameValue game)
        {
            // Unvalidated setup edits are ignored, so the game keeps the last validated officials.
            // The same guard recurs for teams, formations, rules, game details and players.
            if (!@event.IsValidated)
            {
                return;
            }

            game.UpdateOfficials(EventTranslator.Translate(@event.Officials));
        }

        private static void ApplyEvent(TeamDetailsUpdatedEvent @event, GameValue game)
        {
            if (!@event.IsValidated)
            {
                return;
            }

            // The second argument numbers the team, 1 for TeamOne and 2 for TeamTwo, and both
            // teams are applied in one update.
            Team teamOne = EventTranslator.Translate(@event.TeamOne, 1);
            Team teamTwo = EventTranslator.Translate(@event.TeamTwo, 2);

            game.UpdateTeamDetails(teamOne, teamTwo);
        }

        private static void ApplyEvent(TeamFormationsUpdatedEvent @event, GameValue game)
        {
            if (!@event.IsValidated)
            {
                return;
            }

            Formation teamOneFormation = EventTranslator.Translate(@event.TeamOneFormation);
            Formation teamTwoFormation = EventTranslator.Translate(@event.TeamTwoFormation);

            // Both formations are passed in one call, whichever of them the event changed.
            game.UpdateTeamFormations(teamOneFormation, teamTwoFormation);
        }

        private static void ApplyEvent(RulesUpdatedEvent @event, GameValue game)
        {
            if (!@event.IsValidated)
            {
                return;
            }

            // Rules are passed through without translation.
            game.UpdateRules(@event.Rules);
        }

        private static void ApplyEvent(GameDetailsUpdatedEvent @event, GameValue game)
        {
            if (!@event.IsValidated)
            {
                return;
            }

            // One event fans out to four updates: summary values, pitch and weather conditions
            // stamped with the event's UTC time, and the neutral-venue and conference flags.
            game.UpdateSummary(@event.GameDetails.Attendance, @event.GameDetails.Temperature,
                @event.GameDetails.TemperatureUnit);
            game.UpdatePitchCondition(@event.UtcEventTime, @event.GameDetails.PitchCondition);
            game.UpdateWeatherCondition(@event.UtcEventTime, @event.GameDetails.WeatherCondition);
            game.UpdateGameDetails(@event.GameDetails.IsNeutralVenue, @event.GameDetails.IsConferenceGame);
        }

        private static void ApplyEvent(AttendanceUpdatedEvent @event, GameValue game)
        {
            // Attendance alone updates the summary through a shorter overload, with no validation
            // guard.
            game.UpdateSummary(@event.Attendance);
        }

        private static void ApplyEvent(PlayersUpdatedEvent @event, GameValue game)
        {
            if (!@event.IsValidated)
            {
                return;
            }

            // Both squads are translated and replaced together, stamped with the event's UTC time.
            game.UpdateTeamPlayers(
                EventTranslator.Translate(@event.TeamOnePlayers),
                EventTranslator.Translate(@event.TeamTwoPlayers),
                @event.UtcEventTime);
        }

        private static void ApplyEvent(PlayersEnteredPitchEvent @event, GameValue game)
        {
            // Marks the players as on the pitch at the translated game time.
            game.UpdatePlayersAreOnPitch(EventTranslator.Translate(@event.GameTime), @event.UtcEventTime);
        }

        private static void ApplyEvent(KickOffTeamChosenEvent @event, GameValue game)
        {
            // A kick-off team chosen without a game time is registered at GameTime.GameStart.
            GameTime timeOfRegistration =
                @event.GameTime != null ? EventTranslator.Translate(@event.GameTime) : GameTime.GameStart;
            game.RegisterOrUpdateKickOffTeam(@event.UtcEventTime, timeOfRegistration, @event.KickOffTeam);
        }

        private static void ApplyEvent(KickOffAttackDirectionsChosenEvent @event, GameValue game)
        {
            // Same update as TeamsAttackDirectionUpdatedEvent further down: both directions are
            // translated and applied without a phase or time.
            game.UpdateAttackingDirection(
                EventTranslator.Translate(@event.TeamOneAttackDirection),
                EventTranslator.Translate(@event.TeamTwoAttackDirection)
            );
        }

        private static void ApplyEvent(PreparedForKickOffEvent @event, GameValue game)
        {
            // IsPrepared is forwarded as given, so a false value is applied too.
            game.UpdatePreparedForKickOff(@event.IsPrepared, EventTranslator.Translate(@event.GameTime),
                @event.UtcEventTime);
        }

        private static void ApplyEvent(TradingSupportChangedEvent @event, GameValue game)
        {
            game.TradingSupportChanged(@event.IsTradingSupportEnabled);
        }

        #endregion

        #region Corners Events

        private static void ApplyEvent(CornerAddedEvent @event, GameValue game)
        {
            // Adding a corner also moves the offensive danger zone for the corner's team, at the
            // corner's actual UTC time and translated game time.
            game.AddCorner(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.ActualTimeUtc,
                @event.TeamId);
            game.MoveOffensiveDangerZone(@event.ActualTimeUtc, EventTranslator.Translate(@event.GameTime), @event.TeamId);
        }

        private static void ApplyEvent(PitchCornerAssignedEvent @event, GameValue game)
        {
            // The location is attached to a corner already added under the same GameActionId.
            game.AddCornerLocation(@event.GameActionId, @event.PitchLocation, @event.UtcEventTime);
        }

        private static void ApplyEvent(CornerEditedEvent @event, GameValue game)
        {
            // Edits pass phase times and locations untranslated, while adds and inserts translate
            // GameTime.
            game.EditCorner(@event.GameActionId, @event.PitchLocation, @event.EditTimeUtc, @event.TeamId,
                @event.PhaseTime, @event.TakenPhaseTime, @event.TakenLocation);
        }

        private static void ApplyEvent(CornerInsertedEvent @event, GameValue game)
        {
            // Inserts also carry a GameActionRelativePosition, which adds do not.
            game.InsertCorner(@event.GameActionId, @event.PitchLocation, @event.InsertTimeUtc,
                EventTranslator.Translate(@event.GameTime), @event.TeamId, @event.TakenLocation, @event.TakenGameTime,
                @event.GameActionRelativePosition);
        }

        private static void ApplyEvent(CornerDeletedEvent @event, GameValue game)
        {
            // Deletion is keyed only by GameActionId and stamped with the deletion time.
            game.DeleteCorner(@event.GameActionId, @event.DeletedTimeUtc);
        }

        #endregion

        #region ThrowIn Added Events

        private static void ApplyEvent(ThrowInAddedEvent @event, GameValue game)
        {
            // Unlike corners, throw-ins do not move the offensive danger zone.
            game.AddThrowIn(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.ActualTimeUtc,
                @event.TeamId);
        }

        private static void ApplyEvent(ThrowInPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignThrowInLocation(@event.GameActionId, @event.PitchLocation, @event.UtcEventTime);
        }

        private static void ApplyEvent(ThrowInEditedEvent @event, GameValue game)
        {
            // Two locations travel separately here, TakenLocation and ThrowInLocation.
            game.EditThrowIn(@event.GameActionId, @event.EditTimeUtc, @event.TeamId, @event.PhaseTime,
                @event.TakenPhaseTime, @event.TakenLocation, @event.ThrowInLocation);
        }

        private static void ApplyEvent(ThrowInInsertedEvent @event, GameValue game)
        {
            // The argument order differs from AddThrowIn: the insert time comes before team and
            // game time.
            game.InsertThrowIn(@event.GameActionId, @event.InsertTimeUtc, @event.TeamId,
                EventTranslator.Translate(@event.GameTime), @event.TakenPhaseTime, @event.TakenLocation,
                @event.ThrowInLocation, @event.GameActionRelativePosition);
        }

        private static void ApplyEvent(ThrowInDeletedEvent @event, GameValue game)
        {
            game.DeleteThrowIn(@event.GameActionId, @event.DeletedTimeUtc);
        }
        #endregion

        #region GoalKick Added Events

        private static void ApplyEvent(GoalKickAddedEvent @event, GameValue game)
        {
            // Goal kicks follow the same add, locate, edit, insert and delete pattern as
            // throw-ins, with no danger-zone move.
            game.AddGoalKick(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.ActualTimeUtc,
                @event.TeamId);
        }

        private static void ApplyEvent(GoalKickPitchLocationAssignedEvent @event, GameValue game)
        {
            // The time comes before the location here, the reverse of the throw-in location call.
            game.AssignGoalKickPitchLocation(@event.GameActionId, @event.UtcEventTime, @event.PitchLocation);
        }

        private static void ApplyEvent(GoalKickEditedEvent @event, GameValue game)
        {
            game.EditGoalKick(@event.GameActionId, @event.TeamId, @event.TakenLocation, @event.TakenPhaseTime,
                @event.PhaseTime, @event.EditTimeUtc, @event.PitchLocation);
        }

        private static void ApplyEvent(GoalKickInsertedEvent @event, GameValue game)
        {
            game.InsertGoalKick(
                @event.GameActionId,
                @event.TeamId,
                @event.TakenLocation,
                @event.TakenPhaseTime,
                EventTranslator.Translate(@event.GameTime),
                @event.InsertTimeUtc,
                @event.PitchLocation,
                @event.GameActionRelativePosition);
        }

        private static void ApplyEvent(GoalKickDeletedEvent @event, GameValue game)
        {
            game.DeleteGoalKick(@event.GameActionId, @event.DeletedTimeUtc);
        }
        #endregion

        #region Cards Added Events

        private static void ApplyEvent(CardAwardedEvent @event, GameValue game)
        {
            // A card is registered with its type, team and times; the carded team member is set by
            // CardAllocatedToTeamMemberEvent.
            game.AwardCard(@event.GameActionId, @event.CardType, EventTranslator.Translate(@event.GameTime),
                @event.UtcEventTime, @event.TeamId);
        }

        private static void ApplyEvent(CardCausedActionEvent @event, GameValue game)
        {
            // Same as an awarded card, plus EffectActionId, which links the card to the action it
            // caused.
            game.AwardCardCausingAction(@event.GameActionId, @event.CardType, EventTranslator.Translate(@event.GameTime),
                @event.UtcEventTime, @event.TeamId, @event.EffectActionId);
        }

        private static void ApplyEvent(CardTypeAssignedEvent @event, GameValue game)
        {
            // The event's RecalculatedCardType is the value passed for this card action.
            game.AssignCardType(@event.GameActionId, @event.UtcEventTime, @event.RecalculatedCardType);
        }

        private static void ApplyEvent(CardAllocatedToTeamMemberEvent @event, GameValue game)
        {
            game.AllocateCardToTeamMember(@event.GameActionId, @event.UtcEventTime, @event.TeamMemberId);
        }

        private static void ApplyEvent(BookingReasonAssignedEvent @event, GameValue game)
        {
            // The booking reason is attached to the card action with the same GameActionId.
            game.AssignBookingReason(@event.GameActionId, @event.UtcEventTime, @event.Reason);
        }

        private static void ApplyEvent(BookingEditedEvent @event, GameValue game)
        {
            // Booking edits and inserts carry the whole booking in one call: type, reason, time,
            // team and team member.
            game.EditBooking(@event.GameActionId, @event.CardType, @event.Reason, @event.PhaseTime, @event.EditTimeUtc,
                @event.TeamId, @event.TeamMemberId);
        }

        private static void ApplyEvent(BookingInsertedEvent @event, GameValue game)
        {
            game.InsertBooking(
                @event.GameActionId,
                @event.CardType,
                @event.Reason,
                EventTranslator.Translate(@event.GameTime),
                @event.InsertTimeUtc,
                @event.TeamId,
                @event.TeamMemberId,
                @event.GameActionRelativePosition);
        }

        #endregion

        #region Shot Added Events

        private static void ApplyEvent(ShotAddedEvent @event, GameValue game)
        {
            // Shots carry a pitch location from the start, while corners, throw-ins and goal kicks
            // receive theirs in a later event.
            game.AddShot(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.ActualTimeUtc,
                @event.TeamId, @event.PitchLocation);
        }

        private static void ApplyEvent(ShotAllocatedToPlayerEvent @event, GameValue game)
        {
            // Shot allocation uses the general AllocateActionToPlayer call rather than a
            // shot-specific one.
            game.AllocateActionToPlayer(@event.GameActionId, @event.PlayerId, @event.UtcEventTime);
        }

        private static void ApplyEvent(ShotOutcomeAssignedEvent @event, GameValue game)
        {
            game.AssignShotOutcome(@event.GameActionId, @event.ShotOutcome, @event.UtcEventTime);
        }

        private static void ApplyEvent(ShotOutcomeLocationAssignedEvent @event, GameValue game)
        {
            // The outcome zone is stored separately from the outcome itself, which
            // ShotOutcomeAssignedEvent sets.
            game.AssignShotOutcomeLocation(@event.GameActionId, @event.Zone, @event.UtcEventTime);
        }

        private static void ApplyEvent(ShotPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignShotPitchLocation(@event.GameActionId, @event.Location, @event.UtcEventTime);
        }

        private static void ApplyEvent(ShotSaveAssignedEvent @event, GameValue game)
        {
            // WasSaved is compared with true, so any value other than true, including null for a
            // nullable flag, is passed as false.
            game.HandleShotSave(@event.GameActionId, @event.WasSaved == true, @event.IsTeamSave, @event.UtcEventTime);
        }

        private static void ApplyEvent(ShotEditedEvent @event, GameValue game)
        {
            // A shot edit sends every shot field at once, including outcome zone, save flags and
            // player.
            game.EditShot(@event.GameActionId, @event.PhaseTime, @event.TeamId, @event.PitchLocation, @event.Outcome,
                @event.EditTimeUtc, @event.OutcomeZone, @event.WasSaved, @event.IsTeamSave, @event.PlayerId);
        }

        private static void ApplyEvent(ShotInsertedEvent @event, GameValue game)
        {
            game.InsertShot(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.TeamId,
                @event.PitchLocation, @event.Outcome, @event.InsertTimeUtc, @event.OutcomeZone, @event.WasSaved,
                @event.IsTeamSave, @event.PlayerId, @event.GameActionRelativePosition);
        }

        private static void ApplyEvent(ShotDeletedEvent @event, GameValue game)
        {
            game.DeleteShot(@event.GameActionId, @event.DeletedTimeUtc);
        }

        #endregion

        #region FreeKick Added Events

        private static void ApplyEvent(FreeKickAddedEvent @event, GameValue game)
        {
            // Free kicks use UtcEventTime as the action time, where shots and corners use
            // ActualTimeUtc.
            game.AddFreeKick(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.UtcEventTime,
                @event.TeamId);
        }

        private static void ApplyEvent(FreeKickPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignFreeKickLocation(@event.GameActionId, @event.UtcEventTime, @event.PitchLocation);
        }

        private static void ApplyEvent(FreeKickReasonAssignedEvent @event, GameValue game)
        {
            game.AssignFreeKickReason(@event.GameActionId, @event.UtcEventTime, @event.Reason);
        }

        private static void ApplyEvent(FreeKickSufferedPlayerAssignedEvent @event, GameValue game)
        {
            // The suffering and committing players arrive in separate events and are set by
            // separate calls.
            game.AssignFreeKickSufferedPlayer(@event.GameActionId, @event.UtcEventTime, @event.PlayerId);
        }

        private static void ApplyEvent(FreeKickCommittedPlayerAssignedEvent @event, GameValue game)
        {
            game.AssignFreeKickCommittedPlayer(@event.GameActionId, @event.UtcEventTime, @event.PlayerId);
        }

        private static void ApplyEvent(FreeKickEditedEvent @event, GameValue game)
        {
            // CausedByActionId links the free kick to the action that led to it, alongside both
            // players and the reason.
            game.EditFreeKick(@event.GameActionId, @event.EditTimeUtc, @event.PhaseTime, @event.TeamId,
                @event.PitchLocation, @event.SufferedPlayerId, @event.CommittedPlayerId, @event.Reason,
                @event.TakenPhaseTime, @event.TakenLocation, @event.CausedByActionId);
        }

        private static void ApplyEvent(FreeKickInsertedEvent @event, GameValue game)
        {
            game.InsertFreeKick(@event.GameActionId, @event.InsertTimeUtc, EventTranslator.Translate(@event.GameTime),
                @event.TeamId, @event.PitchLocation,
                @event.SufferedPlayerId, @event.CommittedPlayerId, @event.Reason, @event.TakenPhaseTime,
                @event.TakenLocation, @event.GameActionRelativePosition, @event.CausedByActionId);
        }

        private static void ApplyEvent(FreeKickDeletedEvent @event, GameValue game)
        {
            game.DeleteFreeKick(@event.GameActionId, @event.DeletedTimeUtc);
        }
        #endregion

        #region Penalty Added Events

        private static void ApplyEvent(PenaltyAddedEvent @event, GameValue game)
        {
            // Unlike PenaltyAddedFromActionEvent below, a plain penalty also moves the offensive
            // danger zone; the penalty itself is added at UtcEventTime, while the zone move uses
            // ActualTimeUtc.
            game.AddPenalty(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.UtcEventTime,
                @event.TeamId);

            game.MoveOffensiveDangerZone(@event.ActualTimeUtc, EventTranslator.Translate(@event.GameTime), @event.TeamId);
        }

        /// <summary>
        /// Adds the penalty without moving the danger zone.
        /// </summary>
        private static void ApplyEvent(PenaltyAddedFromActionEvent @event, GameValue game)
        {
            // The actual time UTC might not be the clock UTC time. When the penalty is caused by an action that use
            // InheritClockFromAction (e.g. Penalty Area Violation caused by free kick) the actual time of the penalty 
            // can be pretty far away from the UTC clock time.   
            game.AddPenaltyFromAction(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.UtcEventTime,
                @event.TeamId);
        }

        private static void ApplyEvent(PenaltyFoulCommitterAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyFoulCommitter(@event.GameActionId, @event.UtcEventTime, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyFoulLocation(@event.GameActionId, @event.UtcEventTime, @event.PitchLocation);
        }

        private static void ApplyEvent(PenaltyFoulAgainstPlayerAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyFoulAgainstPlayer(@event.GameActionId, @event.UtcEventTime, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyTakerAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyTaker(@event.GameActionId, @event.UtcEventTime, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyReasonAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyReason(@event.GameActionId, @event.UtcEventTime, @event.Reason);
        }

        private static void ApplyEvent(PenaltyOutcomeAssignedEvent @event, GameValue game)
        {
            // The outcome is recorded with the translated time the penalty was taken and its
            // actual UTC time, not the event time used by the other penalty assign calls.
            game.AssignPenaltyOutcome(@event.GameActionId, EventTranslator.Translate(@event.TakenGameTime), @event.ActualTimeUtc, @event.Outcome);
        }

        private static void ApplyEvent(PenaltyGoalConfirmedEvent @event, GameValue game)
        {
            // Goal confirmation is a separate step from assigning the outcome.
            game.ConfirmPenaltyGoal(@event.GameActionId, @event.UtcEventTime);
        }

        private static void ApplyEvent(PenaltyRetakenEvent @event, GameValue game)
        {
            // A retake is recorded against the same GameActionId rather than as a new action.
            game.RetakePenalty(@event.GameActionId, @event.UtcEventTime);
        }

        private static void ApplyEvent(PenaltyOutcomeLocationAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyOutcomeLocation(@event.GameActionId, @event.UtcEventTime, @event.Section);
        }

        private static void ApplyEvent(PenaltySaveAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltySave(@event.GameActionId, @event.UtcEventTime, @event.WasSaved);
        }

        private static void ApplyEvent(PenaltyEditedEvent @event, GameValue game)
        {
            // Edits carry RetakesCount and Description along with every other penalty field.
            game.EditPenalty(@event.GameActionId, @event.EditTimeUtc, @event.PhaseTime, @event.TeamId, @event.PitchLocation,
                @event.FouledPlayerId, @event.Reason, @event.FoulAgainstPlayerId, @event.TakingPlayerId,
                @event.TakenPhaseTime, @event.Outcome, @event.WasSaved, @event.Section, @event.RetakesCount,
                @event.Description, @event.CausedByActionId);
        }

        private static void ApplyEvent(PenaltyInsertedEvent @event, GameValue game)
        {
            game.InsertPenalty(@event.GameActionId, @event.InsertTimeUtc, EventTranslator.Translate(@event.GameTime),
                @event.TeamId,
                @event.PitchLocation, @event.FouledPlayerId, @event.Reason, @event.FoulAgainstPlayerId,
                @event.TakingPlayerId, @event.TakenPhaseTime, @event.Outcome, @event.WasSaved, @event.Section,
                @event.RetakesCount, @event.GameActionRelativePosition, @event.Description, @event.CausedByActionId);
        }

        private static void ApplyEvent(PenaltyDeletedEvent @event, GameValue game)
        {
            game.DeletePenalty(@event.GameActionId, @event.DeletedTimeUtc);
        }
        #endregion

        #region PenaltyShootout Added Events

        private static void ApplyEvent(PlayersForPenaltyShootoutChangedEvent @event, GameValue game)
        {
            // Changes to shootout takers only register or remove the action id; the players are
            // not passed here.
            game.AddShootoutTakerAction(@event.GameActionId);
        }

        private static void ApplyEvent(PlayersForPenaltyShootoutChangeDeletedEvent @event, GameValue game)
        {
            game.RemoveShootoutTakerAction(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyShootoutAddedEvent @event, GameValue game)
        {
            // A shootout kick is added with its team and player at once, unlike a match penalty,
            // whose taker arrives later.
            game.AddPenaltyShootout(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.UtcEventTime, 
                @event.TeamId, @event.PlayerId);
        }
        
        private static void ApplyEvent(PenaltyShootoutTakerAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyShootoutTaker(@event.GameActionId, @event.UtcEventTime, @event.PlayerId);
        }
        
        private static void ApplyEvent(PenaltyShootoutOutcomeAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyShootoutOutcome(@event.GameActionId, @event.UtcEventTime, @event.Outcome);
        }
        
        private static void ApplyEvent(PenaltyShootoutGoalConfirmedEvent @event, GameValue game)
        {
            game.ConfirmPenaltyShootoutGoal(@event.GameActionId, @event.UtcEventTime);
        }
        
        private static void ApplyEvent(PenaltyShootoutOutcomeLocationAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyShootoutOutcomeLocation(@event.GameActionId, @event.UtcEventTime, @event.Section);
        }
        
        private static void ApplyEvent(PenaltyShootoutRetakenEvent @event, GameValue game)
        {
            game.RetakePenaltyShootout(@event.GameActionId, @event.UtcEventTime);
        }
        
        private static void ApplyEvent(PenaltyShootoutSaveAssignedEvent @event, GameValue game)
        {
            // Shootout saves pass a fixed false as the last argument, where the shot save handler
            // passes the event's IsTeamSave.
            game.AssignPenaltyShootoutSave(@event.GameActionId, @event.UtcEventTime, @event.WasSaved, false);
        }
        
        private static void ApplyEvent(PenaltyShootoutDeletedEvent @event, GameValue game)
        {
            game.DeletePenaltyShootout(@event.GameActionId, @event.DeletedTimeUtc);
        }       
        
        private static void ApplyEvent(PenaltyShootoutEditedEvent @event, GameValue game)
        {
            // Shootout edits use OutcomeZone, while match penalty edits use Section.
            game.EditPenaltyShootout(@event.GameActionId, @event.EditTimeUtc, @event.TeamId, @event.PlayerId,  
                @event.Outcome, @event.OutcomeZone, @event.WasSaved, @event.RetakesCount, @event.Description);
        }

        private static void ApplyEvent(PenaltyShootoutInsertedEvent @event, GameValue game)
        {
            game.InsertPenaltyShootout(@event.GameActionId, EventTranslator.Translate(@event.GameTime), 
                @event.InsertTimeUtc, @event.TeamId,@event.PlayerId, @event.Outcome, @event.OutcomeZone, 
                @event.WasSaved, @event.GameActionRelativePosition, @event.RetakesCount, @event.Description);
        }

        #endregion

        #region Goal Added Events

        private static void ApplyEvent(GoalAddedEvent @event, GameValue game)
        {
            // The goal is credited to GoalForTeam here; the scorer's team and player come
            // separately from GoalAllocatedToPlayerEvent.
            game.AddGoal(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.ActualTimeUtc,
                @event.GoalForTeam);
        }

        private static void ApplyEvent(GoalPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignGoalPitchLocation(@event.GameActionId, @event.UtcEventTime, @event.GoalLocation);
        }

        private static void ApplyEvent(GoalAllocatedToPlayerEvent @event, GameValue game)
        {
            game.AssignGoalScorer(@event.GameActionId, @event.UtcEventTime, @event.ScorerTeamId, @event.ScorerPlayerId);
        }

        private static void ApplyEvent(GoalNetSectionAssignedEvent @event, GameValue game)
        {
            game.AssignGoalNetSection(@event.GameActionId, @event.UtcEventTime, @event.Section);
        }

        private static void ApplyEvent(GoalScoringBodyPartAssignedEvent @event, GameValue game)
        {
            game.AssignGoalScoringBodyPart(@event.GameActionId, @event.UtcEventTime, @event.ScoringBodyPart);
        }

        private static void ApplyEvent(AssistAddedEvent @event, GameValue game)
        {
            // First and second assists are separate events mapped to separate calls.
            game.AddFirstAssist(@event.GameActionId, @event.TeamId, @event.PlayerId, @event.UtcEventTime);
        }

        private static void ApplyEvent(SecondAssistAddedEvent @event, GameValue game)
        {
            game.AddSecondAssist(@event.GameActionId, @event.TeamId, @event.PlayerId, @event.UtcEventTime);
        }

        private static void ApplyEvent(GoalEditedEvent @event, GameValue game)
        {
            // A goal edit resends every goal field at once, including both assists and the
            // description.
            game.EditGoal(@event.GameActionId, @event.EditTimeUtc, @event.PhaseTime, @event.GoalForTeamId,
                @event.ScorerTeamId, @event.ScorerPlayerId, @event.PitchLocation, @event.GoalNetSection,
                @event.ScoringBodyPart, @event.AssistedByTeamId, @event.AssistedByPlayerId,
                @event.SecondAssistPlayerId, @event.Description);
        }

        private static void ApplyEvent(GoalInsertedEvent @event, GameValue game)
        {
            game.InsertGoal(
                @event.GameActionId,
                @event.InsertTimeUtc,
                EventTranslator.Translate(@event.GameTime),
                @event.GoalForTeamId,
                @event.ScorerTeamId,
                @event.ScorerPlayerId,
                @event.PitchLocation,
                @event.GoalNetSection,
                @event.ScoringBodyPart,
                @event.AssistedByTeamId,
                @event.AssistedByPlayerId,
                @event.SecondAssistPlayerId,
                @event.GameActionRelativePosition,
                @event.Description
            );
        }

        private static void ApplyEvent(GoalDeletedEvent @event, GameValue game)
        {
            game.DeleteGoal(@event.GameActionId, @event.DeletedTimeUtc);
        }

        #endregion

        #region KickOffAfterScoring Events

        private static void ApplyEvent(KickedOffAfterScoringEvent @event, GameValue game)
        {
            // ScoringActionId links the kick-off to the scoring action that preceded it.
            game.AddKickOffAfterScoring(@event.GameActionId, @event.ScoringActionId, @event.TeamId,
                @event.ActualTimeUtc, EventTranslator.Translate(@event.GameTime));
        }

        private static void ApplyEvent(KickOffAfterScoringEditedEvent @event, GameValue game)
        {
            game.EditKickOffAfterScoring(@event.GameActionId, @event.ScoringActionId, @event.TeamId,
                @event.PhaseTime, @event.EditTimeUtc);
        }

        private static void ApplyEvent(KickOffAfterScoringInsertedEvent @event, GameValue game)
        {
            game.InsertKickOffAfterScoring(@event.GameActionId, @event.ScoringActionId, @event.TeamId,
                EventTranslator.Translate(@event.GameTime), @event.InsertTimeUtc, @event.GameActionRelativePosition);
        }

        #endregion

        #region Substitution Events

        private static void ApplyEvent(SubstitutionsConfirmedEvent @event, GameValue game)
        {
            // Confirms a batch of substitutions by their ids in one call.
            game.ConfirmSubstitutions(@event.SubstitutionIds, @event.UtcEventTime);
        }

        private static void ApplyEvent(SubstitutionDeletedEvent @event, GameValue game)
        {
            game.DeleteSubstitution(@event.GameActionId, @event.DeletedTimeUtc);
        }

        private static void ApplyEvent(PlayerDeletedFromSubstitutionEvent @event, GameValue game)
        {
            // Removes one player from a substitution without deleting the substitution itself.
            game.DeletePlayerFromSubstitution(@event.GameActionId, @event.PlayerId, @event.DeletedTimeUtc);
        }

        private static void ApplyEvent(SubstitutionRegisteredEvent @event, GameValue game)
        {
            // Each registration carries one player with an IsOut flag; more players join the same
            // substitution through PlayerSetInSubstitutionEvent.
            game.AddSubstitution(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.UtcEventTime,
                @event.PlayerId, @event.IsOut, @event.TeamId);
        }

        private static void ApplyEvent(PlayerSetInSubstitutionEvent @event, GameValue game)
        {
            game.AddPlayerToSubstitution(@event.GameActionId, @event.UtcEventTime, @event.PlayerId, @event.IsOut, @event.TeamId);
        }

        private static void ApplyEvent(SubstitutionEditedEvent @event, GameValue game)
        {
            // EditSubstitution takes the edit time as its first argument, unlike most edit calls
            // here.
            game.EditSubstitution(@event.EditTimeUtc, @event.GameActionId, @event.PhaseTime, @event.TeamId,
                @event.InPlayerId,
                @event.OutPlayerId);
        }

        private static void ApplyEvent(SubstitutionInsertedEvent @event, GameValue game)
        {
            game.InsertSubstitution(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.TeamId,
                @event.InPlayerId, @event.OutPlayerId, @event.InsertTimeUtc, @event.GameActionRelativePosition);
        }
        #endregion

        #region GoalKeeperChanged events

        private static void ApplyEvent(GoalKeeperChangedEvent @event, GameValue game)
        {
            // The entering and leaving goalkeepers are set in a single action.
            game.AddGoalKeeperChanged(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.ActualTimeUtc,
                @event.GoalKeeperEnteringId, @event.GoalKeeperLeavingId, @event.TeamId);
        }
        
        private static void ApplyEvent(GoalKeeperChangeInsertedEvent @event, GameValue game)
        {
            game.InsertGoalKeeperChange(@event.GameActionId, EventTranslator.Translate(@event.GameTime),
                @event.InsertTimeUtc, @event.GoalKeeperEnteringId, @event.GoalKeeperLeavingId, @event.TeamId,
                @event.GameActionRelativePosition);
        }        
        
        private static void ApplyEvent(GoalKeeperChangeDeletedEvent @event, GameValue game)
        {
            game.DeleteGoalKeeperChange(@event.GameActionId, @event.DeletedTimeUtc);
        }

        #endregion

        #region Basic InGameEvents

        private static void ApplyEvent(GameAbandonedEvent @event, GameValue game)
        {
            // Abandonment records its type, reason, actual time and translated game time under its
            // own action id.
            game.AbandonMatch(@event.GameActionId, @event.Type, @event.Reason, @event.ActualTimeUtc,
                EventTranslator.Translate(@event.GameTime));
        }

        private static void ApplyEvent(SetupConfirmedEvent @event, GameValue game)
        {
            // Confirming setup starts the pregame, separate from the match start below.
            game.StartPregame(@event.UtcEventTime);
        }

        private static void ApplyEvent(GameStartedEvent @event, GameValue game)
        {
            // Starting the game both starts the match and opens the first phase; the last
            // StartPhase argument is fixed to true here, where PhaseStartedEvent passes its
            // IsClockRunning.
            game.StartMatch(@event.UtcEventTime, @event.GameActionId);
            game.StartPhase(@event.UtcEventTime, @event.GameActionId, EventTranslator.Translate(@event.GameTime), true);
        }

        private static void ApplyEvent(GameStartEditedEvent @event, GameValue game)
        {
            // Editing the game start only refreshes the teams recorded for phase starts;
            // PhaseKickOffEditedEvent makes the same call with its edit time.
            game.UpdateChangedPhaseStartTeams(@event.UtcEventTime);
        }

        private static void ApplyEvent(PhaseConfirmedEvent @event, GameValue game)
        {
            game.ConfirmPhase(@event.UtcEventTime, @event.ActionId, EventTranslator.Translate(@event.GameTime));
        }

        private static void ApplyEvent(PhaseEndedEvent @event, GameValue game)
        {
            game.EndPhase(@event.UtcEventTime, @event.ActionId, EventTranslator.Translate(@event.GameTime), @event.IsClockRunning);
        }

        private static void ApplyEvent(PhaseEndEditedEvent @event, GameValue game)
        {
            // GameTime is passed untranslated here, unlike EndPhase above.
            game.EditPhaseEnd(@event.GameActionId, @event.GameTime, @event.EditTimeUtc);
        }
        
        private static void ApplyEvent(PeriodEndDeletedEvent @event, GameValue game)
        {
            // Time comes first and the action id second, as for DeletePeriodStart and
            // DeleteGameFinish.
            game.DeletePeriodEnd(@event.DeletedTimeUtc, @event.GameActionId);
        }

        private static void ApplyEvent(PhaseSetupEvent @event, GameValue game)
        {
            game.SetupPhase(@event.UtcEventTime, @event.ActionId, EventTranslator.Translate(@event.GameTime));
        }
        
        private static void ApplyEvent(PhaseSetupDeletedEvent @event, GameValue game)
        {
            game.DeletePhaseSetup(@event.UtcEventTime, @event.GameActionId);
        }
        
        private static void ApplyEvent(PhaseStartedEvent @event, GameValue game)
        {
            // The clock-running flag comes from the event here, unlike the fixed true used at game
            // start.
            game.StartPhase(@event.UtcEventTime, @event.ActionId, EventTranslator.Translate(@event.GameTime), @event.IsClockRunning);
        }

        private static void ApplyEvent(PhaseKickOffEditedEvent @event, GameValue game)
        {
            game.UpdateChangedPhaseStartTeams(@event.EditTimeUtc);
        }

        private static void ApplyEvent(PeriodStartDeletedEvent @event, GameValue game)
        {
            game.DeletePeriodStart(@event.DeletedTimeUtc, @event.GameActionId);
        }
        
        private static void ApplyEvent(GameFinishedEvent @event, GameValue game)
        {
            // Finishing records the finishing action and its time; finalizing below takes only a
            // time.
            game.FinishGame(@event.ActualTimeUtc, @event.ActionId);
        }
        
        private static void ApplyEvent(GameFinishEditedEvent @event, GameValue game)
        {
            game.EditGameFinish(@event.GameActionId, @event.EditTimeUtc, @event.GameTime);
        }

        private static void ApplyEvent(GameFinishDeletedEvent @event, GameValue game)
        {
            game.DeleteGameFinish(@event.DeletedTimeUtc, @event.GameActionId);
        }

        private static void ApplyEvent(GameFinalizedEvent @event, GameValue game)
        {
            game.FinalizeGame(@event.ActualTimeUtc);
        }

        private static void ApplyEvent(GameDelayedEvent @event, GameValue game)
        {
            // Delays and interruptions each have a cancel event below; an interruption also
            // records the translated game time.
            game.DelayGame(@event.Delay, @event.Reason, @event.UtcEventTime);
        }

        private static void ApplyEvent(GameInterruptedEvent @event, GameValue game)
        {
            game.InterruptGame(@event.Delay, @event.Reason, @event.UtcEventTime, EventTranslator.Translate(@event.GameTime));
        }

        private static void ApplyEvent(GameInterruptionCanceledEvent @event, GameValue game)
        {
            game.CancelGameInterruption(@event.UtcEventTime);
        }

        private static void ApplyEvent(GameDelayCanceledEvent @event, GameValue game)
        {
            game.CancelGameDelay(@event.UtcEventTime);
        }

        #endregion

        #region Clock Events

        private static void ApplyEvent(PotentialInjuryTimeChangedEvent @event, GameValue game)
        {
            // Potential injury time has no action id, while added injury time below is an action
            // that can be edited and inserted.
            game.ChangePotentialInjuryTime(@event.ActualTimeUtc, EventTranslator.Translate(@event.GameTime),
                @event.InjuryTime);
        }

        private static void ApplyEvent(InjuryTimeAddedEvent @event, GameValue game)
        {
            game.AddInjuryTime(@event.GameActionId, @event.ActualTimeUtc, EventTranslator.Translate(@event.GameTime),
                @event.InjuryTime);
        }

        private static void ApplyEvent(InjuryTimeEditedEvent @event, GameValue game)
        {
            game.EditInjuryTime(@event.GameActionId, @event.EditTimeUtc, @event.PhaseTime, @event.InjuryTime);
        }

        private static void ApplyEvent(InjuryTimeInsertedEvent @event, GameValue game)
        {
            game.InsertInjuryTime(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.InsertTimeUtc,
                @event.GameActionRelativePosition, @event.InjuryTime);
        }

        private static void ApplyEvent(ClockSetEvent @event, GameValue game)
        {
            // Both the old and the new game time are passed untranslated.
            game.AdjustClock(@event.UtcEventTime, @event.GameTime, @event.NewGameTime);
        }

        private static void ApplyEvent(StartClockEvent @event, GameValue game)
        {
            // Clock start and stop use only the Time part of the event's GameTime.
            game.StartClock(@event.GameTime.Time, @event.ActualTimeUtc);
        }

        private static void ApplyEvent(StopClockEvent @event, GameValue game)
        {
            game.StopClock(@event.GameTime.Time, @event.ActualTimeUtc);
        }

        #endregion

        private static void ApplyEvent(BallMovedEvent @event, GameValue game)
        {
            // Records the team in possession and the ball location at the translated game time.
            game.MoveBall(@event.UtcEventTime, EventTranslator.Translate(@event.GameTime), @event.TeamInPossession, @event.Location);
        }

        private static void ApplyEvent(GameActionConfirmedEvent @event, GameValue game)
        {
            // Confirms an existing action by its id, stamped with the event time.
            game.ConfirmGameAction(@event.GameActionId, @event.UtcEventTime);
        }

        #region ActionTaken/ActionDeleted Events

        private static void ApplyEvent(GameActionTakenEvent @event, GameValue game)
        {
            game.TakeAction(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.Location,
                @event.ActualTimeUtc);
        }

        private static void ApplyEvent(GameActionDeletedEvent @event, GameValue game)
        {
            game.DeleteGameAction(@event.GameActionId, @event.DeletedTimeUtc);
        }

        private static void ApplyEvent(GameActionsMovedEvent @event, GameValue game)
        {
            // Moves all the listed actions relative to TargetId in the given Direction in one
            // call.
            game.MoveGameEvents(@event.TargetId, @event.GameActionIdsToMove, @event.Direction, @event.UtcEventTime);
        }

        #endregion

        #region Injury Events

        private static void ApplyEvent(InjuryAddedEvent @event, GameValue game)
        {
            // The injured player is attached later by InjuryAllocatedToPlayerEvent or given
            // directly on insert.
            game.RecordInjury(@event.GameActionId, @event.ActualTimeUtc, EventTranslator.Translate(@event.GameTime),
                @event.TeamId);
        }

        private static void ApplyEvent(InjuryAllocatedToPlayerEvent @event, GameValue game)
        {
            game.AllocateInjuryToPlayer(@event.GameActionId, @event.PlayerId, @event.UtcEventTime);
        }

        private static void ApplyEvent(InjuryEditedEvent @event, GameValue game)
        {
            game.EditInjury(@event.GameActionId, @event.PhaseTime, @event.PlayerId, @event.TeamId, @event.EditTimeUtc);
        }

        private static void ApplyEvent(InjuryInsertedEvent @event, GameValue game)
        {
            game.InsertInjury(@event.GameActionId, @event.PlayerId, EventTranslator.Translate(@event.GameTime), @event.TeamId,
                @event.InsertTimeUtc, @event.GameActionRelativePosition);
        }

        private static void ApplyEvent(PlayerRecoveredEvent @event, GameValue game)
        {
            // A recovery refers back to its injury through InjuryId.
            game.RecordRecovery(@event.GameActionId, @event.InjuryId, @event.ActualTimeUtc, EventTranslator.Translate(@event.GameTime));
        }

        private static void ApplyEvent(PlayerRecoveryEditedEvent @event, GameValue game)
        {
            game.EditRecovery(@event.GameActionId, @event.InjuryId, @event.PhaseTime, @event.EditTimeUtc);
        }

        private static void ApplyEvent(PlayerRecoveryInsertedEvent @event, GameValue game)
        {
            game.InsertRecovery(@event.GameActionId, @event.InjuryId, EventTranslator.Translate(@event.GameTime), @event.InsertTimeUtc, @event.GameActionRelativePosition);
        }
        
        private static void ApplyEvent(InjuryDeletedEvent @event, GameValue game)
        {
            game.DeleteInjury(@event.GameActionId, @event.DeletedTimeUtc);
        }

        private static void ApplyEvent(PlayerRecoveryDeletedEvent @event, GameValue game)
        {
            game.DeleteRecovery(@event.GameActionId, @event.DeletedTimeUtc);
        }

        #endregion

        private static void ApplyEvent(TeamsAttackDirectionUpdatedEvent @event, GameValue game)
        {
            game.UpdateAttackingDirection(
                EventTranslator.Translate(@event.TeamOneAttackDirection),
                EventTranslator.Translate(@event.TeamTwoAttackDirection)
            );
        }

        private static void ApplyEvent(TeamsAttackDirectionManuallyUpdatedEvent @event, GameValue game)
        {
            // The manual variant also carries the phase and the event time, selecting the
            // four-argument overload.
            game.UpdateAttackingDirection(
                EventTranslator.Translate(@event.TeamOneAttackDirection),
                EventTranslator.Translate(@event.TeamTwoAttackDirection),
                EventTranslator.Translate(@event.Phase),
                @event.UtcEventTime);
        }
        
        #region VAR Events

        private static void ApplyEvent(VarAddedEvent @event, GameValue game)
        {
            // A VAR review is added first; the reviewed action, outcome, team and reason follow in
            // separate events.
            game.AddVar(@event.GameActionId, EventTranslator.Translate(@event.GameTime), @event.ActualTimeUtc);
        }
        
        private static void ApplyEvent(VarAssignedEvent2 @event, GameValue game)
        {
            game.AssignVar(@event.GameActionId, @event.ActionUnderReviewId, @event.UtcEventTime);
        }
        
        private static void ApplyEvent(VarOutcomeAssignedEvent2 @event, GameValue game)
        {
            game.AssignVarOutcome(@event.GameActionId, @event.Outcome, @event.UtcEventTime);
        }
        
        private static void ApplyEvent(VarTeamAssignedEvent @event, GameValue game)
        {
            game.AssignVarTeam(@event.GameActionId, @event.TeamId, @event.UtcEventTime);
        }
        
        private static void ApplyEvent(VarReasonAssignedEvent2 @event, GameValue game)
        {
            game.AssignVarReason(@event.GameActionId, @event.Reason, @event.UtcEventTime);
        }
        
        private static void ApplyEvent(VarDeletedEvent2 @event, GameValue game)
        {
            game.DeleteVar(@event.GameActionId, @event.UtcEventTime);
        }

        private static void ApplyEvent(VarInsertedEvent @event, GameValue game)
        {
            // Outcome.Value throws InvalidOperationException when Outcome has no value;
            // HandleEvent catches and logs it, and the insert is not applied.
            game.InsertVar(@event.GameActionId, @event.ActionUnderReviewId, EventTranslator.Translate(@event.GameTime), @event.TeamId, @event.Outcome.Value, @event.Reason, @event.GameActionRelativePosition, @event.InsertTimeUtc);
        }

        private static void ApplyEvent(VarEditedEvent @event, GameValue game)
        {
            // The same Outcome.Value rule as the insert applies to edits.
            game.EditVar(@event.GameActionId, @event.ActionUnderReviewId, @event.Outcome.Value, @event.Reason, @event.PhaseTime, @event.EditTimeUtc);
        }
        #endregion


        private static void ApplyEvent(StatsCaptureStatusChangedEvent @event, GameValue game)
        {
            // UnreliableStats is passed with the translated game time and the event time.
            game.UpdateCaptureStatus(@event.UnreliableStats, EventTranslator.Translate(@event.GameTime),
                @event.UtcEventTime);
        }

        #region Risk Events

        private static void ApplyEvent(RiskStateChangedEvent @event, GameValue game)
        {
            // The whole set of action risks is translated and passed at once.
            game.UpdateRiskState(EventTranslator.Translate(@event.ActionRisks), EventTranslator.Translate(@event.GameTime),
                @event.ActualTimeUtc);
        }
        
        private static void ApplyEvent(VarRiskStateChangedEvent @event, GameValue game)
        {
            // Turning a VAR risk on sets its type and team; turning it off clears the VAR risk
            // without naming one, so VarRiskType and TeamId go unused on that path.
            if (@event.IsTurnedOn)
            {
                game.UpdateVarRiskState(@event.VarRiskType, @event.TeamId, EventTranslator.Translate(@event.GameTime), @event.ActualTimeUtc);
                return;
            }

            game.ClearVarRisk(EventTranslator.Translate(@event.GameTime), @event.ActualTimeUtc);
        }

        #endregion

        #endregion

        /// <summary>
        /// Called by the base class after a rebootstrap. With publishing on, it reports progress
        /// once, which HandleEvent skipped while rebootstrapping, and force-creates the client,
        /// disposing any client of another fixture.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, GameValue aggregatedValue)
        {
            if (IsPublishEnabled(fixtureId))
            {
                RaiseLiveStreamProgressChanged(fixtureId, aggregatedValue.LastSequenceId);
                LaunchLiveStreamClient(fixtureId);
            }
        }

        protected override GameValue CreateAggregatedValue(string fixtureId)
        {
            // Every GameValue gets the same shared aggregator instances and has its FixtureId set
            // at creation.
            var game = new GameValue(_phaseAggregator, _playersOnPitchCalculator, _scoreCalculator, _actionLogAggregator, _gameSetupAggregator)
            {
                FixtureId = fixtureId
            };

            return game;
        }

        /// <summary>
        /// Tells the base class to build a fresh aggregated value on bootstrap instead of reusing
        /// the existing one.
        /// </summary>
        protected override bool RecreateAggregatedValueOnBootstrap => true;

        /// <summary>
        /// Only forces creation and discards the returned client; an existing client for this
        /// fixture is kept as it is.
        /// </summary>
        private void LaunchLiveStreamClient(string fixtureId)
        {
            GetLiveStreamClient(fixtureId, forceCreate: true);
        }

        /// <summary>
        /// Used only by SubmitPostGameEdits. The current client is disposed first, even one for the
        /// same fixture, so the new client has no resend handler and the post-game loop alone
        /// decides what is sent.
        /// </summary>
        private ILiveStreamClient GetLiveStreamClientWithoutResending(string fixtureId)
        {
            DisposeLiveStreamClient();
            var client = GetLiveStreamClient(fixtureId, forceCreate: true, bindMessageResending: false);
            // A client that does not authenticate within 10 seconds fails the submit, so the
            // caller's game lock is released.
            if (!WaitForAuthentication(client, TimeSpan.FromSeconds(10)))
            {
                throw new TimeoutException("Could not authenticate with the warehouse in 10 seconds.");
            }
            return client;
        }
        
        /// <summary>
        /// Three cases: a client for another fixture is disposed first; if none remains and
        /// forceCreate is set, a new one is created, wired to status, acknowledgement and
        /// optionally resend handlers, and the connection is started; otherwise the current client
        /// is returned, possibly null. Example: client for A, call for B without forceCreate, so A
        /// is disposed and null returned.
        /// </summary>
        private ILiveStreamClient GetLiveStreamClient(string fixtureId, bool forceCreate = false, bool bindMessageResending = true)
        {
            if (_liveStreamClient != null && _liveStreamClient.FixtureId != fixtureId)
            {
                DisposeLiveStreamClient();
            }

            if (_liveStreamClient == null && forceCreate)
            {
                Logger.Debug("Creating LiveStreamClient for Fixture ID: {0}", fixtureId);
                _liveStreamClient = _liveStreamClientFactory.CreateClient(_liveStreamConnection, fixtureId);
                _liveStreamClient.Connected += LiveStreamClientConnected;
                _liveStreamClient.Disconnected += LiveStreamClientDisconnected;
                _liveStreamClient.Connecting += LiveStreamClientConnecting;
                _liveStreamClient.MessageAcknowledged += LiveStreamClientMessageAcknowledged;
                if (bindMessageResending)
                {
                    Logger.Debug("Binding message resending requested handler...");
                    _liveStreamClient.MessageResendingRequested += LiveStreamClientMessageResendingRequested;
                }

                // The shared connection is started each time a client is created, including after
                // a client for another fixture was disposed.
                _liveStreamConnection.Start();
            }

            return _liveStreamClient;        
        }

        /// <summary>
        /// Raised by the client when the warehouse acknowledges a message. The acknowledged id is
        /// stored as the last acknowledged one, then progress is raised with the game's current
        /// last sequence id, without locking the game.
        /// </summary>
        private void LiveStreamClientMessageAcknowledged(object sender, FixtureMessageEventArgs e)
        {
            GameValue game = GetOrCreateAggregatedValue(e.FixtureId);
            StoreLiveStreamPublishStatus(e.FixtureId, e.MessageId);
            RaiseLiveStreamProgressChanged(e.FixtureId, game.LastSequenceId);
        }

        /// <summary>
        /// Reads the last acknowledged id from the repository and uses 0 when nothing is stored for
        /// the fixture.
        /// </summary>
        public void RaiseLiveStreamProgressChanged(string fixtureId, int lastMessageId)
        {
            int lastAcknowledgedMessageId = _fixturePublishStatusRepository.Get(fixtureId)?.LastAcknowledgedMessageId ?? 0;
            RaiseLiveStreamProgressChanged(fixtureId, lastMessageId, lastAcknowledgedMessageId);
        }

        private void RaiseLiveStreamProgressChanged(string fixtureId, int lastMessageId, int lastAcknowledgedMessageId)
        {
            // The null-conditional invoke does nothing when no listener is subscribed.
            LiveStreamProgressChanged?.Invoke(this,
                new LiveStreamProgressChangedEventArgs(fixtureId, new LiveStreamProgress(lastMessageId, lastAcknowledgedMessageId)));
        }

        private void StoreLiveStreamPublishStatus(string fixtureId, int lastAcknowledgedMessageId)
        {
            // Stores a new record holding only the fixture id and the given acknowledged id.
            _fixturePublishStatusRepository.Store(new LiveStreamPublishStatus()
            {
                FixtureId = fixtureId,
                LastAcknowledgedMessageId = lastAcknowledgedMessageId
            });
        }

        /// <summary>
        /// Unsubscribes every handler GetLiveStreamClient may have attached and disposes the
        /// client; the finally block clears the field even if Dispose throws, so the next forced
        /// call creates a new client.
        /// </summary>
        private void DisposeLiveStreamClient()
        {
            if (_liveStreamClient == null)
                return;
            Logger.Debug("Disposing LiveStreamClient for Fixture ID: {0}", _liveStreamClient.FixtureId);
            try
            {
                _liveStreamClient.Connected -= LiveStreamClientConnected;
                _liveStreamClient.Disconnected -= LiveStreamClientDisconnected;
                _liveStreamClient.Connecting -= LiveStreamClientConnecting;
                _liveStreamClient.MessageResendingRequested -= LiveStreamClientMessageResendingRequested;
                _liveStreamClient.MessageAcknowledged -= LiveStreamClientMessageAcknowledged;
                _liveStreamClient.Dispose();
            }
            finally
            {
                _liveStreamClient = null;
            }
        }
        #region Final Edits

        /// <summary>
        /// Number of SubmitPostGameEdits calls currently running across all fixtures, changed only
        /// through Interlocked.
        /// </summary>
        private long _submitPostGameEditsInProgressCount;
        /// <summary>
        /// True while at least one submission is running; the 64-bit counter is read through
        /// Interlocked.Read.
        /// </summary>
        public bool IsSubmitPostGameEditsInProgress => Interlocked.Read(ref _submitPostGameEditsInProgressCount) != 0;

        /// <summary>
        /// Submit post-game edit actions to Stats Engine
        /// </summary>
        /// <exception cref="InvalidOperationException">When method called multiple times.</exception>
        /// <exception cref="TimeoutException">When all messages wasn't sent or acknowledgment wasn't received within timeout.</exception>
        public Task SubmitPostGameEdits(string fixtureId)
        {
            // A non-zero count means another submission is still running; that is only logged, and
            // this call goes on.
            long submitCalledCounter = Interlocked.Read(ref _submitPostGameEditsInProgressCount);
            
            if (submitCalledCounter != 0)
            {
                Logger.Warn("SubmitPostGameEdits method called for the Fixture {0}, but previous call(s) not finished (counter: {1}).", fixtureId, submitCalledCounter);
            }
            
            // The incremented value numbers this call (#n) in all of its log lines.
            submitCalledCounter = Interlocked.Increment(ref _submitPostGameEditsInProgressCount);

            try
            {
                Logger.Info("Submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})", fixtureId, submitCalledCounter);

                // Progress is reported once before the game lock is taken, and again at the end
                // when there is nothing to send.
                GameValue game = GetOrCreateAggregatedValue(fixtureId);
                
                RaiseLiveStreamProgressChanged(fixtureId, game.LastSequenceId);
                
                lock (game)
                {
                    // Replaces the current client with a new one without the resend handler and
                    // waits for authentication; a TimeoutException from there leaves through the
                    // finally block below.
                    ILiveStreamClient liveStreamClient = GetLiveStreamClientWithoutResending(fixtureId);

                    //get actions from lastMessageId
                    IdMessageBase[] messages =
                        game.GetActionMessagesFromSequenceId(liveStreamClient.LastConfirmedMessageId + 1, true);

                    // The client's LastConfirmedMessageId is stored as acknowledged before
                    // anything is sent, and the batch starts one after it with post-game edits
                    // included. Example: confirmed 120, so 120 is stored and messages from 121 are
                    // fetched.
                    StoreLiveStreamPublishStatus(fixtureId, liveStreamClient.LastConfirmedMessageId);

                    // With nothing to send the call returns early, and the finally block still
                    // disconnects and decrements.
                    if (messages.Length == 0)
                    {
                        Logger.Debug("No post-game edit messages to submit for fixture {0} (#{1}).", fixtureId, submitCalledCounter);
                        RaiseLiveStreamProgressChanged(fixtureId, game.LastSequenceId);
                        return Task.CompletedTask;
                    }

                    Logger.Debug("Sending {0} message(s) for fixture {1} (#{2})...", messages.Length, fixtureId, submitCalledCounter);

                    // The last element of the batch gives the id whose acknowledgement ends the
                    // wait below.
                    var lastMessageId = messages[^1].MessageId; // get last message id to wait for acknowledgment
                    
                    // Send messages. Retry up to 30s if nothing sent
                    int sendWaitTime = 30;
                    bool sent;
                    // Each pass waits one second before trying, so even a first successful send
                    // costs a second; the counter allows at most 30 attempts.
                    do
                    {
                        sendWaitTime--;
                        Task.Delay(TimeSpan.FromSeconds(1)).Wait();
                        sent = liveStreamClient.SendMessages(messages);
                    } while (!sent && sendWaitTime > 0);

                    // If SendMessages returns false on every attempt, the call fails without
                    // waiting for acknowledgements.
                    if (!sent)
                    {
                        throw new TimeoutException($"Messages weren`t added to sending queue for {fixtureId}.");
                    }

                    Logger.Debug("Waiting for the messages to be acknowledged... [Fixture {0} (#{1})]", fixtureId, submitCalledCounter);
                    
                    // Wait for the acknowledgment, up to 15 min
                    var sendingStartTimeUtc = DateTime.UtcNow;
                    int ackWaitTime = 900;
                    bool ackReceived;
                    // Polls LastConfirmedMessageId once a second for up to 900 passes. Example:
                    // batch 121 to 130, so lastMessageId is 130, and the loop stops as soon as the
                    // client reports 130 or more confirmed.
                    do
                    {
                        ackWaitTime--;
                        Task.Delay(TimeSpan.FromSeconds(1)).Wait();
                        ackReceived = liveStreamClient.LastConfirmedMessageId >= lastMessageId;
                    } while (!ackReceived && ackWaitTime > 0);

                    // The reported wait is measured from the clock rather than the pass count.
                    if (!ackReceived)
                    {
                        var waitTime = DateTime.UtcNow - sendingStartTimeUtc;
                        throw new TimeoutException($"Acknowledgment didn't not received for all {messages.Length} sent message(s) in {waitTime.TotalSeconds} s");
                    }
                    
                    Logger.Debug("All messages acknowledged. [Fixture {0} (#{1})]", fixtureId, submitCalledCounter);
                }
            }
            finally
            {
                // Whatever the outcome, including timeouts, the fixture's client is disconnected
                // and the counter released.
                Logger.Info("Finished submitting post-finalization game edits to Stats Engine for fixture {0} (#{1})", fixtureId, submitCalledCounter);
                Disconnect(fixtureId);
                Interlocked.Decrement(ref _submitPostGameEditsInProgressCount);
            }

            // Everything above runs synchronously on the caller's thread, so the returned task is
            // already complete.
            return Task.CompletedTask;
        }
        #endregion
        
        /// <summary>
        /// Polls client.Authenticated after each interval, so the first check comes only after one
        /// delay. With a 10 s limit and a 1 s interval it checks 10 times, returning true on the
        /// first authenticated check and false, with an error log, once the limit is reached.
        /// </summary>
        private bool WaitForAuthentication(ILiveStreamClient client, TimeSpan time, int refreshIntervalSeconds = 1)
        {
            for (TimeSpan elapsed = TimeSpan.Zero; elapsed < time; elapsed = elapsed.Add(TimeSpan.FromSeconds(refreshIntervalSeconds)))
            {
                Task.Delay(TimeSpan.FromSeconds(refreshIntervalSeconds)).Wait();
                
                bool authenticated = client.Authenticated;
                if (authenticated)
                    return true;
            }
            
            Logger.Error($"Could not connect to warehouse in {time.TotalSeconds} seconds.");
            return false;                
        }
        
        /// <summary>
        /// Raised by a client created with resending bound when it asks for messages from
        /// e.MessageId onward. Runs under the game lock and does nothing when publishing is off.
        /// </summary>
        private void LiveStreamClientMessageResendingRequested(object sender, FixtureMessageEventArgs e)
        {
            GameValue game = GetOrCreateAggregatedValue(e.FixtureId);
            lock (game)
            {
                if (!IsPublishEnabled(e.FixtureId))
                {
                    Logger.Debug("Cannot resend messages to LiveStream.");
                    return;
                }
                
                // A request more than one past the last sequence id means the remote side holds
                // messages this game never produced. Example: last sequence id 40; a request for
                // 41 is accepted, but 42 stops the connection with a message and disposes the
                // client.
                if (e.MessageId > game.LastSequenceId + 1)
                {
                    Logger.Warn("Game appears to be already scouted on another computer. Webcast connection not available. Fixture ID: {0}", e.FixtureId);
                    // StopAsync is waited on synchronously while the game lock is still held.
                    _liveStreamConnection.StopAsync(true, "This game is already scouted on another computer. Webcast connection not available.").Wait();
                    DisposeLiveStreamClient();
                    return;
                }

                // Everything before the requested id counts as acknowledged: a request for 35
                // stores 34, then messages from 35 onward are sent again.
                StoreLiveStreamPublishStatus(e.FixtureId, e.MessageId - 1);
                Logger.Debug("Sending messages after resent request received...");
                IdMessageBase[] messages = game.GetActionMessagesFromSequenceId(e.MessageId);
                
                // Without forceCreate the client may be null, in which case nothing is sent.
                var client = GetLiveStreamClient(game.FixtureId);
                client?.SendMessages(messages);
                Logger.Debug("Sent messages after resent request received.");
            }
            
        }

        #region Connecting/Connected/Disconnected Events

        private void LiveStreamClientConnecting(object sender, EventArgs e)
        {
            LiveStreamStatusChanged?.Invoke(this, new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connecting));
        }

        /// <summary>
        /// An error disconnect is reported as ConnectionFailure with the client's message; any
        /// other as Disconnected.
        /// </summary>
        private void LiveStreamClientDisconnected(object sender, DisconnectEventArgs e)
        {
            LiveStreamStatus status = e.IsError
                ? LiveStreamStatus.ConnectionFailure
                : LiveStreamStatus.Disconnected;

            LiveStreamStatusChanged?.Invoke(this, new LiveStreamStatusChangedEventArgs(status, e.Message));
        }

        private void LiveStreamClientConnected(object sender, EventArgs e)
        {
            LiveStreamStatusChanged?.Invoke(this, new LiveStreamStatusChangedEventArgs(LiveStreamStatus.Connected));
        }

        #endregion

        #region ILiveStreamController implementation

        /// <summary>
        /// Raised from the current client's connecting, connected and disconnected events; the
        /// arguments carry no fixture id.
        /// </summary>
        public event EventHandler<LiveStreamStatusChangedEventArgs> LiveStreamStatusChanged;
        /// <summary>
        /// Carries the fixture id, the last sequence id and the last acknowledged id.
        /// </summary>
        public event EventHandler<LiveStreamProgressChangedEventArgs> LiveStreamProgressChanged;

        /// <summary>
        /// Clients come instead from publish start, rebootstrap and post-game submission.
        /// </summary>
        public void Connect(string fixtureId)
        {
            //the TCP connection is established by the warehouse connection, not from here
            throw new NotSupportedException(); 
        }

        /// <summary>
        /// Only the current client, and only when it belongs to this fixture, is disconnected.
        /// Disposal runs after the asynchronous disconnect completes and is skipped if the field
        /// holds another client by then, so a client created in the meantime survives.
        /// </summary>
        public void Disconnect(string fixtureId)
        {
            if (_liveStreamClient != null && _liveStreamClient.FixtureId == fixtureId)
            {
                var client = _liveStreamClient;
                client.Disconnect().ContinueWith(_ =>
                {
                    if (ReferenceEquals(_liveStreamClient, client))
                    {
                        DisposeLiveStreamClient();
                    }
                });
            }
        }

        /// <summary>
        /// Sets the port on the shared connection and disconnects it with false, leaving the
        /// current client as it is.
        /// </summary>
        public void ChangePort(int portNumber)
        {
            _liveStreamConnection.PortNumber = portNumber;
            _liveStreamConnection.Disconnect(false);
        }

        #endregion

        /// <summary>
        /// Reads LastSequenceId without locking the game and creates the game for an unknown
        /// fixture; a missing stored status counts as 0 acknowledged.
        /// </summary>
        public LiveStreamProgress GetPublishProgress(string fixtureId)
        {
            int lastAcknowledgedMessageId = _fixturePublishStatusRepository.Get(fixtureId)?.LastAcknowledgedMessageId ?? 0;
            return new LiveStreamProgress(GetOrCreateAggregatedValue(fixtureId).LastSequenceId, lastAcknowledgedMessageId);
        }
        
        /// <summary>
        /// Unsubscribes from publish start and stop and disposes the current client directly,
        /// without going through DisposeLiveStreamClient.
        /// </summary>
        public void Dispose()
        {
            _liveStreamPublishStateService.LiveStreamPublishStarted -= PublishStatusStarted;
            _liveStreamPublishStateService.LiveStreamPublishStopped -= PublishStatusStopped;
            _liveStreamClient?.Dispose();
        }
    }
}
