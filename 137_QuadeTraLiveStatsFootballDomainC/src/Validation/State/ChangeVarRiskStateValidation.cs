/*
 * Runs three state checks in order (setup completed, not abandoned, not completed), so a fixture
 * that fails several of them reports the first.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Risks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    public class ChangeVarRiskStateValidation : FootballCommandValidation<ChangeVarRiskStateCommand>
    {
        public ChangeVarRiskStateValidation()
        {
            AddValidation(new GameSetupCompletedValidation());
            AddValidation(new GameNotAbandonedValidation());
            AddValidation(new GameNotCompletedValidation());
        }
    }
}
