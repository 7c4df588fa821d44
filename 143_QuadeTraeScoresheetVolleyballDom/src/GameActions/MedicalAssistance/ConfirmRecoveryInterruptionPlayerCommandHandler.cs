/*
 * Confirms the recovery interruption player by loading the MedicalAssistance aggregate by fixture
 * and assistance id, calling ConfirmRecoveryInterruptionPlayer and storing the aggregate again.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class ConfirmRecoveryInterruptionPlayerCommandHandler : VolleyballCommandHandler<ConfirmRecoveryInterruptionPlayerCommand>
{
    public ConfirmRecoveryInterruptionPlayerCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(ConfirmRecoveryInterruptionPlayerCommand command)
    {
        var medicalTimeoutAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.MedicalAssistanceId);

        // ArePlayersConfirmed is shared with the medical timeout flow, so an earlier timeout
        // confirmation makes this call publish nothing.
        medicalTimeoutAggregate.ConfirmRecoveryInterruptionPlayer();
        Repository.Store(medicalTimeoutAggregate);
    }
}
