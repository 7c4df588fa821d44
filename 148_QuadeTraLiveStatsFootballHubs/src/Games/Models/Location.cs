/*
 * An integer X/Y point, used by Game for the ball location. The parameterless constructor leaves
 * both coordinates at 0, the same as Location(0, 0).
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class Location
    {
        [DataMember(Name = "x", IsRequired = true)]
        public int X { get; set; }

        [DataMember(Name = "y", IsRequired = true)]
        public int Y { get; set; }

        public Location()
        {
        }

        public Location(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
