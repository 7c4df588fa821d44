/*
 * Data contract sent to the UI at start-up. It describes the environment, the build, the league,
 * the support contacts, the feature switches and the version limits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport.Models;

/// <summary>
/// Member names are serialized in camelCase through DataMember names, not the C# property names.
/// </summary>
[DataContract]
public class ApplicationLoadConfig
{
    [DataMember(Name = "environmentType")]
    public required EnvironmentType EnvironmentType { get; set; }

    [DataMember(Name = "isDesktopBuild")]
    public required bool IsDesktopBuild { get; set; }

    [DataMember(Name = "isSupportMode")]
    public required bool IsSupportMode { get; set; }

    /// <summary>
    /// This is the only member the data-contract serializer treats as required. The C# required
    /// modifier on the other members only forces object initializers to set them.
    /// </summary>
    [DataMember(Name = "versionInfo", IsRequired = true)]
    public required VersionInformation VersionInfo { get; set; }

    [DataMember(Name = "league")]
    public required VolleyballLeague League { get; set; }

    [DataMember(Name = "applicationId")]
    public required string ApplicationId { get; set; }

    [DataMember(Name = "applicationDisplayName")]
    public required string ApplicationDisplayName { get; set; }

    /// <summary>
    /// ApplicationSupportHandler always fills this with an empty list.
    /// </summary>
    [DataMember(Name = "availableCountries")]
    public required List<string> AvailableCountries { get; set; }

    [DataMember(Name = "supportEmail")]
    public required string SupportEmail { get; set; }

    [DataMember(Name = "supportUrl")]
    public required string SupportUrl { get; set; }

    [DataMember(Name = "isPostGameEditsEnabled")]
    public required bool IsPostGameEditsEnabled { get; set; }

    /// <summary>
    /// Filled from the same live-stream flag as IsStatsEngineEnabled, so the two values are always
    /// equal.
    /// </summary>
    [DataMember(Name = "isGameTakeoverEnabled")]
    public required bool IsGameTakeoverEnabled { get; set; }

    [DataMember(Name = "isStatsEngineEnabled")]
    public required bool IsStatsEngineEnabled { get; set; }

    [DataMember(Name = "isHeartbeatEnabled")]
    public required bool IsHeartbeatEnabled { get; set; }
    
    [DataMember(Name = "isPublisherEnabled")]
    public required bool IsPublisherEnabled { get; set; }
    
    [DataMember(Name = "isRemoteDataStoreEnabled")]
    public required bool IsRemoteDataStoreEnabled { get; set; }
    
    [DataMember(Name = "isReportsStoreEnabled")]
    public required bool IsReportsStoreEnabled { get; set; }
    
    [DataMember(Name = "isPrematchRefreshEnabled")]
    public required bool IsPrematchRefreshEnabled { get; set; }
    
    /// <summary>
    /// A System.Version that ApplicationSupportHandler copies from the environment configuration.
    /// </summary>
    [DataMember(Name = "lastSupportedGameVersion")]
    public required Version LastSupportedGameVersion { get; set; }
}
