/*
 * Holds a court location as a value object: a point plus an optional area and scoring points, and
 * all three are compared for equality. AreLocationsDifferent builds on that equality and adds
 * rules for null inputs.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// Represents a location on the court along with its court area and scoring points.
/// </summary>
internal sealed class CourtLocation : ValueObjectBase
{
    public CourtPoint Point { get; }
    public CourtAreaDto? Area { get; }
    public ScoringPointsDto? Points { get; }

    public CourtLocation(CourtPoint point, CourtAreaDto? area, ScoringPointsDto? points)
    {
        Guard.ArgumentNotNull(point, nameof(point));

        Point = point;
        Area = area;
        Points = points;
    }
    
    /// <summary>
    /// Leaves Point unassigned, for locations known only by their area and scoring points.
    /// </summary>
    public CourtLocation(CourtAreaDto? area, ScoringPointsDto? points)
    {
        Area = area;
        Points = points;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return Point;
        yield return Area!;
        yield return Points!;
    }

    public static bool AreLocationsDifferent(CourtLocation? a, CourtLocation? b)
    {
        // Two missing locations count as the same, while exactly one missing location counts as
        // different.
        if (a is null && b is null)
        {
            return false;
        }

        if (a is null || b is null)
        {
            return true;
        }
            
        return a.Equals(b) is false;
    }
}
