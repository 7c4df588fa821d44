/*
 * Converts a tracked players-on-pitch snapshot into the model type, copying each team's player
 * sequence into a new array and passing both goalkeepers through unchanged.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator
{
    public static class Extensions
    {
        public static Model.PlayersOnPitch ToModel(this PlayersOnPitch playersOnPitch)
        {
            return new Model.PlayersOnPitch(
                playersOnPitch.TeamOnePlayers.ToArray(),
                playersOnPitch.TeamOneGoalKeeper,
                playersOnPitch.TeamTwoPlayers.ToArray(),
                playersOnPitch.TeamTwoGoalKeeper);
        }
    }
}
