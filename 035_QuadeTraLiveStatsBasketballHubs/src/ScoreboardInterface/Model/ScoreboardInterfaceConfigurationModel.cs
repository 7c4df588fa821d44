/*
 * Three on/off switches for the scoreboard interface, the automatic clock and score hub discovery.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class ScoreboardInterfaceConfigurationModel
{
    /// <summary>
    /// The C# name drops the prefix, but the wire name stays scoreboardInterfaceEnabled.
    /// </summary>
    [DataMember(Name = "scoreboardInterfaceEnabled")] public bool InterfaceEnabled { get; set; }

    [DataMember(Name = "automaticClockEnabled")] public bool AutomaticClockEnabled { get; set; }

    [DataMember(Name = "scoreHubDiscoveryEnabled")] public bool ScoreHubDiscoveryEnabled { get; set; }
}
