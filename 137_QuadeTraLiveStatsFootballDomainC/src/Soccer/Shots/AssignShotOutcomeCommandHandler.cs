/*
 * Sets a shot's outcome with a fixed AssignShotOutcomeCommandValidation and also clears the save
 * information when the shot is off target.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Soccer.Shots
{
    public class AssignShotOutcomeCommandHandler: FootballCommandHandlerBase<AssignShotOutcomeCommand>
    {
        public AssignShotOutcomeCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignShotOutcomeCommandValidation())
        {

        }

        protected override void Execute(AssignShotOutcomeCommand command, Fixture fixture)
        {
            fixture.AssignShotOutcome(command.GameActionId, command.ShotOutcome);

            // Other outcomes leave the save flags as they already are.
            if (command.ShotOutcome == Events.Shots.ShotOutcome.OffTarget)
            {
                // Both boolean arguments are false, so an off-target shot never keeps a save,
                // which matches the rule in the edit and insert handlers.
                fixture.AssignSaveOnShot(command.GameActionId, false, false);
            }
        }
    }
}
