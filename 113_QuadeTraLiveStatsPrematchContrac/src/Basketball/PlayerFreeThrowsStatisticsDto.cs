/*
 * Holds a player's free-throw attempts, makes and success percentage, each optional and serialized
 * under camelCase names. The record keeps the percentage as given and does not compute it from the
 * counts. Equals requires the same runtime type, then compares attempts, makes and percentage in
 * that order; GetHashCode multiplies the running hash by a fixed constant and adds each value's
 * hash in the same order, so reordering members changes the hashes. A null value hashes as zero
 * and equals only another null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>Player Free Throws Statistics.</summary>
[DataContract]
public sealed record PlayerFreeThrowsStatisticsDto
{
    /// <summary>Free Throws Attempted.</summary>
    [DataMember(Name = "freeThrowsAttempted"), JsonPropertyName("freeThrowsAttempted")]
    public required int? FreeThrowsAttempted { get; init; }

    /// <summary>Free Throws Made.</summary>
    [DataMember(Name = "freeThrowsMade"), JsonPropertyName("freeThrowsMade")]
    public required int? FreeThrowsMade { get; init; }

    /// <summary>Free Throws Percentage. The percentage of successful free throws out of all attempts.</summary>
    [DataMember(Name = "freeThrowsPercentage"), JsonPropertyName("freeThrowsPercentage")]
    public required decimal? FreeThrowsPercentage { get; init; }

    /// <inheritdoc />
    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("PlayerFreeThrowsStatisticsDto");
        builder.Append(" { ");
        // Because PrintMembers returns true, a space is placed before the closing brace.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Writes only this record's three members, as there is no base record to chain to.
    /// </summary>
    private bool PrintMembers(StringBuilder builder)
    {
        // Checked before appending so deep recursion through nested ToString calls throws
        // InsufficientExecutionStackException instead of overflowing the stack.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("FreeThrowsAttempted = ");
        builder.Append(FreeThrowsAttempted);
        builder.Append(", FreeThrowsMade = ");
        builder.Append(FreeThrowsMade);
        builder.Append(", FreeThrowsPercentage = ");
        // The percentage prints with its stored scale and the current culture's separator; a null
        // appends nothing, ending the text with 'FreeThrowsPercentage = '.
        builder.Append(FreeThrowsPercentage);
        return true;
    }

    /// <inheritdoc />
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode", Justification = "Required for serialization")]
    public override int GetHashCode() => (((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(FreeThrowsAttempted)) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(FreeThrowsMade)) * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(FreeThrowsPercentage);

    /// <inheritdoc />
    public bool Equals(PlayerFreeThrowsStatisticsDto? other) => ReferenceEquals(this, other)
                                                                || (other is not null
                                                                    && (EqualityContract == other.EqualityContract)
                                                                    && EqualityComparer<int?>.Default.Equals(FreeThrowsAttempted, other.FreeThrowsAttempted)
                                                                    && EqualityComparer<int?>.Default.Equals(FreeThrowsMade, other.FreeThrowsMade)
                                                                    && EqualityComparer<decimal?>.Default.Equals(FreeThrowsPercentage, other.FreeThrowsPercentage));

    /// <summary>Copy constructor.</summary>
    [SetsRequiredMembers]
    private PlayerFreeThrowsStatisticsDto(PlayerFreeThrowsStatisticsDto original)
    {
        // Used by with-expressions; each nullable value is copied as is, so nulls stay null in the
        // clone.
        FreeThrowsAttempted = original.FreeThrowsAttempted;
        FreeThrowsMade = original.FreeThrowsMade;
        FreeThrowsPercentage = original.FreeThrowsPercentage;
    }

    /// <summary>Default constructor.</summary>
    public PlayerFreeThrowsStatisticsDto()
    {
    }
}
