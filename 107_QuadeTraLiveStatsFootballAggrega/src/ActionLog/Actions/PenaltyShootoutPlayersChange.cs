// Read model of the action log, written from the callers of the aggregators (107) and of the
// services that read the log (023, 037, 148); only the members they use.
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions
{
    /// <summary>
    /// The kick takers and goalkeepers of both teams for the penalty shootout.
    /// </summary>
    public sealed class PenaltyShootoutPlayersChange : Action
    {
        public PenaltyShootoutPlayersChange(int id, TeamsValue<int[]> teamsTakers, TeamsValue<int> teamsGoalkeepers, Phase phase, TimeSpan time)
            : base(id, phase, time)
        {
            TeamsTakers = teamsTakers;
            TeamsGoalkeepers = teamsGoalkeepers;
        }

        public TeamsValue<int[]> TeamsTakers { get; set; }

        public TeamsValue<int> TeamsGoalkeepers { get; set; }
    }
}
