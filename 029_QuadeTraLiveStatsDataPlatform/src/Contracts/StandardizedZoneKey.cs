using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Contracts;

/// <summary>
/// Zone key that is used for standardized messages of a specific source, sport and fixture
/// </summary>
[DataContract]
public sealed record StandardizedZoneKey : SportZoneKey
{
    /// <summary>
    /// Gets the fixture identifier.
    /// </summary>
    [DataMember(IsRequired = true, Name = "fixtureId")]
    [JsonPropertyName("fixtureId")] public required string FixtureId { get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="StandardizedZoneKey"/> record.
    /// </summary>
    public StandardizedZoneKey()
    {
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        // The output looks like "StandardizedZoneKey { SourceId = ..., SportId = ..., FixtureId =
        // ... }".
        var builder = new StringBuilder();
        builder.Append("StandardizedZoneKey");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc/>
    protected override bool PrintMembers(StringBuilder builder)
    {
        // The source and sport come first from the base chain, and that chain always returns true.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("FixtureId = ");
        builder.Append(FixtureId);
        return true;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // The fixture is added on top of the type, source and sport hash from SportZoneKey.
        return base.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FixtureId);
    }
    
    /// <inheritdoc />
    public bool Equals(StandardizedZoneKey? other)
    {
        // The runtime type must match, so a ConsumptionZoneKey with the same source and fixture is
        // never equal to this key.
        return ReferenceEquals(this, other) || base.Equals(other) && 
            EqualityComparer<string>.Default.Equals(FixtureId, other.FixtureId);
    }
    
    /// <summary>
    /// The base copy constructor sets SportId and SourceId, and this one adds FixtureId for
    /// with-expressions.
    /// </summary>
    [SetsRequiredMembers]
    private StandardizedZoneKey(StandardizedZoneKey original) : base(original)
    {
        FixtureId = original.FixtureId;
    }
}
