/*
 * Holds one team's details, members and players. Both arrays start empty rather than null, and
 * Reset returns the object to that state with Details cleared.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.GameDetailsAggregation
{
    public class Team
    {
        public TeamGeneralInfoDto Details { get; set; }
        public TeamMemberInfoDto[] Members { get; set; }
        public PlayerInfoDto[] Players { get; set; }

        public Team()
        {
            Players = new PlayerInfoDto[0];
            Members = new TeamMemberInfoDto[0];
        }
        internal void Reset()
        {
            Details = null;
            Members = new TeamMemberInfoDto[0];
            Players = new PlayerInfoDto[0];
        }
    }
}
