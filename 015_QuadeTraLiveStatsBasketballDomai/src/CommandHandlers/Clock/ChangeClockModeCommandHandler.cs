/*
 * Sends the requested clock mode to the fixture in one call.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Clock
{
    public class ChangeClockModeCommandHandler : CommandHandlerBase<ChangeClockModeCommand>
    {
        public ChangeClockModeCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, ChangeClockModeCommand command)
        {
             // IsAutomatic is passed as given, so a false value selects the non-automatic mode and
             // this handler does no check of its own.
             fixture.ChangeClockMode(command.IsAutomatic);
        }
    }
}
