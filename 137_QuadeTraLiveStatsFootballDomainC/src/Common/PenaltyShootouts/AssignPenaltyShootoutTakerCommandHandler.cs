/*
 * Assigns the player who took an existing penalty shootout kick. The kick's game action id and the
 * player id go straight from the command to the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts;

internal class AssignPenaltyShootoutTakerCommandHandler : FootballCommandHandlerBase<AssignPenaltyShootoutTakerCommand>
{
    public AssignPenaltyShootoutTakerCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AssignPenaltyShootoutTakerCommandValidation())
    {
    }

    protected override void Execute(AssignPenaltyShootoutTakerCommand command, Fixture fixture)
    {
        // Only the two ids are passed; no team and no timestamp. Any check that the player fits
        // the kick is left to the validation and the fixture.
        fixture.AssignPenaltyShootoutTaker(command.GameActionId, command.PlayerId);
    }
}
