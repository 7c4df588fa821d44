/*
 * Edit event carrying every shootout attempt field, reusing PenaltyOutcome from Penalties and
 * ShotOutcomeZone and Location from Shots.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutEditedEvent : GameActionEditEvent
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// Nullable here, unlike the non-nullable player id on the shootout added and taker-assigned
    /// events.
    /// </summary>
    [DataMember(Name = "playerId")]
    public int? PlayerId { get; set; }

    [DataMember(Name = "outcome")]
    public PenaltyOutcome? Outcome { get; set; }

    /// <summary>
    /// Serialized as outcomeZone, whereas the shootout outcome-location event and the penalty
    /// events use section for this zone type.
    /// </summary>
    [DataMember(Name = "outcomeZone")]
    public ShotOutcomeZone? OutcomeZone { get; set; }

    [DataMember(Name = "locationWithinSection")]
    public Location LocationWithinSection { get; set; }

    [DataMember(Name = "wasSaved")]
    public bool WasSaved { get; set; }

    [DataMember(Name = "retakesCount")]
    public int RetakesCount { get; set; }

    [DataMember(Name = "description")]
    public string Description { get; set; }
}
