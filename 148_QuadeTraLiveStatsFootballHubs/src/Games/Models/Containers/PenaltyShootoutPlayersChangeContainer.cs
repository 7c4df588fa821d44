/*
 * Wraps a change of the players taking part in a penalty shootout, under the required
 * "penaltyShootoutPlayersChange" member.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class PenaltyShootoutPlayersChangeContainer : ActionContainer
{
    [DataMember(Name = "penaltyShootoutPlayersChange", IsRequired = true)]
    public PenaltyShootoutPlayersChange PenaltyShootoutPlayersChange { get; set; }
}
