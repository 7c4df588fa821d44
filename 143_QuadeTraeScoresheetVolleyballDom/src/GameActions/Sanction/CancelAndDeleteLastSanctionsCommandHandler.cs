using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;

/// <summary>
/// Cancels the last sanction together with the earlier sanctions it is linked to. A sanction is
/// linked to the one before it when it is added after the set is finished by score, so the chain
/// of LinkedSanctionId is followed back to the first sanction that has no link. Each sanction goes
/// with the point it awarded.
/// </summary>
public class CancelAndDeleteLastSanctionsCommandHandler : VolleyballCommandHandler<CancelAndDeleteLastSanctionsCommand>
{
    public CancelAndDeleteLastSanctionsCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(CancelAndDeleteLastSanctionsCommand command)
    {
        Guid? sanctionId = command.LastSanctionId;
        while (sanctionId != null)
        {
            var sanction = Repository.Get<Sanction>(command.FixtureId, sanctionId.Value);
            sanction.Delete();

            var point = sanction.GetPoint(Repository);
            if (point != null)
            {
                point.Delete();
                Repository.Store(point, sanction);
            }
            else
            {
                Repository.Store(sanction);
            }

            sanctionId = sanction.LinkedSanctionId;
        }
    }
}
