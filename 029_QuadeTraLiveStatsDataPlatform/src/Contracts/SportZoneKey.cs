using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Contracts;

/// <summary>
/// Zone key that is used for messages of a specific source and sport
/// </summary>
public abstract record SportZoneKey : ZoneKey
{
    /// <summary>
    /// Gets the sport identifier.
    /// </summary>
    [DataMember(IsRequired = true, Name = "sportId")]
    [JsonPropertyName("sportId")] public required string SportId { get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SportZoneKey"/> record.
    /// </summary>
    protected SportZoneKey()
    {
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        // This override runs only for types that derive from SportZoneKey without their own
        // ToString, since the record itself is abstract.
        var builder = new StringBuilder();
        builder.Append("SportZoneKey");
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
        // ZoneKey.PrintMembers always returns true, so the comma is always written before SportId.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("SportId = ");
        builder.Append(SportId);
        return true;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // The sport is folded into the ZoneKey hash, so derived keys should chain from here rather
        // than from ZoneKey.
        return base.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SportId);
    }

    /// <inheritdoc />
    public virtual bool Equals(SportZoneKey? other)
    {
        // Equals is virtual so that derived records can add their own fields. The type check in
        // ZoneKey keeps a RawZoneKey from equalling a StandardizedZoneKey.
        return ReferenceEquals(this, other) || base.Equals(other) &&
            EqualityComparer<string>.Default.Equals(SportId, other.SportId);
    }
    
    /// <summary>
    /// The constructor is protected because only derived records clone through it, and it chains to
    /// the ZoneKey copy.
    /// </summary>
    [SetsRequiredMembers]
    protected SportZoneKey(SportZoneKey original) : base(original)
    {
        SportId = original.SportId;
    }
}
