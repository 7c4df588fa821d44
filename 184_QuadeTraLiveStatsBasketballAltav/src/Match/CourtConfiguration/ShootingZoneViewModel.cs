/*
 * Pairs a court area with its colours for serialization, exposing the area's enum member name as a
 * read-only Name.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.CourtConfiguration
{
    [DataContract]
    public class ShootingZoneViewModel
    {
        [DataMember(Name = "area", IsRequired = true)]
        public CourtAreaDto Area { get; set; }

        [DataMember(Name = "name", IsRequired = true)]
        public string Name
        {
            // Name is computed each time from Area, so Area = CourtAreaDto.InThePaint yields
            // "InThePaint".
            get { return Area.ToString(); }
        }

        [DataMember(Name = "colors", IsRequired = true)]
        public string[] Colors { get; set; }
    }
}
