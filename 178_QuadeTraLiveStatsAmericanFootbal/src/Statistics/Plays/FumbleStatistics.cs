/*
 * Records a fumble and its recovery: where the ball came loose, whether and where it was
 * recovered, by whom, and whether possession was lost.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays
{
    public class FumbleStatistics : BasePlayStatisticsModel
    {
        public bool Fumbled { get; set; }
        public bool Loss { get; set; }
        public YardLine FumbleAtYardLine { get; set; }
        public PlayerOrTeam RecoverBy { get; set; }
        public YardLine RecoveredAtYardLine { get; set; }
        public bool Recovered { get; set; }

        /// <summary>
        /// Only Loss decides the result: when true the opposite of the play's TeamId is returned,
        /// otherwise TeamId itself; Recovered and RecoverBy are not consulted.
        /// </summary>
        public TeamId GetTeamAfterFumbleRecovery()
        {
            return Loss ? TeamId.GetOppositeTeam() : TeamId;
        }

        public FumbleStatistics(TeamId teamId, PlayerOrTeam playerOrTeam) : base(teamId, playerOrTeam)
        {
        }
    }
}
