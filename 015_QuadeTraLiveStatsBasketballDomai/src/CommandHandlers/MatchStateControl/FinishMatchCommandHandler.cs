/*
 * Finishes a match through FinishMatch on the fixture. A FinishMatchCommandValidation is given to
 * the handler base, so that rule applies to the command.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl;

public sealed class FinishMatchCommandHandler : CommandHandlerBase<FinishMatchCommand>
{
    public FinishMatchCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new FinishMatchCommandValidation())
    {
    }

    protected override void Execute(Fixture fixture, FinishMatchCommand command)
    {
        fixture.FinishMatch();
    }
}
