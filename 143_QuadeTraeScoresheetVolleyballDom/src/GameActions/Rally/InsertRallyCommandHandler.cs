/*
 * Inserts a rally after a given action in a set and stores it together with its serve. When the
 * command names a winner, a point is also added and confirmed, and the rally is closed. Point and
 * rally are then stored in a second call. Without a winner the rally stays open with no point.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Serve;
using Point_Point = QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point.Point;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;

public class InsertRallyCommandHandler : VolleyballCommandHandler<InsertRallyCommand>
{

    public InsertRallyCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(InsertRallyCommand command)
    {
        var rally = Domain.GameActions.Rally.Rally.InsertRally(
            command.FixtureId,
            command.AfterActionId,
            command.GamesetNumber,
            command.Rally,
            command.IsUserFlagged
        );

        var serve = Serve.Serve.AddServe(command.FixtureId, rally.Id, command.Rally.ServerId, command.Rally.ServerPosition);
        Repository.Store(rally, serve);

        if(command.Rally.WinnerTeamId is null)
        {
            return;
        }

        // The point is confirmed before it is stored, and the rally is stored a second time so
        // that its closed state is saved after CloseRally.
        var point = Point_Point.AddPoint(command.FixtureId, rally.Id, command.Rally.WinnerTeamId.Value);
        point.Confirm();
        rally.CloseRally();
        Repository.Store(point, rally);
    }
}
