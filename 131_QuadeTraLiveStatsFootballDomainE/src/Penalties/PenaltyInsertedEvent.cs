/*
 * Insertion event holding every penalty field at once; apart from its base type, it is identical
 * in members and names to the penalty edit event.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyInsertedEvent : GameActionInsertedEvent
{
    /// <summary>
    /// Phase-relative TimeSpan, unlike the GameTime plus UTC pair that the outcome-assigned event
    /// carries.
    /// </summary>
    [DataMember(Name = "takenPhaseTime")]
    public TimeSpan TakenPhaseTime { get; set; }

    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "pitchLocation")]
    public Location PitchLocation { get; set; }

    /// <summary>
    /// Nullable, so an inserted penalty may have no reason yet, while the reason-assigned step
    /// event also accepts null.
    /// </summary>
    [DataMember(Name = "reason")]
    public PenaltyReason? Reason { get; set; }

    [DataMember(Name = "fouledPlayerId")]
    public int? FouledPlayerId { get; set; }

    [DataMember(Name = "foulAgainstPlayerId")]
    public int? FoulAgainstPlayerId { get; set; }

    [DataMember(Name = "takingPlayerId")]
    public int? TakingPlayerId { get; set; }

    [DataMember(Name = "outcome")]
    public PenaltyOutcome? Outcome { get; set; }

    [DataMember(Name = "section")]
    public ShotOutcomeZone? Section { get; set; }

    [DataMember(Name = "locationWithinSection")]
    public Location LocationWithinSection { get; set; }

    /// <summary>
    /// A plain int, so it reads zero when not supplied.
    /// </summary>
    [DataMember(Name = "retakesCount")]
    public int RetakesCount { get; set; }

    [DataMember(Name = "wasSaved")]
    public bool WasSaved { get; set; }

    [DataMember(Name = "description")]
    public string Description { get; set; }

    /// <summary>
    /// Nullable link to a causing action, with the same data member name as on the from-action add
    /// event.
    /// </summary>
    [DataMember(Name = "causedByActionId")]
    public int? CausedByActionId { get; set; }
}
