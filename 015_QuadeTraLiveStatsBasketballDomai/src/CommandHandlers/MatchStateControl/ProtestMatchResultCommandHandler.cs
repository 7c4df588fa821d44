/*
 * Records a protest against the match result by calling the fixture's ProtestMatchResult. A
 * ProtestMatchResultCommandValidation instance is handed to the base class.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl;

public class ProtestMatchResultCommandHandler : CommandHandlerBase<ProtestMatchResultCommand>
{
    public ProtestMatchResultCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new ProtestMatchResultCommandValidation())
    {
    }

    protected override void Execute(Fixture fixture, ProtestMatchResultCommand command) =>
        fixture.ProtestMatchResult();
}
