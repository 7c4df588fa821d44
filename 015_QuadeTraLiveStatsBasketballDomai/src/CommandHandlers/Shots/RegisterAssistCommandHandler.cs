/*
 * Credits an assist on a field goal to a player. The field goal id and player id go straight to
 * RegisterAssist on the fixture, with no validation.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    public class RegisterAssistCommandHandler : CommandHandlerBase<RegisterAssistCommand>
    {
        public RegisterAssistCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, RegisterAssistCommand command)
        {
            fixture.RegisterAssist(command.FieldGoalId, command.PlayerId);
        }
    }
}
