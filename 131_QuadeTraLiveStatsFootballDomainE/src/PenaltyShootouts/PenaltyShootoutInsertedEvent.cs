/*
 * Insertion event for a shootout attempt whose members and data member names match the shootout
 * edit event one for one.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutInsertedEvent : GameActionInsertedEvent
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// Nullable, so an attempt can be inserted without a player, unlike the shootout added event.
    /// </summary>
    [DataMember(Name = "playerId")]
    public int? PlayerId { get; set; }

    [DataMember(Name = "outcome")]
    public PenaltyOutcome? Outcome { get; set; }

    /// <summary>
    /// Uses the outcomeZone name, not the section name used by the outcome-location step event.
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
