/*
 * Reports a change of operating mode for a fixture. The event wraps an OperatingModeInfoDto that
 * holds two flags, serialized under the key "operatingMode", and that inner object may be null.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public class OperatingModeInfoDto
{
    [DataMember(Name = "isBackupComputer")]
    public bool IsBackupComputer { get; set; }
    [DataMember(Name = "isCapturingBackupLog")]
    public bool IsCapturingBackupLog { get; set; }
}

[DataContract]
public class OperatingModeUpdatedEventDto : EventDto
{
    [DataMember(Name = "operatingMode")]
    public OperatingModeInfoDto? OperatingMode { get; set; }

    public OperatingModeUpdatedEventDto() { }

    /// <summary>
    /// The operating mode is stored as given, null included, so consumers must allow OperatingMode
    /// to be missing.
    /// </summary>
    public OperatingModeUpdatedEventDto(string fixtureId, OperatingModeInfoDto? operatingMode)
    {
        FixtureId = fixtureId;
        OperatingMode = operatingMode;
    }
}
