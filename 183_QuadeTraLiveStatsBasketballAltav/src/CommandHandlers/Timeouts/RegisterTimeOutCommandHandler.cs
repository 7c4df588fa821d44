/*
 * Records a timeout from its clock time, subtype and team through Fixture.RegisterTimeOut and
 * stores the fixture. No position or blood-rule or call-review flags are passed here.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Timeouts;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Timeouts
{
    public class RegisterTimeOutCommandHandler : CommandHandlerBase<RegisterTimeOutCommand>
    {
        public RegisterTimeOutCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(RegisterTimeOutCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.RegisterTimeOut(command.ClockTime, command.Subtype, command.Team);
            Repository.Store(fixture);
        }
    }
}
