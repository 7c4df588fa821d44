/*
 * Abstract root of the zone-key records, holding the SourceId that every key carries. Derived keys
 * extend its PrintMembers, GetHashCode, Equals and copy constructor by calling the base version
 * first and then adding their own field.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.DataPlatform.Contracts;

/// <summary>
/// Zone key for messages
/// </summary>
public abstract record ZoneKey
{
    /// <summary>
    /// Gets the Source identifier.
    /// </summary>
    [DataMember(IsRequired = true, Name = "sourceId")]
    [JsonPropertyName("sourceId")] public required string SourceId { get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ZoneKey"/> record.
    /// </summary>
    protected ZoneKey()
    {
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append("ZoneKey");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc/>
    protected virtual bool PrintMembers(StringBuilder builder)
    {
        // Base members are written first, and returning true tells overrides to add ", " before
        // their own fields.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("SourceId = ");
        builder.Append(SourceId);
        return true;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // EqualityContract is the record's synthesized virtual property, which each derived record
        // overrides with its own type, so the hash differs by concrete key type.
        return EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SourceId);
    }
    
    /// <inheritdoc />
    public virtual bool Equals(ZoneKey? other)
    {
        // Keys of different concrete types are never equal, even with the same SourceId, because
        // their EqualityContract values differ.
        return ReferenceEquals(this, other) || other?.EqualityContract == EqualityContract && 
            EqualityComparer<string>.Default.Equals(SourceId, other.SourceId);
    }
    
    /// <summary>
    /// Called by derived copy constructors, so with-expressions carry SourceId over.
    /// </summary>
    [SetsRequiredMembers]
    protected ZoneKey(ZoneKey original)
    {
        SourceId = original.SourceId;
    }
}
