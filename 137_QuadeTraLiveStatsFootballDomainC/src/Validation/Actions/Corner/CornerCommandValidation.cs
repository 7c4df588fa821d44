/*
 * Holds a shared corner check that both the edit and insert corner validations register. It reads
 * the corner action carried by the command. Its game time and taken game time go to
 * ValidateTakenTime, and its pitch location goes to ValidateCornerLocation, both inherited from
 * ActionCommandValidation.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Corner
{
    internal class CornerCommandValidation<TCommand> : ActionCommandValidation<TCommand>
        where TCommand : Command, IActionCommand<CornerAction> // for reuse
    {
        /// <summary>
        /// Overrides Validate directly rather than registering steps, so these two calls are the
        /// whole rule. An exception from the first call stops the second.
        /// </summary>
        public override void Validate(TCommand command, Fixture fixture)
        {
            ValidateTakenTime(command.GameAction.GameTime, command.GameAction.TakenGameTime);
            ValidateCornerLocation(command.GameAction.PitchLocation);
        }

    }
}
