using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// Represents a point on a scorebug court or raw or normalized coordinates.
/// </summary>
internal class CourtPoint(float x, float y) : ValueObjectBase
{
    /// <summary>
    /// Coordinates are kept on a 0 to 100 scale, with both ends allowed. A value outside that range
    /// is rejected when the point is built.
    /// </summary>
    public float X { get; } = WithinRange(x, nameof(x));
    public float Y { get; } = WithinRange(y, nameof(y));

    private static float WithinRange(float value, string argumentName)
    {
        Guard.ArgumentWithinRange(value, 0F, 100F, argumentName);
        return value;
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return X;
        yield return Y;
    }
}
