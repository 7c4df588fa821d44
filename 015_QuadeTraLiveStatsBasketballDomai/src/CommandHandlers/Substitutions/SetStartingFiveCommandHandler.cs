/*
 * Sets both teams' starting lineups in one call, giving Team1's list and then Team2's to
 * SetStartingFive.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Substitutions
{
    public class SetStartingFiveCommandHandler : CommandHandlerBase<SetStartingFiveCommand>
    {
        /// <summary>
        /// Null is passed explicitly as the validation, so no command validation object is
        /// supplied.
        /// </summary>
        public SetStartingFiveCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, null)
        {
        }

        protected override void Execute(Fixture fixture, SetStartingFiveCommand command)
        {
            fixture.SetStartingFive(command.Team1StartingFive, command.Team2StartingFive);
        }
    }
}
