/*
 * Identifier, numeric message type and description for one status entry; ScoreConnectStatus uses
 * it for both its scoreboard-data and network parts.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class ScoreConnectData
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "messageType")]
    public int MessageType { get; set; }

    [DataMember(Name = "description")]
    public string Description { get; set; }
}
