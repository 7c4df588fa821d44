/*
 * Toggles the fixture's VAR risk using only the command's clock time and game time. It shares
 * ToggleRiskStateValidation with the action risk handler.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Risks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Risks;

public class ToggleVarRiskCommandHandler : FootballCommandHandlerBase<ToggleVarRiskCommand>
{
    public ToggleVarRiskCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new ToggleRiskStateValidation())
    {
    }

    protected override void Execute(ToggleVarRiskCommand command, Fixture fixture)
    {
        // No risk type or team is passed, unlike the action risk toggle.
        fixture.ToggleVarRisk(command.TimeStampUtc, command.GameTime);
    }
}
