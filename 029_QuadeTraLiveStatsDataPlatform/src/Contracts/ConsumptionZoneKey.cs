using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Contracts;

/// <summary>
/// Zone key that is used for messages that are meant to be consumed by the subscriber
/// </summary>
[DataContract]
public sealed record ConsumptionZoneKey : ZoneKey
{
    /// <summary>
    /// Gets the fixture identifier.
    /// </summary>
    [DataMember(IsRequired = true, Name = "fixtureId")]
    [JsonPropertyName("fixtureId")] public required string FixtureId { get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConsumptionZoneKey"/> record.
    /// </summary>
    public ConsumptionZoneKey()
    {
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        // The output looks like "ConsumptionZoneKey { SourceId = x, FixtureId = y }". PrintMembers
        // always returns true, so the space before the closing brace is always added.
        var builder = new StringBuilder();
        builder.Append("ConsumptionZoneKey");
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
        // The base members are printed first, so fields appear from the root record down to this
        // one, each pair separated by a comma.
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
        // This folds the fixture into the base hash, which already covers the runtime type and
        // source, so keys that differ only in fixture usually hash apart.
        return base.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FixtureId);
    }
    
    /// <inheritdoc />
    public bool Equals(ConsumptionZoneKey? other)
    {
        // base.Equals checks the runtime type and source, and returns false on null, so other is
        // non-null by the time FixtureId is compared.
        return ReferenceEquals(this, other) || base.Equals(other) && 
            EqualityComparer<string>.Default.Equals(FixtureId, other.FixtureId);
    }
    
    /// <summary>
    /// The copy constructor sets every required member, which lets the with-expression clone skip
    /// required-member initialisation.
    /// </summary>
    [SetsRequiredMembers]
    private ConsumptionZoneKey(ConsumptionZoneKey original) : base(original)
    {
        FixtureId = original.FixtureId;
    }
}
