/*
 * Holds a team's details with its per-rotation statistics and resolves player ids to the team's
 * player records.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Rotations
{
    public class TeamModel<T> where T : RotationStatisticsBase
    {
        public Team TeamDetails { get; }
        public ICollection<T> Statistics { get; }

        public TeamModel(Team teamDetails, ICollection<T> statistics)
        {
            TeamDetails = teamDetails;
            Statistics = statistics;
        }

        public IEnumerable<PlayerInfoDto> GetPlayers(IEnumerable<int> playerIds)
        {
            // Results follow the order of TeamDetails.Players, ids not on the team are ignored,
            // and playerIds is scanned once for each player.
            return TeamDetails.Players.Where(p => playerIds.Contains(p.PlayerId));
        }
    }
}
