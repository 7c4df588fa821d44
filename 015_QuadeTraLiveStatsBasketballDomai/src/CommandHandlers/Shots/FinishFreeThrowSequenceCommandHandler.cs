/*
 * Closes the free-throw sequence tied to the given foul id. No validation is passed to the base,
 * so any checks happen inside FinishFreeThrowSequence.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots;

public class FinishFreeThrowSequenceCommandHandler : CommandHandlerBase<FinishFreeThrowSequenceCommand>
{
    public FinishFreeThrowSequenceCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, FinishFreeThrowSequenceCommand command)
    {
        fixture.FinishFreeThrowSequence(command.FoulId);
    }
}
