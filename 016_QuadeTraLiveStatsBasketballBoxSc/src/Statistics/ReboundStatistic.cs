/*
 * Counts one rebound. A credited player gets it in their offensive or defensive count. An
 * uncredited rebound goes to the team, into the dead-ball counters or the regular ones depending
 * on IsDeadBall.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

internal class ReboundStatistic : BoxScoreStatistic
{
    public ReboundStatistic(int gameActionId, TeamIdDto teamId, long? playerId, GameTime time, bool isOffensive,
        bool isDeadBall)
        : base(gameActionId, teamId, time)
    {
        IsOffensive = isOffensive;
        IsDeadBall = isDeadBall;
        PlayerId = playerId;
    }

    public bool IsOffensive { get; set; }

    public bool IsDeadBall { get; set; }

    public override void Apply(Model.BoxScore boxScore)
    {
        UpdateReboundStatistics(boxScore);
    }

    private void UpdateReboundStatistics(Model.BoxScore boxScore)
    {
        // When a player is given, the dead-ball flag is not checked, so a player's dead-ball
        // rebound counts as a regular one.
        if (PlayerId.HasValue)
        {
            UpdateReboundStatistics(boxScore.GetPlayerEntry(TeamId, PlayerId.Value));
            return;
        }

        if (IsDeadBall)
        {
            if (IsOffensive)
            {
                boxScore.GetTeamEntry(TeamId).OffensiveDeadBallRebounds++;
            }
            else
            {
                boxScore.GetTeamEntry(TeamId).DefensiveDeadBallRebounds++;
            }
        }
        else
        {
            UpdateReboundStatistics(boxScore.GetTeamEntry(TeamId));
        }
    }

    /// <summary>
    /// A null entry is skipped, so a lookup that yields no entry records nothing.
    /// </summary>
    private void UpdateReboundStatistics(Entry entry)
    {
        if (entry == null)
        {
            return;
        }

        if (IsOffensive)
        {
            entry.OffensiveReboundsCount++;
        }
        else
        {
            entry.DefensiveReboundsCount++;
        }
    }
}
