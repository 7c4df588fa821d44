/*
 * Moves one game action, chosen by its action number, to a new time. The handler passes the
 * command's number and time straight to the fixture's SetGameActionTime.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
    public class SetGameActionTimeCommandHandler : CommandHandlerBase<SetGameActionTimeCommand>
    {
        public SetGameActionTimeCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
        { }

        protected override void Execute(Fixture fixture, SetGameActionTimeCommand command)
        {

            fixture.SetGameActionTime(command.ActionNo, command.Time);
        }
    }
}
