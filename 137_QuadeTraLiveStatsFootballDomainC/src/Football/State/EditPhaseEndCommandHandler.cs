/*
 * Moves the end of a match phase to a new timestamp and game time, with a fixed
 * EditPhaseEndCommandValidation.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.State
{
    public class EditPhaseEndCommandHandler : EditGameActionCommandHandler<EditPhaseEndCommand>
    {

        public EditPhaseEndCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new EditPhaseEndCommandValidation())
        {
            
        }

        protected override void DoExecute(EditPhaseEndCommand command, Fixture fixture)
        {
            // This calls EditPhaseEnd, where the soccer handler calls EditPhaseEndAndFinish with
            // the same three arguments.
            fixture.EditPhaseEnd(command.GameActionId, command.TimeStampUtc, command.GameTime);
        }
    }
}
