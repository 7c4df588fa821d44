/*
 * Ends the latest set of a fixture, either with the winner given in the command or, when none is
 * given, with a default outcome for some sets only. It then confirms the fixture's points and
 * stores the gameset.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets
{
    public class EndGamesetCommandHandler : VolleyballCommandHandler<EndGamesetCommand>
    {
        public EndGamesetCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(EndGamesetCommand command)
        {
            var aggregate = Repository.GetLastGamesetOrDefault(command.FixtureId);

            if (command.Winner.HasValue == false)
            {
                // With no winner, the set is ended with TeamOne only if it is the first set or at
                // least two sets remain after it. For example, with five sets, set 3 gives 5 - 3 =
                // 2 and is ended, while set 4 gives 1 and is left unchanged.
                if (aggregate.GamesetNumber == 1 || Ruleset.NumberOfSets - aggregate.GamesetNumber > 1)
                {
                    aggregate.EndGameset(TeamId.TeamOne, command.Reason);
                }
            }
            else
            {
                aggregate.EndGameset((TeamId)command.Winner, command.Reason);
            }

            // Points are confirmed and the gameset stored even when the no-winner branch ended
            // nothing.
            Repository.ConfirmPoints(command.FixtureId);
            Repository.Store(aggregate);
        }
    }
}
