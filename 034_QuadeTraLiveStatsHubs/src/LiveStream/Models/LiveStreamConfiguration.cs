using System.Runtime.Serialization;
namespace QuadeTra.LiveStats.Hubs.LiveStream.Models;

/// <summary>
/// Provides configuration for connection to the LiveStream server.
/// </summary>
[DataContract]
public sealed class LiveStreamConfiguration
{
    /// <summary>
    /// Gets or sets port.
    /// </summary>
    [DataMember(Name = "port", IsRequired = true)]
    public int Port { get; set; }

    /// <summary>
    /// Gets or sets time in milliseconds before connection to the LiveStream server should be established.
    /// </summary>
    [DataMember(Name = "timeBeforeConnectingToStatsEngineMilliseconds", IsRequired = true)]
    public int TimeBeforeConnectingToStatsEngineMilliseconds { get; set; }

    /// <summary>
    /// Gets or sets LiveStream server URL.
    /// </summary>
    [DataMember(Name = "url")]
    public string Url { get; set; }
}
