/*
 * Wraps a validation delegate so that a plain method can be registered as an ICommandValidation;
 * Validate just invokes it, and any exception it throws reaches the caller.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation
{
    public sealed class DelegateValidation<TCommand> : ICommandValidation<TCommand>
        where TCommand : Command
    {
        private readonly Action<TCommand, Fixture> validate;

        public DelegateValidation(Action<TCommand, Fixture> validate)
        {
            this.validate = validate;
        }

        public void Validate(TCommand command, Fixture fixture)
        {
            validate(command, fixture);
        }
    }
}
