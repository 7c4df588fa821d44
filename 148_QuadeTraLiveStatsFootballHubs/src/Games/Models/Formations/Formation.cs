/*
 * A data-contract model for a named formation, serialized with "name" and "locations" fields
 * holding an array of Location.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations
{
    [DataContract]
    public class Formation
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "locations")]
        public Location[] Locations { get; set; }
    }
}
