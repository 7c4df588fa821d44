/*
 * Optional details recorded when an action is taken: where the ball landed and the game time it
 * was taken. Either value may be absent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class TakenDetails
    {
        [DataMember(Name = "ballLandingLocation")]
        public Location? BallLandingLocation { get; set; }
    
        [DataMember(Name = "takenGameTime")]
        public GameTime? TakenGameTime { get; set; }
    }
}
