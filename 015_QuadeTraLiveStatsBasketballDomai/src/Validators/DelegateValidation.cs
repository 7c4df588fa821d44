/*
 * Adapts a plain action into an ICommandValidation, so CommandValidation can store lambdas beside
 * full validation classes; Validate just invokes the stored action.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators
{
    internal sealed class DelegateValidation<TCommand> : ICommandValidation<TCommand> where TCommand : Command
    {
        private Action<TCommand, Fixture> _validate;

        public DelegateValidation(Action<TCommand, Fixture> validate)
        {
            _validate = validate;
        }

        public void Validate(TCommand command, Fixture fixture)
        {
            _validate(command, fixture);
        }
    }
}
