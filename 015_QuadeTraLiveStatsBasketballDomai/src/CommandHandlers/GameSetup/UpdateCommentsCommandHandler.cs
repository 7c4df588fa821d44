/*
 * Handles a comments command by passing the command's comments straight to the fixture's
 * UpdateComments, with no translation or checks here.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup;

public class UpdateCommentsCommandHandler : CommandHandlerBase<UpdateCommentsCommand>
{
    public UpdateCommentsCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, UpdateCommentsCommand command) =>
        fixture.UpdateComments(command.Comments);
}
