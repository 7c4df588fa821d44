using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Corner;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Corners;

/// <summary>
/// Sets which pitch corner an existing corner is taken from, translated into the domain location.
/// </summary>
internal class AssignPitchCornerCommandHandler : FootballCommandHandlerBase<AssignPitchCornerCommand>
{
    public AssignPitchCornerCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AssignCornerPitchLocationCommandValidation())
    {
    }

    protected override void Execute(AssignPitchCornerCommand command, Fixture fixture)
    {
        fixture.AssignPitchCorner(command.GameActionId, CommandTranslator.Translate(command.PitchLocation));
    }
}
