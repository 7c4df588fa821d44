/*
 * Places one player, known by a nullable id, at a point in a formation with a playing position.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    using DomainModels = Domain.Events.Setup.Models;

    public class PlayerFormationLocation
    {
        public int? PlayerId { get; set; }

        public Location Location { get; set; }

        public DomainModels.PlayingPosition Position { get; set; }
    }
}
