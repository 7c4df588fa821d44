/*
 * Starts a rally in the fixture's last gameset and creates its serve, linking the serve to the
 * rally's id. The rally's id already exists before storing because its factory assigns a new Guid.
 * The handler then asks the repository to confirm the fixture's points and stores the rally and
 * the serve in one call.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Serve;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally
{
    public class ServeAndStartRallyCommandHandler : VolleyballCommandHandler<ServeAndStartRallyCommand>
    {
        public ServeAndStartRallyCommandHandler(IVolleyballRepository repository)
            : base(repository)
        {
        }

        protected override void Execute(ServeAndStartRallyCommand command)
        {
            var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);

            var rally = Rally.AddRally(command.FixtureId, gameset.GamesetNumber, command.TeamId, command.ServerId, command.ServerPosition);

            // Must come after AddRally, because the serve references rally.Id.
            var serve = Serve.Serve.AddServe(command.FixtureId, rally.Id, command.ServerId, command.ServerPosition);

            Repository.ConfirmPoints(command.FixtureId);

            Repository.Store(rally, serve);
        }
    }
}
