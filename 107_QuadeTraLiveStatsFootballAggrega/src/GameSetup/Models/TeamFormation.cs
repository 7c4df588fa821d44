/*
 * A named formation and the player placements in it.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    public class TeamFormation
    {
        public string Name { get; set; }

        public PlayerFormationLocation[] PlayerLocations { get; set; }
    }
}
