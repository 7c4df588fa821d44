/*
 * Records whether an existing penalty shootout kick, found by its game action id, was saved. The
 * fixture makes the change and the command's own validation is handed to the base.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts;

internal class AssignPenaltyShootoutSaveCommandHandler : FootballCommandHandlerBase<AssignPenaltyShootoutSaveCommand>
{
    public AssignPenaltyShootoutSaveCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AssignPenaltyShootoutSaveCommandValidation())
    {
    }

    protected override void Execute(AssignPenaltyShootoutSaveCommand command, Fixture fixture)
    {
        // The flag is forwarded exactly as the command gives it. Unlike the insert and edit
        // handlers, nothing here forces it to false when the kick's outcome is a goal.
        fixture.AssignPenaltyShootoutSave(command.GameActionId, command.WasSaved);
    }
}
