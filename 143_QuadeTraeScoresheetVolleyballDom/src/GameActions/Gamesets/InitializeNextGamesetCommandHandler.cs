/*
 * Creates the next set for a fixture from the last one and the ruleset in the fixture's game
 * setup. With no previous set it creates set 1 as a non-tiebreak; otherwise it picks the next
 * number and decides whether it is the tiebreak. It then stores the new gameset.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets
{
    public class InitializeNextGamesetCommandHandler : VolleyballCommandHandler<InitializeNextGamesetCommand>
    {
        public InitializeNextGamesetCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(InitializeNextGamesetCommand command)
        {
            var rules = Repository.GetStaticAggregate<GameSetup.GameSetup>(command.FixtureId).Ruleset;
            var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);
            
            Gameset newGameset;

            if (gameset == null)
            {
                newGameset = Gameset.InitializeNewGameset(command.FixtureId, 1, false);
            }
            else
            {
                // A forfeited set skips a number: after set 2 ends by forfeit the next is 4,
                // otherwise it is 3. The tiebreak is the set whose number equals NumberOfSets, so
                // with five sets only set 5 is one.
                var nextGamesetNumber = gameset.ReasonOfEnding == ReasonOfEnding.Forfeit ? 
                    gameset.GamesetNumber + 2 : 
                    gameset.GamesetNumber + 1;

                var isTiebreak = nextGamesetNumber == rules.NumberOfSets;

                newGameset = Gameset.InitializeNewGameset(command.FixtureId, nextGamesetNumber, isTiebreak);
            }

            Repository.Store(newGameset);
        }
    }
}
