/*
 * Loads an existing sanction, sets its substituted-in player and stores it. A null id removes any
 * existing substitution, while a non-null id reuses or creates the substitution id.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;

public class SetSanctionSubstitutedInPlayerCommandHandler : VolleyballCommandHandler<SetSanctionSubstitutedInPlayerCommand>
{
    public SetSanctionSubstitutedInPlayerCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(SetSanctionSubstitutedInPlayerCommand command)
    {
        var sanction = Repository.Get<Domain.GameActions.Sanction.Sanction>(command.FixtureId, command.SanctionId);
        sanction.SetSanctionSubstitutedInPlayer(command.SubstitutedInPlayerId);
        Repository.Store(sanction);
    }
}
