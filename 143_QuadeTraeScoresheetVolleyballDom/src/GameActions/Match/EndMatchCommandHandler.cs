/*
 * Ends a fixture's match at its current set, then confirms the fixture's points and stores the
 * match. For a forfeit, the winner is not taken from the command but derived from the sets each
 * team has already won. For other reasons, the command's winner, which may be null, is passed
 * through.
 */
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Match
{
    public class EndMatchCommandHandler : VolleyballCommandHandler<EndMatchCommand>
    {
        public EndMatchCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(EndMatchCommand command)
        {
            var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);
            var match = Repository.GetStaticAggregate<Match>(command.FixtureId);

            if (command.Reason == ReasonOfEnding.Forfeit)
            {
                // Counts set wins from ended sets only; for example, TeamOne 2 and TeamTwo 1 gives
                // TeamOne, while 1 and 1 gives no winner.
                var endedGamesets = Repository.GetAllEndedGamesets(command.FixtureId);

                var teamOneWins = endedGamesets.Count(x => x.Winner == TeamId.TeamOne);
                var teamTwoWins = endedGamesets.Count(x => x.Winner == TeamId.TeamTwo);
                
                var winnerId = GetWinnerId(teamOneWins, teamTwoWins);

                match.EndMatch(gameset.GamesetNumber, winnerId, command.Reason);
            }
            else
            {
                match.EndMatch(gameset.GamesetNumber, command.Winner, command.Reason);
            }

            Repository.ConfirmPoints(command.FixtureId);
            Repository.Store(match);
        }
        
        /// <summary>
        /// Returns null on a tie, including when neither team has won a set, so a forfeit with
        /// equal wins ends the match without a winner.
        /// </summary>
        private static TeamId? GetWinnerId(int teamOneWinnersCount, int teamTwoWinnersCount)
        {
            if (teamOneWinnersCount > teamTwoWinnersCount)
            {
                return TeamId.TeamOne;
            }

            if (teamOneWinnersCount == teamTwoWinnersCount)
            {
                return null;
            }

            return TeamId.TeamTwo;
        }
    }
}
