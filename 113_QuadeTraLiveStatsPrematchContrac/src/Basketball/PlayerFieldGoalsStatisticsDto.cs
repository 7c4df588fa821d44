/*
 * Holds a player's field-goal attempts, makes and success percentage, all optional and serialized
 * under camelCase names. The percentage is stored as received; nothing here derives it from the
 * two counts or checks it against them. Equality checks the runtime type and then each value in
 * declaration order, and hashing combines the same values in the same order, so equal instances
 * hash alike. Decimal equality ignores trailing zeros, so 0.5 and 0.50 compare and hash equal even
 * though they print differently.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>Player Field Goals Statistics</summary>
[DataContract]
public sealed record PlayerFieldGoalsStatisticsDto
{
    /// <summary>Field Goals Attempted.</summary>
    [DataMember(Name = "fieldGoalsAttempted"), JsonPropertyName("fieldGoalsAttempted")]
    public required int? FieldGoalsAttempted { get; init; }

    /// <summary>Field Goals Made.</summary>
    [DataMember(Name = "fieldGoalsMade"), JsonPropertyName("fieldGoalsMade")]
    public required int? FieldGoalsMade { get; init; }

    /// <summary>Field Goals Percentage. The percentage of successful field goals out of all attempts.</summary>
    [DataMember(Name = "fieldGoalsPercentage"), JsonPropertyName("fieldGoalsPercentage")]
    public required decimal? FieldGoalsPercentage { get; init; }

    /// <inheritdoc />
    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("PlayerFieldGoalsStatisticsDto");
        builder.Append(" { ");
        // PrintMembers always reports members written, which adds the space before the closing
        // brace.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    private bool PrintMembers(StringBuilder builder)
    {
        // Guards against stack overflow when nested records are printed recursively by throwing
        // InsufficientExecutionStackException first.
        RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("FieldGoalsAttempted = ");
        // A null count appends nothing, leaving 'FieldGoalsAttempted = ' with no value.
        builder.Append(FieldGoalsAttempted);
        builder.Append(", FieldGoalsMade = ");
        builder.Append(FieldGoalsMade);
        builder.Append(", FieldGoalsPercentage = ");
        // The decimal keeps its stored scale and uses the current culture's separator, so 0.50
        // prints as '0.50' or '0,50' depending on the thread culture.
        builder.Append(FieldGoalsPercentage);
        return true;
    }

    /// <inheritdoc />
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode", Justification = "Required for serialization")]
    public override int GetHashCode() => (((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(FieldGoalsAttempted)) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(FieldGoalsMade)) * -1521134295 + EqualityComparer<decimal?>.Default.GetHashCode(FieldGoalsPercentage);

    /// <inheritdoc />
    public bool Equals(PlayerFieldGoalsStatisticsDto? other) => ReferenceEquals(this, other)
                                                                || (other is not null
                                                                    && (EqualityContract == other.EqualityContract)
                                                                    && EqualityComparer<int?>.Default.Equals(FieldGoalsAttempted, other.FieldGoalsAttempted)
                                                                    && EqualityComparer<int?>.Default.Equals(FieldGoalsMade, other.FieldGoalsMade)
                                                                    && EqualityComparer<decimal?>.Default.Equals(FieldGoalsPercentage, other.FieldGoalsPercentage));

    /// <summary>Copy constructor.</summary>
    [SetsRequiredMembers]
    private PlayerFieldGoalsStatisticsDto(PlayerFieldGoalsStatisticsDto original)
    {
        // All three values are copied so a with-expression clone starts equal to the original
        // before its changes apply.
        FieldGoalsAttempted = original.FieldGoalsAttempted;
        FieldGoalsMade = original.FieldGoalsMade;
        FieldGoalsPercentage = original.FieldGoalsPercentage;
    }

    /// <summary>Default constructor.</summary>
    public PlayerFieldGoalsStatisticsDto()
    {
    }
}
