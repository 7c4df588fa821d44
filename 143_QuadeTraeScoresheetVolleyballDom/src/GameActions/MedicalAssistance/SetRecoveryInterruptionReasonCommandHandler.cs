/*
 * Sets a recovery interruption's reason by loading the aggregate by fixture and assistance id,
 * calling SetRecoveryInterruptionReason and storing the aggregate again.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class SetRecoveryInterruptionReasonCommandHandler : VolleyballCommandHandler<SetRecoveryInterruptionReasonCommand>
{
    public SetRecoveryInterruptionReasonCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(SetRecoveryInterruptionReasonCommand command)
    {
        var medicalTimeoutAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.MedicalAssistanceId);

        // A reason equal to the stored one publishes nothing.
        medicalTimeoutAggregate.SetRecoveryInterruptionReason(command.Reason);
        Repository.Store(medicalTimeoutAggregate);
    }
}
