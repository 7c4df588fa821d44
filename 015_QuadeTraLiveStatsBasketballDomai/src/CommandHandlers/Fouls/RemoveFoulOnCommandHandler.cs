/*
 * Clears the fouled player from a foul, and the fixture change behind this is SetNoFoulOn.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
    public class RemoveFoulOnCommandHandler : CommandHandlerBase<RemoveFoulOnCommand>
    {
        public RemoveFoulOnCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {

        }

        protected override void Execute(Fixture fixture, RemoveFoulOnCommand command)
        {
            // The foul is looked up by its action number, and no player id is needed.
            fixture.SetNoFoulOn(command.FoulActionNo);
        }
    }
}
