/*
 * Builds and serves an in-memory read model of each football fixture from a stream of domain
 * events. The constructor registers one handler with the dispatcher. Each event is looked up by
 * its fixture id, which creates that fixture's GameValue on first use from setup data in local
 * storage. The event is then routed by its runtime type to the matching ApplyEvent overload, which
 * translates event data through EventTranslator and calls one GameValue method. Each event is
 * applied inside a broadcaster context and followed by re-flagging of actions. The public query
 * methods read the same per-fixture values, and GetGame waits for bootstrap to finish before
 * building a view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.PitchState;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events.Corners;
using QuadeTra.LiveStats.Football.Domain.Events.Flagging;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Injury;
using QuadeTra.LiveStats.Football.Domain.Events.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Events.Movement;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Events.ThrowIn;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Hubs.DataWarehouse;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.Flagging;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.Hubs.Games.Printing;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using QuadeTra.LiveStats.Football.LocalStorage.PreGameData;
using QuadeTra.LiveStats.Football.ReportingService;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using Player = QuadeTra.LiveStats.Football.Hubs.Games.Models.Player;
using GameTime = QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks.GameTime;
using Phase = QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases.Phase;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    /// <summary>
    /// Keeps one GameValue per fixture id through the base class's GetOrCreateAggregatedValue. The
    /// event handler and every public query method go through that call, so a query for a fixture
    /// id never seen before creates and stores a value for it. The same values back person id
    /// generation, which hands out the NextPersonId of the fixture's game value.
    /// </summary>
    public sealed class GameAggregator : ReadModelAggregatorBase<GameValue>, IGameProvider, IPersonIdGenerator
    {
        /// <summary>
        /// Local game store. It is read when a fixture's GameValue is created and again each time
        /// GetFixtureDescriptor builds a descriptor, so GetGame reads setup data afresh on every
        /// call.
        /// </summary>
        private readonly ILocalGameRepository _localGamesRepository;
        /// <summary>
        /// Per-fixture report print settings. GetGame reads this field with a null-conditional
        /// call, so a null repository falls back to the default settings factory instead of
        /// throwing.
        /// </summary>
        private readonly IReportsSettingsRepository _printSettingsRepository;
        /// <summary>
        /// Shared by every GameValue created here. HandleEvent also uses it to open a context
        /// around each event it applies.
        /// </summary>
        private readonly GameHubBroadcaster _broadcaster;
        /// <summary>
        /// This calculator and the phase, danger zone, license, fixture configuration, score and
        /// flagger fields are not read anywhere else in this class; CreateAggregatedValue hands the
        /// same instances to every GameValue it builds.
        /// </summary>
        private readonly IPlayersOnPitchCalculator _playersOnPitchCalculator;
        private readonly PhaseAggregator _phaseAggregator;
        private readonly IDangerZoneCalculator _dangerZoneCalculator;
        private readonly IActiveLicenseProvider _licenseProvider;
        private readonly FixtureConfiguration _fixtureConfiguration;
        private readonly ScoreCalculator _scoreAggregator;
        /// <summary>
        /// Used only for the webcast URL in fixture descriptors, through a null-conditional call,
        /// so a null instance leaves the URL null.
        /// </summary>
        private readonly WebcastUrlConstructor _webcastUrlConstructor;
        private readonly ActionContainerFlagger _actionContainerFlagger; 
        /// <summary>
        /// Supplies print settings in GetGame when the repository yields none for the fixture.
        /// </summary>
        private readonly DefaultPrintSettingsFactory _defaultPrintSettingsFactory; 

        /// <summary>
        /// The event stream subscriber goes only to the base constructor; every other dependency is
        /// kept in a field for later use.
        /// </summary>
        public GameAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            ILocalGameRepository localGamesRepository,
            IReportsSettingsRepository printSettingsRepository,
            GameHubBroadcaster broadcaster,
            IPlayersOnPitchCalculator playersOnPitchCalculator,
            ScoreCalculator scoreAggregator,
            WebcastUrlConstructor webcastUrlConstructor,
            ActionContainerFlagger actionContainerFlagger, 
            PhaseAggregator phaseAggregator,
            DefaultPrintSettingsFactory defaultPrintSettingsFactory,
            FixtureConfiguration fixtureConfiguration,
            IDangerZoneCalculator dangerZoneCalculator,
            IActiveLicenseProvider licenseProvider) : base(eventStreamSubscriber)
        {
            _localGamesRepository = localGamesRepository;
            _printSettingsRepository = printSettingsRepository;
            _broadcaster = broadcaster;
            _playersOnPitchCalculator = playersOnPitchCalculator;
            _scoreAggregator = scoreAggregator;
            _webcastUrlConstructor = webcastUrlConstructor;
            _actionContainerFlagger = actionContainerFlagger; 
            _phaseAggregator = phaseAggregator;
            _dangerZoneCalculator = dangerZoneCalculator;
            _licenseProvider = licenseProvider;
            _fixtureConfiguration = fixtureConfiguration;
            _defaultPrintSettingsFactory = defaultPrintSettingsFactory;
            // Runs after every field is assigned, so an event delivered as soon as the handler is
            // registered still finds all dependencies set. Registering against the base Event type
            // routes every event type to HandleEvent, and overload resolution in ApplyEvent
            // decides what is handled.
            Dispatcher.Register<Event>(this, HandleEvent);
        }

        /// <summary>
        /// Applies one event to its fixture's game value. The steps run in a fixed order: the game
        /// value is fetched or created, the event is applied, and then actions are re-flagged
        /// against the same event, with the last two steps inside the broadcaster context.
        /// </summary>
        private void HandleEvent(Event @event)
        {
            try
            {
                // Creates the fixture's GameValue on its first event, loading setup data from the
                // local game store at that point.
                var game = GetOrCreateAggregatedValue(@event.FixtureId);

                // The context receives the event and whether the game is being rebootstrapped. The
                // using block disposes it after re-flagging, and also when applying the event
                // throws.
                using (_broadcaster.CreateEventContext(@event, game.IsRebootstrapping))
                {
                    // The dynamic cast defers overload choice to run time, so the most specific
                    // overload for the event's concrete type is picked. An event with no more
                    // specific match binds to the Event overload, which does nothing. An ambiguous
                    // match raises a binder exception, which the catch below logs and rethrows.
                    ApplyEvent((dynamic) @event, game);
                    // Called for every event, including those the Event overload ignores, and
                    // always after the event has been applied.
                    game.ReFlagActions(@event);
                }
            }
            catch (Exception e)
            {
                // The bare throw rethrows the original exception with its stack trace, so after
                // logging the failure still propagates to the caller of the handler.
                Logger.Error(e, "Error consuming event.");
                throw;
            }
        }

        /// <summary>
        /// Fallback for runtime dispatch: any event without a more specific overload binds here and
        /// leaves the game unchanged.
        /// </summary>
        private void ApplyEvent(Event @event, GameValue game)
        {
            // ignored
        }

        private static void ApplyEvent(StatisticiansUpdatedEvent @event, GameValue game)
        {
            // A null statistician list stays null rather than becoming empty, and that null is
            // passed on to UpdateStatisticians.
            var statisticians = @event.Statisticians?.Select(EventTranslator.Translate).ToArray();

            game.UpdateStatisticians(statisticians);
        }

        private static void ApplyEvent(GameDetailsUpdatedEvent @event, GameValue game)
        {
            // The details are translated in one call and passed to the game value as a whole.
            game.UpdateGameDetails(EventTranslator.Translate(@event.GameDetails));
        }

        private static void ApplyEvent(OfficialsUpdatedEvent @event, GameValue game)
        {
            // As with statisticians, a null officials list is passed on as null.
            var officials = @event.Officials?.Select(EventTranslator.Translate).ToArray();

            game.UpdateOfficials(officials);
        }

        private static void ApplyEvent(RulesUpdatedEvent @event, GameValue game)
        {
            game.UpdateRules(EventTranslator.Translate(@event.Rules));
        }

        private static void ApplyEvent(PlayersUpdatedEvent @event, GameValue game)
        {
            // Missing player lists become empty arrays, unlike statisticians and officials, so
            // UpdatePlayersInformation always receives two arrays, each ordered by Sort and
            // materialised here.
            var teamOnePlayers = Sort(@event.TeamOnePlayers?.Select(EventTranslator.Translate) ?? Enumerable.Empty<Player>()).ToArray();
            var teamTwoPlayers = Sort(@event.TeamTwoPlayers?.Select(EventTranslator.Translate) ?? Enumerable.Empty<Player>()).ToArray();

            game.UpdatePlayersInformation(teamOnePlayers, teamTwoPlayers);
        }

        /// <summary>
        /// Orders a squad for display. Example: a goalkeeper numbered 1 with outfield players 10,
        /// an empty number and 7 comes out as 1, 7, 10, then the empty one. Numbers compare as
        /// integers, so 10 follows 7. The LINQ result is lazy and stable: players equal on every
        /// key keep their input order.
        /// </summary>
        internal static IEnumerable<Player> Sort(IEnumerable<Player> players)
        {
            // GoalKeeper always first, then numbered players, then pseudo-players.
            // Numbered players are sorted by number.

            return players
                .OrderByDescending(p => p.Position is PlayingPosition.GoalKeeper)
                .ThenBy(p => string.IsNullOrEmpty(p.PlayingNumber))
                .ThenBy(p =>
                {
                    // A non-empty number that fails to parse, such as a letter or a value too
                    // large for int, counts as 0 and so sorts ahead of 1 among numbered players.
                    // Two goalkeepers are ordered between themselves by the same number rules.
                    int.TryParse(p.PlayingNumber, out var num);
                    return num;
                });
        }

        private static void ApplyEvent(TeamFormationsUpdatedEvent @event, GameValue game)
        {
            // Both teams' formations are always passed together in one update.
            var teamOneFormation = EventTranslator.Translate(@event.TeamOneFormation);
            var teamTwoFormation = EventTranslator.Translate(@event.TeamTwoFormation);

            game.UpdateTeamFormations(teamOneFormation, teamTwoFormation);
        }

        private static void ApplyEvent(TeamsAttackDirectionUpdatedEvent @event, GameValue game)
        {
            // The same event is handled differently by game stage: before kick-off it sets the
            // first-half kick-off directions, and afterwards it updates the current directions
            // directly.
            var teamOneAttackDirection = EventTranslator.Translate(@event.TeamOneAttackDirection);
            var teamTwoAttackDirection = EventTranslator.Translate(@event.TeamTwoAttackDirection);

            if (game.IsPreGame)
            {
                // Pre-game direction changes are stored against the first half only.
                game.ChooseKickOffAttackDirections(Phase.FirstHalf, teamOneAttackDirection, teamTwoAttackDirection);
            }
            else
            {
                game.UpdateTeamsAttackDirection(teamOneAttackDirection, teamTwoAttackDirection);
            }
        }

        private static void ApplyEvent(TeamDetailsUpdatedEvent @event, GameValue game)
        {
            // Both teams are updated in one call from the translated team details.
            game.UpdateTeams(
                EventTranslator.Translate(@event.TeamOne),
                EventTranslator.Translate(@event.TeamTwo));
        }

        private static void ApplyEvent(AttendanceUpdatedEvent @event, GameValue game)
        {
            // Attendance passes through untranslated.
            game.UpdateAttendance(@event.Attendance);
        }

        private static void ApplyEvent(GameStartedEvent @event, GameValue game)  
        { 
            // The kick-off is recorded as an action before the game is started. The clock is then
            // set to the event's game time and marked running from the event's actual UTC time.
            game.AddGameKickOff(@event.GameActionId, GetGameTime(@event)); 
            // StartGame receives a GameTime built from the same game time and actual UTC pair that
            // GetGameTime builds for the kick-off above.
            game.StartGame(EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc));
            game.UpdateClock(@event.ActualTimeUtc, @event.GameTime.Time, isClockRunning: true);    
        }

        private static void ApplyEvent(GameStartEditedEvent @event, GameValue game)
        {
            // Only the kicking-off team is changed by this edit.
            game.EditKickOff(@event.GameActionId, EventTranslator.Translate(@event.TeamId));
        }

        private static void ApplyEvent(GameFinishedEvent @event, GameValue game)
        {
            // Uses the event's ActionId rather than a GameActionId, with a game time built by
            // GetGameTime.
            game.FinishGame(@event.ActionId, @event.ActualTimeUtc, GetGameTime(@event));
        }

        private static void ApplyEvent(GameFinishEditedEvent @event, GameValue game)
        {
            // The edited game time is passed on untranslated.
            game.EditFinishGame(@event.GameTime);
        }

        private static void ApplyEvent(PeriodEndDeletedEvent @event, GameValue game)
        {
            // The cast reads UtcEventTime through the base Event type. The deletion is timed with
            // the event's own time, not a game time.
            game.DeletePeriodEnd(@event.GameActionId, ((Event)@event).UtcEventTime);
        }

        private static void ApplyEvent(PeriodStartDeletedEvent @event, GameValue game)
        {
            // Same shape as the period end deletion above, timed with the event's UtcEventTime.
            game.DeletePeriodStart(@event.GameActionId, ((Event)@event).UtcEventTime);
        }

        private static void ApplyEvent(GameFinishDeletedEvent @event, GameValue game)
        {
            // Only the action id is passed; no time is involved.
            game.DeleteGameFinish(@event.GameActionId);
        }

        private static void ApplyEvent(GameFinalizedEvent @event, GameValue game)
        {
            // Finalizing takes only the actual UTC time; no game time or action id is passed.
            game.FinalizeGame(@event.ActualTimeUtc);
        }

        private static void ApplyEvent(PhaseSetupEvent @event, GameValue game)
        {
            // Sets up the phase, then moves the clock to the event's time without a running flag,
            // so UpdateClock's default decides whether it runs. The kicking-off team for the
            // current phase is then reset to TeamId.None.
            game.SetupPhase(@event.ActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc));
            game.UpdateClock(@event.ActualTimeUtc, @event.GameTime.Time);
            game.SetCurrentPhaseTeamKickingOffAndNotify(TeamId.None);
        }

        private static void ApplyEvent(PhaseSetupDeletedEvent @event, GameValue game)
        {
            // The deletion is timed with DeletedTimeUtc from the event.
            game.DeletePhaseSetup(@event.GameActionId, @event.DeletedTimeUtc);
        }

        private static void ApplyEvent(PhaseStartedEvent @event, GameValue game)
        { 
            // Whether the clock runs after the phase starts comes from the event's IsClockRunning,
            // rather than being forced to true as on game start.
            game.StartPhase(@event.ActionId, EventTranslator.Translate(@event.GameTime,
                @event.ActualTimeUtc));
            game.UpdateClock(@event.ActualTimeUtc, @event.GameTime.Time,
                isClockRunning: @event.IsClockRunning);
        }

        private static void ApplyEvent(PhaseKickOffEditedEvent @event, GameValue game)
        {
            // The phase comes from the event's game time, so the edit targets the kick-off of that
            // phase.
            game.EditPhaseKickOff(
                @event.GameActionId, 
                EventTranslator.Translate(@event.KickOffTeam),
                EventTranslator.Translate(@event.GameTime.Phase));
        }

        private static void ApplyEvent(PhaseEndedEvent @event, GameValue game)
        {
            // Clock state after the phase end is taken from the event's IsClockRunning, as on
            // phase start.
            game.EndPhase(@event.ActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc));
            game.UpdateClock(@event.ActualTimeUtc, @event.GameTime.Time, isClockRunning: @event.IsClockRunning);
        }

        private static void ApplyEvent(PhaseEndEditedEvent @event, GameValue game)
        {
            // The new game time is passed on untranslated.
            game.EditPhaseEnd(@event.GameActionId, @event.GameTime);
        }

        private static void ApplyEvent(PhaseConfirmedEvent @event, GameValue game)
        {
            // Confirming passes the action id and game time only; the clock is not touched.
            game.ConfirmPhase(@event.ActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc));
        }

        private static void ApplyEvent(SetupConfirmedEvent @event, GameValue game)
        {
            // Moves the game to SetupCompleted; no field of the event is read.
            game.UpdateGameState(GameState.SetupCompleted);
        }

        private static void ApplyEvent(KickOffTeamChosenEvent @event, GameValue game)
        {
            // When the event has no game time, or its phase translates to null, the choice is
            // stored for the first half. For example, a choice sent before any phase exists lands
            // on Phase.FirstHalf.
            var phase = EventTranslator.Translate(@event.GameTime?.Phase) ?? Phase.FirstHalf;

            game.ChooseTeamKickingOff(phase, EventTranslator.Translate(@event.KickOffTeam));
        }

        private static void ApplyEvent(KickOffAttackDirectionsChosenEvent @event, GameValue game)
        {
            // Same first-half fallback as the kick-off team choice; both teams' directions are set
            // together for the chosen phase.
            var phase = EventTranslator.Translate(@event.GameTime?.Phase) ?? Phase.FirstHalf;
            var teamOneAttackDirection = EventTranslator.Translate(@event.TeamOneAttackDirection);
            var teamTwoAttackDirection = EventTranslator.Translate(@event.TeamTwoAttackDirection);

            game.ChooseKickOffAttackDirections(phase, teamOneAttackDirection, teamTwoAttackDirection);
        }

        private static void ApplyEvent(PlayersEnteredPitchEvent @event, GameValue game)
        {
            // Players entering the pitch is recorded per phase, with the same first-half fallback.
            var phase = EventTranslator.Translate(@event.GameTime?.Phase) ?? Phase.FirstHalf;

            game.EnterPlayersOnPitch(phase);
        }

        private static void ApplyEvent(PreparedForKickOffEvent @event, GameValue game)
        {
            // The IsPrepared flag is passed as sent, so the event can set the phase's prepared
            // state to either value.
            var phase = EventTranslator.Translate(@event.GameTime?.Phase) ?? Phase.FirstHalf;

            game.PrepareForKickOff(@event.IsPrepared, phase);
        }

        private static void ApplyEvent(GameDelayedEvent @event, GameValue game)
        {
            // The delay length passes through untranslated; only the reason is mapped.
            game.DelayGame(@event.Delay, EventTranslator.Translate(@event.Reason));
        }

        private static void ApplyEvent(GameInterruptedEvent @event, GameValue game)
        {
            // Interruptions carry the same delay and reason as delays but go to a separate
            // GameValue method.
            game.InterruptGame(@event.Delay, EventTranslator.Translate(@event.Reason));
        }

        private static void ApplyEvent(GameDelayCanceledEvent @event, GameValue game)
        {
            // No field of the event is read; the delay is cancelled as a whole.
            game.CancelGameDelay();
        }

        private static void ApplyEvent(GameInterruptionCanceledEvent @event, GameValue game)
        {
            // No field of the event is read; the interrupted game is resumed as a whole.
            game.ResumeInterruptedGame();
        }

        private static void ApplyEvent(GameAbandonedEvent @event, GameValue game)
        {
            // The game is abandoned first and the clock is then stopped at the event's time,
            // whatever its previous state.
            game.AbandonGame(
                @event.GameActionId,
                EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.Type));

            game.UpdateClock(@event.ActualTimeUtc, @event.GameTime.Time, isClockRunning: false);
        }

        private static void ApplyEvent(ClockSetEvent @event, GameValue game)
        {
            // Sets the clock to NewGameTime without a running flag, so UpdateClock's default
            // decides whether it runs.
            game.UpdateClock(@event.ActualTimeUtc, @event.NewGameTime);
        }

        private static void ApplyEvent(StopClockEvent @event, GameValue game)
        {
            // Stops the clock at the event's game time; StartClockEvent below makes the same call
            // with the flag set to true.
            game.UpdateClock(@event.ActualTimeUtc, @event.GameTime.Time, isClockRunning: false);
        }

        private static void ApplyEvent(StartClockEvent @event, GameValue game)
        {
            game.UpdateClock(@event.ActualTimeUtc, @event.GameTime.Time, isClockRunning: true);
        }

        private static void ApplyEvent(PotentialInjuryTimeChangedEvent @event, GameValue game)
        {
            // Changes the potential injury time only; unlike InjuryTimeAddedEvent no game action
            // id is involved.
            game.ChangePotentialInjuryTime(GetGameTime(@event), @event.InjuryTime);
        }

        private static void ApplyEvent(InjuryTimeAddedEvent @event, GameValue game)
        {
            // Adds injury time as an action identified by GameActionId at the event's game time.
            game.AddInjuryTime(@event.GameActionId, GetGameTime(@event), @event.InjuryTime);
        }

        private static void ApplyEvent(InjuryTimeEditedEvent @event, GameValue game)
        {
            // The edit takes a phase time rather than a full GameTime, as the other edit handlers
            // here do.
            game.EditInjuryTime(@event.GameActionId, @event.PhaseTime, @event.InjuryTime);
        }

        private static void ApplyEvent(InjuryTimeInsertedEvent @event, GameValue game)
        {
            // Inserted actions are timed with InsertTimeUtc and placed relative to another action
            // through the translated GameActionRelativePosition. The other insert handlers follow
            // the same pattern.
            game.InsertInjuryTime(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                @event.InjuryTime, EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(BallMovedEvent @event, GameValue game)
        {
            // Ball position and possessing team are updated together; no action id is involved.
            game.MoveBall(EventTranslator.Translate(@event.Location), EventTranslator.Translate(@event.TeamInPossession));
        }

        private static void ApplyEvent(GoalAddedEvent @event, GameValue game)
        {
            // AddGoal receives the opponent of the team named in GoalForTeam, obtained through
            // Opponent() after translation.
            game.AddGoal(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.GoalForTeam).Opponent());
        }

        private static void ApplyEvent(GoalAddedFromActionEvent @event, GameValue game)
        {
            // Same call as GoalAddedEvent, plus the id of the action that caused the goal.
            game.AddGoal(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.GoalForTeam).Opponent(), @event.CausedByActionId);
        }

        private static void ApplyEvent(GoalAllocatedToPlayerEvent @event, GameValue game)
        {
            // The scorer's team is passed separately from the team the goal is for.
            game.AllocateGoalToPlayer(@event.GameActionId, EventTranslator.Translate(@event.ScorerTeamId),
                @event.ScorerPlayerId);
        }

        private static void ApplyEvent(GoalPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignGoalPitchLocation(@event.GameActionId, EventTranslator.Translate(@event.GoalLocation));
        }

        private static void ApplyEvent(GoalNetSectionAssignedEvent @event, GameValue game)
        {
            // The net section and the location within it are translated separately and assigned
            // together.
            game.AssignGoalNetSection(@event.GameActionId, EventTranslator.Translate(@event.Section),
                EventTranslator.Translate(@event.LocationWithinGoalNetSection));
        }

        private static void ApplyEvent(GoalScoringBodyPartAssignedEvent @event, GameValue game)
        {
            game.AssignGoalScoringBodyPart(@event.GameActionId, EventTranslator.Translate(@event.ScoringBodyPart));
        }

        private static void ApplyEvent(GoalEditedEvent @event, GameValue game)
        {
            // An edit carries the whole goal, so every field is passed again: team, scorer, pitch
            // location, net section, body part, both assists and the description.
            game.EditGoal(@event.GameActionId, @event.PhaseTime, 
                EventTranslator.Translate(@event.GoalForTeamId),
                EventTranslator.Translate(@event.ScorerTeamId), @event.ScorerPlayerId,
                EventTranslator.Translate(@event.PitchLocation),
                EventTranslator.Translate(@event.GoalNetSection),
                EventTranslator.Translate(@event.LocationWithinGoalNetSection),
                EventTranslator.Translate(@event.ScoringBodyPart),
                EventTranslator.Translate(@event.AssistedByTeamId), @event.AssistedByPlayerId, @event.SecondAssistPlayerId,
                @event.Description);
        }

        private static void ApplyEvent(GoalInsertedEvent @event, GameValue game)
        {
            // Takes the same fields as a goal edit, but with a full game time built from
            // InsertTimeUtc and a relative position in place of a phase time.
            game.InsertGoal(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                EventTranslator.Translate(@event.GoalForTeamId),
                EventTranslator.Translate(@event.ScorerTeamId), @event.ScorerPlayerId,
                EventTranslator.Translate(@event.PitchLocation),
                EventTranslator.Translate(@event.GoalNetSection),
                EventTranslator.Translate(@event.LocationWithinGoalNetSection),
                EventTranslator.Translate(@event.ScoringBodyPart),
                EventTranslator.Translate(@event.AssistedByTeamId), @event.AssistedByPlayerId, @event.SecondAssistPlayerId,
                @event.Description,
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(AssistAddedEvent @event, GameValue game)
        {
            // The first assist carries a team; the second assist below takes only a player id.
            game.AddAssist(@event.GameActionId, EventTranslator.Translate(@event.TeamId), @event.PlayerId);
        }

        private static void ApplyEvent(SecondAssistAddedEvent @event, GameValue game)
        {
            game.AddSecondAssist(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(KickedOffAfterScoringEvent @event, GameValue game)
        {
            // Ties the kick-off to the goal it follows through ScoringActionId.
            game.AddKickOff(@event.GameActionId, GetGameTime(@event), EventTranslator.Translate(@event.TeamId),
                @event.ScoringActionId);
        }

        private static void ApplyEvent(KickOffAfterScoringEditedEvent @event, GameValue game)
        {
            // The edit can change the phase time, the team and the linked scoring action.
            game.EditKickOff(@event.GameActionId, @event.PhaseTime,
                EventTranslator.Translate(@event.TeamId), @event.ScoringActionId);
        }

        private static void ApplyEvent(KickOffAfterScoringInsertedEvent @event, GameValue game)
        {
            game.InsertKickOff(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.GameActionRelativePosition),
                @event.ScoringActionId);
        }

        private static void ApplyEvent(KickOffAfterScoringDeletedEvent @event, GameValue game)
        {
            // Removes the kick-off by its action id only.
            game.DeleteKickOff(@event.GameActionId);
        }

        private static void ApplyEvent(SubstitutionsConfirmedEvent @event, GameValue game)
        {
            // Confirms a batch of substitutions in one call, using the ids carried by the event.
            game.ConfirmSubstitutions(@event.SubstitutionIds);
        }

        private static void ApplyEvent(SubstitutionRegisteredEvent @event, GameValue game)
        {
            // Each registration names one player, with IsOut passed on to mark which side of the
            // change the player is on.
            game.AddSubstitution(@event.GameActionId, GetGameTime(@event), EventTranslator.Translate(@event.TeamId),
                @event.PlayerId, @event.IsOut);
        }

        private static void ApplyEvent(PlayerSetInSubstitutionEvent @event, GameValue game)
        {
            // Updates one player of an existing substitution action, using the same IsOut flag as
            // registration.
            game.SetPlayerInSubstitution(@event.GameActionId, @event.PlayerId, @event.IsOut);
        }

        private static void ApplyEvent(SubstitutionEditedEvent @event, GameValue game)
        {
            // An edit names both the incoming and outgoing player at once, whereas registration
            // adds them one at a time.
            game.EditSubstitution(@event.GameActionId, @event.PhaseTime, EventTranslator.Translate(@event.TeamId),
                @event.InPlayerId, @event.OutPlayerId);
        }

        private static void ApplyEvent(SubstitutionDeletedEvent @event, GameValue game)
        {
            game.DeleteSubstitution(@event.GameActionId);
        }

        private static void ApplyEvent(PlayerDeletedFromSubstitutionEvent @event, GameValue game)
        {
            // Passes only the player id, to be taken off the substitution identified by
            // GameActionId.
            game.DeletePlayerFromSubstitution(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(SubstitutionInsertedEvent @event, GameValue game)
        {
            // Same two-player shape as an edit, with a full game time and a relative position.
            game.InsertSubstitution(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                EventTranslator.Translate(@event.TeamId), @event.InPlayerId, @event.OutPlayerId,
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(GoalKeeperChangedEvent @event, GameValue game)
        {
            // Records both the entering and the leaving goalkeeper in one action.
            game.AddGoalKeeperChanged(@event.GameActionId, GetGameTime(@event), EventTranslator.Translate(@event.TeamId),
                @event.GoalKeeperEnteringId, @event.GoalKeeperLeavingId);
        }

        private static void ApplyEvent(GoalKeeperChangeInsertedEvent @event, GameValue game)
        {
            // Same goalkeepers as a change, placed relative to another action.
            game.InsertGoalKeeperChange(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                EventTranslator.Translate(@event.TeamId), @event.GoalKeeperEnteringId, @event.GoalKeeperLeavingId,
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(ShotAddedEvent @event, GameValue game)
        {
            // Plain shot: no causing action id is passed.
            game.AddShot(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.PitchLocation));
        }

        private static void ApplyEvent(ShotAddedFromActionEvent @event, GameValue game)
        {
            // The casts read TeamId and PitchLocation through the ShotAddedEvent type;
            // CausedByActionId links the shot to the action that produced it.
            game.AddShot(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(((ShotAddedEvent)@event).TeamId), 
                EventTranslator.Translate(((ShotAddedEvent)@event).PitchLocation), 
                @event.CausedByActionId);
        }

        private static void ApplyEvent(ShotAllocatedToPlayerEvent @event, GameValue game)
        {
            // Allocates the shot to a player by id; no team is passed here.
            game.AllocateShotToPlayer(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(ShotOutcomeAssignedEvent @event, GameValue game)
        {
            game.AssignShotOutcome(@event.GameActionId, EventTranslator.Translate(@event.ShotOutcome));
        }

        private static void ApplyEvent(ShotOutcomeLocationAssignedEvent @event, GameValue game)
        {
            // The zone and the location within it are translated separately and assigned together.
            game.AssignShotOutcomeLocation(@event.GameActionId, EventTranslator.Translate(@event.Zone),
                EventTranslator.Translate(@event.LocationWithinZone));
        }

        private static void ApplyEvent(ShotPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignShotPitchLocation(@event.GameActionId, EventTranslator.Translate(@event.Location));
        }

        private static void ApplyEvent(ShotSaveAssignedEvent @event, GameValue game)
        {
            // WasSaved and IsTeamSave are combined by one translator call into a single save
            // value.
            game.AssignShotSave(@event.GameActionId, EventTranslator.Translate(@event.WasSaved, @event.IsTeamSave));
        }

        private static void ApplyEvent(ShotEditedEvent @event, GameValue game)
        {
            // OutcomeZone is nullable: only a present zone is translated, and an absent one is
            // passed on as null.
            game.EditShot(@event.GameActionId, EventTranslator.Translate(@event.TeamId), @event.PhaseTime,
                EventTranslator.Translate(@event.Outcome),
                @event.OutcomeZone.HasValue ? EventTranslator.Translate(@event.OutcomeZone.Value) : null,
                EventTranslator.Translate(@event.LocationWithinSection), EventTranslator.Translate(@event.PitchLocation),
                @event.PlayerId, EventTranslator.Translate(@event.WasSaved, @event.IsTeamSave));
        }

        private static void ApplyEvent(ShotInsertedEvent @event, GameValue game)
        {
            // Uses the same null handling for OutcomeZone as a shot edit, plus a full game time
            // and a relative position.
            game.InsertShot(@event.GameActionId, EventTranslator.Translate(@event.TeamId),
                EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                EventTranslator.Translate(@event.Outcome),
                @event.OutcomeZone.HasValue ? EventTranslator.Translate(@event.OutcomeZone.Value) : null,
                EventTranslator.Translate(@event.LocationWithinSection), EventTranslator.Translate(@event.PitchLocation),
                @event.PlayerId, EventTranslator.Translate(@event.WasSaved, @event.IsTeamSave),
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(CardAwardedEvent @event, GameValue game)
        {
            // Card award with no linked effect; CardCausedActionEvent below adds the effect action
            // id.
            game.AwardCard(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.CardType));
        }

        private static void ApplyEvent(CardCausedActionEvent @event, GameValue game)
        {
            // The casts read TeamId and CardType through the CardAwardedEvent type, and
            // EffectActionId names the action the card caused.
            game.AwardCardCausingAction(@event.GameActionId, 
                EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(((CardAwardedEvent)@event).TeamId),
                EventTranslator.Translate(((CardAwardedEvent)@event).CardType),
                @event.EffectActionId);
        }

        private static void ApplyEvent(CardAllocatedToTeamMemberEvent @event, GameValue game)
        {
            // A team member id is used instead of a player id, so the card's recipient is not
            // limited to players.
            game.AllocateCardToTeamMember(@event.GameActionId, @event.TeamMemberId);
        }

        private static void ApplyEvent(CardTypeAssignedEvent @event, GameValue game)
        {
            // Uses the recalculated card type carried by the event.
            game.AssignCardType(@event.GameActionId, EventTranslator.Translate(@event.RecalculatedCardType));
        }

        private static void ApplyEvent(BookingReasonAssignedEvent @event, GameValue game)
        {
            game.AssignBookingReason(@event.GameActionId, EventTranslator.Translate(@event.Reason));
        }

        private static void ApplyEvent(BookingEditedEvent @event, GameValue game)
        {
            // Every booking field is passed again on edit, including the card type, team and
            // reason.
            game.EditBooking(@event.GameActionId, @event.TeamMemberId, @event.PhaseTime,
                EventTranslator.Translate(@event.CardType), EventTranslator.Translate(@event.TeamId),
                EventTranslator.Translate(@event.Reason));
        }

        private static void ApplyEvent(BookingInsertedEvent @event, GameValue game)
        {
            // Booking fields as on an edit, with a full game time and a relative position.
            game.InsertBooking(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.CardType),
                @event.TeamMemberId, EventTranslator.Translate(@event.Reason),
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(BookingDeletedEvent @event, GameValue game)
        {
            game.DeleteBooking(@event.GameActionId);
        }

        private static void ApplyEvent(InjuryAddedEvent @event, GameValue game)
        {
            // IsOffPitch comes straight from the event.
            game.RecordInjury(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.TeamId), @event.IsOffPitch);
        }

        private static void ApplyEvent(InjuryAllocatedToPlayerEvent @event, GameValue game)
        {
            game.AllocateInjuryToPlayer(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(PlayerRecoveredEvent @event, GameValue game)
        {
            // The recovery is linked to its injury through InjuryId.
            game.RecoverPlayerFromInjury(@event.GameActionId,
                EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc), @event.InjuryId);
        }

        private static void ApplyEvent(PlayerRecoveryEditedEvent @event, GameValue game)
        {
            // An edit can re-link the recovery to another injury and change its phase time.
            game.UpdatePlayerRecovery(@event.GameActionId, @event.InjuryId, @event.PhaseTime);
        }

        private static void ApplyEvent(PlayerRecoveryDeletedEvent @event, GameValue game)
        {
            game.DeletePlayerRecovery(@event.GameActionId);
        }

        private static void ApplyEvent(PlayerRecoveryInsertedEvent @event, GameValue game)
        {
            // Inserted recoveries keep the InjuryId link and are placed relative to another
            // action.
            game.InsertRecovery(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                @event.InjuryId, EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(InjuryDeletedEvent @event, GameValue game)
        {
            game.DeleteInjury(@event.GameActionId);
        }

        private static void ApplyEvent(InjuryEditedEvent @event, GameValue game)
        {
            // An edit can change the team, player, off-pitch flag and phase time together.
            game.EditInjury(@event.GameActionId, EventTranslator.Translate(@event.TeamId), @event.IsOffPitch,
                @event.PlayerId, @event.PhaseTime);
        }

        private static void ApplyEvent(InjuryInsertedEvent @event, GameValue game)
        {
            game.InsertInjury(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                EventTranslator.Translate(@event.TeamId), @event.IsOffPitch, @event.PlayerId,
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(CornerAddedEvent @event, GameValue game)
        {
            // The corner is recorded with its team only; the pitch corner arrives through
            // PitchCornerAssignedEvent.
            game.AddCorner(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.TeamId));
        }

        private static void ApplyEvent(PitchCornerAssignedEvent @event, GameValue game)
        {
            game.AssignPitchCorner(@event.GameActionId, EventTranslator.Translate(@event.PitchLocation));
        }

        private static void ApplyEvent(CornerEditedEvent @event, GameValue game)
        {
            // An edit carries both the phase time of the corner and the phase time it was taken.
            game.EditCorner(@event.GameActionId, EventTranslator.Translate(@event.TeamId), @event.PhaseTime, 
                @event.TakenPhaseTime,
                EventTranslator.Translate(@event.TakenLocation), EventTranslator.Translate(@event.PitchLocation));
        }

        private static void ApplyEvent(CornerInsertedEvent @event, GameValue game)
        {
            // TakenGameTime is passed as sent, while the corner's own time is built from
            // InsertTimeUtc.
            game.InsertCorner(@event.GameActionId, EventTranslator.Translate(@event.TeamId),
                EventTranslator.Translate(@event.PitchLocation), EventTranslator.Translate(@event.TakenLocation),
                EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc), @event.TakenGameTime,
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(ThrowInAddedEvent @event, GameValue game)
        {
            // The throw-in is recorded with its team only; its location is assigned by a later
            // event.
            game.AddThrowIn(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.TeamId));
        }

        private static void ApplyEvent(ThrowInPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignThrowInPitchLocation(@event.GameActionId, EventTranslator.Translate(@event.PitchLocation));
        }

        private static void ApplyEvent(ThrowInEditedEvent @event, GameValue game)
        {
            // An edit carries both the throw-in's location and where it was taken.
            game.EditThrowIn(@event.GameActionId, @event.PhaseTime, @event.TakenPhaseTime,
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.ThrowInLocation),
                EventTranslator.Translate(@event.TakenLocation));
        }

        private static void ApplyEvent(ThrowInInsertedEvent @event, GameValue game)
        {
            // InsertTimeUtc is passed twice: once raw and once inside the translated GameTime.
            game.InsertThrowIn(@event.GameActionId, @event.InsertTimeUtc, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.ThrowInLocation),
                EventTranslator.Translate(@event.TakenLocation), @event.TakenPhaseTime,
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(PenaltyAddedEvent @event, GameValue game)
        {
            // Plain penalty; the from-action variant below calls a separate GameValue method.
            game.AddPenalty(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.TeamId));
        }

        private static void ApplyEvent(PenaltyAddedFromActionEvent @event, GameValue game)
        {
            // The cast reads TeamId through the PenaltyAddedEvent type; CausedByActionId links the
            // penalty to the action that produced it.
            game.AddPenaltyFromAction(@event.GameActionId, 
                EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(((PenaltyAddedEvent)@event).TeamId), @event.CausedByActionId);
        }

        private static void ApplyEvent(PenaltyPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyPitchLocation(@event.GameActionId, EventTranslator.Translate(@event.PitchLocation));
        }

        private static void ApplyEvent(PenaltyReasonAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyReason(@event.GameActionId, EventTranslator.Translate(@event.Reason));
        }

        private static void ApplyEvent(PenaltyFoulCommitterAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyFouledPlayer(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyFoulAgainstPlayerAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyFoulAgainstPlayer(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyTakerAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyTaker(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyRetakenEvent @event, GameValue game)
        {
            // Only the action id is passed for a retake.
            game.RetakePenalty(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyGoalConfirmedEvent @event, GameValue game)
        {
            game.ConfirmPenaltyGoal(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyOutcomeAssignedEvent @event, GameValue game)
        {
            // The outcome time is built from TakenGameTime together with the event's actual UTC
            // time.
            game.AssignPenaltyOutcome(@event.GameActionId, EventTranslator.Translate(@event.Outcome), 
                EventTranslator.Translate(@event.TakenGameTime, @event.ActualTimeUtc));
        }

        private static void ApplyEvent(PenaltyOutcomeLocationAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyOutcomeLocation(@event.GameActionId, EventTranslator.Translate(@event.Section),
                EventTranslator.Translate(@event.LocationWithinSection));
        }

        private static void ApplyEvent(PenaltySaveAssignedEvent @event, GameValue game)
        {
            // WasSaved passes through as sent, without the team save flag that shots use.
            game.AssignPenaltySave(@event.GameActionId, @event.WasSaved);
        }

        private static void ApplyEvent(PenaltyDeletedEvent @event, GameValue game)
        {
            game.DeletePenalty(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyEditedEvent @event, GameValue game)
        {
            // A full penalty edit, including RetakesCount and CausedByActionId, so the causing
            // link can change too.
            game.EditPenalty(@event.GameActionId, @event.PhaseTime, @event.TakenPhaseTime, 
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.PitchLocation),
                EventTranslator.Translate(@event.Reason), @event.FouledPlayerId, @event.FoulAgainstPlayerId,
                @event.TakingPlayerId, EventTranslator.Translate(@event.Outcome), EventTranslator.Translate(@event.Section),
                EventTranslator.Translate(@event.LocationWithinSection), @event.RetakesCount, @event.WasSaved,
                @event.Description, @event.CausedByActionId);
        }

        private static void ApplyEvent(PenaltyInsertedEvent @event, GameValue game)
        {
            // Same penalty fields as an edit, with a full game time and a relative position.
            game.InsertPenalty(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                @event.TakenPhaseTime,
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.PitchLocation),
                EventTranslator.Translate(@event.Reason), @event.FouledPlayerId, @event.FoulAgainstPlayerId,
                @event.TakingPlayerId, EventTranslator.Translate(@event.Outcome), EventTranslator.Translate(@event.Section),
                EventTranslator.Translate(@event.LocationWithinSection), @event.RetakesCount, @event.WasSaved,
                @event.Description, EventTranslator.Translate(@event.GameActionRelativePosition), @event.CausedByActionId);
        }

        private static void ApplyEvent(FreeKickAddedEvent @event, GameValue game)
        {
            // Plain free kick; the from-action variant below calls a separate GameValue method.
            game.AddFreeKick(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.TeamId));
        }

        private static void ApplyEvent(FreeKickFromActionAddedEvent @event, GameValue game)
        {
            // The cast reads TeamId through the FreeKickAddedEvent type; CausedByActionId links
            // the free kick to its cause.
            game.AddFreeKickFromAction(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(((FreeKickAddedEvent)@event).TeamId), @event.CausedByActionId);
        }

        private static void ApplyEvent(FreeKickPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignFreeKickPitchLocation(@event.GameActionId, EventTranslator.Translate(@event.PitchLocation));
        }

        private static void ApplyEvent(FreeKickReasonAssignedEvent @event, GameValue game)
        {
            game.AssignFreeKickReason(@event.GameActionId, EventTranslator.Translate(@event.Reason));
        }

        private static void ApplyEvent(FreeKickCommittedPlayerAssignedEvent @event, GameValue game)
        {
            game.AssignFreeKickCommittedPlayer(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(FreeKickSufferedPlayerAssignedEvent @event, GameValue game)
        {
            game.AssignFreeKickSufferedPlayer(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(FreeKickEditedEvent @event, GameValue game)
        {
            // An edit carries both locations, both players, the reason and the causing action.
            game.EditFreeKick(@event.GameActionId, @event.PhaseTime, @event.TakenPhaseTime,
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.PitchLocation),
                EventTranslator.Translate(@event.TakenLocation), EventTranslator.Translate(@event.Reason),
                @event.SufferedPlayerId, @event.CommittedPlayerId, @event.CausedByActionId);
        }

        private static void ApplyEvent(FreeKickInsertedEvent @event, GameValue game)
        {
            // Same free kick fields as an edit, with a full game time and a relative position.
            game.InsertFreeKick(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                @event.TakenPhaseTime,
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.PitchLocation),
                EventTranslator.Translate(@event.TakenLocation), EventTranslator.Translate(@event.Reason),
                @event.SufferedPlayerId, @event.CommittedPlayerId, EventTranslator.Translate(@event.GameActionRelativePosition),
                @event.CausedByActionId);
        }

        private static void ApplyEvent(GoalKickAddedEvent @event, GameValue game)
        {
            // The goal kick is recorded with its team only; its pitch location is assigned by a
            // later event.
            game.AddGoalKick(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.TeamId));
        }

        private static void ApplyEvent(GoalKickPitchLocationAssignedEvent @event, GameValue game)
        {
            game.AssignGoalKickPitchLocation(@event.GameActionId, EventTranslator.Translate(@event.PitchLocation));
        }

        private static void ApplyEvent(GoalKickEditedEvent @event, GameValue game)
        {
            game.EditGoalKick(@event.GameActionId, @event.PhaseTime, @event.TakenPhaseTime,
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.TakenLocation),
                EventTranslator.Translate(@event.PitchLocation));
        }

        private static void ApplyEvent(GoalKickInsertedEvent @event, GameValue game)
        {
            // InsertTimeUtc is passed twice, raw and inside GameTime, as for throw-ins.
            game.InsertGoalKick(@event.GameActionId, @event.InsertTimeUtc, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc),
                EventTranslator.Translate(@event.TeamId), EventTranslator.Translate(@event.TakenLocation),
                @event.TakenPhaseTime,
                EventTranslator.Translate(@event.PitchLocation), EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(VarAddedEvent @event, GameValue game)
        {
            // A VAR review is added with only a game time; the action under review, outcome, team
            // and reason can be set through the assign events below.
            game.AddVar(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc));
        }

        private static void ApplyEvent(VarDeletedEvent2 @event, GameValue game)
        {
            game.DeleteVar(@event.GameActionId);
        }

        private static void ApplyEvent(VarAssignedEvent2 @event, GameValue game)
        {
            game.AssignVar(@event.GameActionId, @event.ActionUnderReviewId);
        }

        private static void ApplyEvent(VarOutcomeAssignedEvent2 @event, GameValue game)
        {
            game.AssignVarOutcome(@event.GameActionId, EventTranslator.Translate(@event.Outcome));
        }

        private static void ApplyEvent(VarTeamAssignedEvent @event, GameValue game)
        {
            game.AssignVarTeam(@event.GameActionId, EventTranslator.Translate(@event.TeamId));
        }

        private static void ApplyEvent(VarReasonAssignedEvent2 @event, GameValue game)
        {
            game.AssignVarReason(@event.GameActionId, EventTranslator.Translate(@event.Reason));
        }

        private static void ApplyEvent(VarEditedEvent @event, GameValue game)
        {
            // The outcome is passed untranslated here, while VarOutcomeAssignedEvent2 translates
            // it.
            game.EditVar(@event.GameActionId, @event.ActionUnderReviewId, @event.Outcome,
                EventTranslator.Translate(@event.Reason), EventTranslator.Translate(@event.TeamId), @event.PhaseTime);
        }

        private static void ApplyEvent(VarInsertedEvent @event, GameValue game)
        {
            // The outcome is also untranslated on insert; reason, team, game time and position are
            // translated.
            game.InsertVar(@event.GameActionId, @event.ActionUnderReviewId, @event.Outcome,
                EventTranslator.Translate(@event.Reason), EventTranslator.Translate(@event.TeamId),
                EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc), 
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(GameActionsMovedEvent @event, GameValue game)
        {
            // Moves actions relative to TargetId in the translated direction;
            // GameActionsMoveFinishedEvent carries the same data to a separate method.
            game.MoveGameActions(@event.GameActionIdsToMove, @event.TargetId, EventTranslator.Translate((@event.Direction)));
        }

        private static void ApplyEvent(GameActionsMoveFinishedEvent @event, GameValue game)
        {
            game.FinishMoveGameActions(@event.GameActionIdsToMove, @event.TargetId, EventTranslator.Translate((@event.Direction)));
        }
        
        private static void ApplyEvent(PlayersForPenaltyShootoutChangedEvent @event, GameValue game)
        {
            // Carries both teams' takers and goalkeepers in one action.
            game.ChangePlayersForPenaltyShootout(@event.GameActionId,
                EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc), 
                @event.TeamOneTakers, @event.TeamOneGoalkeeperId, @event.TeamTwoTakers, @event.TeamTwoGoalkeeperId);
        }

        private static void ApplyEvent(PlayersForPenaltyShootoutChangeDeletedEvent @event, GameValue game)
        {
            game.RemovePlayersForPenaltyShootout(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyShootoutPlayersChangeEditedEvent @event, GameValue game)
        {
            // An edit replaces both teams' takers and goalkeepers; no time is passed.
            game.EditPenaltyShootoutPlayersChange(@event.GameActionId,
                @event.TeamOneTakers, @event.TeamOneGoalkeeperId, @event.TeamTwoTakers, @event.TeamTwoGoalkeeperId);
        }
        
        private static void ApplyEvent(PenaltyShootoutAddedEvent @event, GameValue game)
        {
            // Each shootout kick names its team and taker when it is added.
            game.AddPenaltyShootoutKick(@event.GameActionId, 
                EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.TeamId),
                @event.PlayerId);
        }
        
        private static void ApplyEvent(PenaltyShootoutOutcomeAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyShootoutKickOutcome(@event.GameActionId, EventTranslator.Translate(@event.Outcome));
        }

        private static void ApplyEvent(PenaltyShootoutOutcomeLocationAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyShootoutKickOutcomeLocation(@event.GameActionId, EventTranslator.Translate(@event.Section),
                EventTranslator.Translate(@event.LocationWithinSection));
        }

        private static void ApplyEvent(PenaltyShootoutRetakenEvent @event, GameValue game)
        {
            game.RetakePenaltyShootoutKick(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyShootoutSaveAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyShootoutKickSave(@event.GameActionId, @event.WasSaved);
        }

        private static void ApplyEvent(PenaltyShootoutGoalConfirmedEvent @event, GameValue game)
        {
            game.ConfirmPenaltyShootoutKickGoal(@event.GameActionId);
        }

        private static void ApplyEvent(PenaltyShootoutTakerAssignedEvent @event, GameValue game)
        {
            game.AssignPenaltyShootoutKickTaker(@event.GameActionId, @event.PlayerId);
        }

        private static void ApplyEvent(PenaltyShootoutEditedEvent @event, GameValue game)
        {
            // Shootout edits carry no phase time, unlike the other edit handlers.
            game.EditPenaltyShootoutKick(@event.GameActionId, EventTranslator.Translate(@event.TeamId), @event.PlayerId, 
                EventTranslator.Translate(@event.Outcome), EventTranslator.Translate(@event.OutcomeZone),
                EventTranslator.Translate(@event.LocationWithinSection), @event.RetakesCount, @event.WasSaved,
                @event.Description);
        }

        private static void ApplyEvent(PenaltyShootoutInsertedEvent @event, GameValue game)
        {
            // Same shootout kick fields as an edit, with a full game time and a relative position.
            game.InsertPenaltyShootoutKick(@event.GameActionId, EventTranslator.Translate(@event.GameTime, @event.InsertTimeUtc), 
                EventTranslator.Translate(@event.TeamId),
                @event.PlayerId,
                EventTranslator.Translate(@event.Outcome), EventTranslator.Translate(@event.OutcomeZone),
                EventTranslator.Translate(@event.LocationWithinSection), @event.RetakesCount, @event.WasSaved,
                @event.Description,
                EventTranslator.Translate(@event.GameActionRelativePosition));
        }

        private static void ApplyEvent(PenaltyShootoutDeletedEvent @event, GameValue game)
        {
            game.DeletePenaltyShootout(@event.GameActionId);
        }
        
        private static void ApplyEvent(GameActionUserFlagChangedEvent @event, GameValue game)
        {
            // Sets or clears the user flag, which is separate from the re-flagging HandleEvent
            // runs after each event.
            game.ModifyGameActionUserFlag(@event.GameActionId, @event.IsFlagged);
        }
        
        private static void ApplyEvent(GameActionConfirmedEvent @event, GameValue game)
        {
            // Confirms a single game action by its id.
            game.ConfirmGameAction(@event.GameActionId);
        }

        private static void ApplyEvent(TradingSupportChangedEvent @event, GameValue game)
        {
            // Passes on whether trading support is enabled.
            game.TradingSupportChanged(@event.IsTradingSupportEnabled);
        }

        private static void ApplyEvent(GameActionDeletedEvent @event, GameValue game)
        {
            // Deletes an action by id, whatever its type.
            game.DeleteGameAction(@event.GameActionId);
        }

        private static void ApplyEvent(GameActionTakenEvent @event, GameValue game)
        {
            // The taken action's game time is built with UtcEventTime, not ActualTimeUtc.
            game.TakeGameAction(@event.GameActionId,
                EventTranslator.Translate(@event.GameTime, @event.UtcEventTime),
                EventTranslator.Translate(@event.Location));
        }

        private static void ApplyEvent(ActionOnHoldChangedEvent @event, GameValue game)
        {
            // Sets whether the action is on hold, using the flag from the event.
            game.ChangeActionOnHold(@event.GameActionId, @event.IsOnHold);
        }

        private static void ApplyEvent(StatsCaptureStatusChangedEvent @event, GameValue game)
        {
            // UnreliableStats is translated and stored together with the game time of the change.
            game.UpdateCaptureStatus(EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc),
                EventTranslator.Translate(@event.UnreliableStats));
        }

        private static void ApplyEvent(RiskStateChangedEvent @event, GameValue game)
        {
            // Groups risks by team. For example, two risks for team one and one for team two
            // become a two-entry dictionary that maps each translated team to its translated risk
            // types, in event order. An empty risk list yields an empty dictionary.
            game.UpdateRiskStatus(@event.ActionRisks
                .GroupBy(r => r.TeamId)
                .ToDictionary(
                    g => EventTranslator.Translate(g.Key),
                    g => g.Select(r => EventTranslator.Translate(r.RiskType)).ToArray()));
        }

        private static void ApplyEvent(VarRiskStateChangedEvent @event, GameValue game)
        {
            // Turns a single VAR risk type on or off for one team.
            game.ChangeVarRiskStatus(@event.IsTurnedOn, EventTranslator.Translate(@event.VarRiskType), EventTranslator.Translate(@event.TeamId));
        }

        /// <summary>
        /// Reads NextPersonId of the fixture's game value; asking for a fixture not seen yet
        /// creates its value first.
        /// </summary>
        public int GenerateNextId(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).NextPersonId;
        }

        /// <summary>
        /// Two overloads serve two event base types that both expose GameTime and ActualTimeUtc;
        /// each builds a GameTime from that pair.
        /// </summary>
        private static GameTime GetGameTime(GameActionRegistrationEvent @event)
        {
            return EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc);
        }

        private static GameTime GetGameTime(InGameEvent @event)
        {
            return EventTranslator.Translate(@event.GameTime, @event.ActualTimeUtc);
        }

        /// <summary>
        /// Waits on the game value's bootstrap before converting it to a view model. Print settings
        /// and the fixture descriptor are added to the model after conversion.
        /// </summary>
        public Game GetGame(string fixtureId)
        {
            var game = GetOrCreateAggregatedValue(fixtureId);

            game.WaitUntilBootstrapCompleted();
            var gameModel = game.ConvertToViewModel();

            // Falls back to the default factory when the repository is null or the translated
            // result is null.
            gameModel.PrintSettings = RepositoryTranslator.Translate(_printSettingsRepository?.Get(fixtureId)) ??
                                      _defaultPrintSettingsFactory.Create();
            // Built on each call, so the local store is read again every time GetGame runs.
            gameModel.Descriptor = GetFixtureDescriptor(fixtureId);

            return gameModel;
        }

        /// <summary>
        /// This and the linking queries below delegate to the fixture's game value and create it
        /// when absent; none of them waits for bootstrap as GetGame does.
        /// </summary>
        public ActionContainer[] GetVarableContainers(string fixtureId, int actionId, bool includeLinkedToSelf)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetVarableContainersInSamePhase(actionId, includeLinkedToSelf);
        }

        public ActionContainer[] GetUnassignedInjuriesForLinking(string fixtureId, int actionId, bool includeLinkedToSelf)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetUnassignedInjuriesForLinking(actionId, includeLinkedToSelf);
        }

        public ActionContainer[] GetUnassignedScoringActionsForLinking(string fixtureId, int actionId, TeamId teamId, bool includeLinkedToSelf)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetUnassignedScoringActionsForLinking(actionId, teamId, includeLinkedToSelf);
        }

        public ActionContainer[] GetCardsForLinking(string fixtureId, int actionId, TeamId teamId, bool includeLinkedToSelf)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetCardsForLinking(actionId, teamId, includeLinkedToSelf);
        }

        /// <summary>
        /// No extra work is done after a rebootstrap.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, GameValue aggregatedValue)
        {
            // Do nothing.
        }

        /// <summary>
        /// Builds a fresh GameValue for a fixture that has none yet, handing it the shared
        /// broadcaster and calculators.
        /// </summary>
        protected override GameValue CreateAggregatedValue(string fixtureId)
        {
            // Setup is null when the local store has no game for this fixture, and the GameValue
            // is then built with that null.
            var setupData = LoadGameSetup(fixtureId);
            var gameValue = new GameValue(
                fixtureId, setupData, _broadcaster, _playersOnPitchCalculator,
                _scoreAggregator, _actionContainerFlagger, _phaseAggregator, _fixtureConfiguration, _dangerZoneCalculator, _licenseProvider);
            
            return gameValue;
        }

        private GameSetup LoadGameSetup(string fixtureId)
        {
            // Returns null when the stored game is missing, because the null-conditional stops
            // before GetSetupData.
            return _localGamesRepository.Get(fixtureId)?.GetSetupData<GameSetup>();
        }

        /// <summary>
        /// Each part may be missing: GameId is null if the game, its setup, match or match id is
        /// absent, and WebcastUrl is null if no constructor was injected.
        /// </summary>
        private FixtureDescriptor GetFixtureDescriptor(string fixtureId) 
        { 
            var game = _localGamesRepository.Get(fixtureId);
            return new FixtureDescriptor()
            {
                Id = fixtureId,
                GameId =  game?.GetSetupData<GameSetup>()?.Match?.MatchId?.Id,
                WebcastUrl = _webcastUrlConstructor?.ConstructWebcastUrl(fixtureId)
            };  
        } 
    }
}
