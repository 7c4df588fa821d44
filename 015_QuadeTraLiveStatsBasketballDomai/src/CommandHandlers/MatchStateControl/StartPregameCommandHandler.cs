/*
 * Moves the fixture into pre-game by calling StartPregame, reading nothing from the command.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl;

public class StartPregameCommandHandler : CommandHandlerBase<StartPregameCommand>
{
    public StartPregameCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, StartPregameCommand command) => fixture.StartPregame();
}
