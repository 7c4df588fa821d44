/*
 * Loads an existing sanction, sets its type and stores it. The sanction publishes nothing when the
 * type is already the same.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;

public class SetSanctionTypeCommandHandler : VolleyballCommandHandler<SetSanctionTypeCommand>
{
    public SetSanctionTypeCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(SetSanctionTypeCommand command)
    {
        var sanction = Repository.Get<Domain.GameActions.Sanction.Sanction>(command.FixtureId, command.SanctionId);
        sanction.SetSanctionType(command.SanctionType);
        Repository.Store(sanction);
    }
}
