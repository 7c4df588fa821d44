/*
 * Changes a medical assistance's type by loading the aggregate by fixture and assistance id,
 * calling SetMedicalAssistanceType and storing the aggregate again.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class SetMedicalAssistanceTypeCommandHandler : VolleyballCommandHandler<SetMedicalAssistanceTypeCommand>
{
    public SetMedicalAssistanceTypeCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(SetMedicalAssistanceTypeCommand command)
    {
        var medicalAssistanceAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.MedicalAssistanceId);

        // Setting the type the aggregate already has publishes no event.
        medicalAssistanceAggregate.SetMedicalAssistanceType(command.MedicalAssistanceType);
        Repository.Store(medicalAssistanceAggregate);
    }
}
