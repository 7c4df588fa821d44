using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots;

/// <summary>
/// Entity representing the ShotConfiguration from the rules.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record ShotConfiguration
{
    /// <summary>
    /// Constructor for the clone operation.
    /// </summary>
    [SetsRequiredMembers]
    private ShotConfiguration(ShotConfiguration original)
    {
        // The jagged arrays are copied by reference, so the clone and the original share the same
        // rows of shot subtypes.
        InsideThePaint = original.InsideThePaint;
        // The edit variant is copied separately from InsideThePaint and may hold different subtype
        // groupings.
        InsideThePaintForEdit = original.InsideThePaintForEdit;
        OutsideThePaint = original.OutsideThePaint;
        ThreePoints = original.ThreePoints;
        // QuickShot is a flat array, unlike the zone rules, which group subtypes into rows; new
        // zone properties must still be copied here to survive a "with" clone.
        QuickShot = original.QuickShot;
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public ShotConfiguration()
    {
    }

    /// <summary>
    /// The inside the paint shot types are available on the court configured for this.
    /// </summary>
    [DataMember]
    public required Rule<ShotSubtype[][]> InsideThePaint { get; init; }

    /// <summary>
    /// The inside the paint shot types are available on the court configured for this.
    /// This is meant to be used for edits with the entry UI
    /// </summary>
    [DataMember]
    public required Rule<ShotSubtype[][]> InsideThePaintForEdit { get; init; }

    /// <summary>
    /// The outside the paint shot types are available on the court configured for this.
    /// </summary>
    [DataMember]
    public required Rule<ShotSubtype[][]> OutsideThePaint { get; init; }

    /// <summary>
    /// The three points shot types are available on the court configured for this.
    /// </summary>
    [DataMember]
    public required Rule<ShotSubtype[][]> ThreePoints { get; init; }

    /// <summary>
    /// The shot types available for quick shots.
    /// </summary>
    [DataMember]
    public required Rule<ShotSubtype[]> QuickShot { get; init; }
}
