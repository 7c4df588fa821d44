/*
 * Sets the outcome of one free throw by its id. The success flag and an optional assist player go
 * to SetFreeThrowResult, and no validation is given to the base.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    public class SetFreeThrowResultCommandHandler : CommandHandlerBase<SetFreeThrowResultCommand>
    {
        public SetFreeThrowResultCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, SetFreeThrowResultCommand command)
        {
            fixture.SetFreeThrowResult(command.FreeThrowId, command.Succeeded, command.AssistPlayerId);
        }
    }
}
