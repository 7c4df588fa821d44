/*
 * Holds a set of on/off switches and one millisecond timing value, serialized with the data
 * contract serializer under the camelCase names given in each attribute. Every property is
 * declared required, so C# code that builds one must set all of them in its object initializer.
 * Deserialization, by contrast, only checks for presence where IsRequired is set. The class is
 * sealed and has no logic; each value is read by whichever code consumes the configuration.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

[DataContract]
public sealed class ApplicationConfiguration
{
    [DataMember(Name = "isStatisticianNetworkEnabled")]
    public required bool IsStatisticianNetworkEnabled { get; set; }

    [DataMember(Name = "isPostGameEditsEnabled")]
    public required bool IsPostGameEditsEnabled { get; set; }

    /// <summary>
    /// Unlike its neighbours, this member carries IsRequired, so the data contract serializer
    /// throws when the payload has no isPostGameEditsEnabledByDefault entry. A missing entry for
    /// any of the other members just leaves false or zero.
    /// </summary>
    [DataMember(IsRequired = true, Name = "isPostGameEditsEnabledByDefault")]
    public required bool IsPostGameEditsEnabledByDefault { get; set; }

    /// <summary>
    /// A plain int count of milliseconds, so five minutes is written as 300000.
    /// </summary>
    [DataMember(Name = "publishTimeBeforeGameStartInMilliseconds")]
    public required int PublishTimeBeforeGameStartInMilliseconds { get; set; }

    [DataMember(Name = "isRemoteDataStoreEnabled")]
    public required bool IsRemoteDataStoreEnabled { get; set; }

    [DataMember(Name = "isStatsEngineEnabled")]
    public required bool IsStatsEngineEnabled { get; set; }

    [DataMember(Name = "isPublisherEnabled")]
    public required bool IsPublisherEnabled { get; set; }

    [DataMember(Name = "isHeartbeatEnabled")]
    public required bool IsHeartbeatEnabled { get; set; }

    [DataMember(Name = "isReportsStoreEnabled")]
    public required bool IsReportsStoreEnabled { get; set; }

    [DataMember(Name = "isScoreboardInterfaceEnabled")]
    public required bool IsScoreboardInterfaceEnabled { get; set; }

    [DataMember(Name = "isInVenueFeedEnabled")]
    public required bool IsInVenueFeedEnabled { get; set; }

    [DataMember(Name = "isPrematchRefreshEnabled")]
    public required bool IsPrematchRefreshEnabled { get; set; }

    [DataMember(Name = "isGameTakeoverEnabled")]
    public required bool IsGameTakeoverEnabled { get; set; }

    [DataMember(Name = "isUserAuthenticationEnabled")]
    public required bool IsUserAuthenticationEnabled { get; set; }

    [DataMember(Name = "isDataPlatformSubscriberEnabled")]
    public required bool IsDataPlatformSubscriberEnabled { get; set; }

    [DataMember(Name = "isDataPlatformPublisherEnabled")]
    public required bool IsDataPlatformPublisherEnabled { get; set; }

    [DataMember(Name = "isDataPlatformHeartbeatEnabled")]
    public required bool IsDataPlatformHeartbeatEnabled { get; set; }

    [DataMember(Name = "isTrainingGameEnabled")]
    public required bool IsTrainingGameEnabled { get; set; }

    [DataMember(Name = "isTrainingGameFromPrematchEnabled")]
    public required bool IsTrainingGameFromPrematchEnabled { get; set; }

    [DataMember(Name = "isStartupTipMessageEnabled")]
    public required bool IsStartupTipMessageEnabled { get; set; }

    [DataMember(Name = "isGrantedFixturesListingEnabled")]
    public required bool IsGrantedFixturesListingEnabled { get; set; }
}
