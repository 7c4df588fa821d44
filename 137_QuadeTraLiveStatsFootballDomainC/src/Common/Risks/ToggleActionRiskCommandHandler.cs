/*
 * Toggles an action risk of a given type for a team on the fixture. The change is stamped with the
 * command's clock time and game time.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Risks;
using QuadeTra.LiveStats.Football.Domain.State.Risks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Risks;

public class ToggleActionRiskCommandHandler : FootballCommandHandlerBase<ToggleActionRiskCommand>
{
    public ToggleActionRiskCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new ToggleRiskStateValidation())
    {
    }

    protected override void Execute(ToggleActionRiskCommand command, Fixture fixture)
    {
        // A new ActionRisk is built from the risk type and team id on each call, so the fixture
        // decides which risk to toggle from these two values.
        fixture.ToggleActionRisk(command.TimeStampUtc, command.GameTime,
            new ActionRisk(command.RiskType, command.TeamId));
    }
}
