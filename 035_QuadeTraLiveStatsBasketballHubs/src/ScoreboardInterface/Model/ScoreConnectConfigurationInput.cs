/*
 * Input contract for configuring a score-connect device: numeric ids, a cloud-mode flag and an
 * external address.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class ScoreConnectConfigurationInput
{
    [DataMember(Name = "deviceId")]
    public int DeviceId { get; set; }

    [DataMember(Name = "vendorSportId")]
    public int VendorSportId { get; set; }

    [DataMember(Name = "botNumber")]
    public int BotNumber { get; set; }

    [DataMember(Name = "isCloudMode")]
    public bool IsCloudMode { get; set; }

    [DataMember(Name = "vendorConfigurationId")]
    public int VendorConfigurationId { get; set; }

    [DataMember(Name = "externalIpAddress")]
    public string ExternalIpAddress { get; set; }

    /// <summary>
    /// Port is the only nullable number here, so an omitted port stays null rather than 0.
    /// </summary>
    [DataMember(Name = "port")]
    public int? Port { get; set; }
}
