/*
 * Holds four optional foul counts for a player, serialized under camelCase names, with value
 * equality, hashing and a one-line text form. Each count is stored independently; the record does
 * not require the total to match the other three. Equals compares the runtime type and then the
 * counts in declaration order, stopping at the first mismatch, and GetHashCode folds the same
 * values in the same order, keeping the hashes of equal instances equal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>Player Fouls Statistics.</summary>
[DataContract]
public sealed record PlayerFoulsStatisticsDto
{
    /// <summary>Fouls (Total).</summary>
    [DataMember(Name = "foulsTotal"), JsonPropertyName("foulsTotal")]
    public required int? FoulsTotal { get; init; }

    /// <summary>Fouls (Personal).</summary>
    [DataMember(Name = "foulsPersonal"), JsonPropertyName("foulsPersonal")]
    public required int? FoulsPersonal { get; init; }

    /// <summary>Fouls (Offensive).</summary>
    [DataMember(Name = "foulsOffensive"), JsonPropertyName("foulsOffensive")]
    public required int? FoulsOffensive { get; init; }

    /// <summary>Fouls On.</summary>
    [DataMember(Name = "foulsOn"), JsonPropertyName("foulsOn")]
    public required int? FoulsOn { get; init; }

    /// <inheritdoc />
    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("PlayerFoulsStatisticsDto");
        builder.Append(" { ");
        // Produces, for example, 'PlayerFoulsStatisticsDto { FoulsTotal = 4, FoulsPersonal = 3,
        // FoulsOffensive = 1, FoulsOn = 2 }'.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Private since the sealed record has no base record, so no base members or leading comma are
    /// written.
    /// </summary>
    private bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException if the stack is close to exhaustion, before
        // any text is appended.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("FoulsTotal = ");
        // Null counts append nothing, so an unknown total prints as 'FoulsTotal = ,'.
        builder.Append(FoulsTotal);
        builder.Append(", FoulsPersonal = ");
        builder.Append(FoulsPersonal);
        builder.Append(", FoulsOffensive = ");
        builder.Append(FoulsOffensive);
        builder.Append(", FoulsOn = ");
        // The last member is not followed by a comma; ToString supplies the closing space and
        // brace.
        builder.Append(FoulsOn);
        return true;
    }

    /// <inheritdoc />
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode", Justification = "Required for serialization")]
    public override int GetHashCode() => ((((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(FoulsTotal)) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(FoulsPersonal)) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(FoulsOffensive)) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(FoulsOn);

    /// <inheritdoc />
    public bool Equals(PlayerFoulsStatisticsDto? other) => ReferenceEquals(this, other)
                                                           || (other is not null
                                                               && (EqualityContract == other.EqualityContract)
                                                               && EqualityComparer<int?>.Default.Equals(FoulsTotal, other.FoulsTotal)
                                                               && EqualityComparer<int?>.Default.Equals(FoulsPersonal, other.FoulsPersonal)
                                                               && EqualityComparer<int?>.Default.Equals(FoulsOffensive, other.FoulsOffensive)
                                                               && EqualityComparer<int?>.Default.Equals(FoulsOn, other.FoulsOn));

    /// <summary>Copy constructor.</summary>
    [SetsRequiredMembers]
    private PlayerFoulsStatisticsDto(PlayerFoulsStatisticsDto original)
    {
        // Copies every count, giving with-expression clones the same values as the original before
        // their changes.
        FoulsTotal = original.FoulsTotal;
        FoulsPersonal = original.FoulsPersonal;
        FoulsOffensive = original.FoulsOffensive;
        FoulsOn = original.FoulsOn;
    }

    /// <summary>Default constructor.</summary>
    public PlayerFoulsStatisticsDto()
    {
    }
}
