/*
 * Base for validations of the separate card steps: allocate, type and reason. Its constructor
 * registers GameIsNotOverValidation, which is added before any check from a derived constructor,
 * since base constructors run first.
 */
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    public abstract class CardWorkflowCommandValidationBase<TCommand> : FootballCommandValidation<TCommand> where TCommand : Command
    {
        protected CardWorkflowCommandValidationBase()
        {
            AddValidation(new GameIsNotOverValidation());
        }
    }
}
