/*
 * Issues the end-of-match command once a confirmed gameset leaves one team with enough set wins.
 * Handlers on gameset, scoreboard and match events build up the state it needs: the confirmation
 * flags, each team's won-set count, and the winner and reason from the last ended gameset or
 * match. Only a gameset confirmation asks for the command, through SendPendingCommand, and a
 * recorded match end stops further requests.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers
{
    public class EndMatchProcessManager : ProcessManagerBase
    {
        private bool _gamesetConfirmed;

        /// <summary>
        /// Set by a match end event. Once it is true, GetCommand returns null until Initialize
        /// clears it.
        /// </summary>
        private bool _matchConfirmed;

        private ReasonOfEnding _reason;

        private int _teamOneGamesetsWon;

        private int _teamTwoGamesetsWon;

        /// <summary>
        /// Overwritten both by the last ended gameset and by the ended match. While it is null, no
        /// command is sent.
        /// </summary>
        private TeamId? _winner;

        public EndMatchProcessManager(ICommandSender commandSender, ISharedActionAggregator actionLogAggregator)
            : base(commandSender, actionLogAggregator)
        {
            actionLogAggregator.GamesetEvents.GamesetStarted += HandleGamesetStarted;
            actionLogAggregator.GamesetEvents.GamesetEnded += HandleGamesetEnded;
            actionLogAggregator.GamesetEvents.GamesetConfirmed += HandleGamesetConfirmed;
            actionLogAggregator.ScoreboardEvents.EndedGamesetsUpdated += HandleEndedGamesetsUpdated;
            actionLogAggregator.MatchEvents.MatchEnded += HandleMatchEnded;
        }

        /// <summary>
        /// Returns every field to its starting state, with RegularEnd as the default reason.
        /// </summary>
        protected override void Initialize()
        {
            _gamesetConfirmed = false;
            _matchConfirmed = false;
            _teamOneGamesetsWon = 0;
            _teamTwoGamesetsWon = 0;
            _winner = null;
            _reason = ReasonOfEnding.RegularEnd;
        }

        private void HandleGamesetStarted(object sender, GamesetStartedEventArgs @event)
        {
            // A new gameset clears the confirmation so the previous set's flag cannot end the
            // match.
            _gamesetConfirmed = false;
        }

        private void HandleGamesetEnded(object sender, GamesetEndedEventArgs @event)
        {
            var endGamesetAction = SharedValue.GetGameActions<EndGamesetAction>().Last();

            _winner = endGamesetAction.WinnerTeamId;
            _reason = endGamesetAction.Reason;
        }

        private void HandleEndedGamesetsUpdated(object sender, EndedGamesetsUpdatedEventArgs @event)
        {
            // The counts are recomputed from the whole result list each time rather than
            // incremented, so repeated updates do not double count.
            _teamOneGamesetsWon = @event.GamesetScoreResult.Count(x => x.WinnerTeamId == TeamId.TeamOne);
            _teamTwoGamesetsWon = @event.GamesetScoreResult.Count(x => x.WinnerTeamId == TeamId.TeamTwo);
        }

        private void HandleGamesetConfirmed(object sender, GamesetConfirmedEventArgs @event)
        {
            // The flag is set before the command is requested because GetCommand requires it.
            _gamesetConfirmed = true;
            SendPendingCommand(@event, GetCommand);
        }

        private void HandleMatchEnded(object sender, MatchEndedEventArgs @event)
        {
            var endMatchAction = SharedValue.GetGameActions<EndMatchAction>().Last();

            _winner = endMatchAction.Winner;
            _reason = endMatchAction.Reason;
            _matchConfirmed = true;
        }

        private Command? GetCommand(BaseEventArgs @event)
        {
            var numberOfSets = GameRuleset.Ruleset.NumberOfSets;
            var remainingSets = numberOfSets - Math.Max(_teamOneGamesetsWon, _teamTwoGamesetsWon);

            // True once the leading team has won more than half the sets. With 5 sets, 3 wins give
            // 5 - 3 = 2 ≤ 2, while 2 wins give 3 > 2.
            var hasMoreSetsToPlay = remainingSets <= numberOfSets / 2;
            var canEndMatch = !_matchConfirmed && _gamesetConfirmed && hasMoreSetsToPlay;

            if (!canEndMatch)
            {
                return null;
            }

            if (_winner.HasValue)
            {
                return new EndMatchCommand
                {
                    Id = Guid.NewGuid(),
                    FixtureId = @event.FixtureId,
                    UserId = nameof(EndMatchProcessManager),
                    CorrelationId = @event.CorrelationId,
                    Winner = _winner.Value,
                    Reason = _reason
                };
            }

            return null;
        }
    }
}
