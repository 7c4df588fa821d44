/*
 * A named formation with per-player slots; the PlayerLocations property goes on the wire as
 * "playerPositions", not under its own name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations
{
    [DataContract]
    public class TeamFormation
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "playerPositions")]
        public PlayerFormationLocation[] PlayerLocations { get; set; }
    }
}
