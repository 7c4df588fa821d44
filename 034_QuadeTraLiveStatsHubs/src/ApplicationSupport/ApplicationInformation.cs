/*
 * Bundles the application's identity, language, version, environment and authentication details
 * into one data contract serialized under camelCase names. Every property is C# required, so code
 * that constructs one must set each of them. The serializer also enforces presence on every member
 * except isSupportMode, which has no IsRequired.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

[ExcludeFromCodeCoverage]
[DataContract]
public class ApplicationInformation
{
    [DataMember(IsRequired = true, Name = "applicationId")]
    public required string ApplicationId { get; set; }

    [DataMember(IsRequired = true, Name = "name")]
    public required string Name { get; set; }

    [DataMember(IsRequired = true, Name = "language")]
    public required string Language { get; set; }

    [DataMember(IsRequired = true, Name = "versionInfo")]
    public required VersionInformation VersionInfo { get; set; }

    [DataMember(IsRequired = true, Name = "languageSettings")]
    public required ApplicationLanguageSettings LanguageSettings { get; set; }

    [DataMember(IsRequired = true, Name = "environmentType")]
    public required EnvironmentType EnvironmentType { get; set; }

    /// <summary>
    /// If isSupportMode is missing on deserialization, the value is left false and no error is
    /// raised.
    /// </summary>
    [DataMember(Name = "isSupportMode")]
    public required bool IsSupportMode { get; set; }

    [DataMember(IsRequired = true, Name = "userAuthenticationConfiguration")]
    public required UserAuthenticationConfiguration UserAuthenticationConfiguration { get; set; }
}
