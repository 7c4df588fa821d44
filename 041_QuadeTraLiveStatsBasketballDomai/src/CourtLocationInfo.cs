/*
 * Describes where on court an action happened. Area and points are always set; X and Y stay null
 * unless the four-argument constructor supplies them.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class CourtLocationInfo
{
    [DataMember]
    public float? X { get; set; }

    [DataMember]
    public float? Y { get; set; }

    [DataMember]
    public CourtArea Area { get; set; }

    [DataMember]
    public ScoringPoints Points { get; set; }

    public CourtLocationInfo()
    {
    }

    public CourtLocationInfo(CourtArea area, ScoringPoints points)
    {
        Area = area;
        Points = points;
    }

    public CourtLocationInfo(float x, float y, CourtArea area, ScoringPoints points)
    {
        // Both coordinates pass Guard's 0 to 100 bounds before anything is assigned. The setters
        // themselves accept any value, including one outside that range.
        Guard.ArgumentWithinRange(x, 0f, 100f, nameof(x));
        Guard.ArgumentWithinRange(y, 0f, 100f, nameof(y));

        X = x;
        Y = y;
        Area = area;
        Points = points;
    }
}
