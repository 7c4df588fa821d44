/*
 * Settings for reading from a scoreboard interface: its type, an IP address and an optional bot
 * number that stays null when not supplied.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class ScoreboardInterfaceReaderSettings
{
    [DataMember(Name = "scoreboardInterfaceType")]
    public ScoreboardInterfaceType ScoreboardInterfaceType { get; set; }

    [DataMember(Name = "ipAddress")]
    public string IpAddress { get; set; }

    [DataMember(Name = "botNumber")]
    public int? BotNumber { get; set; }
}
