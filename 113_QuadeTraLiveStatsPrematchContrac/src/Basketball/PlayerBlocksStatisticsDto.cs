/*
 * Holds a player's two optional block counts under camelCase serialization names, with value
 * equality, hashing and a readable ToString. Equals first checks the runtime type through
 * EqualityContract and then each count in order, and GetHashCode folds the same type and counts
 * with a fixed multiplier, so equal instances hash alike. A null count differs from zero: null
 * equals only null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>Player Blocks Statistics.</summary>
[DataContract]
public sealed record PlayerBlocksStatisticsDto
{
    /// <summary>Blocks.</summary>
    [DataMember(Name = "blocks"), JsonPropertyName("blocks")]
    public required int? Blocks { get; init; }

    /// <summary>Blocks Received.</summary>
    [DataMember(Name = "blocksReceived"), JsonPropertyName("blocksReceived")]
    public required int? BlocksReceived { get; init; }

    /// <inheritdoc />
    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("PlayerBlocksStatisticsDto");
        builder.Append(" { ");
        // Gives, for example, 'PlayerBlocksStatisticsDto { Blocks = 3, BlocksReceived = 1 }'.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Private, as the sealed record has no base record to chain to, so the text starts directly
    /// with its first member.
    /// </summary>
    private bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException when the stack is nearly used up, so printing
        // deeply nested records fails with that exception rather than a stack overflow.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("Blocks = ");
        // A null count boxes to null and appends nothing, so a missing value prints as 'Blocks = ,
        // BlocksReceived = ...'.
        builder.Append(Blocks);
        builder.Append(", BlocksReceived = ");
        builder.Append(BlocksReceived);
        return true;
    }

    /// <inheritdoc />
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode", Justification = "Required for serialization")]
    public override int GetHashCode() => ((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(Blocks)) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(BlocksReceived);

    /// <inheritdoc />
    public bool Equals(PlayerBlocksStatisticsDto? other) => ReferenceEquals(this, other)
                                                            || (other is not null
                                                                && (EqualityContract == other.EqualityContract)
                                                                && EqualityComparer<int?>.Default.Equals(Blocks, other.Blocks)
                                                                && EqualityComparer<int?>.Default.Equals(BlocksReceived, other.BlocksReceived));

    /// <summary>Copy constructor.</summary>
    [SetsRequiredMembers]
    private PlayerBlocksStatisticsDto(PlayerBlocksStatisticsDto original)
    {
        // Copies both counts so a with-expression clone starts equal to the original before its
        // changes apply.
        Blocks = original.Blocks;
        BlocksReceived = original.BlocksReceived;
    }

    /// <summary>Default constructor.</summary>
    public PlayerBlocksStatisticsDto()
    {
    }
}
