/*
 * Loads an existing sanction, sets its outcome and stores it. The sanction publishes no event when
 * the outcome is already the same, yet Store is still called.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;

public class SetSanctionOutcomeCommandHandler : VolleyballCommandHandler<SetSanctionOutcomeCommand>
{
    public SetSanctionOutcomeCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(SetSanctionOutcomeCommand command)
    {
        var sanction = Repository.Get<Domain.GameActions.Sanction.Sanction>(command.FixtureId, command.SanctionId);
        sanction.SetSanctionOutcome(command.SanctionOutcome);
        Repository.Store(sanction);
    }
}
