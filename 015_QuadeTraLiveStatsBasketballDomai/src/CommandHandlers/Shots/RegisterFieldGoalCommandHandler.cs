/*
 * Records a new field goal attempt. The clock time, team and shot location are translated to
 * domain models, and the made flag is passed as it is. No player is given at this step.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    public class RegisterFieldGoalCommandHandler : CommandHandlerBase<RegisterFieldGoalCommand>
    {
        public RegisterFieldGoalCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, RegisterFieldGoalCommand command)
        {
            fixture.RegisterFieldGoal(CommandModelTranslator.Translate(command.ClockTime), CommandModelTranslator.Translate(command.TeamId), command.WasMade, CommandModelTranslator.Translate(command.Location));
        }
    }
}
