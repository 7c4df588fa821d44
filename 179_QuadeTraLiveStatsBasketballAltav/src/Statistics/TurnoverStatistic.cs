/*
 * Counts a turnover against a player when the statistic carries a player id, otherwise against the
 * team itself. An optional foul id is stored with it but not used when applying.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class TurnoverStatistic : BoxScoreStatistic
    {
        public TurnoverStatistic(int gameActionId, TeamIdDto teamId, GameTime time, int? foulId = null)
            : base(gameActionId, teamId, time)
        {
            FoulId = foulId;
        }

        public int? FoulId { get; }

        public override void Apply(Model.BoxScore boxScore)
        {
            if (PlayerId != null)
            {
                // Player turnovers are added to the team's PerosnalTurnoversCount later by
                // CompleteCalculations, not here.
                boxScore.GetPlayerEntry(TeamId, PlayerId.Value).TurnoversCount++;
            }
            else
            {
                boxScore.GetTeamEntry(TeamId).TurnoversCount++;
            }
        }
    }
}
