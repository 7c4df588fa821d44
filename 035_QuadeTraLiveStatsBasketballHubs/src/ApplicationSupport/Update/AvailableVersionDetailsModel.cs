/*
 * Data contract sent to clients about the newest offered version. It carries the release version
 * text, whether that version differs from the running build, and the package size in bytes.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport.Update
{
    [DataContract]
    public class AvailableVersionDetailsModel
    {
        [DataMember(Name = "availableVersion")]
        public string AvailableVersion { get; set; }

        [DataMember(Name = "isUpdateAvailable")]
        public bool IsUpdateAvailable { get; set; }

        [DataMember(Name = "packageSizeBytes")]
        public long PackageSizeBytes { get; set; }
    }
}
