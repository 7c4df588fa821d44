/*
 * Handles the command that creates a medical assistance action. It reads the fixture's last
 * gameset number from the repository, builds a new MedicalAssistance for that gameset, team and
 * type, and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public sealed class AddMedicalAssistanceCommandHandler(IVolleyballRepository repository) : VolleyballCommandHandler<AddMedicalAssistanceCommand>(repository)
{
    protected override void Execute(AddMedicalAssistanceCommand command)
    {
        var gamesetNumber = Repository.GetLastGamesetOrDefault(command.FixtureId).GamesetNumber;

        var medicalAssistance = MedicalAssistance.AddMedicalAssistance(command.FixtureId, gamesetNumber, command.TeamId, command.MedicalAssistanceType);
        Repository.Store(medicalAssistance);
    }
}
