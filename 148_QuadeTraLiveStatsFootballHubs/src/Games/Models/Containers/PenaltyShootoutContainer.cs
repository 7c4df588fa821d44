/*
 * Wraps one penalty shootout kick with an optional score. The class is sealed.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public sealed class PenaltyShootoutContainer : ActionContainer
{
    /// <summary>
    /// No IsRequired is set here, so it takes the DataMember default of optional.
    /// </summary>
    [DataMember(Name = "penaltyShootoutKick")]
    public PenaltyShootoutKick PenaltyShootoutKick { get; set; }

    [DataMember(IsRequired = false, Name = "score")]
    public Score Score { get; set; }
}
