/*
 * Immutable record of one lineup change: the game action that caused it, the team, who left, who
 * entered, and whether the goalkeeper changed.
 */
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model
{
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
        /// <summary>
        /// Both player ids are nullable, so a change can carry only one side.
        /// </summary>
        public int? PlayerIn { get; }
        public int? PlayerOff { get; }
        public bool GoalKeeperChange { get; }
    }
}
