using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Cards;

/// <summary>
/// Sets why a booking was given; the league's validation checks the reason against the card type.
/// </summary>
internal class AssignBookingReasonCommandHandler : FootballCommandHandlerBase<AssignBookingReasonCommand>
{
    public AssignBookingReasonCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<AssignBookingReasonCommand> validation)
        : base(repository, validation)
    {
    }

    protected override void Execute(AssignBookingReasonCommand command, Fixture fixture)
    {
        fixture.AssignBookingReason(command.GameActionId, command.Reason);
    }
}
