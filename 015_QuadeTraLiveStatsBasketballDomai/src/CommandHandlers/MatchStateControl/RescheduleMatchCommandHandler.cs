/*
 * Marks the match as rescheduled by calling the fixture's RescheduleMatch. A
 * RescheduleMatchCommandValidation instance is given to the base class.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl;

public sealed class RescheduleMatchCommandHandler : CommandHandlerBase<RescheduleMatchCommand>
{
    public RescheduleMatchCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new RescheduleMatchCommandValidation())
    {
    }

    protected override void Execute(Fixture fixture, RescheduleMatchCommand command) =>
        fixture.RescheduleMatch();
}
