/*
 * Gathers what the start list shows for one team: short code and name from the general info, the
 * coaches and players prepared by the generator, and season statistics that stay null when no
 * record is given.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.StartList
{
    public class TeamModel
    {
        public string ShortCode { get; }

        public string Name { get; }

        public Statistics Stats { get; }

        public TeamMemberInfoDto[] Coaches { get; }

        public PlayerModel[] Players { get; }

        public TeamModel(TeamGeneralInfoDto teamData, TeamMemberInfoDto[] coaches, PlayerModel[] players,
            CompetitionStatistics teamStatistics)
        {
            ShortCode = teamData.ShortCode;
            Name = teamData.Name;
            Stats = new Statistics(teamStatistics);
            Coaches = coaches;
            Players = players;
        }
    }
}
