/*
 * Adds two optional break lengths to the common periods setup and serializes them under camelCase
 * names. ToString, equality and hashing each defer to the base record first and then add these two
 * values, so two setups are equal only when the base members and both lengths match. A missing
 * length is a legitimate value: null equals null and hashes as zero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>Periods Setup.</summary>
[DataContract]
public sealed record PeriodsSetupDto : Common.PeriodsSetupDto
{
    /// <summary>Break Period length.</summary>
    [DataMember(Name = "breakPeriodLength"), JsonPropertyName("breakPeriodLength")]
    public required TimeSpan? BreakPeriodLength { get; init; }

    /// <summary>Break Half Time length.</summary>
    [DataMember(Name = "breakHalfTimeLength"), JsonPropertyName("breakHalfTimeLength")]
    public required TimeSpan? BreakHalfTimeLength { get; init; }

    /// <inheritdoc />
    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("PeriodsSetupDto");
        builder.Append(" { ");
        // Always true here, so the output ends with a space before the closing brace.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <inheritdoc />
    protected override bool PrintMembers(StringBuilder builder)
    {
        // The base members come first and the comma separates them from the break lengths.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("BreakPeriodLength = ");
        // TimeSpan prints in its culture-invariant constant format, so a 15-minute break shows as
        // 00:15:00; a null length appends nothing.
        builder.Append(BreakPeriodLength);
        builder.Append(", BreakHalfTimeLength = ");
        builder.Append(BreakHalfTimeLength);
        return true;
    }

    /// <inheritdoc />
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode", Justification = "Required for serialization")]
    public override int GetHashCode() => ((base.GetHashCode() * -1521134295) + EqualityComparer<TimeSpan?>.Default.GetHashCode(BreakPeriodLength)) * -1521134295 + EqualityComparer<TimeSpan?>.Default.GetHashCode(BreakHalfTimeLength);

    /// <inheritdoc />
    public bool Equals(PeriodsSetupDto? other) => ReferenceEquals(this, other)
                                                  || (base.Equals(other)
                                                      && EqualityComparer<TimeSpan?>.Default.Equals(BreakPeriodLength, other.BreakPeriodLength)
                                                      && EqualityComparer<TimeSpan?>.Default.Equals(BreakHalfTimeLength, other.BreakHalfTimeLength));

    /// <summary>Copy constructor.</summary>
    [SetsRequiredMembers]
    private PeriodsSetupDto(PeriodsSetupDto original)
        : base(original)
    {
        // base(original) copies the common period fields before these two values; with-expressions
        // clone through this constructor.
        BreakPeriodLength = original.BreakPeriodLength;
        BreakHalfTimeLength = original.BreakHalfTimeLength;
    }

    /// <summary>Default constructor.</summary>
    public PeriodsSetupDto()
    {
    }
}
