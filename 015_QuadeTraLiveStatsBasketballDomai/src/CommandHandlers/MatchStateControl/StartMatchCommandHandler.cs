/*
 * Starts the match by passing the command's UTC timestamp straight to the fixture's StartMatch,
 * with no validator supplied.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl;

public sealed class StartMatchCommandHandler : CommandHandlerBase<StartMatchCommand>
{
    public StartMatchCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, StartMatchCommand command) =>
        fixture.StartMatch(command.TimeStampUtc);
}
