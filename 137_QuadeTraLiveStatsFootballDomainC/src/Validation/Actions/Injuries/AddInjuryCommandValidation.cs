/*
 * Validates commands that add an injury, allowing them only while the game is not over.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Injuries
{
    /// <summary>
    /// Validator for <see cref="AddInjuryCommand"/>.
    /// </summary>
    internal class AddInjuryCommandValidation : FootballCommandValidation<AddInjuryCommand>
    {
        public AddInjuryCommandValidation()
        {
            // Unlike the goal validators, this one does not require the current phase to be in
            // progress.
            AddValidation(new GameIsNotOverValidation());
        }
    }
}
