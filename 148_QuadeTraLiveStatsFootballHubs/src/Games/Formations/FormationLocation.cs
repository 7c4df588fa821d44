/*
 * Immutable pairing of a pitch location with the playing position assigned to it, as produced for
 * each player by FormationFactory.
 */
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Formations
{
    public class FormationLocation
    {
        public FormationLocation(Location location, PlayingPosition position)
        {
            Location = location;
            Position = position;
        }

        public Location Location { get; }
        public PlayingPosition Position { get; }
    }
}
