/*
 * Converts remote storage contract types back into local storage and model types, mirroring
 * LocalStorageTranslationExtensions and ModelTranslationExtensions case for case. Because each
 * switch here is the exact inverse of its counterpart, a value converted out and back comes back
 * as the same member. For example, contract Heartbeat becomes model Heartbeat, which
 * ToRemoteStorageFeedType turns back into contract Heartbeat. The streaming conversion also needs
 * a fixture id from the caller. The statistician conversion returns null on null input. Unlisted
 * enum values throw ArgumentOutOfRangeException.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.RemoteStorage.Contracts;
using LocalGames = QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.RemoteStorage.Extensions;

public static class RemoteStorageTranslationExtensions
{
    // prematchProvider
    public static LiveStats.Models.PrematchProvider? ToModelPrematchProvider(this PrematchProvider? value)
    {
        // Null passes through as null. Only a concrete value is switched on.
        if (value.HasValue)
        {
            switch (value.Value)
            {
                case PrematchProvider.FixturesApi:
                    return LiveStats.Models.PrematchProvider.FixturesApi;
                case PrematchProvider.StatsEngine:
                    return LiveStats.Models.PrematchProvider.StatsEngine;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
        return null;
    }
    
    // streaming
    public static LocalStorage.Streaming.StreamingSettings ToLocalStorageStreamingSettings(this QuadeTra.LiveStats.RemoteStorage.Contracts.StreamingSettings value, string fixtureId)
    {
        // The remote value supplies only the two feed lists. FixtureId is taken from the argument,
        // so the caller decides which fixture the local settings belong to. Both lists are built
        // as List rather than the arrays used in the other direction.
        return new LocalStorage.Streaming.StreamingSettings
        {
            SubscribersSettings = value.SubscribersSettings.Select(x => x.ToLocalStorageFeedSettings()).ToList(),
            PublisherSettings = value.PublisherSettings.Select(x => x.ToLocalStorageFeedSettings()).ToList(),
            FixtureId = fixtureId
        };
    }

    /// <summary>
    /// Mirrors ToRemoteStorageFeedSettings. IsEnabled is copied, and type, schema and each source
    /// are converted back to the model enums.
    /// </summary>
    private static LocalStorage.Streaming.FeedSettings ToLocalStorageFeedSettings(this FeedSettings value)
    {
        return new LocalStorage.Streaming.FeedSettings
        {
            IsEnabled = value.IsEnabled,
            Type = value.Type.ToModelFeedType(),
            Schema = value.Schema.ToModelFeedSchema(),
            Sources = value.Sources.Select(x => x.ToModelFeedSource()).ToList()
        };
    }

    /// <summary>
    /// Private, unlike the schema and source conversions below, so code outside this class cannot
    /// call this feed type conversion.
    /// </summary>
    private static LiveStats.Models.FeedType ToModelFeedType(this FeedType value)
    {
        switch (value)
        {
            case FeedType.RemoteDataStore:
                return LiveStats.Models.FeedType.RemoteDataStore;
            case FeedType.StatsEngine:
                return LiveStats.Models.FeedType.StatsEngine;
            case FeedType.RemoteDataPublisher:
                return LiveStats.Models.FeedType.RemoteDataPublisher;
            case FeedType.Heartbeat:
                return LiveStats.Models.FeedType.Heartbeat;
            case FeedType.DataPlatform:
                return LiveStats.Models.FeedType.DataPlatform;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
    
    /// <summary>
    /// Inverse of ToRemoteStorageFeedSchema, with the same four members. It is internal, so other
    /// code in the assembly can reuse it.
    /// </summary>
    internal static LiveStats.Models.FeedSchema ToModelFeedSchema(this FeedSchema value)
    {
        switch (value)
        {
            case FeedSchema.Standardized:
                return LiveStats.Models.FeedSchema.Standardized;
            case FeedSchema.Msp:
                return LiveStats.Models.FeedSchema.Msp;
            case FeedSchema.DomainEvents:
                return LiveStats.Models.FeedSchema.DomainEvents;
            case FeedSchema.DataWarehouse:
                return LiveStats.Models.FeedSchema.DataWarehouse;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
    
    /// <summary>
    /// Inverse of ToRemoteStorageFeedSource. Any source other than LiveStats or Isd throws and
    /// aborts the conversion of the whole feed list.
    /// </summary>
    internal static LiveStats.Models.FeedSource ToModelFeedSource(this FeedSource value)
    {
        switch (value)
        {
            case FeedSource.LiveStats:
                return LiveStats.Models.FeedSource.LiveStats;
            case FeedSource.Isd:
                return LiveStats.Models.FeedSource.Isd;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }

    // statistician
    public static LocalGames.StatisticianData ToLocalStorageStatisticianData(this QuadeTra.LiveStats.RemoteStorage.Contracts.StatisticianData value)
    {
        // Null in gives null out. A non-null value must have non-null Statisticians and
        // StatisticianIdentities, because Select is called on both.
        if (value == null)
        {
            return null;
        }

        // Both collections are converted element by element, in order, into arrays. Identities are
        // not matched or linked to statisticians here.
        return new LocalGames.StatisticianData
        {
            Statisticians = value.Statisticians.Select(x => x.ToLocalStorageStatistician()).ToArray(),
            StatisticianIdentities = value.StatisticianIdentities.Select(x => x.ToLocalStorageStatisticianIdentity()).ToArray()
        };
    }

    /// <summary>
    /// A null AuthType stays null through the null-conditional call. Only a non-null value can hit
    /// the throwing default case.
    /// </summary>
    private static LocalGames.StatisticianIdentity ToLocalStorageStatisticianIdentity(this QuadeTra.LiveStats.RemoteStorage.Contracts.StatisticianIdentity value)
    {
        return new LocalGames.StatisticianIdentity
        {
            Id = value.Id,
            AuthType = value.AuthType?.ToLocalStorageAuthenticationType()
        };
    }
    
    /// <summary>
    /// Id, Name and Surname are copied as they are. Only Role is converted, and an unknown role
    /// throws.
    /// </summary>
    private static LocalGames.Statistician ToLocalStorageStatistician(this QuadeTra.LiveStats.RemoteStorage.Contracts.Statistician value)
    {
        return new LocalGames.Statistician
        {
            Id = value.Id,
            Name = value.Name,
            Surname = value.Surname,
            Role = value.Role.ToLocalStorageStatisticianRole()
        };
    }
    
    /// <summary>
    /// UserAuth is the only mapped authentication type.
    /// </summary>
    private static LocalGames.AuthenticationType ToLocalStorageAuthenticationType(this AuthenticationType value)
    {
        switch (value)
        {
            case AuthenticationType.UserAuth:
                return LocalGames.AuthenticationType.UserAuth;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
    
    /// <summary>
    /// Operator and Caller map one to one. Every other value throws.
    /// </summary>
    private static LocalGames.StatisticianRole ToLocalStorageStatisticianRole(this StatisticianRole value)
    {
        switch (value)
        {
            case StatisticianRole.Operator:
                return LocalGames.StatisticianRole.Operator;
            case StatisticianRole.Caller:
                return LocalGames.StatisticianRole.Caller;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
