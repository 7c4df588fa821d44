/*
 * Confirms a medical timeout's players by loading the MedicalAssistance aggregate by fixture and
 * assistance id, calling ConfirmMedicalTimeoutPlayers and storing the aggregate again.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class ConfirmMedicalTimeoutPlayersCommandHandler : VolleyballCommandHandler<ConfirmMedicalTimeoutPlayersCommand>
{
    public ConfirmMedicalTimeoutPlayersCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(ConfirmMedicalTimeoutPlayersCommand command)
    {
        var medicalTimeoutAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.MedicalAssistanceId);

        // Repeating this is harmless, because the aggregate publishes nothing once
        // ArePlayersConfirmed is already true.
        medicalTimeoutAggregate.ConfirmMedicalTimeoutPlayers();
        Repository.Store(medicalTimeoutAggregate);
    }
}
