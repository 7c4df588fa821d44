using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

/// <summary>
/// Same as a plain penalty registration but tied to the action that caused it.
/// </summary>
[DataContract]
public class PenaltyAddedFromActionEvent : PenaltyAddedEvent
{
    /// <summary>
    ///  Action Id that caused Penalty to be added.
    /// </summary>
    [DataMember(Name = "causedByActionId")]
    public int CausedByActionId { get; set; }
}
