/*
 * Sets a shot's outcome on the fixture by game-action id. The constructor fixes the validation to
 * AssignShotOutcomeCommandValidation, and Execute passes both values through unchanged.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.Shots
{
    public class AssignShotOutcomeCommandHandler: FootballCommandHandlerBase<AssignShotOutcomeCommand>
    {
        public AssignShotOutcomeCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignShotOutcomeCommandValidation())
        {

        }

        protected override void Execute(AssignShotOutcomeCommand command, Fixture fixture)
        {
            // Unlike the soccer handler of the same name, this does not clear any save flag when
            // the shot is off target.
            fixture.AssignShotOutcome(command.GameActionId, command.ShotOutcome);
        }
    }
}
