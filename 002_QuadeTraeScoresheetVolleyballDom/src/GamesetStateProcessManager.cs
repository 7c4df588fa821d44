/*
 * Requests the next gameset after the game setup is confirmed and after each gameset is confirmed,
 * through SendPendingCommand, unless the match is already over. Its majority test uses the same
 * formula as EndMatchProcessManager but reads the won-set counts from the shared scoreboard.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers
{
    public class GamesetStateProcessManager : ProcessManagerBase
    {
        public GamesetStateProcessManager(ICommandSender commandSender, ISharedActionAggregator actionLogAggregator)
            : base(commandSender, actionLogAggregator)
        {
            actionLogAggregator.GameSetupEvents.SetupConfirmed += HandleSetupConfirmed;
            actionLogAggregator.GamesetEvents.GamesetConfirmed += HandleGamesetConfirmed;
        }

        private void HandleSetupConfirmed(object sender, SetupConfirmedEventArgs @event)
        {
            SendPendingCommand(@event, GetInitializeNextGamesetCommand);
        }

        private void HandleGamesetConfirmed(object sender, GamesetConfirmedEventArgs @event)
        {
            SendPendingCommand(@event, GetInitializeNextGamesetCommand);
        }

        public Command? GetInitializeNextGamesetCommand(BaseEventArgs @event)
        {
            var numberOfSets = GameRuleset.Ruleset.NumberOfSets;
            var gameScore = SharedValue.GameScore;
            var remainingSets = numberOfSets - Math.Max(gameScore.Scoreboard.TeamOneGamesetsWon, gameScore.Scoreboard.TeamTwoGamesetsWon);

            // True once a team holds a majority of the sets. With 5 sets and a 0-0 score at setup,
            // 5 > 2 and the first gameset is initialized; at 3-1, 2 ≤ 2 and nothing is sent.
            var hasMoreSetsToPlay = remainingSets <= numberOfSets / 2;

            if (IsMatchFinished() || hasMoreSetsToPlay)
            {
                return null;
            }

            return new InitializeNextGamesetCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = @event.FixtureId,
                UserId = nameof(GamesetStateProcessManager),
                CorrelationId = @event.CorrelationId,
            };
        }

        private bool IsMatchFinished()
        {
            // A match in the Finished or Finalized state gets no new gameset, whatever the set
            // score.
            return SharedValue.Setup.GameState.In(GameState.Finished, GameState.Finalized);
        }
    }
}
