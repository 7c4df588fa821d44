using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Contracts;

/// <summary>
/// Zone key that is used for messages based on the raw data from a specific source and sport
/// </summary>
[DataContract]
public sealed record RawZoneKey :SportZoneKey
{
    /// <summary>
    /// Gets the source entity identifier.
    /// </summary>
    [DataMember(IsRequired = true, Name = "sourceEntityId")]
    [JsonPropertyName("sourceEntityId")] public required string SourceEntityId{ get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="RawZoneKey"/> record.
    /// </summary>
    public RawZoneKey()
    {
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        // The output looks like "RawZoneKey { SourceId = ..., SportId = ..., SourceEntityId = ...
        // }", with the fields printed from the root record down.
        var builder = new StringBuilder();
        builder.Append("RawZoneKey");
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
        // The base chain always returns true, so a separator always comes before this record's
        // field.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("SourceEntityId = ");
        builder.Append(SourceEntityId);
        return true;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // This extends the SportZoneKey hash, which already covers type, source and sport, with
        // the source entity.
        return base.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SourceEntityId);
    }

    /// <inheritdoc />
    public bool Equals(RawZoneKey? other)
    {
        // base.Equals rejects null and a different runtime type before SourceEntityId is read.
        return ReferenceEquals(this, other) || base.Equals(other) &&
            EqualityComparer<string>.Default.Equals(SourceEntityId, other.SourceEntityId);
    }
    
    /// <summary>
    /// Copying only this record's field is enough, because the base copy constructors set SportId
    /// and SourceId.
    /// </summary>
    [SetsRequiredMembers]
    private RawZoneKey(RawZoneKey original) : base(original)
    {
        SourceEntityId = original.SourceEntityId;
    }
}
