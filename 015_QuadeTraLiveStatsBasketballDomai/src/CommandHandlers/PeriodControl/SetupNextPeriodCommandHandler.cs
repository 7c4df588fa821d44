/*
 * Sets up the next period on the fixture. No validation object is passed to the base, so the only
 * checks are those inside SetupNextPeriod.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.PeriodControl
{
    public class SetupNextPeriodCommandHandler : CommandHandlerBase<SetupNextPeriodCommand>
    {
        public SetupNextPeriodCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, SetupNextPeriodCommand command)
        {
            fixture.SetupNextPeriod();
        }
    }
}
