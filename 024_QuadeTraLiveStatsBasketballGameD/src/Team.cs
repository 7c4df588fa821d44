/*
 * Holds a team's details and its member and player arrays; construction and Reset leave both
 * arrays empty rather than null, while Reset sets Details to null.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.GameDetails
{
    public class Team
    {
        public TeamGeneralInfoDtoV2 Details { get; set; }

        internal void Reset()
        {
            Details = null;
            Members = [];
            Players = [];
        }
        
        public TeamMemberInfoDtoV2[] Members { get; set; } = [];

        public PlayerInfoDtoV2[] Players { get; set; } = [];
    }
}
