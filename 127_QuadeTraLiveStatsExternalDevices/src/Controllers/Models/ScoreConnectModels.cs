/*
 * Data shapes for the ScoreConnect HTTP API, deserialized from JSON with Newtonsoft by the
 * installation controller: ScoreConnectStatus answers the get-status call and
 * SelectedScoreConnectConfigurations answers the get-current-configuration-extended call.
 * DataMember names set the JSON property names. A property absent from the JSON keeps its default,
 * so non-nullable ints read as 0 and bools as false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

#region "ScoreConnect APIs"

[DataContract]
public class ScoreConnectConfigurationItem
{
    /// <summary>
    /// Nullable, so a missing or null id stays null instead of becoming 0.
    /// </summary>
    [DataMember(Name = "id")]
    public int? Id { get; set; }

    [DataMember(Name = "description")]
    public string? Description { get; set; }
}

[DataContract]
public class ScoreConnectConfigurationInput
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
}

/// <summary>
/// Reply of the get-status endpoint; ScoreBoardData and Network nest ScoreConnectData objects and
/// stay null when the JSON omits them.
/// </summary>
[DataContract]
public class ScoreConnectStatus
{
    [DataMember(Name = "botNumber")]
    public int BotNumber { get; set; }
    [DataMember(Name = "scoreBoardData")]
    public ScoreConnectData? ScoreBoardData { get; set; }
    [DataMember(Name = "network")]
    public ScoreConnectData? Network { get; set; }
    [DataMember(Name = "isConnectedToBotServer")]
    public bool IsConnectedToBotServer { get; set; }
    [DataMember(Name = "hasLocalUpstream")]
    public bool HasLocalUpstream { get; set; }
    [DataMember(Name = "updateInProgress")]
    public bool UpdateInProgress { get; set; }
    /// <summary>
    /// Kept as the raw string sent by the API, with no further parsing.
    /// </summary>
    [DataMember(Name = "data")]
    public string? Data { get; set; }
    [DataMember(Name = "botConfigurationInProgress")]
    public bool BotConfigurationInProgress { get; set; }
}

public class ScoreConnectData
{
    [DataMember(Name = "id")]
    public int Id { get; set; }
    [DataMember(Name = "messageType")]
    public int MessageType { get; set; }
    [DataMember(Name = "description")]
    public string? Description { get; set; }
}

[DataContract]
public class SelectedScoreConnectConfigurations
{
    [DataMember(Name = "vendorId")]
    public int VendorId { get; set; }
    [DataMember(Name = "vendorName")]
    public string? VendorName { get; set; }
    [DataMember(Name = "vendorSportId")]
    public int VendorSportId { get; set; }
    [DataMember(Name = "vendorSportName")]
    public string? VendorSportName { get; set; }
    /// <summary>
    /// Nullable, unlike VendorSportId, so an absent code can be told apart from 0.
    /// </summary>
    [DataMember(Name = "vendorSportCode")]
    public int? VendorSportCode { get; set; }
    [DataMember(Name = "vendorConfigurationId")]
    public int VendorConfigurationId { get; set; }
    [DataMember(Name = "vendorConfigurationName")]
    public string? VendorConfigurationName { get; set; }
}

#endregion
