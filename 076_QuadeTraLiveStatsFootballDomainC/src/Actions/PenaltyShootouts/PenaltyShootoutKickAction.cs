/*
 * Game action that records one shootout kick: taker, outcome, goal section and spot, save flag,
 * retake count, free text and an embedded VAR review. It has no kick time, pitch location or
 * causing action, which PenaltyAction does have.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

[DataContract]
public class PenaltyShootoutKickAction : GameAction
{
    /// <summary>
    /// Nullable and optional, so a kick can exist before its taker is known.
    /// </summary>
    [DataMember(Name = "playerId", IsRequired = false)]
    public int? PlayerId { get; set; }

    [DataMember(Name = "outcome", IsRequired = false)]
    public PenaltyOutcome? Outcome { get; set; }

    [DataMember(Name = "section", IsRequired = false)]
    public ShotOutcomeZone? Section { get; set; }
    
    [DataMember(Name = "locationWithinSection")]
    public Location LocationWithinSection { get; set; }

    /// <summary>
    /// Nullable and optional, so input without it yields null, not false, unlike
    /// PenaltyAction.WasSaved.
    /// </summary>
    [DataMember(Name = "wasSaved")]
    public bool? WasSaved { get; set; }

    /// <summary>
    /// Required and non-nullable, so input must include it even when the count is 0.
    /// </summary>
    [DataMember(IsRequired = true, Name = "retakesCount")]
    public int RetakesCount { get; set; }
    
    [DataMember(IsRequired = false, Name = "description")]
    public string Description { get; set; }
    
    /// <summary>
    /// Holds the whole Var object, not just its id.
    /// </summary>
    [DataMember(Name = "var")]
    public Var Var { get; set; }
}
