/*
 * Plain data holders that pair each player in a formation with an integer pitch position given as
 * X and Y.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Formations
{
    public sealed class Formation
    {
        public Formation()
        {
            // Starts as an empty array rather than null, so a new formation can be enumerated
            // without a null check.
            PlayerLocations = new PlayerWithLocation[] { };
        }

        public PlayerWithLocation[] PlayerLocations { get; set; }
    }

    public sealed class PitchLocation
    {
        public PitchLocation(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }
        public int Y { get; }
    }

    public sealed class PlayerWithLocation
    {
        public Player Player { get; set; }
        public PitchLocation Location { get; set; }
    }
}
