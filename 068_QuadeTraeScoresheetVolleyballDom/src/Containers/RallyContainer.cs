/*
 * Describes one rally: the serving team, the server's player id and position, and the winning
 * team.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class RallyContainer
    {
        [DataMember(Name = "servingTeam")]
        public TeamId ServingTeam { get; set; }

        [DataMember(Name = "serverId")]
        public long ServerId { get; set; }

        [DataMember(Name = "serverPosition")]
        public int ServerPosition { get; set; }

        [DataMember(Name = "winnerTeamId")]
        public TeamId? WinnerTeamId { get; set; }

        public RallyContainer()
        {
        }

        /// <summary>
        /// winnerTeamId defaults to null, so a rally can be built before a winner is assigned.
        /// Serving team, server id and server position must always be given.
        /// </summary>
        public RallyContainer(
            TeamId servingTeam,
            long serverId,
            int serverPosition,
            TeamId? winnerTeamId = null)
        {
            this.ServingTeam = servingTeam;
            this.ServerId = serverId;
            this.ServerPosition = serverPosition;
            this.WinnerTeamId = winnerTeamId;
        }
    }
}
