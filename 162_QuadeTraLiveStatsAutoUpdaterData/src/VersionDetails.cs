using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.DataContracts
{
    /// <summary>
    /// Class with details about versions
    /// </summary>
    [DataContract]
    public class VersionDetails
    {
        /// <summary>
        /// Version major.minor.build.revision as <see cref="System.Version"/>
        /// </summary>
        /// <remarks>
        /// Does not support 0 padded major, minor, build or revision nor build or revision being omitted. i.e. 01.01 or 4.0 are not valid but 4.0.4000.0 is valid.
        /// </remarks>
        [DataMember(Name = "version", IsRequired = true)]
        public Version Version { get; set; }

        /// <summary>
        /// Semantic version as <see cref="string"/>
        /// </summary>
        /// <remarks>
        /// See http://semver.org/ for description of semantic versioning.
        /// </remarks>
        [DataMember(Name = "semanticVersion")]
        public string SemanticVersion { get; set; }

        /// <summary>
        /// Date and time in UTC at which this version was released
        /// </summary>
        [DataMember(Name = "releasedAtUtc", IsRequired = true)]
        public DateTime ReleasedAtUtc { get; set; }

        /// <summary>
        /// Url of the entry point for this update, e.g. a bundle or installer URL
        /// </summary>
        [DataMember(Name = "url", IsRequired = true)]
        public string Url { get; set; }

        /// <summary>
        /// Indicates if a data cleardown is required when updating to this version of the application
        /// </summary>
        [DataMember(Name = "isDataCleardownRequired", EmitDefaultValue = false)]
        public bool IsDataCleardownRequired { get; set; }

        /// <summary>
        /// Indicates if this update is mandatory and should install before application closes
        /// </summary>
        [DataMember(Name = "isMandatory", EmitDefaultValue = false)]
        public bool IsMandatory { get; set; }
        
        /// <summary>
        /// Indicates the date and time in UTC after which this update will be forced on the user
        /// </summary>
        [DataMember(Name = "forceUpdateAfterUtc", EmitDefaultValue = false)]
        public DateTime? ForceUpdateAfterUtc { get; set; }

        /// <summary>
        /// Minimum version of the updater application that can handle this update
        /// </summary>
        [DataMember(Name = "updaterMinVersion", EmitDefaultValue = false)]
        public Version UpdaterMinVersion { get; set; }

        /// <summary>
        /// Maximum version of the updater application that can handle this update
        /// </summary>
        [DataMember(Name = "updaterMaxVersion", EmitDefaultValue = false)]
        public Version UpdaterMaxVersion { get; set; }
    }
}
