/*
 * GameValue holds the live state of one football fixture and keeps connected clients in step with
 * it. Setup data, status and the action log live in fields here, and nearly every mutator writes a
 * field and then calls the matching IGameHubClientNotifier method. Phase transitions update the
 * phase and its state first, then usually append a phase action to the GameActionLog.
 * ConvertToViewModel turns the current fields into a Game snapshot, filling null parts with empty
 * or default values. During a rebuild, StartRebootstrapping reinitializes the fields, and
 * FinishRebootstrapping restores the person-id counter and the container flags before signalling
 * _bootstrapEvent.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.PitchState;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Flagging;
using QuadeTra.LiveStats.Football.Hubs.Games.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.DelayMessages;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using QuadeTra.LiveStats.Football.LocalStorage.PreGameData;
using QuadeTra.LiveStats.Licensing.Services;
using System;
using System.Linq;
using System.Threading;
using Team = QuadeTra.LiveStats.Football.Hubs.Games.Models.Team;
using Player = QuadeTra.LiveStats.Football.Hubs.Games.Models.Player;
using Rules = QuadeTra.LiveStats.Football.Hubs.Games.Models.Rules;
using Official = QuadeTra.LiveStats.Football.Hubs.Games.Models.Official;
using PhaseEndContainer = QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers.PhaseEndContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        /// <summary>
        /// Created in the signalled state, and set again as the last step of FinishRebootstrapping.
        /// </summary>
        private readonly ManualResetEvent _bootstrapEvent;
        private readonly GameSetup _preGameSetup;
        private readonly IGameHubClientNotifier _gameChangesNotifier;

        /// <summary>
        /// Highest person id handed out so far; DetectLastPersonId recomputes it after a rebuild so
        /// new ids continue past the existing ones.
        /// </summary>
        private int _lastPersonId;

        private GameDetails _gameDetails;
        /// <summary>
        /// May be null until UpdateStatisticians runs; ConvertToViewModel substitutes an empty
        /// array.
        /// </summary>
        private Statistician[] statisticians { get; set; }
        private GameState _gameState;
        private Phase _gamePhase;
        /// <summary>
        /// Nullable, and passed as is into the view model's PhaseState.
        /// </summary>
        private PhaseState? _gamePhaseState;
        private Clock _gameClock;
        private Score _currentScore;
        private Team _teamOne;
        private Team _teamTwo;
        private Rules _rules;
        /// <summary>
        /// These two flags are only copied into the view model here: the first into Status, the
        /// second into Configuration.
        /// </summary>
        private bool _isPlayersForPenaltyShootoutConfirmed;
        private bool _tradingFeaturesEnabled;

        private Official[] _officials;
        private TeamId _teamInPossession;
        private DangerZone _dangerZone;

        /// <summary>
        /// Kick-off team for the phase being played; the next two fields keep the regular-time and
        /// extra-time choices, which SetPhaseTeamKickingOffTeam records per phase.
        /// </summary>
        private TeamId _currentPhaseTeamKickingOffGame;
        private TeamId _regularPhaseKickingOffTeam;
        private TeamId _extraTimePhaseKickingOffTeam;
        private Location _ballLocation;
        /// <summary>
        /// ConvertToViewModel reports a zero-length delay with reason None while this is null.
        /// </summary>
        private GameDelayMessage _latestGameDelayMessage;
        private StatsCaptureStatus _statsCaptureStatus;
        private ActionRiskStatus _actionRiskStatus;
        private GameActionLog _actionLog;

        private readonly IActionContainerFlagger _actionContainerFlagger;
        private readonly IPlayersOnPitchCalculator _playersOnPitchAggregator;
        private readonly ScoreCalculator _scoreCalculator;
        private readonly PhaseAggregator _phaseAggregator;
        private readonly IDangerZoneCalculator _dangerZoneCalculator;
        private readonly IActiveLicenseProvider _activeLicenseProvider;

        private readonly FixtureConfiguration _fixtureConfiguration;

        /// <summary>
        /// Set only through SetAndNotifyGoldenGoalStateChange; the time holds the game time of the
        /// extra-time scoring container, or null once golden goal is left.
        /// </summary>
        private bool _isInGoldenGoalState;
        private int? _goldenGoalTimeMilliseconds;

        /// <summary>
        /// Pre-increments, so every read uses up an id: with _lastPersonId at 7, the first read
        /// returns 8 and the next returns 9.
        /// </summary>
        internal int NextPersonId => ++_lastPersonId;

        /// <summary>
        /// Initialize runs last, after every dependency field is assigned, so it can use any of
        /// them.
        /// </summary>
        public GameValue(
            string fixtureId,
            GameSetup preGameSetup,
            IGameHubClientNotifier gameChangesNotifier,
            IPlayersOnPitchCalculator playersOnPitchAggregator,
            ScoreCalculator scoreCalculator,
            IActionContainerFlagger actionContainerFlagger,
            PhaseAggregator phaseAggregator,
            FixtureConfiguration fixtureConfiguration,
            IDangerZoneCalculator dangerZoneCalculator,
            IActiveLicenseProvider activeLicenseProvider)
        {
            _bootstrapEvent = new ManualResetEvent(true);
            FixtureId = fixtureId;
            _preGameSetup = preGameSetup;
            _gameChangesNotifier = gameChangesNotifier;
            _playersOnPitchAggregator = playersOnPitchAggregator;
            _scoreCalculator = scoreCalculator;
            _actionContainerFlagger = actionContainerFlagger;
            _phaseAggregator = phaseAggregator;
            _dangerZoneCalculator = dangerZoneCalculator;
            _activeLicenseProvider = activeLicenseProvider;
            _fixtureConfiguration = fixtureConfiguration;
            Initialize();
        }

        /// <summary>
        /// True only for the five listed states. GameState.Setup itself and every state after
        /// ReadyForKickOff give false.
        /// </summary>
        public bool IsPreGame => _gameState.In(
            GameState.SetupCompleted,
            GameState.KickOffTeamChosen,
            GameState.AttackDirectionSet,
            GameState.PlayersOnPitch,
            GameState.ReadyForKickOff);


        /// <summary>
        /// Builds a fresh snapshot on each call. Team players and action containers are copied into
        /// new arrays, null collections become empty arrays, missing staff and officials are
        /// appended, and null rules fall back to defaults built from the fixture configuration.
        /// </summary>
        public Game ConvertToViewModel()
        {
            var game = new Game
            {
                Configuration = new(_tradingFeaturesEnabled, true),
                Setup = new()
                {
                    GameDetails = _gameDetails,
                    TeamOne = _teamOne.CopyAndAppendMissingStaff(),
                    TeamTwo = _teamTwo.CopyAndAppendMissingStaff(),
                    TeamOnePlayers = _teamOne.Players?.ToArray() ?? Array.Empty<Player>(),
                    TeamTwoPlayers = _teamTwo.Players?.ToArray() ?? Array.Empty<Player>(),
                    Statisticians = statisticians ?? Array.Empty<Statistician>(),
                    Officials = _officials.AppendMissingOfficials(_fixtureConfiguration),
                    Rules = _rules ?? Models.Rules.Default(
                        _fixtureConfiguration.IsReverseClockOptionEnabled,
                        _fixtureConfiguration.ExtraTimeDefaultValueInMinutes,
                        _fixtureConfiguration.IsGoldenGoalEnabled,
                        _fixtureConfiguration.IsNumberOfSubstitutionUnlimited),
                    TeamOneFormation = _teamOne.Formation,
                    TeamTwoFormation = _teamTwo.Formation
                },
                ActionContainers = _actionLog?.GetContainers().Select(c => c.ToModel()).ToArray() ?? Array.Empty<Models.Containers.ActionContainer>(),
                Status = new()
                {
                    State = _gameState,
                    StatsCaptureStatus = _statsCaptureStatus,
                    ActionRiskStatus = _actionRiskStatus,
                    Phase = _gamePhase,
                    PhaseState = _gamePhaseState,
                    Clock = _gameClock,
                    Score = _currentScore,
                    TeamOnePlayersOnPitch = _teamOne.PlayersOnPitch,
                    TeamTwoPlayersOnPitch = _teamTwo.PlayersOnPitch,
                    TeamOneActiveGoalKeeper = _teamOne.ActiveGoalKeeper,
                    TeamTwoActiveGoalKeeper = _teamTwo.ActiveGoalKeeper,
                    IsPenaltyShootoutPlayersConfirmed = _isPlayersForPenaltyShootoutConfirmed,
                    CurrentPhaseTeamKickingOffGame = _currentPhaseTeamKickingOffGame,
                    IsInGoldenGoalState = _isInGoldenGoalState,
                    GoldenGoalTimeMilliseconds = _goldenGoalTimeMilliseconds
                },
                TeamInPossession = _teamInPossession,
                DangerZone = _dangerZone,
                BallLocation = _ballLocation,
                GameDelayMessage = _latestGameDelayMessage ?? new(TimeSpan.Zero, GameDelayReason.None)
            };

            return game;
        }

        /// <summary>
        /// The base call goes first, then Initialize resets this object's fields so rebuilt state
        /// does not pile on top of what was there before.
        /// </summary>
        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            Initialize();
        }

        /// <summary>
        /// Order matters here. The person-id counter and container flags are restored from the
        /// rebuilt log before the event is set, so the event signals only after both are done. Flag
        /// recalculation is skipped for an empty log.
        /// </summary>
        public override void FinishRebootstrapping()
        {
            base.FinishRebootstrapping();
            DetectLastPersonId();

            if (_actionLog.Any())
                _actionContainerFlagger.UpdateContainerFlags(GetGameContext());

            _bootstrapEvent.Set();
        }

        /// <summary>
        /// The same array that is stored is handed to the notifier.
        /// </summary>
        public void UpdateStatisticians(Statistician[] statisticians)
        {
            this.statisticians = statisticians;
            _gameChangesNotifier.NotifyStatisticiansUpdated(this.statisticians);
        }

        internal void UpdateGameDetails(GameDetails updatedGameDetails)
        {
            _gameDetails = updatedGameDetails;
            _gameChangesNotifier.NotifyGameDetailsUpdated(_gameDetails);
        }

        /// <summary>
        /// Players are replaced and broadcast, then players-on-pitch are recomputed. Formations are
        /// rebuilt from the new player lists only while the game is still in GameState.Setup, so
        /// later player edits leave the formations untouched.
        /// </summary>
        internal void UpdatePlayersInformation(Player[] updatedTeamOnePlayers, Player[] updatedTeamTwoPlayers)
        {
            _teamOne.SetPlayers(updatedTeamOnePlayers);
            _teamTwo.SetPlayers(updatedTeamTwoPlayers);
            NotifyPlayersUpdated();
            UpdatePlayersOnPitch();
            if (_gameState == GameState.Setup)
            {
                var formationAssigner = new FormationAssigner();
                _teamOne.RebuildFormation(formationAssigner);
                _teamTwo.RebuildFormation(formationAssigner);

                _gameChangesNotifier.NotifyTeamFormationsUpdated(_teamOne.Formation, _teamTwo.Formation);
            }
        }

        /// <summary>
        /// Each team object is updated in place through GetTeam rather than replaced.
        /// </summary>
        internal void UpdateTeams(Team updatedTeamOne, Team updatedTeamTwo)
        {
            GetTeam(TeamId.TeamOne).Update(updatedTeamOne);
            GetTeam(TeamId.TeamTwo).Update(updatedTeamTwo);

            NotifyTeamsUpdated();
        }

        /// <summary>
        /// Golden-goal state is re-evaluated after the new rules are stored, since turning the
        /// golden-goal option on or off can enter or leave that state.
        /// </summary>
        internal void UpdateRules(Rules updatedRules)
        {
            _rules = updatedRules;
            _gameChangesNotifier.NotifyRulesUpdated(updatedRules);
            UpdateGoldenGoalState();
        }

        /// <summary>
        /// Reads _rules, so it relies on rules being set first, as UpdateRules does. If the option
        /// is disabled, an active golden-goal state is cleared with a null time; otherwise nothing
        /// changes. If the option is enabled, the first scoring container in an extra-time phase
        /// where either team's score delta is positive decides the state.
        /// </summary>
        private void UpdateGoldenGoalState()
        {
            if (!_rules.IsGoldenGoalEnabled && _isInGoldenGoalState)
            {
                SetAndNotifyGoldenGoalStateChange(false, null);
                return;
            }
            if (!_rules.IsGoldenGoalEnabled && !_isInGoldenGoalState)
            {
                return;
            }

            // For example, if an extra-time goal is logged and golden goal is then enabled, this
            // finds that container, the state becomes true, and its GameTimeMilliSeconds is
            // recorded.
            var goldenGoalScoringContainer = _actionLog.EnumerateScoringContainers()
                .FirstOrDefault(c => c.GameTime.Phase.Type == PhaseType.ExtraTime && (c.TeamOneScoreDelta > 0 || c.TeamTwoScoreDelta > 0));

            var shouldBeInGoldenGoal = goldenGoalScoringContainer != null && _rules.IsGoldenGoalEnabled;
            // Clients are notified only when the state actually changes.
            if (_isInGoldenGoalState == shouldBeInGoldenGoal)
            {
                return;
            }
            SetAndNotifyGoldenGoalStateChange(shouldBeInGoldenGoal, goldenGoalScoringContainer?.GameTime?.GameTimeMilliSeconds);
        }

        /// <summary>
        /// Both fields are written before the notifier reads them back.
        /// </summary>
        private void SetAndNotifyGoldenGoalStateChange(bool isGoldenGoalState, int? goldenGoalTime)
        {
            _isInGoldenGoalState = isGoldenGoalState;
            _goldenGoalTimeMilliseconds = goldenGoalTime;
            _gameChangesNotifier.NotifyGoldenGoalStateChanged(_isInGoldenGoalState, _goldenGoalTimeMilliseconds);
        }

        internal void UpdateOfficials(Official[] updatedOfficials)
        {
            _officials = updatedOfficials;
            _gameChangesNotifier.NotifyOfficialsUpdated(updatedOfficials);
        }

        /// <summary>
        /// Formations are replaced as given, with no FormationAssigner rebuild.
        /// </summary>
        internal void UpdateTeamFormations(TeamFormation updatedTeamOneFormation, TeamFormation updatedTeamTwoFormation)
        {
            _teamOne.Formation = updatedTeamOneFormation;
            _teamTwo.Formation = updatedTeamTwoFormation;
            _gameChangesNotifier.NotifyTeamFormationsUpdated(_teamOne.Formation, _teamTwo.Formation);
        }

        /// <summary>
        /// The game-level state moves to AttackDirectionSet only for Phase.FirstHalf, but the phase
        /// state and team directions are updated for every phase.
        /// </summary>
        internal void ChooseKickOffAttackDirections(Phase phase, AttackDirection teamOneAttackDirection, AttackDirection teamTwoAttackDirection)
        {
            if (phase == Phase.FirstHalf)
            {
                UpdateGameState(GameState.AttackDirectionSet);
            }

            UpdatePhaseState(PhaseState.KickOffTeamAttackDirectionChosen);
            UpdateTeamsAttackDirection(teamOneAttackDirection, teamTwoAttackDirection);
        }

        /// <summary>
        /// Both teams' directions are stored, but only team one's direction is passed to the
        /// notifier.
        /// </summary>
        internal void UpdateTeamsAttackDirection(
            AttackDirection teamOneAttackDirection,
            AttackDirection teamTwoAttackDirection)
        {
            _teamOne.AttackDirection = teamOneAttackDirection;
            _teamTwo.AttackDirection = teamTwoAttackDirection;
            _gameChangesNotifier.NotifyTeamOneAttackDirectionUpdated(teamOneAttackDirection);
        }

        /// <summary>
        /// Mutates the existing details object, then broadcasts the whole object.
        /// </summary>
        internal void UpdateAttendance(int attendance)
        {
            _gameDetails.Attendance = attendance;
            _gameChangesNotifier.NotifyGameDetailsUpdated(_gameDetails);
        }

        /// <summary>
        /// DelayGame and InterruptGame produce the same message shape, and both replace any earlier
        /// message.
        /// </summary>
        internal void DelayGame(TimeSpan gameDelay, GameDelayReason reason)
        {
            UpdateGameMessageAndNotify(new(gameDelay, reason));
        }

        /// <summary>
        /// A zero delay with reason None is the "no delay" message that ConvertToViewModel also
        /// reports while no message has been set.
        /// </summary>
        internal void CancelGameDelay()
        {
            UpdateGameMessageAndNotify(new (TimeSpan.Zero, GameDelayReason.None));
        }

        internal void InterruptGame(TimeSpan delay, GameDelayReason reason)
        {
            UpdateGameMessageAndNotify(new(delay, reason));
        }

        /// <summary>
        /// Resuming is the same as cancelling: the message is reset to zero with reason None.
        /// </summary>
        internal void ResumeInterruptedGame()
        {
            CancelGameDelay();
        }

        private void UpdateGameMessageAndNotify(GameDelayMessage gameDelayMessage)
        {
            _latestGameDelayMessage = gameDelayMessage;
            _gameChangesNotifier.NotifyGameMessageChanged(_latestGameDelayMessage);
        }

        /// <summary>
        /// Acts only while a delay or interruption is active: it clears the message and restarts a
        /// stopped clock at the event time. With reason None it does nothing, even if the clock is
        /// stopped.
        /// </summary>
        private void SetGameInProgress(DateTime utcEventTime)
        {

            if (_latestGameDelayMessage.Reason != GameDelayReason.None)
            {
                UpdateGameMessageAndNotify(
                    new(TimeSpan.Zero, GameDelayReason.None));

                if (!_gameClock.IsRunning)
                {
                    UpdateClock(utcEventTime, null, true);
                }
            }
        }

        /// <summary>
        /// As with attack directions, the game state advances only for the first half, while the
        /// phase state and kick-off team are updated for any phase.
        /// </summary>
        internal void ChooseTeamKickingOff(Phase phase, TeamId teamKickingOff)
        {
            if (phase.IsFirstHalf())
            {
                UpdateGameState(GameState.KickOffTeamChosen);
            }

            UpdatePhaseState(PhaseState.KickOffTeamChosen);
            SetCurrentPhaseTeamKickingOffAndNotify(teamKickingOff);
            SetPhaseTeamKickingOffTeam(teamKickingOff, phase);
        }

        internal void UpdateGameState(GameState newState)
        {
            _gameState = newState;

            _gameChangesNotifier.NotifyGameStateChanged(_gameState);
        }

        internal void EnterPlayersOnPitch(Phase phase)
        {
            if (phase.IsFirstHalf())
            {
                UpdateGameState(GameState.PlayersOnPitch);
            }

            UpdatePhaseState(PhaseState.PlayersOnPitch);
        }

        /// <summary>
        /// With isPrepared true the phase becomes ReadyToKickOff. Otherwise it falls back to
        /// Pending for phase number 1 and to SetupCompleted for later phases. The first half moves
        /// the game state to ReadyForKickOff whatever isPrepared is.
        /// </summary>
        internal void PrepareForKickOff(bool isPrepared, Phase phase)
        {
            if (phase.IsFirstHalf())
            {
                UpdateGameState(GameState.ReadyForKickOff);
            }

            var state = phase.Number == 1 ? PhaseState.Pending : PhaseState.SetupCompleted;
            UpdatePhaseState(isPrepared ? PhaseState.ReadyToKickOff : state);
        }

        /// <summary>
        /// Keeps the current _gamePhase and changes only its state.
        /// </summary>
        private void UpdatePhaseState(PhaseState state)
        {
            _gamePhaseState = state;
            _gameChangesNotifier.NotifyGamePhaseChanged(_gamePhase, state);
        }

        /// <summary>
        /// Sets phase and state directly and adds no action to the log, unlike StartPhase.
        /// </summary>
        internal void StartGame(GameTime gameTime)
        {
            _gamePhase = gameTime.Phase;
            _gamePhaseState = PhaseState.InProgress;

            _gameChangesNotifier.NotifyGamePhaseChanged(_gamePhase, PhaseState.InProgress);
        }

        /// <summary>
        /// Confirmed is not in the list checked by ShouldUpdateFirstPhaseContainer, so the early
        /// return is never taken. The confirm is attached to the most recent PhaseEndContainer and
        /// also logged as an action.
        /// </summary>
        internal void ConfirmPhase(int phaseId, GameTime gameTime)
        {
            var state = PhaseState.Confirmed;
            UpdatePhaseAndNotify(state, gameTime.Phase);

            if (ShouldUpdateFirstPhaseContainer(state))
                return;

            var phaseEndContainer = _actionLog.FindLastContainer<PhaseEndContainer>();
            phaseEndContainer.AddPhaseConfirm(new(phaseId, gameTime));
            _actionLog.AddAction<PhaseConfirm>(phaseEndContainer.Confirm);

            _gameChangesNotifier.NotifyContainerUpdated(phaseEndContainer);
        }

        /// <summary>
        /// Ended is likewise never in the skip list, so a PhaseEnd action is always logged after
        /// any delay is cleared. Injury time is then reset so the next phase starts without it.
        /// </summary>
        internal void EndPhase(int phaseId, GameTime gameTime)
        {
            var state = PhaseState.Ended;
            UpdatePhaseAndNotify(state, gameTime.Phase);

            if (ShouldUpdateFirstPhaseContainer(state))
                return;

            SetGameInProgress(gameTime.ActualTimeUtc);
            var action = new PhaseEnd(phaseId, gameTime);

            AddGameAction(action);

            _gameClock.InjuryTimeMilliseconds = null;
            _gameClock.IsInjuryTimeConfirmed = false;
        }

        /// <summary>
        /// For the first half InProgress is in the skip list, so only the phase is updated. For
        /// later phases any delay is cleared and a PhaseStart is logged with the team kicking off
        /// that phase.
        /// </summary>
        internal void StartPhase(int phaseId, GameTime gameTime)
        {
            var state = PhaseState.InProgress;
            UpdatePhaseAndNotify(state, gameTime.Phase);

            if (ShouldUpdateFirstPhaseContainer(state))
                return;

            SetGameInProgress(gameTime.ActualTimeUtc);
            var action = new PhaseStart(phaseId, gameTime, GetTeamKickingOffOnHalfStart(_gamePhase));

            AddGameAction(action);
        }

        /// <summary>
        /// Pending is in the skip list, so no PhaseSetup action is logged for the first half.
        /// </summary>
        internal void SetupPhase(int phaseId, GameTime gameTime)
        {
            var state = PhaseState.Pending;
            UpdatePhaseAndNotify(state, gameTime.Phase);

            if (ShouldUpdateFirstPhaseContainer(state))
                return;

            var action = new PhaseSetup(phaseId, gameTime);

            AddGameAction(action);
        }

        /// <summary>
        /// Phase, state and clock are restored from the aggregator's current period first, with the
        /// clock stopped at that period's end time. The action is deleted only if it exists and
        /// belongs to a container.
        /// </summary>
        internal void DeletePhaseSetup(int phaseId, DateTime deleteTimeUtc)
        {
            var currentPeriod = _phaseAggregator.GetCurrentPeriod(FixtureId);

            var state = EventTranslator.Translate(currentPeriod.State);
            var phase = EventTranslator.Translate(currentPeriod.Id);
            UpdatePhaseAndNotify(state, phase);
            UpdateClock(deleteTimeUtc, currentPeriod.EndedTime, false);

            var phaseSetupAction = GetGameAction<PhaseSetup>(phaseId);

            if (phaseSetupAction?.Container is null)
                return;

            DeleteGameAction(phaseId);
        }

        /// <summary>
        /// Sets the phase before anything else reads it, so ShouldUpdateFirstPhaseContainer and the
        /// action builders see the new phase.
        /// </summary>
        private void UpdatePhaseAndNotify(PhaseState state, Phase phase)
        {
            _gamePhase = phase;
            _gamePhaseState = state;

            _gameChangesNotifier.NotifyGamePhaseChanged(_gamePhase, state);
        }

        /// <summary>
        /// A true result makes the phase methods return before logging an action. This happens when
        /// the newly set phase is the first half and the state is one of the four listed, so Ended
        /// and Confirmed always proceed.
        /// </summary>
        private bool ShouldUpdateFirstPhaseContainer(PhaseState state)
        {
            return _gamePhase.IsFirstHalf() && state.In(PhaseState.Pending, PhaseState.PlayersOnPitch, PhaseState.ReadyToKickOff, PhaseState.InProgress);
        }

        /// <summary>
        /// Changes the end time of the most recent PhaseEndContainer in place and then rebroadcasts
        /// that container.
        /// </summary>
        internal void EditPhaseEnd(int phaseId, TimeSpan gameTime)
        {
            var phaseEndContainer = _actionLog.FindLastContainer<PhaseEndContainer>();
            phaseEndContainer.UpdateEndTime(gameTime);

            _gameChangesNotifier.NotifyContainerUpdated(phaseEndContainer);
        }
    }
}
