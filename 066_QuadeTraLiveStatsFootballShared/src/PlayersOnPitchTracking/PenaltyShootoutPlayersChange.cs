using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking
{
    /// <summary>
    /// The players of both teams chosen for the penalty shootout: once confirmed, each team's
    /// takers and goalkeeper are the players on the pitch.
    /// </summary>
    internal class PenaltyShootoutPlayersChange : PlayerOnPitchChange
    {
        public PenaltyShootoutPlayersChange(int id, TeamId teamId, TeamsValue<int[]> teamsTakers, TeamsValue<int> teamsGoalkeepers, bool isConfirmed)
            : base(id, teamId, isConfirmed)
        {
            TeamsTakers = teamsTakers;
            TeamsGoalkeepers = teamsGoalkeepers;
        }

        public TeamsValue<int[]> TeamsTakers { get; set; }

        public TeamsValue<int> TeamsGoalkeepers { get; set; }

        public override PlayersOnPitch Change(PlayersOnPitch playersOnPitch)
        {
            if (!IsConfirmed)
                return playersOnPitch;

            return playersOnPitch.SetPlayersForPenaltyShootout(TeamsTakers, TeamsGoalkeepers);
        }
    }
}
