/*
 * Records which team won a rally as a new point and closes that rally, storing both in one call. A
 * rally id that does not resolve makes the command do nothing, and a rally that already has a
 * point is rejected with an error.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.Properties;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;

public class AddPointAndCloseRallyCommandHandler : VolleyballCommandHandler<AddPointAndCloseRallyCommand>
{
    public AddPointAndCloseRallyCommandHandler(IVolleyballRepository repository)
        : base(repository)
    {
    }

    protected override void Execute(AddPointAndCloseRallyCommand command)
    {
        var rally = Repository.GetOrDefault<Domain.GameActions.Rally.Rally>(command.FixtureId, command.RallyId);
        if(rally is null)
        {
            return;
        }

        // A rally may carry only one point, and GetPoint looks it up through the repository, so a
        // second call for the same rally throws instead of adding a duplicate.
        if(rally.GetPoint(Repository) is not null)
        {
            throw ErrorCodes.Exception(ErrorCodes.Game.RallyNotStarted, Resources.Rally_CannotAddPoint);
        }

        var point = Point.Point.AddPoint(command.FixtureId, command.RallyId, command.WinnerTeamId);
        rally.CloseRally();
        Repository.Store(point, rally);
    }
}
