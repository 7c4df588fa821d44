/*
 * In-game event holding a penalty goal's scoring action id; because the Obsolete attribute has no
 * error flag, each use produces a compiler warning.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

/// <summary>
/// Deprecated, use new KickedOffAfterScoring event instead.
/// </summary>
[DataContract]
[Obsolete("Deprecated, use new KickedOffAfterScoring event instead.")]
public class GameKickedOffAfterPenaltyGoalEvent : InGameEvent
{
    [DataMember(Name = "scoringActionId")]
    public int ScoringActionId { get; set; }
}
