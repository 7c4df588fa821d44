using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions;

/// <summary>
/// Contains the fields used to determine what action configuration applies to a given court.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public record CourtRules
{
    /// <summary>
    /// Constructor for the clone operation.
    /// </summary>
    [SetsRequiredMembers]
    protected CourtRules(CourtRules original)
    {
        // Records synthesize a clone that calls this constructor, so "with" expressions copy every
        // property listed here; a property added later must also be copied here or clones will
        // lose its value.
        IsCourtLocationSupported = original.IsCourtLocationSupported;
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public CourtRules()
    {
    }

    /// <summary>
    /// Flag indicating if the court location is supported.
    /// </summary>
    [DataMember]
    public required bool IsCourtLocationSupported { get; init; }
}
