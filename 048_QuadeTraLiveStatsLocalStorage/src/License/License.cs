/*
 * Serializable description of one stored license: its key and display name, personal, active and
 * testing flags, raw license data, last update and expiry times, an optional availability flag and
 * a version string. IsAvailable is nullable, so a record can leave availability unset instead of
 * forcing true or false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.License;

[DataContract]
public sealed class License
{
    [DataMember]
    public string? LicenseKey { get; set; }

    [DataMember]
    public string? Name { get; set; }

    [DataMember]
    public bool IsPersonal { get; set; }

    [DataMember]
    public bool IsActive { get; set; }

    [DataMember]
    public bool IsTesting { get; set; }

    [DataMember]
    public string? LicenseData { get; set; }

    [DataMember]
    public DateTime LastTimeUpdatedUtc { get; set; }

    [DataMember]
    public DateTime ExpiresAt { get; set; }

    [DataMember]
    public bool? IsAvailable { get; set; }

    [DataMember]
    public string? Version { get; set; }
}
