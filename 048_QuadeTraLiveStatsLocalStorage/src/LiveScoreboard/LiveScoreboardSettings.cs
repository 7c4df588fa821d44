/*
 * Serializable per-fixture live scoreboard connection settings: an IP address, an optional port,
 * type and bot number, and whether to reconnect when a game opens.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.LiveScoreboard;

[DataContract]
public sealed class LiveScoreboardSettings
{
    [DataMember]
    public string FixtureId { get; set; }

    /// <summary>
    /// Type, BotNumber and Port are nullable, so a stored record can leave them unset instead of
    /// holding 0.
    /// </summary>
    [DataMember]
    public int? Type { get; set; }

    [DataMember]
    public string IpAddress { get; set; }

    [DataMember]
    public int? BotNumber { get; set; }

    [DataMember]
    public bool ReconnectOnGameOpen { get; set; }

    [DataMember]
    public int? Port { get; set; }
}
