using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking.Changes
{
    /// <summary>
    /// One change of a team's line-up at a game action; GoalKeeperChange tells that the player
    /// going off was the goalkeeper.
    /// </summary>
    public class SubstitutionChange
    {
        public SubstitutionChange(int gameActionId, TeamId teamId, int? playerOff, int? playerIn, bool goalKeeperChange)
        {
            GameActionId = gameActionId;
            TeamId = teamId;
            PlayerOff = playerOff;
            PlayerIn = playerIn;
            GoalKeeperChange = goalKeeperChange;
        }

        public int GameActionId { get; }

        public TeamId TeamId { get; }

        public int? PlayerOff { get; }

        public int? PlayerIn { get; }

        public bool GoalKeeperChange { get; }
    }
}
