/*
 * Updates the players of one or both teams. It loads the Fixture, passes each team's list to the
 * fixture when that list is present, then stores the fixture once after both teams.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.GameSetup
{
    public class UpdatePlayersCommandHandler : CommandHandlerBase<UpdatePlayersCommand>
    {
        public UpdatePlayersCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(UpdatePlayersCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            // A null list leaves that team untouched, but an empty list still reaches
            // UpdateTeamPlayers as an empty array.
            if (command.Team1Players != null)
                UpdateTeamPlayers(fixture, TeamId.Team1, command.Team1Players);
            if (command.Team2Players != null)
                UpdateTeamPlayers(fixture, TeamId.Team2, command.Team2Players);
            Repository.Store(fixture);
        }

        private static void UpdateTeamPlayers(Fixture fixture, TeamId teamId, System.Collections.Generic.IEnumerable<Commands.GameSetup.Player> commandPlayers)
        {
            // Entries for which IsEmpty is true are dropped before translation; for example, three
            // entries with one empty give a two-player array.
            var players = commandPlayers.Where(p => !p.IsEmpty()).Select(DtoExtensions.Translate).ToArray();
            fixture.UpdateTeamPlayers(teamId, players);
        }
    }
}
