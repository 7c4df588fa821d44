/*
 * Describes where on the court a game action happened: optional X and Y coordinates, a court area
 * and a scoring points value. Which constructor is used decides whether coordinates are present.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events
{
    [DataContract]
    public sealed class CourtLocationInfoDto
    {
        [DataMember(Name = "x")]
        public float? X { get; set; }

        [DataMember(Name = "y")]
        public float? Y { get; set; }

        [DataMember(Name = "area")]
        public CourtAreaDto Area { get; set; }

        [DataMember(Name = "points")]
        public ScoringPointsDto Points { get; set; }

        public CourtLocationInfoDto()
        { }

        public CourtLocationInfoDto(float x, float y, CourtAreaDto area, ScoringPointsDto points)
        {
            X = x;
            Y = y;
            Area = area;
            Points = points;
        }

        /// <summary>
        /// Leaves X and Y null, for a location known only by its area and points.
        /// </summary>
        public CourtLocationInfoDto(CourtAreaDto area, ScoringPointsDto points)
        {
            Area = area;
            Points = points;
        }
    }
}
