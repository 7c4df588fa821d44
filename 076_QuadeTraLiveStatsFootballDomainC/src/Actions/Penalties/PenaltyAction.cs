/*
 * Game action that records one penalty: kick time, pitch location, reason, the three players
 * involved, outcome, goal section and spot, retake count, save flag, free text, an embedded VAR
 * review and an optional causing action. Its values match those carried by the penalty commands
 * beside it. Members that are optional and nullable may stay unset while the penalty is still
 * being recorded; the required ones must always be present on input.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class PenaltyAction : GameAction
{
    [DataMember(IsRequired = true, Name = "takenGameTime")]
    public TimeSpan TakenGameTime { get; set; }

    [DataMember(Name = "pitchLocation", IsRequired = true)]
    public Location PitchLocation { get; set; }

    /// <summary>
    /// Nullable and optional, so input without reason yields null rather than a default enum value.
    /// </summary>
    [DataMember(IsRequired = false, Name = "reason")]
    public PenaltyReason? Reason { get; set; }

    /// <summary>
    /// The three player ids are each optional and nullable and are set independently, so any of
    /// them may be null.
    /// </summary>
    [DataMember(IsRequired = false, Name = "fouledPlayerId")]
    public int? FouledPlayerId { get; set; }

    [DataMember(IsRequired = false, Name = "foulAgainstPlayerId")]
    public int? FoulAgainstPlayerId { get; set; }

    [DataMember(IsRequired = false, Name = "takingPlayerId")]
    public int? TakingPlayerId { get; set; }

    /// <summary>
    /// Stays null when absent, whereas AssignPenaltyOutcomeCommand always supplies a value.
    /// </summary>
    [DataMember(IsRequired = false, Name = "outcome")]
    public PenaltyOutcome? Outcome { get; set; }

    [DataMember(Name = "section", IsRequired = false)]
    public ShotOutcomeZone? Section { get; set; }
    
    [DataMember(Name = "locationWithinSection")]
    public Location LocationWithinSection { get; set; }

    /// <summary>
    /// Required and non-nullable, so input must include it even when the count is 0.
    /// </summary>
    [DataMember(IsRequired = true, Name = "retakesCount")]
    public int RetakesCount { get; set; }

    /// <summary>
    /// Required and non-nullable here, unlike the nullable WasSaved on PenaltyShootoutKickAction.
    /// </summary>
    [DataMember(IsRequired = true, Name = "wasSaved")]
    public bool WasSaved { get; set; }

    [DataMember(IsRequired = false, Name = "description")]
    public string Description { get; set; }

    /// <summary>
    /// Holds the whole Var object, not just its id.
    /// </summary>
    [DataMember(Name = "var")]
    public Var Var { get; set; }
    
    /// <summary>
    /// Same optional, nullable link as AddPenaltyCommand.CausedByActionId.
    /// </summary>
    [DataMember(Name = "causedByActionId", IsRequired = false)]
    public int? CausedByActionId { get; set; }
}
