/*
 * Carries the update offer returned to hub clients under camelCase names. None of the members is
 * marked required, and ForceUpdateAfter stays null when no date is supplied.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.AutoUpdater.Models
{
    [DataContract]
    public sealed class VersionDetails
    {
        [DataMember(Name = "availableVersion")]
        public string AvailableVersion { get; set; }

        [DataMember(Name = "isUpdateAvailable")]
        public bool IsUpdateAvailable { get; set; }

        [DataMember(Name = "packageSizeBytes")]
        public long PackageSizeBytes { get; set; }

        [DataMember(Name = "isMandatory")]
        public bool IsMandatory { get; set; }

        [DataMember(Name = "isDataCleardownRequired")]
        public bool IsDataCleardownRequired { get; set; }

        [DataMember(Name = "forceUpdateAfter")]
        public DateTime? ForceUpdateAfter { get; set; }
    }
}
