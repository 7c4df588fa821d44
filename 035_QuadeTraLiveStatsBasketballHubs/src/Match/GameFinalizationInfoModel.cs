/*
 * Three independent flags for whether the game is finalized locally, in the stats engine and in
 * the remote store; each defaults to false.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

using System.Runtime.Serialization;

[DataContract]
public class GameFinalizationInfoModel
{
    [DataMember(Name = "isGameFinalizedLocally")]
    public bool IsGameFinalizedLocally { get; set; }

    [DataMember(Name = "isGameFinalizedInStatsEngine")]
    public bool IsGameFinalizedInStatsEngine { get; set; }

    [DataMember(Name = "isGameFinalizedInRemoteStore")]
    public bool IsGameFinalizedInRemoteStore { get; set; }
}
