/*
 * Sets where an existing penalty shootout kick ended up, given as a section plus a position inside
 * that section, on the fixture's game action with the command's id.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts;

internal class AssignPenaltyShootoutOutcomeLocationCommandHandler : FootballCommandHandlerBase<AssignPenaltyShootoutOutcomeLocationCommand>
{
    public AssignPenaltyShootoutOutcomeLocationCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AssignPenaltyShootoutOutcomeLocationCommandValidation())
    {
    }

    protected override void Execute(AssignPenaltyShootoutOutcomeLocationCommand command, Fixture fixture)
    {
        // CommandTranslator converts the position within the section into the domain's type before
        // the fixture stores it. The section is passed through unchanged, and no timestamp is
        // forwarded.
        fixture.AssignPenaltyShootoutOutcomeLocation(command.GameActionId, command.Section, 
            CommandTranslator.Translate(command.LocationWithinSection));
    }
}
