/*
 * Records a player coming in for a medical timeout by loading the aggregate by fixture and
 * assistance id, passing the substitution player in and storing the aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class SetMedicalTimeoutSubstitutedInPlayerCommandHandler : VolleyballCommandHandler<SetMedicalTimeoutSubstitutedInPlayerCommand>
{
    public SetMedicalTimeoutSubstitutedInPlayerCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(SetMedicalTimeoutSubstitutedInPlayerCommand command)
    {
        var medicalTimeoutAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.MedicalAssistanceId);

        // Before players are confirmed, this removes the matching injury entry. Afterwards it
        // records the incoming player. In both cases an entry with that id must already exist.
        medicalTimeoutAggregate.SubstituteMedicalTimeoutPlayerIn(command.SubstitutionPlayer);
        Repository.Store(medicalTimeoutAggregate);
    }
}
