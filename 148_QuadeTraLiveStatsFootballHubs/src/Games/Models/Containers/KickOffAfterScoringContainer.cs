/*
 * Wraps the kick-off after a goal, serialized under the required member name "kickOff".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

[DataContract]
public class KickOffAfterScoringContainer : ActionContainer
{
    [DataMember(IsRequired = true, Name = "kickOff")]
    public KickOffAfterScoring KickOff { get; set; }
}
