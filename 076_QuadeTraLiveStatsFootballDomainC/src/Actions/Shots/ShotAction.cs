/*
 * Game action that records one shot: shooter, outcome, goal zone and spot, pitch location, save
 * flag and team-save flag. Its values match those carried by the shot update commands beside it.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

[DataContract]
public class ShotAction : GameAction
{
    [DataMember(IsRequired = true, Name = "playerId")]
    public int PlayerId { get; set; }

    [DataMember(IsRequired = true, Name = "outcome")]
    public ShotOutcome Outcome { get; set; }

    /// <summary>
    /// Marked required yet nullable, so the member must appear in input but may be null.
    /// </summary>
    [DataMember(Name = "shotOutcomeZone", IsRequired = true)]
    public ShotOutcomeZone? ShotOutcomeZone { get; set; }

    /// <summary>
    /// Optional; no other member depends on it.
    /// </summary>
    [DataMember(Name = "locationWithinSection")]
    public Location LocationWithinSection { get; set; }

    [DataMember(IsRequired = true, Name = "pitchLocation")]
    public Location PitchLocation { get; set; }

    /// <summary>
    /// Required yet nullable in the same way, so null is a valid value alongside true and false.
    /// </summary>
    [DataMember(IsRequired = true, Name = "wasSaved")]
    public bool? WasSaved { get; set; }
    
    /// <summary>
    /// Optional, so input without it yields false.
    /// </summary>
    [DataMember(IsRequired = false, Name = "isTeamSave")]
    public bool IsTeamSave { get; set; }
}
