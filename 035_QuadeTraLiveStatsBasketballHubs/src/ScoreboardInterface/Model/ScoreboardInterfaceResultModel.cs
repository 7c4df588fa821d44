/*
 * Reports a scoreboard interface type with its connection status and a message; the interface
 * broadcaster fills only the type and status, leaving Message null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class ScoreboardInterfaceResultModel
{
    [DataMember(Name = "scoreboardInterfaceType")]
    public ScoreboardInterfaceType ScoreboardInterfaceType { get; set; }

    [DataMember(Name = "connectionStatus")]
    public ConnectionStatus ConnectionStatus { get; set; }

    [DataMember(Name = "message")]
    public string Message { get; set; }
}
