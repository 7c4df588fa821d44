/*
 * Team details plus the collection of rotation statistics entries of type T for one side of a
 * rotations report.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ReportingService.GameDetailsAggregation;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.Rotations
{
    public class TeamModel<T> where T:RotationStatisticsBase
    {
        public Team TeamDetails { get; }

        public ICollection<T> Statistics { get;}

        public TeamModel(Team teamDetails, ICollection<T> statistics)
        {
            TeamDetails = teamDetails;
            Statistics = statistics;
        }

        public IEnumerable<PlayerInfoDto> GetPlayers(IEnumerable<int> playerIds)
        {
            // Filters the roster lazily, so the results follow roster order and any ids not on the
            // roster are skipped.
            return TeamDetails.Players.Where(p => playerIds.Contains(p.PlayerId));
        }
    }
}
