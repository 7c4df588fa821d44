/*
 * Wraps a penalty action together with an optional score. The penalty member is required and the
 * score may be absent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class PenaltyContainer : ActionContainer
{
    [DataMember(IsRequired = true, Name = "penalty")]
    public Penalty Penalty { get; set; }
    
    [DataMember(IsRequired = false, Name = "score")]
    public Score Score { get; set; }
}
