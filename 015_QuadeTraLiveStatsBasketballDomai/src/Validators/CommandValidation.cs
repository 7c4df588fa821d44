/*
 * Composite validator for one command type: subclasses register rules through AddValidation, and
 * Validate runs them in the order added against the same command and fixture. An exception from a
 * rule ends the loop, so later rules are skipped; with no rules Validate does nothing.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators
{
    internal abstract class CommandValidation<TCommand> : ICommandValidation<TCommand> where TCommand : Command
    {
        private readonly List<ICommandValidation<TCommand>> _validations = new List<ICommandValidation<TCommand>>();

        public void Validate(TCommand command, Fixture fixture)
        {
            foreach (var validation in _validations)
            {
                validation.Validate(command, fixture);
            }
        }

        protected void AddValidation(ICommandValidation<TCommand> validation)
        {
            _validations.Add(validation);
        }

        protected void AddValidation(Action<TCommand, Fixture> validate)
        {
            var v = new DelegateValidation<TCommand>(validate);
            AddValidation(v);
        }
    }
}
