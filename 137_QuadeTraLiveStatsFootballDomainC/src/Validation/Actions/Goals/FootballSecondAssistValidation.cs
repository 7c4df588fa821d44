using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validation for second assist is not allowed.
    /// </summary>
    internal class FootballSecondAssistValidation : ICommandValidation<AddSecondAssistCommand>
    {
        /// <summary>
        /// Rejects the command, as a second assist cannot be specified.
        /// </summary>
        /// <param name="command">Add second assist.</param>
        /// <param name="fixture">Fixture to be validated.</param>
        public void Validate(AddSecondAssistCommand command, Fixture fixture)
        {
            // Always throws, so no command of this type ever passes.
            throw ErrorCodes.Goals.InvalidSecondAssist.Exception(Properties.Resources.FootballSecondAssistValidation_Validate_Second_assist_cannot_be_specified);
        }
    }
}
