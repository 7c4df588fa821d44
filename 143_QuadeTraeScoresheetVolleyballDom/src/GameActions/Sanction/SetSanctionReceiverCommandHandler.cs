/*
 * Loads an existing sanction, sets who receives it (the SanctionFor kind and player id) and stores
 * it. The event is skipped only when both values already match.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;

public class SetSanctionReceiverCommandHandler : VolleyballCommandHandler<SetSanctionReceiverCommand>
{
    public SetSanctionReceiverCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(SetSanctionReceiverCommand command)
    {
        var sanction = Repository.Get<Domain.GameActions.Sanction.Sanction>(command.FixtureId, command.SanctionId);
        sanction.SetSanctionReceiver(command.SanctionFor, command.SanctionedPlayerId);
        Repository.Store(sanction);
    }
}
