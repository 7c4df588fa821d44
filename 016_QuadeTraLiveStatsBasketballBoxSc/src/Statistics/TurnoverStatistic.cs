/*
 * Counts one turnover against the player's entry when PlayerId is set, and against the team entry
 * otherwise. The optional foul id is stored with it.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

internal class TurnoverStatistic : BoxScoreStatistic
{
    /// <summary>
    /// No player is passed to the base, so Apply falls back to the team entry unless PlayerId is
    /// given a value elsewhere.
    /// </summary>
    public TurnoverStatistic(int gameActionId, TeamIdDto teamId, GameTime time, int? foulId = null)
        : base(gameActionId, teamId, time)
    {
        FoulId = foulId;
    }

    public int? FoulId { get; }

    public override void Apply(Model.BoxScore boxScore)
    {
        if (PlayerId.HasValue)
        {
            boxScore.GetPlayerEntry(TeamId, PlayerId.Value).TurnoversCount++;
        }
        else
        {
            boxScore.GetTeamEntry(TeamId).TurnoversCount++;
        }
    }
}
