/*
 * Where on the court an action happened: integer X and Y, the court area and the scoring points
 * value, each under its lowercase key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    [DataContract]
    public class CourtLocationInfoDto
    {
        [DataMember(Name = "x")]
        public int X { get; set; }

        [DataMember(Name = "y")]
        public int Y { get; set; }

        [DataMember(Name = "area")]
        public CourtAreaDto Area { get; set; }

        [DataMember(Name = "points")]
        public ScoringPointsDto Points { get; set; }
    }
}
