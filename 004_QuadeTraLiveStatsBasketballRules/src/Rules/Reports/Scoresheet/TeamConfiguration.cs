using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;

/// <summary>
/// Represents the configuration for team row in a scoresheet report.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record TeamConfiguration
{
    /// <summary>
    /// The number of player rows the team section has been designed to car for. If the actual team list size is below of this number, empty rows should be inserted to reach the desired size.
    /// </summary>
    [DataMember]
    public required int MinimumPlayerRowsCount { get; init; }

    /// <summary>
    /// Gets a value indicating the number of last digits to display for licence numbers.
    /// </summary>
    [DataMember]
    public required int ShowLicenseLastDigitsCount { get; init; }

    /// <summary>
    /// Gets a value indicating whether leading zeroes should be added to licence number.
    /// </summary>
    [DataMember]
    public required bool InsertLicenseLeadingZeroes { get; init; }
}
