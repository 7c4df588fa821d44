/*
 * Result of a score hub discovery: whether one was found and, if so, its IP address.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class ScoreHubDiscoveryModel
{
    [DataMember(Name = "isFound")]
    public bool IsFound { get; set; }

    [DataMember(Name = "ipAddress")]
    public string IpAddress { get; set; }
}
