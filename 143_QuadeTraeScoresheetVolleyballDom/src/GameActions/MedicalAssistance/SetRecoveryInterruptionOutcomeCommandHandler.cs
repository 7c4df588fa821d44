/*
 * Sets a recovery interruption's outcome by loading the aggregate by fixture and assistance id,
 * calling SetRecoveryInterruptionOutcome and storing the aggregate again.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class SetRecoveryInterruptionOutcomeCommandHandler : VolleyballCommandHandler<SetRecoveryInterruptionOutcomeCommand>
{
    public SetRecoveryInterruptionOutcomeCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(SetRecoveryInterruptionOutcomeCommand command)
    {
        var medicalTimeoutAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.MedicalAssistanceId);

        // An outcome equal to the stored one publishes nothing.
        medicalTimeoutAggregate.SetRecoveryInterruptionOutcome(command.Outcome);
        Repository.Store(medicalTimeoutAggregate);
    }
}
