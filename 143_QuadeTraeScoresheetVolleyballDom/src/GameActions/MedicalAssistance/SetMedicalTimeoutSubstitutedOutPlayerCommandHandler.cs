/*
 * Records a player going out for a medical timeout by loading the aggregate by fixture and
 * assistance id, passing the substitution player in and storing the aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class SetMedicalTimeoutSubstitutedOutPlayerCommandHandler : VolleyballCommandHandler<SetMedicalTimeoutSubstitutedOutPlayerCommand>
{
    public SetMedicalTimeoutSubstitutedOutPlayerCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(SetMedicalTimeoutSubstitutedOutPlayerCommand command)
    {
        var medicalTimeoutAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.MedicalAssistanceId);

        // Before confirmation, this adds an injury entry and sets the team. Afterwards it clears
        // the incoming player of the existing entry.
        medicalTimeoutAggregate.SubstituteMedicalTimeoutPlayerOut(command.SubstitutionPlayer);
        Repository.Store(medicalTimeoutAggregate);
    }
}
