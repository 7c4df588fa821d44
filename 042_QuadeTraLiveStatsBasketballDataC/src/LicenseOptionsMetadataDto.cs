/*
 * Descriptive license details (key, name and a personal-license flag), serialized under camel-case
 * data-contract names for LicenseOptionsDto.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public class LicenseOptionsMetadataDto
{
    [DataMember(Name="licenseKey")]
    public string? LicenseKey { get; set; }

    [DataMember(Name="licenseName")]
    public string? LicenseName { get; set; }

    [DataMember(Name="isPersonalLicense")]
    public bool IsPersonalLicense { get; set; }
}
