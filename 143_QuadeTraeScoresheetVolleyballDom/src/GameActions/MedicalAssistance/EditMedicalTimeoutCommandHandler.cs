/*
 * Replaces a medical timeout's injury list and user flag. It loads the aggregate by fixture and
 * action id, passes in the edited container and flag, and stores the aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class EditMedicalTimeoutCommandHandler : VolleyballCommandHandler<EditMedicalTimeoutCommand>
{
    public EditMedicalTimeoutCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(EditMedicalTimeoutCommand command)
    {
        var medicalTimeoutAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.ActionId);

        // No event is published when the injuries match in the same order and the flag is
        // unchanged.
        medicalTimeoutAggregate.EditMedicalTimeout(command.MedicalTimeout, command.IsUserFlagged);
        Repository.Store(medicalTimeoutAggregate);
    }
}
