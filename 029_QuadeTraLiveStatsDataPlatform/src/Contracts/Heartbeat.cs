/*
 * Immutable heartbeat for a fixture, holding a timestamp and an expiry time. The record's
 * ToString, PrintMembers, GetHashCode, Equals and copy constructor are written out by hand.
 * Equality requires the same EqualityContract and equal values in all three fields.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Contracts;

/// <summary>
/// Represents a heartbeat object
/// </summary>
[DataContract]
public sealed record Heartbeat
{
    /// <summary>
    /// Gets the Fixture ID
    /// </summary>
    [DataMember(IsRequired = true, Name = "fixtureId")]
    [JsonPropertyName("fixtureId")] public required string FixtureId { get; init; }

    /// <summary>
    /// Gets the Timestamp
    /// </summary>
    [DataMember(IsRequired = true, Name = "timestamp")]
    [JsonPropertyName("timestamp")] public required DateTime Timestamp { get; init; }

    /// <summary>
    /// Gets the expire at
    /// </summary>
    [DataMember(IsRequired = true, Name = "expiresAt")]
    [JsonPropertyName("expiresAt")] public required DateTime ExpiresAt { get; init; }

    /// <summary>
    /// Initializes a new instance of the <see cref="Heartbeat"/> record.
    /// </summary>
    public Heartbeat()
    {
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append("Heartbeat");
        builder.Append(" { ");
        // PrintMembers always returns true, so the space before the closing brace is always
        // written, giving "Heartbeat { FixtureId = ..., Timestamp = ..., ExpiresAt = ... }".
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc/>
    private bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException when the stack is nearly exhausted, instead
        // of letting the process crash.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("FixtureId = ");
        builder.Append(FixtureId);
        builder.Append(", Timestamp = ");
        // DateTime.ToString() without arguments uses the current culture, so this text differs
        // between machines.
        builder.Append(Timestamp.ToString());
        builder.Append(", ExpiresAt = ");
        builder.Append(ExpiresAt.ToString());
        return true;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // Each step multiplies the running hash by -1521134295 and adds the next field's hash;
        // overflow wraps unless checked arithmetic is turned on.
        return ((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 +
                 EqualityComparer<string>.Default.GetHashCode(FixtureId)) * -1521134295 +
                EqualityComparer<DateTime>.Default.GetHashCode(Timestamp)) * -1521134295 +
               EqualityComparer<DateTime>.Default.GetHashCode(ExpiresAt);
    }

    private Type EqualityContract => typeof(Heartbeat);
    
    /// <inheritdoc />
    public bool Equals(Heartbeat? other)
    {
        // A null other gives a null EqualityContract, which never matches, so the result is false;
        // DateTime equality compares ticks only and ignores Kind.
        return ReferenceEquals(this, other) || other?.EqualityContract == EqualityContract &&
            EqualityComparer<string>.Default.Equals(FixtureId, other.FixtureId) &&
            EqualityComparer<DateTime>.Default.Equals(Timestamp, other.Timestamp) &&
            EqualityComparer<DateTime>.Default.Equals(ExpiresAt, other.ExpiresAt);
    }
    
    /// <summary>
    /// Copy constructor used by with-expressions; SetsRequiredMembers lets it satisfy the required
    /// properties without an initializer.
    /// </summary>
    [SetsRequiredMembers]
    private Heartbeat(Heartbeat original)
    {
        FixtureId = original.FixtureId;
        Timestamp = original.Timestamp;
        ExpiresAt = original.ExpiresAt;
    }
}
