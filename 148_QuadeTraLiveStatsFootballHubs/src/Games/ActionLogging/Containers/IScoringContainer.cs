using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    /// <summary>
    /// A container whose action can change the score; Score is the score after it.
    /// </summary>
    internal interface IScoringContainer
    {
        int Id { get; }
        GameTime GameTime { get; }
        Score Score { get; set; }
        int TeamOneScoreDelta { get; }
        int TeamTwoScoreDelta { get; }
        bool ShouldGoalBeAssignedToPlayer { get; }
        TeamId? ScorerTeamId { get; }
        int? ScorerPlayerId { get; }
    }
}
