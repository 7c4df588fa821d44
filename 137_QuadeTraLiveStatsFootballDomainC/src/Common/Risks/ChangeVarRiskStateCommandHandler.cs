/*
 * Sets the fixture's VAR risk state for a given risk type and team. The handler builds the value
 * through VarRisk.TurnedOnWithStatus and stamps it with both clock and game time.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Risks;
using QuadeTra.LiveStats.Football.Domain.State.Risks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Risks;

public class ChangeVarRiskStateCommandHandler : FootballCommandHandlerBase<ChangeVarRiskStateCommand>
{
    public ChangeVarRiskStateCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new ChangeVarRiskStateValidation())
    {
    }

    protected override void Execute(ChangeVarRiskStateCommand command, Fixture fixture)
    {
        // The risk value is created here from the command's risk type and team id. The fixture
        // receives a VarRisk that is turned on, not the raw command fields.
        fixture.ChangeVarRiskState(command.TimeStampUtc, command.GameTime,
            VarRisk.TurnedOnWithStatus(command.VarRiskType, command.TeamId));
    }
}
