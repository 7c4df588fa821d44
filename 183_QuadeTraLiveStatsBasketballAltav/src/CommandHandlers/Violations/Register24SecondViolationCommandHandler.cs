/*
 * Records a 24-second violation as a turnover linked to a field goal id through
 * Fixture.Register24SecondViolationTurnover, then stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Violations;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Violations
{
    public class Register24SecondViolationCommandHandler
        : CommandHandlerBase<Register24SecondViolationCommand>
    {
        public Register24SecondViolationCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(Register24SecondViolationCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.Register24SecondViolationTurnover(command.ClockTime, command.FieldGoalId);
            Repository.Store(fixture);
        }
    }
}
