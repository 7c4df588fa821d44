/*
 * Inserts a sanction after a given action. When the sanction scores for a team, it also inserts
 * the point that the sanction awards, linked through the sanction id and carrying the command's
 * user flag. A sanction that scores for no team is stored alone.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;

public class InsertSanctionCommandHandler : VolleyballCommandHandler<InsertSanctionCommand>
{
    public InsertSanctionCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(InsertSanctionCommand command)
    {
        var sanction = Domain.GameActions.Sanction.Sanction.InsertSanction(command.FixtureId, command.AfterActionId, command.GamesetNumber, command.Sanction, command.IsUserFlagged);

        var sanctionTeamId = sanction.GetScoringTeamIdOrDefault();
        if(sanctionTeamId is null)
        {
            Repository.Store(sanction);
            return;
        }

        var point = Point.Point.InsertPoint(command.FixtureId, default, sanctionTeamId.Value, sanction.Id, sanction.Id, command.GamesetNumber, command.IsUserFlagged);
        Repository.Store(sanction, point);
    }
}
