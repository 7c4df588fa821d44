/*
 * Applies an edit to a recorded rally: its user flag, the server on its serve and the winner of
 * its point. The rally itself must exist, because Get is used. Its serve and point are optional
 * and are edited and stored only when present.
 */
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Serve;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;

public class EditRallyActionCommandHandler : VolleyballCommandHandler<EditRallyCommand>
{

    public EditRallyActionCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(EditRallyCommand command)
    {
        var rally = Repository.Get<Domain.GameActions.Rally.Rally>(command.FixtureId, command.ActionId);
        // The rally's current serving team is passed back unchanged, so only the user flag comes
        // from the command.
        rally.EditRallyAction(rally.ServingTeam, command.IsUserFlagged);

        // Only the first serve among the rally's actions is edited, and its serving position is
        // kept as it is.
        var serve = Repository.GetRallyActions(command.FixtureId, command.ActionId)
            .OfType<Serve.Serve>()
            .FirstOrDefault();

        var point = rally.GetPoint(Repository);

        serve?.EditServe(command.ServerId, serve.ServingPosition);
        point?.EditPoint(command.WinnerTeamId);

        Repository.Store(rally);
        if(serve is not null)
        {
            Repository.Store(serve);
        }

        if(point is not null)
        {
            Repository.Store(point);
        }
    }
}
