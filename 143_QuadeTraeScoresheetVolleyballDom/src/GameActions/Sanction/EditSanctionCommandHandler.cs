/*
 * Edits a sanction and keeps the point it awards in step with it. GetScoringTeamIdOrDefault gives
 * the team the edited sanction scores for, if any. The point already linked to the sanction id is
 * then moved to that team, deleted when no team scores, or left alone when the team is unchanged.
 * A point is created when none existed. The sanction is always stored, together with the point
 * whenever the point changes.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction;

public sealed class EditSanctionCommandHandler : VolleyballCommandHandler<EditSanctionCommand>
{
    public EditSanctionCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(EditSanctionCommand command)
    {
        var sanction = Repository.Get<Domain.GameActions.Sanction.Sanction>(command.FixtureId, command.ActionId);
        sanction.EditSanction(command.Sanction, command.IsUserFlagged);

        var point = Repository.GetPointCreatedByActionId(command.FixtureId, sanction.Id);
        var sanctionTeamId = sanction.GetScoringTeamIdOrDefault();
        if(point is not null)
        {
            // For example, if the point was won by team A and the edited sanction now scores for
            // team B, the same point is re-assigned to B rather than being deleted and re-created.
            if(sanctionTeamId.HasValue && sanctionTeamId != point.WinnerTeamId)
            {
                point.EditPoint(sanctionTeamId.Value);
                Repository.Store(point, sanction);
            }
            else if(!sanctionTeamId.HasValue)
            {
                point.Delete();
                Repository.Store(point, sanction);
            }
            else
            {
                Repository.Store(sanction);
            }
        }
        else if(sanctionTeamId.HasValue)
        {
            // The new point is tied to the sanction's id, which GetPointCreatedByActionId uses to
            // find it on the next edit. Its user flag is false here, while the insert handler
            // passes the command's flag.
            point = Point.Point.InsertPoint(command.FixtureId, default, sanctionTeamId.Value, sanction.Id, sanction.Id, sanction.GamesetNumber, isUserFlagged: false);
            Repository.Store(point, sanction);
        }
        else
        {
            Repository.Store(sanction);
        }
    }
}
