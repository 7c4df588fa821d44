/*
 * Both teams' scores; the interface broadcaster fills a new one from each ScoreUpdated event
 * before pushing it to clients.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class ScoreModel
{
    [DataMember(Name = "team1Score")]
    public int Team1Score { get; set; }

    [DataMember(Name = "team2Score")]
    public int Team2Score { get; set; }
}
