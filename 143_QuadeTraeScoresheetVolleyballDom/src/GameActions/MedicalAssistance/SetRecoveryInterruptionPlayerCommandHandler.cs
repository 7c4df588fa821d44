/*
 * Sets the recovery interruption player by loading the aggregate by fixture and assistance id,
 * calling SetRecoveryInterruptionPlayer and storing the aggregate again.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.MedicalAssistance;

public class SetRecoveryInterruptionPlayerCommandHandler : VolleyballCommandHandler<SetRecoveryInterruptionPlayerCommand>
{
    public SetRecoveryInterruptionPlayerCommandHandler(IVolleyballRepository repository)
        : base(repository)
    { }

    protected override void Execute(SetRecoveryInterruptionPlayerCommand command)
    {
        var medicalTimeoutAggregate = Repository.Get<MedicalAssistance>(command.FixtureId, command.MedicalAssistanceId);

        // Setting a new player also moves the aggregate's TeamId to that player's team.
        medicalTimeoutAggregate.SetRecoveryInterruptionPlayer(command.Player);
        Repository.Store(medicalTimeoutAggregate);
    }
}
