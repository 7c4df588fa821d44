/*
 * Replaces a recovery interruption's details and user flag. It loads the aggregate by fixture and
 * action id, passes in the edited container and flag, and stores the aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class EditRecoveryInterruptionCommandHandler : VolleyballCommandHandler<EditRecoveryInterruptionCommand>
{
    public EditRecoveryInterruptionCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(EditRecoveryInterruptionCommand command)
    {
        var medicalTimeoutAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.ActionId);

        // Nothing is published when player, outcome, reason and flag all equal the current values.
        medicalTimeoutAggregate.EditRecoveryInterruption(command.RecoveryInterruption, command.IsUserFlagged);
        Repository.Store(medicalTimeoutAggregate);
    }
}
