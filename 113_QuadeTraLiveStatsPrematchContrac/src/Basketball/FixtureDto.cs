/*
 * Extends the common fixture payload with basketball statistics arrays and setup, periods and
 * timeouts objects, each mapped to a camelCase name for both DataContract and System.Text.Json
 * serialization. ToString and PrintMembers build one line of text by letting the base record write
 * its members first and then appending these six. Equality and hashing likewise start from the
 * base and then fold in each member in declaration order, so base fields count in both. The three
 * arrays go through the default comparer, which compares arrays by reference, so fixtures built
 * with separate arrays of identical contents are not equal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>The payload of Basketball Fixture messages.</summary>
[DataContract]
public sealed record FixtureDto : Common.FixtureDto
{
    /// <summary>Statistics of all Players at the Competition.</summary>
    [DataMember(Name = "playersCompetitionStatistics"), JsonPropertyName("playersCompetitionStatistics")]
    public required PlayerStatisticsDto[] PlayersCompetitionStatistics { get; init; } = [];

    /// <summary>Statistics of all Teams at the Competition.</summary>
    [DataMember(Name = "teamsCompetitionStatistics"), JsonPropertyName("teamsCompetitionStatistics")]
    public required Common.TeamStatisticsDto[] TeamsCompetitionStatistics { get; init; } = [];

    /// <summary>Statistics of all Teams at the Conference.</summary>
    [DataMember(Name = "teamsConferenceStatistics"), JsonPropertyName("teamsConferenceStatistics")]
    public required Common.TeamStatisticsDto[] TeamsConferenceStatistics { get; init; } = [];

    /// <summary>Setup.</summary>
    [DataMember(Name = "setup"), JsonPropertyName("setup")]
    public required SetupDto Setup { get; init; }

    /// <summary>Periods Setup.</summary>
    [DataMember(Name = "periodsSetup"), JsonPropertyName("periodsSetup")]
    public required PeriodsSetupDto PeriodsSetup { get; init; }

    /// <summary>Timeouts Setup.</summary>
    [DataMember(Name = "timeoutsSetup"), JsonPropertyName("timeoutsSetup")]
    public required TimeoutsSetupDto TimeoutsSetup { get; init; }

    /// <inheritdoc />
    public override string ToString()
    {
        // Text is built as type name, opening brace, members and closing brace, with PrintMembers
        // writing into this same builder.
        StringBuilder builder = new();
        builder.Append("FixtureDto");
        builder.Append(" { ");
        // This override of PrintMembers always returns true, so a space always precedes the
        // closing brace, as in 'FixtureDto { ... TimeoutsSetup = ... }'.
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
        // The base writes its members first; the comma is added only when it reports having
        // written something, so no separator leads the output otherwise.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("PlayersCompetitionStatistics = ");
        // Appending an array uses its ToString, which yields the array's type name rather than its
        // elements, so no statistics values appear in the text.
        builder.Append(PlayersCompetitionStatistics);
        builder.Append(", TeamsCompetitionStatistics = ");
        builder.Append(TeamsCompetitionStatistics);
        builder.Append(", TeamsConferenceStatistics = ");
        builder.Append(TeamsConferenceStatistics);
        builder.Append(", Setup = ");
        // Nested records print through their own ToString; a null reference appends nothing,
        // leaving just 'Setup = '.
        builder.Append(Setup);
        builder.Append(", PeriodsSetup = ");
        builder.Append(PeriodsSetup);
        builder.Append(", TimeoutsSetup = ");
        builder.Append(TimeoutsSetup);
        return true;
    }

    /// <inheritdoc />
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode", Justification = "Required for serialization")]
    public override int GetHashCode() => (((((base.GetHashCode() * -1521134295 + EqualityComparer<PlayerStatisticsDto[]>.Default.GetHashCode(PlayersCompetitionStatistics)) * -1521134295 + EqualityComparer<Common.TeamStatisticsDto[]>.Default.GetHashCode(TeamsCompetitionStatistics)) * -1521134295 + EqualityComparer<Common.TeamStatisticsDto[]>.Default.GetHashCode(TeamsConferenceStatistics)) * -1521134295 + EqualityComparer<SetupDto>.Default.GetHashCode(Setup)) * -1521134295 + EqualityComparer<PeriodsSetupDto>.Default.GetHashCode(PeriodsSetup)) * -1521134295 + EqualityComparer<TimeoutsSetupDto>.Default.GetHashCode(TimeoutsSetup);

    /// <inheritdoc />
    public bool Equals(FixtureDto? other) => ReferenceEquals(this, other)
                                             || (base.Equals(other)
                                                 && EqualityComparer<PlayerStatisticsDto[]>.Default.Equals(PlayersCompetitionStatistics, other.PlayersCompetitionStatistics)
                                                 && EqualityComparer<Common.TeamStatisticsDto[]>.Default.Equals(TeamsCompetitionStatistics, other.TeamsCompetitionStatistics)
                                                 && EqualityComparer<Common.TeamStatisticsDto[]>.Default.Equals(TeamsConferenceStatistics, other.TeamsConferenceStatistics)
                                                 && EqualityComparer<SetupDto>.Default.Equals(Setup, other.Setup)
                                                 && EqualityComparer<PeriodsSetupDto>.Default.Equals(PeriodsSetup, other.PeriodsSetup)
                                                 && EqualityComparer<TimeoutsSetupDto>.Default.Equals(TimeoutsSetup, other.TimeoutsSetup));

    /// <summary>Copy constructor.</summary>
    [SetsRequiredMembers]
    private FixtureDto(FixtureDto original)
        : base(original)
    {
        // References are copied, not contents: a clone made by a with-expression shares these
        // arrays with the original, so changing an element through one is visible through the
        // other, while base(original) has already copied the common fields.
        PlayersCompetitionStatistics = original.PlayersCompetitionStatistics;
        TeamsCompetitionStatistics = original.TeamsCompetitionStatistics;
        TeamsConferenceStatistics = original.TeamsConferenceStatistics;
        Setup = original.Setup;
        PeriodsSetup = original.PeriodsSetup;
        TimeoutsSetup = original.TimeoutsSetup;
    }

    /// <summary>Default constructor.</summary>
    public FixtureDto()
    {
    }
}
