/*
 * Composite validator: subclasses register checks in their constructors, and Validate runs them in
 * registration order. The first check that throws stops the rest, and with no checks registered
 * Validate accepts every command.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation
{
    public abstract class FootballCommandValidation<TCommand> : ICommandValidation<TCommand>
        where TCommand : Command
    {
        private readonly List<ICommandValidation<TCommand>> validations;

        protected FootballCommandValidation()
        {
            validations = new List<ICommandValidation<TCommand>>();
        }

        public void Validate(TCommand command, Fixture fixture)
        {
            foreach (ICommandValidation<TCommand> validation in validations)
            {
                validation.Validate(command, fixture);
            }
        }

        protected void AddValidation(ICommandValidation<TCommand> validation)
        {
            validations.Add(validation);
        }

        /// <summary>
        /// Lets subclasses register a static method directly; the method is wrapped in a
        /// DelegateValidation and runs in the same ordered list.
        /// </summary>
        protected void AddValidation(Action<TCommand, Fixture> validate)
        {
            AddValidation(new DelegateValidation<TCommand>(validate));
        }
    }
}
