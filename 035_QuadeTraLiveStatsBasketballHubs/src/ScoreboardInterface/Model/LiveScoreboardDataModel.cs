/*
 * Live scoreboard connection data; clock type and bot number are nullable and stay null when a
 * payload omits them.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class LiveScoreboardDataModel
{
    [DataMember(Name = "clockType")] public ClockType? ClockType { get; set; }

    [DataMember(Name = "ipAddress")] public string IpAddress { get; set; }

    [DataMember(Name = "botNumber")] public int? BotNumber { get; set; }
}
