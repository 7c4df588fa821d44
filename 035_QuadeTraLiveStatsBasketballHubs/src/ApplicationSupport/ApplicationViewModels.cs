/*
 * Defines data contracts that send the application's language settings and version details, with
 * each member serialized under the lower-camel name in its DataMember attribute. The version model
 * can be filled from a VersionInformation by copying its fields one by one.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Licensing;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    /// <summary>
    /// Every member is marked IsRequired, so a deserialized payload that lacks any of these names
    /// is rejected.
    /// </summary>
    [DataContract]
    public class ApplicationLanguageSettingsViewModel
    {
        [DataMember(IsRequired = true, Name = "userInterfaceLanguage")]
        public LanguageDto UserInterfaceLanguage { get; set; }

        [DataMember(IsRequired = true, Name = "reportsLanguage")]
        public LanguageDto ReportsLanguage { get; set; }

        [DataMember(IsRequired = true, Name = "languageSetupRequered")]
        public bool LanguageSetupRequered { get; set; }

        [DataMember(IsRequired = true, Name = "userInterfaceSupportedLanguages")]
        public LanguageDto[] UserInterfaceSupportedLanguages { get; set; }

        [DataMember(IsRequired = true, Name = "reportsSupportedLanguages")]
        public LanguageDto[] ReportsSupportedLanguages { get; set; }

        /// <summary>
        /// Maps each language to a string; the keys are LanguageDto instances, so lookups depend on
        /// how that type defines equality.
        /// </summary>
        [DataMember(IsRequired = true, Name = "languageMap")]
        public Dictionary<LanguageDto, string> LanguageMap { get; set; }
    }

    [DataContract]
    public class VersionInformationModel
    {
        /// <summary>
        /// Only releaseVersion is required; the other version fields may be missing from a payload
        /// and then stay null.
        /// </summary>
        [DataMember(Name = "releaseVersion", IsRequired = true)]
        public string ReleaseVersion { get; set; }

        [DataMember(Name = "fullVersion")]
        public string FullVersion { get; set; }

        [DataMember(Name = "buildVersion")]
        public string BuildVersion { get; set; }

        [DataMember(Name = "buildTimestampUtc")]
        public DateTime? BuildTimestampUtc { get; set; }

        [DataMember(Name = "commit")]
        public string Commit { get; set; }

        public VersionInformationModel()
        { }

        /// <summary>
        /// Copies each field of versionInfo; BuildVersion goes through ToString, so the contract
        /// holds text instead of the source type.
        /// </summary>
        public VersionInformationModel(VersionInformation versionInfo)
        {
            Guard.ArgumentNotNull(versionInfo, nameof(versionInfo));

            ReleaseVersion = versionInfo.ReleaseVersion;
            FullVersion = versionInfo.FullVersion;
            BuildVersion = versionInfo.BuildVersion.ToString();
            BuildTimestampUtc = versionInfo.BuildTimestampUtc;
            Commit = versionInfo.Commit;
        }
    }
}
