/*
 * Carries the feature switches and locale settings that the application info response gives the
 * client, serialized under the names set on each DataMember.
 * ApplicationSupportHub.GetApplicationInfo fills it from the environment configuration and the
 * application metadata. Seven properties are required, so any object initializer must set them.
 * The others default to false when left unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;

[DataContract]
public sealed class ApplicationConfiguration
{
    [DataMember(Name = "isStatisticianNetworkEnabled")]
    public required bool IsStatisticianNetworkEnabled { get; set; }

    [DataMember(Name = "areAboutLinksEnabled")]
    public required bool AreAboutLinksEnabled { get; set; }

    /// <summary>
    /// The hub sets this to "en-US" only when the default application language is EnglishAmerican,
    /// and to "en-GB" for every other language.
    /// </summary>
    [DataMember(Name = "dateLocale")]
    public required string DateLocale { get; set; }

    /// <summary>
    /// Serialized as knowMoreLink. The hub fills it with the support URL only when support links
    /// are enabled, and otherwise with an empty string.
    /// </summary>
    [DataMember(Name = "knowMoreLink")]
    public required string KnowMoreUrl { get; set; }

    [DataMember(Name = "isTrainingGameAvailable")]
    public required bool IsTrainingGameAvailable { get; set; }

    [DataMember(Name = "isPostGameEditsEnabled")]
    public required bool IsPostGameEditsEnabled { get; set; }

    [DataMember(Name = "isInVenueFeedEnabled")]
    public required bool IsInVenueFeedEnabled { get; set; }

    [DataMember(Name = "isRemoteDataStoreEnabled")]
    public bool IsRemoteDataStoreEnabled { get; set; }

    [DataMember(Name = "isPrematchRefreshEnabled")]
    public bool IsPrematchRefreshEnabled { get; set; }

    [DataMember(Name = "isAutomaticPrematchMismatchCheckEnabled")]
    public bool IsAutomaticPrematchMismatchCheckEnabled { get; set; }

    /// <summary>
    /// The hub fills this from the environment's data warehouse live stream flag, not from a
    /// setting named after the stats engine.
    /// </summary>
    [DataMember(Name = "isStatsEngineEnabled")]
    public bool IsStatsEngineEnabled { get; set; }

    [DataMember(Name = "isPublisherEnabled")]
    public bool IsPublisherEnabled { get; set; }

    [DataMember(Name = "isHeartbeatEnabled")]
    public bool IsHeartbeatEnabled { get; set; }

    [DataMember(Name = "isReportsStoreEnabled")]
    public bool IsReportsStoreEnabled { get; set; }

    [DataMember(Name = "isScoreboardInterfaceEnabled")]
    public bool IsScoreboardInterfaceEnabled { get; set; }

    [DataMember(Name = "isGrantedFixturesListingEnabled")]
    public bool IsGrantedFixturesListingEnabled { get; set; }
}
