/*
 * Builds the live stream state for one fixture by routing everything the scoresheet reports to
 * handlers that all share one LiveStreamContext. Game actions go to a per-ActionType handler.
 * Setup details go to the pre-match handler, and phase changes go to the match and gameset phase
 * handlers. Scores are written straight into the context. Readers fetch published messages back
 * from the context's MessageSequenceLog by sequence id. StartRebootstrapping wipes the context and
 * every handler so that a replay starts from an empty state.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.Logging;
using DataWarehouse = QuadeTra.LiveStats.DataWarehouse;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation
{
    public class LiveStreamValue : AggregatedValueBase
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<LiveStreamValue>();

        /// <summary>
        /// One handler per ActionType. AddOrUpdateGameAction and DeleteGameAction ignore any type
        /// without an entry here.
        /// </summary>
        private readonly Dictionary<ActionType, GameActionHandler> _gameActionHandlers;
        private readonly GamesetPhaseHandler _gamesetPhaseHandler;
        private readonly LiveStreamContext _liveStreamContext;
        private readonly MatchPhaseHandler _matchPhaseHandler;
        private readonly PreMatchHandler _preMatchHandler;
        private readonly ISharedActionAggregator _sharedActionAggregator;

        public LiveStreamValue(string fixtureId, ISharedActionAggregator actionLogAggregator)
        {
            FixtureId = fixtureId;
            _gameActionHandlers = new Dictionary<ActionType, GameActionHandler>();
            _sharedActionAggregator = actionLogAggregator;
            _liveStreamContext = new LiveStreamContext(FixtureId);

            // create handlers
            _preMatchHandler = new PreMatchHandler(_liveStreamContext);
            // Must be created before the match phase handler, which takes it as a constructor
            // argument.
            _gamesetPhaseHandler = new GamesetPhaseHandler(_liveStreamContext);
            _matchPhaseHandler = new MatchPhaseHandler(_liveStreamContext, _gamesetPhaseHandler);

            // Runs last because the lineup, gameset end and match end handlers receive handlers
            // created above.
            RegisterGameActionHandlers();
        }

        public GameState GameState => _liveStreamContext.GameState;

        /// <summary>
        /// Equals the number of registered messages, so it is 0 when nothing has been sent yet.
        /// </summary>
        public int LastSequenceId => _liveStreamContext.MessageSequenceLog.LastSequenceId();

        public int? GameCompleteMessageId => _liveStreamContext.MessageSequenceLog.GameCompleteMessageId;

        public DataWarehouse.LiveStream.DataContracts.IdMessageBase[] GetActionMessagesFromSequenceId(int messageSequenceId, bool includePostGameMessages = false)
        {
            // Without post-game messages, the upper bound is the completion message id, or the
            // last message if there is none. Example: with 10 messages, completion at 7 and a
            // start of 3, messages 3 to 7 are returned. A start of 8 passes the empty check
            // because 8 is at most 10, but 8 is past the bound of 7, so the log throws
            // InvalidOperationException.
            return _liveStreamContext.MessageSequenceLog.GetMessagesBySequenceId(messageSequenceId, includePostGameMessages ? null : GameCompleteMessageId);
        }

        /// <summary>
        /// Publishing needs all four: not rebuilding, a fixture id in live stream key format, a
        /// game state other than NotStarted, and a ready setup.
        /// </summary>
        public bool CanPublishToLiveStream()
        {
            return !IsRebootstrapping && FixtureKeyHelper.MatchesLiveStreamKeyFormat(FixtureId) &&
            _liveStreamContext.GameState != GameState.NotStarted && _preMatchHandler.IsSetupReady;
        }

        public override void StartRebootstrapping()
        {
            // Context and handlers are emptied first, so the replay rebuilds from zero and message
            // numbering restarts at 1. The reset GameState of NotStarted also keeps
            // CanPublishToLiveStream false until a phase sets a new state.
            Clear();
            base.StartRebootstrapping();
        }

        #region Fixture Details

        private void Clear()
        {
            _liveStreamContext.Reset();
            _preMatchHandler.Clear();
            _gamesetPhaseHandler.Clear();
            _matchPhaseHandler.Clear();
            // Clears every registered game action handler, not only the phase handlers above.
            _gameActionHandlers.ForEach(x => x.Value.Clear());
        }

        #endregion

        #region GameActionHandler

        private void RegisterGameActionHandlers()
        {
            // create handlers
            var lineupHandler = new LineupHandler(_liveStreamContext, _sharedActionAggregator, _preMatchHandler);
            var coinTossHandler = new CoinTossHandler(_liveStreamContext);
            var rallyHandler = new RallyHandler(_liveStreamContext, _sharedActionAggregator);
            var gamesetEndHandler = new GamesetEndHandler(_liveStreamContext, _gamesetPhaseHandler);
            var substitutionHandler = new SubstitutionHandler(_liveStreamContext, _sharedActionAggregator);
            var sanctionHandler = new SanctionHandler(_liveStreamContext, _sharedActionAggregator);
            var matchEndHandler = new MatchEndHandler(_liveStreamContext, _matchPhaseHandler);
            var timeoutHandler = new TimeoutHandler(_liveStreamContext);
            var protestHandler = new ProtestHandler(_liveStreamContext);
            // The medical assistance handler depends on the substitution handler, and the
            // challenge handler on the rally handler, so those are created first.
            var medicalAssistanceHandler = new MedicalAssistanceHandler(_liveStreamContext, _sharedActionAggregator, substitutionHandler);
            var challengeHandler = new ChallengeHandler(_liveStreamContext, rallyHandler, _sharedActionAggregator);

            // push action types to handlers map
            _gameActionHandlers.Add(ActionType.Lineup, lineupHandler);
            _gameActionHandlers.Add(ActionType.CoinToss, coinTossHandler);
            _gameActionHandlers.Add(ActionType.Rally, rallyHandler);
            _gameActionHandlers.Add(ActionType.EndGameset, gamesetEndHandler);
            _gameActionHandlers.Add(ActionType.Substitution, substitutionHandler);
            _gameActionHandlers.Add(ActionType.Sanction, sanctionHandler);
            _gameActionHandlers.Add(ActionType.EndMatch, matchEndHandler);
            _gameActionHandlers.Add(ActionType.Timeout, timeoutHandler);
            _gameActionHandlers.Add(ActionType.Protest, protestHandler);
            _gameActionHandlers.Add(ActionType.MedicalAssistance, medicalAssistanceHandler);
            _gameActionHandlers.Add(ActionType.Challenge, challengeHandler);
        }

        public void AddOrUpdateGameAction(IGameAction gameAction, DateTime timeActual)
        {
            try
            {
                // A court switch is published as a child of the point before it, so the action it
                // follows is handled again.
                if (gameAction is CourtSwitchAction && _sharedActionAggregator.GetSharedValue(FixtureId).ActionLog.GetPreviousGameAction(gameAction.Id) is { } switchedAfter)
                {
                    gameAction = switchedAfter;
                }

                if (!_gameActionHandlers.TryGetValue(gameAction.Type, out GameActionHandler actionHandler))
                {
                    // Actions of unregistered types are ignored without logging.
                    return;
                }

                // we generate the same id for an action with its edits, to have same action entry updated
                _liveStreamContext.LiveStreamActionIdMap.GetOrAdd(gameAction.Id, _ => Guid.NewGuid());

                actionHandler.Handle(gameAction, timeActual);
            }
            catch (Exception exception)
            {
                // Failures are logged and swallowed, so the caller is not told and later actions
                // are still processed. The nameof expression prints the literal text "Type".
                Logger.Error(exception, $"Error when handling game action {nameof(gameAction.Type)}={gameAction.Type} Id={gameAction.Id}.");
            }
        }

        public void DeleteGameAction(Guid actionId, ActionType actionType, DateTime deletionTime)
        {
            try
            {
                if (!_gameActionHandlers.TryGetValue(actionType, out GameActionHandler actionHandler))
                {
                    return;
                }

                // Ids never seen by AddOrUpdateGameAction have no mapping and are skipped. The
                // handler receives the internal id, not the external one.
                if (!_liveStreamContext.LiveStreamActionIdMap.TryGetValue(actionId, out Guid internalActionId))
                {
                    return;
                }

                actionHandler.Delete(internalActionId, deletionTime);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, $"Error when deleting game action Type={actionType} Id={actionId}.");
            }
        }
        #endregion GameActionHandler

        #region Game Details

        public void UpdateAttendance(int newSpectatorsCount)
        {
            _liveStreamContext.SpectatorCount = newSpectatorsCount;
        }

        public void UpdateGameDetails(bool? isNeutralVenue, bool? isConferenceGame)
        {
            _preMatchHandler.UpdateGameDetails(isNeutralVenue, isConferenceGame);
        }

        public void UpdateRuleset(Ruleset ruleset)
        {
            _preMatchHandler.UpdateRuleset(ruleset);
        }

        public void UpdateTeamDetails(TeamDetails teamOne, TeamDetails teamTwo)
        {
            _preMatchHandler.UpdateTeamDetails(teamOne, teamTwo);
        }

        public void UpdatePlayers(Player[] teamOnePlayers, Player[] teamTwoPlayers)
        {
            _preMatchHandler.UpdatePlayers(teamOnePlayers, teamTwoPlayers);
        }

        public void UpdateOfficials(List<Official> officials)
        {
            _preMatchHandler.UpdateOfficials(officials);
        }

        #endregion Game Details

        #region Match Phase

        /// <summary>
        /// Called when game is entered and after we insert action for PreGame Timing Control.
        /// </summary>
        public void StartPregame(DateTime timeActual)
        {
            // Pre-match messages are sent before the match phase moves to pregame.
            _preMatchHandler.SendPreMatchMessages();

            _matchPhaseHandler.StartPregame(timeActual);
        }

        /// <summary>
        /// Called when match actually begins
        /// </summary>
        public void StartGame(DateTime timeActual)
        {
            _matchPhaseHandler.StartGame(timeActual);
        }

        public void InterruptGame(InterruptionType? interruptionType, DateTime timeActual)
        {
            _matchPhaseHandler.InterruptGame(interruptionType, timeActual);
        }

        /// <summary>
        /// Called when score reliability action is entered
        /// </summary>
        public void SetScoreReliability(ScoreReliabilityType scoreReliabilityType, DateTime timeActual)
        {
            _matchPhaseHandler.SetScoreReliability(scoreReliabilityType, timeActual);
        }

        #endregion Match Phase

        #region Gameset Phase

        /// <summary>
        /// Called when gameset action starts (called when gameset is started or resuming from break)
        /// </summary>
        public void InitializeGameset(int gamesetNumber, DateTime timeActual)
        {
            _gamesetPhaseHandler.InitializeGameset(gamesetNumber, timeActual);
        }

        /// <summary>
        /// Called when gameset action starts and gamestate is set to inplay (resuming from break)
        /// </summary>
        public void StartGameset(DateTime timeActual)
        {
            _gamesetPhaseHandler.StartGameset(timeActual);
        }

        #endregion Gameset Phase

        #region Scores

        public void SetCurrentScore(int teamOneScore, int teamTwoScore)
        {
            // Point scores of the gameset in progress, as opposed to the sets-won counts set
            // below.
            _liveStreamContext.TeamOneSetScore = teamOneScore;
            _liveStreamContext.TeamTwoSetScore = teamTwoScore;
        }

        public void SetEndedGamesets(GamesetScoreResult[] endedGamesets)
        {
            // Sets won are recounted from the ended gamesets each time. Example: winners [TeamOne,
            // TeamTwo, TeamOne] give 2 and 1. A gameset with any other winner value counts for
            // neither team.
            _liveStreamContext.TeamOneScore = endedGamesets.Count(x => x.WinnerTeamId == TeamId.TeamOne);
            _liveStreamContext.TeamTwoScore = endedGamesets.Count(x => x.WinnerTeamId == TeamId.TeamTwo);
            _liveStreamContext.EndedGamesets = endedGamesets;
        }

        #endregion Scores
    }
}
