/*
 * Serializable version and build details, each property mapped to a camelCase data member name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

[DataContract]
public class VersionInformation
{
    /// <summary>
    /// Only this member is marked required, although its type still accepts null.
    /// </summary>
    [DataMember(Name = "releaseVersion", IsRequired = true)]
    public string? ReleaseVersion { get; set; }
    
    [DataMember(Name = "fullVersion")]
    public string? FullVersion { get; set; }
    
    [DataMember(Name = "buildVersion")]
    public string? BuildVersion { get; set; }
    
    [DataMember(Name = "buildTimestampUtc")]
    public DateTime? BuildTimestampUtc { get; set; }
    
    [DataMember(Name = "commit")]
    public string? Commit { get; set; }
}
